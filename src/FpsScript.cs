using UnityEngine;

/// <summary>
/// 表示用FPS計測スクリプト
/// </summary>
public class FpsScript : MonoBehaviour {
	
	private const float INTERVAL = 0.5f;
	
	private float oldTime;
	private int frame;
	private float frameRate;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start(){
        // Outside debug builds the object is deactivated, which also stops Update.
        if(!Debug.isDebugBuild) {
            gameObject.SetActive(false);
        }
		oldTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update(){
		frame++;
		float now = Time.realtimeSinceStartup;
		float deltaTime = now - oldTime;
		
		// Averages over at least 0.5 s of real time, e.g. 30 frames in 0.5 s gives 60 FPS.
		if (deltaTime >= INTERVAL) {
			frameRate = frame / deltaTime;
			
			GetComponent<GUIText>().text = "FPS:" + ((int)frameRate).ToString ();
			
			oldTime = Time.realtimeSinceStartup;
			frame = 0;
		}
	}
}
