/*
 * While the Animation is not playing, Space plays it and spawns a projectile at the nozzle's
 * position and rotation, so the animation's length acts as a cooldown.
 */
using UnityEngine;

public class TankWeaponController : MonoBehaviour
{
	public TankProjectile ProjectilePrefab;
	public Transform Nozzle;

	/// <summary>
	/// The new modifier hides the inherited Component.animation property.
	/// </summary>
	private new Animation animation;
	
	void Awake()
	{
		animation = GetComponent<Animation>();
	}

	// Update is called once per frame
	void Update()
	{
		if ( !animation.isPlaying && Input.GetKeyDown( KeyCode.Space ) )
		{
			animation.Play();
			
			Instantiate( ProjectilePrefab, Nozzle.position, Nozzle.rotation );
		}
	}
}
