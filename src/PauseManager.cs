/*
 * Handles the pause panel's buttons: resume, return to the battle scene and, in debug builds only,
 * open the debug menu. Each one plays the tap sound and undoes App.pause.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour 
{
	[SerializeField] private GameObject _pause_button = null;
	[SerializeField] private GameObject _debug_button = null;

	void Start()
	{
		// In release builds the debug button keeps whatever active state it was serialized with.
		if (Debug.isDebugBuild) {
			_debug_button.SetActive (true);
		}
	}
	
	public void onClickResumeButton()
	{
        SoundManager.PlaySE ("se_tap");
		GameManager.pauseFlag = false;
		App.pause (false);
		gameObject.SetActive (false);
        _pause_button.SetActive (true);
	}

	public void OnClickHomeButton()
	{
        SoundManager.PlaySE ("se_tap");
        App.pause (false);
		SceneGameManager.FadeIn (SceneName.battle);
	}

	public void onClickDebugButton()
	{
		if (Debug.isDebugBuild) {
            SoundManager.PlaySE ("se_tap");
			GameManager.pauseFlag = false;
			gameObject.SetActive (false);
			_pause_button.SetActive (true);
			App.pause (false);
			DebugMenuBase.Wakeup();
		}
	}
}
