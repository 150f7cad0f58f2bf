/*
 * Wraps one HttpClient call in a coroutine that a caller can yield on, then read isError and
 * response. Each helper serves one call; a second Call logs an error and ends at once.
 */
using UnityEngine;
using System.Collections;

public class HttpClientHelper {
	
	private bool _is_done = false;

	public bool isDone{
		get{
			return _is_done;
		}
	}
	
	private bool _is_error = false;
	public bool isError{
			get{
			return _is_error;
		}		
	}
	
	
	private Hashtable _response;
	public Hashtable response{
		get{
			return _response;
		}
	}
	
	private bool _is_called = false;
	
	public IEnumerator Call(string apiName, Hashtable param){
	
		if(_is_called){
			
			Debug.LogError("already called!");
			yield break;
		}
		
		_is_called = true;
		
		call_api(apiName, param);
		
		// Ends once either callback sets _is_done; the error callback also sets isError.
		while(_is_done == false){
			yield return null;
		}
		
	}
		
	private void call_api(string apiName, Hashtable param){		
		
		HttpClient client = new HttpClient();
		client.CallAPI(apiName, param, on_complete, on_error);					
	}
    
	private void on_complete(Hashtable response){		
		_response = response;
		_is_done = true;
	}

    private void on_error(Hashtable response){
        _is_error = true;
        _response = response;
        _is_done = true;
    }

	

}
