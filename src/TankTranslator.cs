/*
 * On a frame when A or D goes down, shifts the object sideways by TranslateDistance and, if
 * enabled, shifts its trail renderers by the same vector.
 */
using UnityEngine;

using PigeonCoopToolkit.Effects.Trails;

public class TankTranslator : MonoBehaviour
{
	public float TranslateDistance;
	public bool TrailTranslationEnabled;
	
	
	void Update()
	{
		Vector3 translation = Vector3.zero;
		
		if( Input.GetKeyDown ( KeyCode.A ) )
		{
			// A is checked first, so if both keys go down in the same frame A wins; D uses the
			// negated vector.
			translation = transform.right * TranslateDistance;

		}
		else if ( Input.GetKeyDown ( KeyCode.D ) )
		{
			translation = -transform.right * TranslateDistance;
		}
		
		if( translation != Vector3.zero )
		{
			transform.Translate( translation );

			if( TrailTranslationEnabled )
			{
				
				// GetComponentsInChildren also returns trail renderers on this object itself.
				var tailRenderers = GetComponentsInChildren<TrailRenderer_Base>();
				foreach( var tailRenderer in tailRenderers )
					tailRenderer.Translate( translation );
			}
		}
	}
}
