/*
 * GetInstance finds the GameObject with the helper name and returns its ConnectionHelper, creating
 * both when no such object exists.
 */
using UnityEngine;


//サーバ接続ヘルパークラス
//シーンからサーバに接続したい場合はこのクラスを使用
public class ConnectionHelper : MonoBehaviour
{
	private const string HELPER_NAME = "ConnectionHelper";

	public static ConnectionHelper GetInstance()
	{
		GameObject g = GameObject.Find( HELPER_NAME );
		if( g == null )
		{
			g = new GameObject( HELPER_NAME );
			return g.AddComponent<ConnectionHelper>();
		}
		return g.GetComponent<ConnectionHelper>();
	}
}
