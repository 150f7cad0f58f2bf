/*
 * Keeps one shared Param object for debug tuning. The first instance to wake registers itself,
 * builds a default Param and overlays values from params/param.json in StreamingAssets; later
 * instances log a warning and remove their component. The static param property exposes it, and
 * when the registered instance is destroyed it writes the Param to debugparam.bin in persistent
 * data with BinaryFormatter.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using MiniJSON;
using System.Collections.Generic;

/// <summary>
/// デバッグ用パラメター操作マネージャー
/// </summary>
public class ParamManager : MonoBehaviour {
	
	const string _filename  = "debugparam.bin";
	static ParamManager _instance;
	
	public static Param param{
		get{
			// Null whenever no instance is registered, for example before the first Awake or after
			// OnDestroy.
			return (_instance != null) ? _instance._param : null ;
		}
	}
	Param _param;

	void Awake(){
		if( _instance == null ){
			_instance = this;
			// _instance is set first because reset and ApplyParams reach the Param through it.
			initialize();
		}else{
			Util.LogWarning( "DUPLICATE ParamManager");
			// Only this component is removed, not its GameObject.
			Destroy(this);
		}
	}
	
	void initialize(){
		if( _param == null ){
			reset();
		}
		ApplyParams(LoadJsonParam<Dictionary<string,object>>(Application.streamingAssetsPath + "/params/param.json"));		
	}
	
	public static void reset(){
		_instance._param = new Param();
	}

	void OnDestroy() {
		if( _instance == this ){
			save(_filename, _param);
			_instance = null;
		}
	}


	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	}

    public static T LoadJsonParam<T>(string path) where T : class{
        var param = default(T);
        try{
            Util.Log("load_default");
            //http通信の場合は
            if(path.Contains("://")){
                var www = new WWW(path);
                // This waits by spinning until the download finishes, so the calling thread is
                // held for the whole load.
                while(!www.isDone){}
                // If the JSON top level is not a T, the as-cast yields null.
                param = Json.Deserialize(www.text) as T;
            }else{
                using(Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read)){
                    StreamReader sr = new StreamReader(stream);
                    string readData = sr.ReadToEnd();
                    param = Json.Deserialize(readData) as T;
                }
            }
            Util.Log("LOAD COMPLETE");
        } catch (FileNotFoundException e) {
            Util.Log("FILE NOT FOUND :" + e);
            param = null;
        } catch (SerializationException e) {
            Util.Log("SERIALIZE EXCEPTION :" + e);
            param = null;
        } catch (System.Exception e) {
            Util.Log("OTHER ERROR :" + e);
            Util.Log(e);
            // Every failure is logged and ends in null; ApplyParams then returns early, leaving
            // the defaults in place.
            param = null;
        }
        
        return param;
    }

    /// <summary>
    /// JSONの内容を元にPROPERTYをエディタ上で書き換えた反映。
    /// 主にiOSでProps.confが反映していない問題を回避する為
    /// </summary>
    /// <param name="obj">Object.</param>
    public static void ApplyParams( Dictionary<string,object> obj ){
        Util.Log("Apply Params");
        Util.Log(obj);
        if( obj == null ){
            return;
        }
        foreach( var item in obj ){
            Util.Log(item);
            // Keys must match a public property name on Param exactly.
            var info = typeof(Param).GetProperty(item.Key);
            
            if( info == null ){
                Util.LogWarning("UNKNOWN PARAM " + item.Key);
                continue;
            }
            
            var param_type = info.PropertyType;
            
            if( param_type == typeof(int) ){
                // Values go through ToString before parsing, so a JSON number 2.5 becomes "2.5"
                // and then 2.5f for a float property; properties of other types are skipped
                // without a warning.
                info.SetValue(param, int.Parse(item.Value.ToString()), null);
                
            }else if( param_type == typeof(float) ){
                info.SetValue( param, float.Parse(item.Value.ToString()), null );
            }
        }
    }
    
    System.IO.Stream create_persistent_data_stream( string filename, FileMode mode ){
        Util.Log(Application.persistentDataPath);
        Stream stream = new FileStream(Application.persistentDataPath + "/" + filename, mode);
        return stream;        
    }
	
    void save( string filename, object obj ){
        using(Stream stream = create_persistent_data_stream(filename, FileMode.Create) ){
            BinaryFormatter bf = new BinaryFormatter();
            // Param must be serializable by BinaryFormatter; FileMode.Create replaces any earlier
            // save.
            bf.Serialize(stream, obj);
            stream.Close();
            Util.Log("SAVE COMPLETE");
        }
    }
    
	T load<T>( string filename) where T : class{
		T obj = null;
		try{
			using( Stream stream = create_persistent_data_stream(filename, FileMode.Open) ){
				BinaryFormatter bf = new BinaryFormatter();
				// Any exception, or content that is not a T, gives null.
				obj = bf.Deserialize( stream ) as T;
				Util.Log("LOAD COMPLETE");
			}
		}catch( FileNotFoundException ){
			obj = null;
		}catch( SerializationException ){
			obj = null;
		}catch( System.Exception ){
			obj = null;
		}
		return obj;
	}
}
