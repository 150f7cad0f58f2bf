/*
 * Draws a debug window with three tabs: a reflected list of Param properties with step buttons,
 * and a keypad that selects a LAN server by its last digits. Awake builds the property list and
 * assigns delegate_func to the base's callback. Start launches proc_server, which pings the chosen
 * host once a second and sets _connected. A reply carrying "reload" fetches param.json, then
 * passes the stage CSV URL to Profile with reload_map_parts, which fetches each map-parts file
 * into debugMapPartsString.
 */
using UnityEngine;
using System;


using Object = UnityEngine.Object;

using MiniJSON;
using Reflection = System.Reflection;
using System.Collections.Generic;

public class DebugMenu : DebugMenuBase
{   
	/// <summary>
	/// Tab index in toolbar label order: 0 PARAM, 1 SERVER, 2 SYSTEM.
	/// </summary>
	private int _select_tab = 0;

	/// <summary>
	/// Written only by proc_server: reset to false after each finished ping, and true only on an
	/// "ok" result.
	/// </summary>
	private bool _connected;

	private Vector2 _scrollpos = new Vector2(0.0f, 0.0f);

	private GUIStyle _valueStyle = null;
	private GUIStyle _buttonStyle = null;	

	/// <summary>
	/// Per-property entry: the PropertyInfo used to read and write ParamManager.param, an optional
	/// description, the value type that selects int or float arithmetic, and the button step.
	/// </summary>
	private class Props
	{
		private	string							_name;
		private	Reflection.PropertyInfo			_info;
		private string							_desc;
		private Type							_valueType;
		private float							_valueInc;
		
		public	 string							name { get{ return _name;} }
		public 	 Reflection.PropertyInfo		info { get{ return _info;} }
		public	 string							desc { get{ return _desc;} set{ _desc = value;} }
		public 	 Type							valueType { get{ return _valueType;} set{ _valueType = value;} }		
		public 	 float							valueInc { get{ return _valueInc;} set{ _valueInc = value;} }


		/// <summary>
		/// Defaults are an empty description, Int32 and a step of 1; make_params overwrites them
		/// from Param's companion fields.
		/// </summary>
		public Props(string name, Reflection.PropertyInfo info){
			_name = name;
			_info = info;
			_desc = string.Empty;
			_valueType = typeof(System.Int32);
			_valueInc = 1.0f;
		}
	}
	
	private Props[]		_props;

	/// <summary>
	/// Fixed at 40, so the PARAM step buttons are 80 wide and the repeat buttons 120.
	/// </summary>
	public static int fontSize{
		get{
			return 40;
		}
	}

	protected override void Awake(){
		base.Awake();
		
		Util.Log ("Awake()");
		callback = delegate_func;
		// Must run before the first draw, because tab_param iterates _props.
		make_params();

        _silentMode = true;
	}

	protected override void Start(){
		base.Start();

		Util.Log ("Start()");		
		// Started by name, so StopCoroutine with the same string can halt the polling loop.
		StartCoroutine("proc_server");
	}

	protected override void Update(){
        App.pauseDebug(isPausing);
	}

    public static bool isPausing {
		get{ return DebugMenuBase._instance.isWakeup; }
	}

	private void delegate_func(int id){
		make_style();
				
		// The tab drawn in this pass is the one held before Toolbar runs, so a click changes the
		// content on the next GUI event.
		int select = _select_tab;
		_select_tab = GUILayout.Toolbar(_select_tab, new string[]{"PARAM", "SERVER", "SYSTEM"}, _boxstyle);
		
		if(select == 0){

			tab_param();			
		} else if(select == 1){
			
			tab_server();
		} else if(select == 2){

			tab_system();
		}
	}

	private void tab_param(){
		
		Param param = ParamManager.param;
		
    	_scrollpos = GUILayout.BeginScrollView(_scrollpos);

		foreach(Props p in _props){			
			GUILayout.BeginVertical();
			
			GUILayout.BeginHorizontal();


			GUIStyle textStyle = new GUIStyle ();
			textStyle.fontSize = fontSize;
			textStyle.normal.textColor = new Color(1f, 1f, 1f, 1f);
			GUILayout.Label(p.name, textStyle, GUILayout.ExpandWidth(false));

			GUILayout.Space(20);

			GUILayout.Label(p.desc, textStyle, GUILayout.ExpandWidth(false));

			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label(p.info.GetValue(param, null).ToString(), _valueStyle, GUILayout.Width(200));				

			// At most one step is applied per pass; a later button that fires overwrites an
			// earlier one.
			float change = 0;

			textStyle = new GUIStyle ("button");
			textStyle.fontSize = fontSize;
			textStyle.fixedWidth = fontSize * 2;
			if(GUILayout.Button("-", textStyle)){
				change = -p.valueInc;
			}

			if(GUILayout.Button("+", textStyle)){
				change = p.valueInc;
			}

			textStyle.fixedWidth = fontSize * 3;
			// RepeatButton returns true on every GUI event while it is held, so Re- and Re+ keep
			// stepping, unlike the single-click - and +.
			if(GUILayout.RepeatButton("Re-", textStyle)){
				change = -p.valueInc;
			}

			if(GUILayout.RepeatButton("Re+", textStyle)){
				change = p.valueInc;
			}

			// The step is truncated for int properties: a step of 2.5 adds 2, and a step below 1
			// adds 0. Float properties add it exactly: 1.0 with step 0.1 becomes 1.1. Properties
			// of other types are shown but never changed.
			if(change != 0){
				Util.Log(p.valueType);
				if(p.valueType == typeof(System.Int32)){
					p.info.SetValue(param, (int)p.info.GetValue(param, null) + (int)change, null);
				}else if(p.valueType == typeof(System.Single)){
					p.info.SetValue(param, (float)p.info.GetValue(param, null) + change, null);
				}
			}

			GUILayout.EndHorizontal();
			
			GUILayout.EndVertical();
			
			GUILayout.Space(20);
		}
				
		GUILayout.EndScrollView();

		// The first touch's movement is added to the offset after the scroll view closes, so the
		// drag shows on the next pass.
		if(Input.touchCount > 0){
			Touch t = Input.touches[0];
			if(t.phase == TouchPhase.Moved){
				_scrollpos += t.deltaPosition;
			}
		}
	}
	
