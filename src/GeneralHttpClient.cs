/*
 * Base HTTP client: it builds a WWW request with overridable headers and runs a coroutine that
 * waits up to 15 seconds. The coroutine then records success, timeout or error in _request_status
 * for a subclass to read. On timeout, the error callback receives a response built by
 * create_time_out_response.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GeneralHttpClient {
    /// <summary>
    /// Stays None while a request is in flight; call_api moves it to Sucess or Error.
    /// </summary>
    protected enum RequestStatus{
        None,
        Sucess,
        Error,
    }   
 
    protected const string STATUS_KEY = "status";
    protected const string CODE_KEY = "code";
    protected const string MESSAGE_KEY = "message";

    protected const float DEFAULT_TIME_OUT = 15.0f;

    protected RequestStatus _request_status;        
    protected ConnectionHelper _helper;
    protected string _error_string = string.Empty;

    protected class HttpRequestData{
        public readonly string apiName;
        public readonly Hashtable param;
        public readonly Action<Hashtable> compCallback;
        public readonly Action<Hashtable> errorCallback;

       
      
        public HttpRequestData(string api_name, Hashtable param, Action<Hashtable> comp_callback, Action<Hashtable> error_callback){
            apiName = api_name;
            this.param = param;
            this.compCallback = comp_callback;
            this.errorCallback = error_callback;
        }
    }
       

    public GeneralHttpClient(){
        _helper = ConnectionHelper.GetInstance();
        _request_status = RequestStatus.None;
    }


    protected WWW make_www_request(string url, byte[] request_byte){
        WWWForm form = new WWWForm();

        // Starts from a new WWWForm's default headers; sending a byte body makes the request a
        // POST.
        Dictionary<string, string> headers = modify_header(form.headers);

        return new WWW(url, request_byte, headers);
    }

    protected virtual Dictionary<string, string> modify_header(Dictionary<string, string> headers){
        
        return headers;
    }

    protected IEnumerator call_api(WWW www, Action<Hashtable> on_error){

        _error_string = string.Empty;
        float elapsed_time = 0f;

        // Elapsed time adds Time.deltaTime each frame, so the limit follows the game's time scale.
        while (! www.isDone && elapsed_time < DEFAULT_TIME_OUT) {
            elapsed_time += Time.deltaTime;
            yield return null;
        }


        if (! www.isDone) {
            //タイムアウトエラー                    
            _request_status = RequestStatus.Error;

            Debug.LogError("www Time Out!");

            _error_string = "time-out";

            Util.CallActionWithParam<Hashtable>(on_error, create_time_out_response());
            yield break;
        }
        if (www.error != null) {
            _request_status = RequestStatus.Error;
            Debug.LogError("www.error" + www.error);

            // Any WWW error is recorded as "404", whatever the actual error text says.
            _error_string = "404";
            yield break;
        }

        _request_status = RequestStatus.Sucess;
    }

    protected Hashtable create_time_out_response(){
        Hashtable ret =  new Hashtable();
        // Shaped like a server status so GetStatusCode reads APIErrorCode.Time_Out from
        // status.code.
        ret.Add(STATUS_KEY, new Hashtable(){{CODE_KEY, APIErrorCode.Time_Out}, {MESSAGE_KEY, "Time Out!"}});

        return ret;
    }

 
    protected Dictionary<string, string> convert_hash_table_to_dictionary(Hashtable hash){
    
        Dictionary<string, string> dic = new Dictionary<string, string>();      
        // Every key and value must be a string; any other type throws InvalidCastException.
        foreach(string key in hash.Keys){         
            dic.Add(key, (string)hash[key]);            
        }
        
        return dic;
    }   
        
}
