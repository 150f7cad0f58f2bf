/*
 * When play is signaled, clears the gauge and then refreshes it every second; a vacuum power of
 * 100 fills it and 50 fills half.
 */
using UnityEngine;
using System.Collections;

// 吸い取りパワーへの表示用スクリプト
public class VacuumPowerView : MonoBehaviour {

	[SerializeField]
	private UISprite _gauge;

	private void signal_game_playing() {
		_gauge.fillAmount = 0;
		StartCoroutine( main_loop() );
	}
	
	private IEnumerator main_loop() {
		while( true ) {
			yield return new WaitForSeconds( 1 );
			_gauge.fillAmount = Profile.tempData.vacuumPower / 100f;
		}
	}
}
