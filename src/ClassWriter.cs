/*
 * Saves an object's public fields to a file in the app's persistent data folder and later copies
 * them back onto an object. SaveFile packs each field into a Hashtable keyed by the field's
 * ToString() text, which holds its type as well as its name, and writes the table with
 * BinaryFormatter. LoadFile reads the table back and sets only the fields whose key matches.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

public class ClassWriter{

	// ファイルの保存
	private static string base_path{
		get{
			return UnityEngine.Application.persistentDataPath + "/";
		}
	}


	public static void SaveFile( Object obj , string filename ){
	
		if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ) {
			// On iOS players this variable is set before the formatter runs, so Mono's serializer
			// works by reflection.
			System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
		}
		// フォーマッタ
		BinaryFormatter bf = new BinaryFormatter();
		// ファイルストリーム
		using FileStream fs = new FileStream(base_path+filename, FileMode.Create );
		Hashtable att = new Hashtable();
		
		// クラスのすべての要素を取り出す
		FieldInfo[] field = obj.GetType().GetFields();
		for(int i=0;i<field.Length ; i++){
			att.Add( field[i].ToString() , field[i].GetValue(obj) );
		}
		//バイナリ化し書き込み
		bf.Serialize( fs , att );
		fs.Close();
	}

	// ファイルの読み込み
	public static System.Object LoadFile( System.Object obj , string filename ){
		// A missing file is not an error: the object comes back with its current values.
		if (!File.Exists (base_path + filename))
			return obj;
		
		if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ) {
			System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
		}
		Hashtable att ;
		
		//ファイルストリームで読み込み
		BinaryFormatter bf = new BinaryFormatter();
		using FileStream fs = new FileStream(base_path+filename, FileMode.Open ) ;
		att = (Hashtable) bf.Deserialize( fs ) ; 
		fs.Close();
		
		// クラスのすべての要素を取り出す
		FieldInfo[] field = obj.GetType().GetFields();

		// フィールド一致があった場合だけ値セット
		for(int i=0;i<field.Length ; i++){
			// A field renamed or retyped since the save has a different key, so it keeps its
			// current value.
			if( att.ContainsKey( field[i].ToString() )){
				field[i].SetValue( obj , att[field[i].ToString()] );
			}
		}
		return obj;
		
	}
	
}
