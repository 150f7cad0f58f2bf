/*
 * Each physics step moves the object along its forward axis by Speed and scrolls the trail texture
 * by TrailSpeed.
 */
using UnityEngine;

public class TankAlwaysForward : MonoBehaviour
{
	public Material TrailMaterial;
	
	public float Speed;
	public float TrailSpeed;

	
	void FixedUpdate()
	{
		// 前進処理.
		transform.position = transform.position + transform.forward * Speed;
		
		// Only the x offset grows; y is kept as it is.
		TrailMaterial.mainTextureOffset = new Vector2( TrailMaterial.mainTextureOffset.x + TrailSpeed, TrailMaterial.mainTextureOffset.y );
	}
}
