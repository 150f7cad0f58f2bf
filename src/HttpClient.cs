/*
 * Game API client: CallAPI adds shared fields, then a coroutine on ConnectionHelper encrypts the
 * parameters, posts them with a Basic Authorization header and waits on the base polling. A 200
 * response is decrypted and parsed, adjusts TimeManager, and reaches the completion callback; any
 * other status goes to the error callback. If a response lists master ids, the completion is held
 * until a getMaster request stores the newest last-modified seconds in a file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HttpClient: GeneralHttpClient {

    private const string API_NAME_KEY = "api_name";
    private const string PARAM_KEY = "param";
    private const string ON_COMP_KEY = "on_comp";
    private const string ON_ERROR_KEY = "on_error";
    private const string LAST_MOD_KEY = "LAST-MODIFIED";
    private const string MASTER_KEY = "master";

    private const string GET_MASTER = "getMaster";

    public const int SUCCESS_CODE = 200;
    
    
	/// <summary>
	/// One slot per client instance; a later held completion replaces an earlier one.
	/// </summary>
	private Action _on_comp_update_master;

    private static bool _key_received = false;
    
    
    
    public HttpClient(){
        // The static value is read from the file only while it is still 0; later clients reuse it.
        _last_modified_sec = restore_last_modified_sec();      
    }


    
    /// <summary>
    /// masterデータ最終更新時間(aws側)からの経過時間
    /// </summary>
    private static long _last_modified_sec =  0;

	/// <summary>
	/// Updates the last modified sec.
	/// 最終更新日時の更新
	/// </summary>
	/// <param name="modifed_sec">Modifed sec.</param>
	private void update_last_modified_sec(long modifed_sec){
		// Keeps the value from going backwards: a time older than the stored one is ignored.
		if(modifed_sec > _last_modified_sec){
			_last_modified_sec = modifed_sec;			
		}				
	}

    /// <summary>
    /// Restores the last modified sec.
    /// 以前の最終更新日時をファイルから復元する。
    /// </summary>
    /// <returns>The last modified sec.</returns>
    private long restore_last_modified_sec(){
            
        if(_last_modified_sec > 0){
            return _last_modified_sec;
        }
        
        string str = FileManager.Read(FileName.MasterUpdatedSec);      
        
        if(str == null || str == string.Empty) return 0;
        
        return Util.ToLong(str);
    }







    /// <summary>
    /// Gets the status code.
    /// 通信結果のステータスコードを取得する。
    /// </summary>
    /// <returns>The status code.</returns>
    /// <param name="response">Response.</param>
    public static int GetStatusCode(Hashtable response){
                
        // A null response counts as 500, and a response without a status entry counts as 200.
        if(response == null)
            return 500;
        
        if(!response.ContainsKey(STATUS_KEY))
            return SUCCESS_CODE;
        
        Hashtable status = (Hashtable)response[STATUS_KEY];
        return Util.ToInt(status[CODE_KEY]);
        
    }
	

    /// <summary>
    /// Calls the API.
    /// APIを呼び出す
    /// </summary>
    /// <param name="api_name">Api name.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="comp_callback">Comp callback.</param>
    /// <param name="error_callback">Error callback.</param>
    public void     CallAPI(string api_name, Hashtable param, Action<Hashtable> comp_callback, Action<Hashtable> error_callback){
        
        // Shared fields are written into the caller's own table; a null table is sent without
        // them.
        if(param != null){
            add_default_param(param);
        }
        
        HttpRequestData request =  new HttpRequestData(api_name, param, comp_callback, error_callback);
        _helper.StartCoroutine(call_api(request));
    }
        

    private void display_error_and_retry(HttpRequestData request){
        Debug.LogError("display_error_and_retry is called");
    }


    protected override Dictionary<string, string> modify_header(Dictionary<string, string> headers){
             
            headers.Add("Authorization",  "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("BASIC_AUTH_USER:BASIC_AUTH_PASSWORD")));
    
            return headers;
    }
        

    /// <summary>
    /// Calls the API.
    /// 実際にAPIを呼ぶ。
    /// </summary>
    /// <returns>The API.</returns>
    /// <param name="request">Request.</param>
    private IEnumerator call_api(HttpRequestData request){

        _request_status = RequestStatus.None;

        string param_str = Util.Stringify(request.param);

        byte[] request_byte = Encryptor.EncryptAPIRequest(param_str);

		Debug.Log ("API request:" + request.apiName + "   param:" + Util.Stringify (request.param));

		// The API name becomes the page, so "getMaster" requests the server URL plus
		// "getMaster.html".
		string url = TRURL.GetHttpServerURL() + request.apiName + ".html";

        WWW www = make_www_request(url, request_byte);
        _helper.StartCoroutine(call_api(www, request.errorCallback));

		// The base coroutine sets _request_status; this loop checks it each frame until it leaves
		// None.
		while (_request_status == RequestStatus.None) {
			yield return null;
		}

        // On timeout the base has already passed its timeout response to the error callback; here
        // the request is only disposed and logged.
        if (_request_status == RequestStatus.Error) {
     
			// WWWでのエラー発生時
            www.Dispose();
            display_error_and_retry(request);
            yield break;
        }

		
        string response_text = Encryptor.DecryptAPIResponse(www.bytes);
        
        Hashtable response = (Hashtable) Util.Parse(response_text);
        www.Dispose();

		Debug.Log ("API Response:" + Util.Stringify (response));

        //API通信が成功したかどうかのチェック
        if(GetStatusCode(response) == SUCCESS_CODE) {
            TimeManager.AdjustClientTime(response);               
            Action<Hashtable> on_comp = request.compCallback;
               
            bool is_get_master = GET_MASTER.Equals(request.apiName);
                
            // getMaster's own response is excluded, so a master update never starts another one.
            if(response.ContainsKey(MASTER_KEY) && !is_get_master){
                _on_comp_update_master = () => {
                    handle_callback(on_comp, response);
                };
                update_master_in_list(get_master_id_list(response));
               
            }else{
                handle_callback(on_comp, response);
            }
               
        }else{
            //失敗時のコールバックを呼ぶ
            Util.CallActionWithParam<Hashtable>(request.errorCallback, response);
        }               
    }
	
	private void handle_callback(Action<Hashtable> cbk, Hashtable response){       		

		if(GetStatusCode(response) != SUCCESS_CODE){			
			return;
		}
		
		Util.CallActionWithParam<Hashtable>(cbk, response);
	}
       
    private List<int> get_master_id_list(Hashtable response){
       
        IList master_list = (IList)response[MASTER_KEY];
        
        List<int> lst = new List<int>();
        
        // Each entry is unboxed as int, so a boxed value of any other numeric type throws
        // InvalidCastException.
        foreach(int n in master_list){
            lst.Add(n);   
        }
        
        return lst;        
    } 

    private void update_master_in_list(List<int> master_list){
        Hashtable param = new Hashtable();
        param["ids"] = master_list;
        // The held completion runs once getMaster has answered and its time is stored.
        CallAPI(GET_MASTER, param, (response) => {
            update_last_modified_sec(Util.ToLong(response[LAST_MOD_KEY]));
            // Writes the stored value, which keeps the larger of the old and new times.
            FileManager.Write(FileName.MasterUpdatedSec, _last_modified_sec.ToString());
            Util.CallAction(_on_comp_update_master);
        }, null);
    }
	
	/// <summary>
	/// Adds the default parameter.
	/// 共通の送信パラメータの追加
	/// </summary>
	/// <param name="param">Parameter.</param>
	private void add_default_param(Hashtable param){
		
		// Every request with a table gets device info, a version tag, a random r value and the
		// stored master update seconds.
		param["device"] = DeviceHandler.device;
		param["loginDevice"] = DeviceHandler.loginDevice;
		param["ver"] = "i1.0.0";
		param["r"] = Util.Rand(1, 9999);
		param["last"] = _last_modified_sec;
		
		
	}
}
