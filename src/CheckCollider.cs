/*
 * Forwards Unity's collision-enter and trigger-enter messages to two public delegates; AddScript
 * attaches a new instance to a GameObject, and an unassigned delegate makes that event do nothing.
 */
using System;
using UnityEngine;

public class CheckCollider : MonoBehaviour
{
	public Action<Collision>			OnCollisionEnterCallBack; 	
	public Action<Collider>				OnTriggerEnterCallBack;
	
	public static CheckCollider AddScript(GameObject obj){
		CheckCollider script = obj.AddComponent<CheckCollider>();
		return script;
	}
	
	
	void OnCollisionEnter(Collision collision){
		if(OnCollisionEnterCallBack != null){
			OnCollisionEnterCallBack(collision);
		}
	}
	
	void OnTriggerEnter(Collider collider){
		if(OnTriggerEnterCallBack != null){
			OnTriggerEnterCallBack(collider);
		}
	}
}