	private void tab_server(){      

		// Keypad buttons are a twentieth of the screen height: 54 when screenHeight is 1080.
		menuButtonHeight = DebugMenuBase.screenHeight / 20f;

	
		// Read row by row: -2 draws an empty gap, -1 the backspace key, and 0 to 9 the digit keys.
		int[,] numbers = new int[,]{
			{ 7, 8, 9},
			{ 4, 5, 6},
			{ 1, 2, 3},
			{-2, 0,-1},
		};


		if(_connected){
			GUILayout.Label("Server status: CONNECTED");
		}else{
			GUILayout.Label("Server status: DISCONNECTED");			
		}

		GUILayout.Label(_ipaddr, _valueStyle);

		int hitnumber = 999; //整数ならボタンを押したかどうか、マイナスならBackButton

		for(int y = 0; y < numbers.GetLength(0); y++){
			GUILayout.BeginHorizontal();
			for(int x = 0; x < numbers.GetLength(1); x++){
				if(numbers[y, x] < -1){
					GUILayout.Label("", GUILayout.Height(32));
					
				}else if(numbers[y, x] < 0){

					if(GUILayout.Button ("<X", _buttonStyle, GUILayout.Height (menuButtonHeight))) {
						int length = _ipaddr.Length;
						if (length > 0) {
							_ipaddr = _ipaddr.Remove (length - 1, 1);
						}
						hitnumber = numbers [y, x];
					}
				
				}else{
					if(GUILayout.Button(numbers[y, x].ToString(), _buttonStyle, GUILayout.Height(menuButtonHeight))){
						// Digits beyond three are dropped, so the starting "000" must be cleared
						// first: three backspaces, then 0, 1, 2 gives "012", which proc_server
						// polls as host 12.
						if(_ipaddr.Length < 3){
							_ipaddr += numbers[y, x].ToString();
						}
						hitnumber = numbers[y, x];
					}
				}
			}
			GUILayout.EndHorizontal();
		}

		if(hitnumber != 999){

		}
	}
	
	
	private void tab_system(){

	}

	private void make_style(){
		if(_valueStyle == null){
			_valueStyle = new GUIStyle();
			_valueStyle.fontSize = fontSize;
			_valueStyle.alignment = TextAnchor.MiddleCenter;
			_valueStyle.normal.textColor = _valueStyleFG;
			_valueStyle.normal.background = _valueStyleBG;				
		}

		if(_buttonStyle == null){
			_buttonStyle = new GUIStyle("button");
			// Button text scales with the screen: a screenHeight of 1280 gives size 40.
			_buttonStyle.fontSize = (int)DebugMenuBase.screenHeight / 32;
		}
	}

	/// <summary>
	/// Finds Param's public properties by reflection and reads optional public fields named
	/// _&lt;Name&gt;Desc and _&lt;Name&gt;Inc; a missing field keeps the default.
	/// </summary>
	private void make_params(){
		Reflection.PropertyInfo[] properties = typeof(Param).GetProperties();		
		_props = new Props[properties.Length];

		for(int i = 0; i < properties.Length; i++){
			string name = properties[i].Name;

			_props[i] = new Props(name, properties[i]);

			Reflection.FieldInfo fin = typeof(Param).GetField("_"+name+"Desc");
			if(fin != null){
				_props[i].desc = (string)fin.GetValue(typeof(Param));
			}
			
			_props[i].valueType = properties[i].PropertyType;

			Reflection.FieldInfo incf = typeof(Param).GetField("_"+name+"Inc");
			Util.Log(incf);
			if(incf != null){
				// The unboxing cast needs the _<Name>Inc field to hold a float; an int or double
				// field throws InvalidCastException.
				_props[i].valueInc = (float)incf.GetValue(typeof(Param));
			}

		}
	}

