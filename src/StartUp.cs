/*
 * After base init, waits one frame at a time until parameters and profile are loaded, then resets
 * temporary profile data and fades into the battle scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class StartUp : CommonBaseManager {
    protected override void Start() {
        base.Start();
	}
	
	protected override void init() {
		base.init();
		StartCoroutine( load_wait() );
	}
	
	private IEnumerator load_wait() {
		do {
			yield return new WaitForEndOfFrame();
		} while( ParamManager.param == null || Profile.isLoad == false );
		
		Profile.ResetTempData();
		SceneGameManager.FadeIn( SceneName.battle, false, 0.4f );
	}
}
