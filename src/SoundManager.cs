using UnityEngine;

/// <summary>
/// サウンド管理マネージャー
/// </summary>
public class SoundManager : MonoBehaviour {

	//インスタンス
	private static SoundManager _instance = null;

	//bgm再生用オーディオ
	private AudioSource _bgm_audio = null;
    //se再生用オーディオ
    private AudioSource _se_audio = null;

    //SEオーディオクリップリスト
    private AudioClip[] _clips = null;

    //BGMのボリューム値
    private float _bgm_volume = 1.0f;
    //SEのボリューム値
    private float _se_volume = 1.0f;

    /// <summary>
	/// 生成時処理
	/// </summary>
    private void Awake(){
		// The first instance wins; any later one removes only this component, so its GameObject
		// and AudioSources stay.
		if(_instance == null){
			_instance = this;
			initialize();
		}else{
			//複数置かれている場合は消す！
			Destroy(this);
		}
	}

	/// <summary>
	/// 破棄前処理
	/// </summary>
	private void OnDestroy(){
		if(_instance == this){
			finalize();

			_instance = null;
		}
	}

	// Use this for initialization
	void Start () {
        // This expects at least two AudioSources on this object: index 0 plays BGM and index 1
        // plays SE; fewer throws an index error.
        AudioSource[] audios = this.GetComponents<AudioSource>();
        _bgm_audio = audios[0];
        _se_audio = audios[1];

        //SEオーディオクリップ読み込み
        load_clips();
    }

    // Update is called once per frame
    void Update () {
	
	}

    //！インスタンスメソッドの変わりに静的メソッドを使用！
    ////////////////////////////////////////////////////

    /// <summary>
    /// BGMの再生
    /// </summary>
    /// <param name="name">name.</param>
    public static void PlayBGM(string name){
		// Unlike PlaySE, this has no null check and throws if no SoundManager exists.
		_instance.play_bgm (name);
	}

    /// <summary>
	/// BGMの停止
	/// </summary>
	public static void StopBGM(){
		_instance.stop_bgm ();
	}

    /// <summary>
	/// BGMの音量設定
	/// </summary>
	public static void VolumeBGM( float volume ){
		_instance._bgm_volume = volume;
		if( _instance._bgm_audio != null ) _instance._bgm_audio.volume = volume;
    }

    /// <summary>
	/// BGMの再生
	/// </summary>
	/// <param name="name">name.</param>
	private void play_bgm(string name){
		//再生中なら再生しない
		if( _bgm_audio.clip != null && _bgm_audio.clip.name == name && _bgm_audio.isPlaying )
			return;
		// The clip is loaded from Resources/BGM by name, and an unknown name is silently ignored.
		AudioClip clip = Resources.Load<AudioClip>("BGM/"+name);
		if(clip != null){
			_bgm_audio.clip = clip;
			_bgm_audio.volume = _bgm_volume;
			_bgm_audio.Play();
		}
	}
	
	/// <summary>
	/// BGMの停止
	/// </summary>
	private void stop_bgm(){
		_bgm_audio.Stop ();
    }

    // ！インスタンスメソッドの変わりに静的メソッドを使用！
    ////////////////////////////////////////////////

    /// <summary>
	/// SEの再生
	/// </summary>
	/// <param name="name">name.</param>
	public static void PlaySE(string name){
        if (_instance == null) return;
		_instance.play_se (name);
	}

    /// <summary>
	/// SEの音量設定
	/// </summary>
	public static void VolumeSE(float volume)
    {
		// The volume is stored even before Start, so it applies at the next play.
		_instance._se_volume = volume;
        if (_instance._se_audio != null) _instance._se_audio.volume = volume;
    }
    
    /// <summary>
	/// SEの再生
	/// </summary>
	/// <param name="name">name.</param>
	private void play_se(string name){
        // Every clip with a matching name plays, so duplicate names play together, and an unknown
        // name plays nothing; this throws if it is called before Start has loaded the clips.
        foreach (var clip in _clips)
        {
            if (clip.name == name)
            {
                _se_audio.volume = _se_volume;
                _se_audio.PlayOneShot(clip);
            }
        }
	}

    /// <summary>
    /// 初期化処理
    /// </summary>
	private void initialize(){
	}

    /// <summary>
    /// 終了処理
    /// </summary>
	private void finalize(){
	}

    /// <summary>
    /// SEオーディオクリップ読み込み
    /// </summary>
    private void load_clips()
    {
        _clips = Resources.LoadAll<AudioClip>("SE");
    }
}