    /// <summary>
    /// Map-parts JSON text keyed by the parts number as a string, such as "12".
    /// </summary>
    public static System.Collections.Hashtable debugMapPartsString = new System.Collections.Hashtable();

    private const int kPORT = 3753;
    // The LAN server's address without its last octet, which the server tab types in.
    public static string lanAddressPrefix = "http://192.168.0.";
    /// <summary>
    /// Static, so the typed digits outlive this instance; the initial "000" is never polled.
    /// </summary>
    private static string _ipaddr = "000";

    private System.Collections.IEnumerator proc_server(){
        while(true){
            int addr;
            int.TryParse(_ipaddr, out addr);
            // Only a full three-digit entry is polled, and 0 and 255 are skipped; a failed parse
            // leaves addr at 0, so it is skipped too. Values such as 300 are still sent.
            if(_ipaddr.Length == 3 && addr != 0 && addr != 255){
                WWW www = new WWW(lanAddressPrefix + addr + ":"+kPORT + "/api?ping");
                yield return(www);
                // Cleared after every finished request, so a network error or an unexpected reply
                // shows DISCONNECTED.
                _connected = false;
                if(string.IsNullOrEmpty(www.error) ){
                    Util.Log(www.text);
                    Dictionary<string, object> r = Json.Deserialize(www.text) as Dictionary<string, object>;
                    Util.Log(r);
                    // A reply that is not a JSON object, or has no result, leaves it disconnected.
                    if(r != null && r.ContainsKey("result") && "ok".Equals(r["result"])){
                        _connected = true;
                    }
                    // Checked apart from the ok test: any object reply with a reload key triggers
                    // a reload, and the loop waits for reload_param before its one-second pause.
                    if(r != null && r.ContainsKey("reload")){
                        yield return StartCoroutine(reload_param(addr));
                    }
                }
            }
            yield return new WaitForSeconds(1);
        }        
    }

    private int _reload_count = 0;

    private System.Collections.IEnumerator reload_param(int addr){
        Util.Log("RELOAD");
        
        // _reload_count in the query string changes between reloads, so each reload requests a
        // different URL.
        WWW www = new WWW(lanAddressPrefix + addr + ":"+kPORT + "/param.json?" + _reload_count);
        yield return www;
        if(string.IsNullOrEmpty(www.error)){
            Dictionary<string, object> r = Json.Deserialize(www.text) as Dictionary<string, object>;
            Util.Log(r);
            // Applied only on a successful download; a failed param.json still goes on to the
            // stage CSV.
            ParamManager.ApplyParams(r);
        }

        
        string url = lanAddressPrefix + addr + ":"+kPORT + "/stageparam.csv?" + _reload_count;
        Profile.DebugStageParamReload(url, reload_map_parts);        
    }


    private void reload_map_parts(){
        // マップパーツの読み直し
        List<int> partsNoList = new List<int>();
        // リロードするNo決定
        foreach(StageData stageData in Profile.playerData.stageDatas){
            // For every stage and every slot below MAP_PARTS_ALL, the max, mid and min pollution
            // parts numbers are added unless already listed, in first-seen order: slot values 3, 3
            // and 5 add 3 and 5 once each.
            for(int i=0; i<StageDataBase.MAP_PARTS_ALL; i++){
                bool hitflag = false;
                foreach(int partsNo in partsNoList){
                    if(partsNo == stageData.master.mapPartsPollutionMaxNo[i]){
                        hitflag = true;
                        break;
                    }
                }
                if(!hitflag)partsNoList.Add(stageData.master.mapPartsPollutionMaxNo[i]);

                hitflag = false;
                foreach(int partsNo in partsNoList){
                    if(partsNo == stageData.master.mapPartsPollutionMidNo[i]){
                        hitflag = true;
                        break;
                    }
                }
                if(!hitflag)partsNoList.Add(stageData.master.mapPartsPollutionMidNo[i]);
                

                hitflag = false;
                foreach(int partsNo in partsNoList){
                    if(partsNo == stageData.master.mapPartsPollutionMinNo[i]){
                        hitflag = true;
                        break;
                    }
                }
                if(!hitflag)partsNoList.Add(stageData.master.mapPartsPollutionMinNo[i]);

            }
        }
        // Uses the keypad entry as it is now, not the address that started the reload.
        int addr = int.Parse(_ipaddr);

        foreach(int partsNo in partsNoList){
            string url = lanAddressPrefix + addr + ":" + kPORT + "/map_parts/map_parts" + partsNo + ".json?" + _reload_count;
            // Copied so each callback stores its own parts number rather than the loop variable.
            int parts_no = partsNo;
            LoadStreamingAssetsFile.LoadStart(url, (json_string)=>{
                // Stored as each download finishes, in any order; a later reload overwrites the
                // same key.
                debugMapPartsString[parts_no.ToString()] = json_string;
                Debug.Log(parts_no.ToString() + " " + json_string);
            });
        }

        // Advanced only after all map-parts requests are issued, so one reload's param, CSV and
        // map URLs share a count.
        _reload_count += 1;
    }

    
}
