/*
 * Reads a text file, usually from StreamingAssets, and passes its contents to a callback. Paths
 * containing "://" are fetched with WWW on a temporary object that destroys itself afterward, so
 * the callback runs in a later frame; other paths are read at once and the callback runs before
 * LoadStart returns.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

/// <summary>
/// Android対応に必要なファイルを読み込むクラス
/// </summary>
public class LoadStreamingAssetsFile : MonoBehaviour {

	private string _path;
	private Action<string> _callback;
	
	/// <summary>
	/// Load the start.
	/// </summary>
	/// <param name="file_name">File_name.</param>
    public static void LoadStart(string file_name, Action<string> callback) {

		//ファイル名
		string file_path = file_name;
		
		//ファイル名がフルパスでなければパスを結合
		if( !file_name.Contains("://")){
			// Relative names are resolved under StreamingAssets; on Android that path itself
			// contains "://", so it takes the WWW branch below.
			file_path = Application.streamingAssetsPath + "/" + file_name;
		}
		
		//"://"を含む文字列はAndroid用パスの為、WWWにデータを渡す
		if( file_path.Contains("://") ){
			GameObject go = new GameObject("LoadStreamingAssetsFile");
			LoadStreamingAssetsFile loader = go.AddComponent<LoadStreamingAssetsFile>();
			loader.init( file_path , callback );
			
		//iOSのローカルから文字情報を読み込む
		}else{
            
			FileStream fs = new FileStream( file_path, 
				FileMode.Open,
				FileAccess.Read);//読み込みアクセス
			
			// Bufferを作成
			StreamReader sr = new StreamReader(fs);
			
			// 読み込み
			if (sr != null) {
				string readData = sr.ReadToEnd();
				sr.Close();
				//処理
                callback(readData);
            }
		}
	}
	
	/// <summary>
	/// 初期化処理
	/// </summary>
    void init(string path, Action<string> callback) {
		_path     = path;
		_callback = callback;
        StartCoroutine(load_start());
	}
	
	IEnumerator load_start(){
		using( WWW www = new WWW(_path) ){
			yield return www;
			if( _callback != null ) _callback(www.text);
			// The helper object is destroyed only after the callback has run.
			Destroy(gameObject);
		}
	}
}
