/*
 * Header showing score and HP. Create instantiates the prefab under the parent at y 537 with unit
 * scale; Update copies the score from playerData and HP from tempData every frame.
 */
using UnityEngine;

public class GameHeaderPanel : MonoBehaviour
{
	[SerializeField]
	private UILabel _score;
	
	[SerializeField]
	private UILabel _hp;
	
	public static GameHeaderPanel Create(Transform parent) {
		GameObject obj = Instantiate(Resources.Load ("Prefabs/Game/GameHeaderPanel")) as GameObject;
		// The parent is set first, so the position and scale that follow are relative to it.
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3(0, 537, 0);
		obj.transform.localScale = new Vector3(1, 1, 1);
		
		GameHeaderPanel view = obj.GetComponent<GameHeaderPanel>();
		view.init();
		
		return view;
	}
	
	private void init(){
		_score.text = "0";
		_hp.text = "HP " + "0";
	}
	
	void Update(){
		  
		_score.text = Profile.playerData._score.ToString();      
		_hp.text = "HP " + Profile.tempData.hp.ToString();
	
	}


}
