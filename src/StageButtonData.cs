/*
 * Keeps a stage's data on a button and exposes that data's master record.
 */
using UnityEngine;

public class StageButtonData : MonoBehaviour {
	
	public StageData	data;

	public StageDataBase master {
		get { return data.master; }
	}
}
