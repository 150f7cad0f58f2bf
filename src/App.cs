/*
 * Unity component kept as one registered instance: the first App to run Awake is stored statically
 * and sets the localization language, and any later copy destroys its own component. Each frame
 * Update writes the product of two static factors, set by pause and pauseDebug, to Time.timeScale,
 * and every 30th frame it forces a garbage collection. Static bgmPlay goes through the registered
 * instance, so it needs an App that has already woken. parse_options reads options.txt and
 * dispatches each line by its first field.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class App : MonoBehaviour
{
	private static App instance ;

	public const string JP = "Japanese";
	public const string EN = "English";

	static void updateTimeScale()
	{
		// Each factor is only ever set to 0 or 1, so the scale is 1 unless either pause is on;
		// pause(true) gives 1 * 0 = 0.
		Time.timeScale = _timeDebugMenu * _timePause;
	}

	void Awake()
	{
		Application.targetFrameRate = 60;
		
		lock (this)
		{
			if (instance == null)
			{
				instance = this;
				initialize();
			}
			else
			{
				// Destroy(this) removes just this component, and the duplicate's GameObject stays.
				Destroy(this);
			}
		}
	}

	private void initialize()
	{
		set_up_localization();
	}

	void OnDestroy()
	{
		lock (this)
		{
			// A destroyed duplicate must not clear the registered instance.
			if (instance == this)
			{
				finalize();
				instance = null;
			}
		}
	}
	
	private void finalize()
	{

	}
	

	void Start()
	{
		adf.RankingManager.Login( null );
	}
	
	void Update()
	{
		updateTimeScale();

		
		if ( Time.frameCount % 30 == 0) {
			System.GC.Collect ();
		}
	}

	void parse_options()
	{
		Util.Log (Application.streamingAssetsPath);

		try
		{
			using (Stream stream = new FileStream(Application.streamingAssetsPath + "/options.txt", FileMode.Open, FileAccess.Read))
			{
				StreamReader reader = new StreamReader(stream);
				string sLine;
				while ((sLine = reader.ReadLine()) != null)
				{
					if (!string.IsNullOrEmpty(sLine))
					{
						// Runs of tabs or spaces count as one separator, so "entry  a" gives
						// ["entry","a"]; lines with fewer than two fields are skipped.
						string[] oneData = sLine.Split (new char[]{'\t', ' '}, System.StringSplitOptions.RemoveEmptyEntries);
						if( 2 <= oneData.Length)
						{
							parse_option( oneData );
						}
					}
				}
			}
		}
		catch (System.Exception)
		{
		}
	}
	void parse_option( string[] opt )
	{
		System.Collections.Hashtable ht = new System.Collections.Hashtable();
		
		
		System.Action<string[]> act = parse_option_entry;
		ht.Add("entry", act);
		
		foreach (string s in opt)
		{
			Util.Log( s );
		}
		// Once a line; a line whose first field has no handler is skipped.
		System.Action<string[]> handler = ( System.Action<string[]> )ht[ opt[0] ];
		if( handler != null ){
			handler.Invoke( opt );
		}
	}
	
	void parse_option_entry( string[] opt )
	{
		Util.Log( opt[1] );
	}


	IEnumerator test()
	{
		yield return new WaitForSeconds( 2 );
	}

	private static float _timeDebugMenu = 1.0f;

	private static float _timePause     = 1.0f;


	public static void bgmPlay( UnityEngine.Object obj )
	{
		instance.GetComponent<AudioSource>().clip = (AudioClip)obj;
		instance.GetComponent<AudioSource>().Play();
	}

	public static void pauseDebug( bool f )
	{
		if( f )
			_timeDebugMenu = 0;
		else
			_timeDebugMenu = 1;
	}
	public static void pause( bool f )
	{
		if( f )
			_timePause = 0;
		else
			_timePause = 1;
	}

	private static void set_up_localization()
	{
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			Localization.language = JP;
		}
		else
		{
			Localization.language = JP;
		}
	}
}
