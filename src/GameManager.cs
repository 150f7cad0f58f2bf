/*
 * Runs one play session of the game scene. init sets up the camera, bloom, time scale and map from
 * ParamManager, then starts main_loop, which goes through the opening, start, playing and
 * game-over phases in order. The phases are linked by shared flags: the start button sets
 * _is_play_start to end the opening, and any code that sets isGameOver to a value other than None
 * ends the playing loop. Named events are queued through RequestEvent, started one at a time from
 * Update as components added by type name, and the ones that report isExit are finalized and
 * removed each frame.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using adf;

/// <summary>
/// GameManager
/// </summary>
public class GameManager : CommonBaseManager
{
    /// <summary>
    /// ゲーム終了の種類。
    /// </summary>
    public enum GameOverType
    {
        /// <summary>
        /// None means the session is still running; game_playing keeps looping while the value
        /// stays None.
        /// </summary>
        None = 0,
        Collision,
    }


#region inspector

    // カメラ操作コントローラ
    [SerializeField] CameraController _camera_controller = null;

    // 地面
    [SerializeField] Ground _ground = null;
    
    // プレイヤー機体
    [SerializeField] Player _player = null;

	// ポーズダイアログの親
    [SerializeField] GameObject _pause_dialog_container = null;

	// ゲームバナー
    [SerializeField] GameBanner _game_banner = null;

    // Result
    [SerializeField] ResultManager _result_manager = null;

    // start
    [SerializeField] GameObject _start_panel = null;

    // pause
    [SerializeField] GameObject _pause_button = null;

    // best_score
    [SerializeField] UILabel _best_score = null;

    // hp
    [SerializeField] UILabel _hp = null;
    #endregion
    
    // ゲームヘッダパネル
    GameHeaderPanel _game_header_panel = default(GameHeaderPanel);

    // ゲームイベントマネージャ
    FixedSizeDequeue<string>  _eventRequest        = new FixedSizeDequeue<string>(16);
    /// <summary>
    /// Kept in step with _eventRequest: RequestEvent pushes to both and Update pops from both, so
    /// the name and the handler at each front belong to the same request. Both queues are created
    /// with size 16.
    /// </summary>
    FixedSizeDequeue<System.Action> _eventRequestHandler = new FixedSizeDequeue<System.Action>(16);
    /// <summary>
    /// The most recently invoked event. Update starts no queued request while it is non-null, and
    /// it is cleared whenever an event is stopped.
    /// </summary>
    StateGameEventBase        _event               = null;

    // ポーズフラグ
	bool _pause_flag = false;
    
    // インスタンス
    static GameManager _instance = null;

    // ポーズフラグ
    public static bool pauseFlag
    {
        // Returns false when no instance is registered, so code outside the game scene reads the
        // game as unpaused; the setter drops writes in that case.
        get
        {
            if (_instance == null) return false;
            return _instance._pause_flag;
        }
        set
        {
            if (_instance != null) _instance._pause_flag = value;
        }
    }
    
    // ゲームオーバーフラグ
    GameOverType _is_game_over = GameOverType.None;
    /// <summary>
    /// Setting a value other than None ends game_playing's loop and sends main_loop into the
    /// game-over phase.
    /// </summary>
    public static GameOverType isGameOver
    {
        get
        {
            if (_instance == null) return GameOverType.None;
            return _instance._is_game_over;
        }
        set
        {
            if (_instance != null) _instance._is_game_over = value;
        }
    }

    /// <summary>
    /// Set only by OnClickStartButton; game_opening polls it every frame.
    /// </summary>
    bool _is_play_start = false;
    public static bool isPlayStart
    {
        get
        {
            if (_instance == null) return false;
            return _instance._is_play_start;
        }
    }

    /// <summary>
    /// Every invoked event that has not been dropped yet. stop_event and stop_all_events scan it to
    /// finalize events and remove them.
    /// </summary>
    List<StateGameEventBase>  _events = new List<StateGameEventBase>();

    void Awake()
    {
        // Stays hidden until the end of game_start, so pausing is unavailable during the opening.
        _pause_button.SetActive(false);

        SceneManager.FadeOutInit();

        // The first GameManager to wake becomes the static instance and later ones leave it
        // unchanged; OnDestroy clears it only for the registered one.
        if (_instance == null) _instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void init()
    {
        base.init();

        // 各パラメータのリセット
        if (Profile.tempData == null) Profile.ResetTempData();

        _start_panel.SetActive(true);
        
        // カメラのリセット
        _camera_controller.reset();
        _camera_controller.position = new Vector3(0f, ParamManager.param.cameraPositonY, ParamManager.param.cameraPositonZ);
        _camera_controller.rotation = Quaternion.Euler(ParamManager.param.cameraRotationX, 0f, 0f);
        _camera_controller.fieldOfView = ParamManager.param.fieldOfView;

        UnityStandardAssets.ImageEffects.BloomOptimized bloomOptimized;
        bloomOptimized = _camera_controller.gameObject.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
        if (bloomOptimized != null)
        {
            bloomOptimized.intensity = ParamManager.param.bloomIntensity;
            bloomOptimized.blurSize = ParamManager.param.bloomSize;
        }
		// 時間速度のリセット
		AppTime.ResetScale();

        // マップのロード
        Ground.Instance.LoadMap();

        // メインループを実行する
        StartCoroutine(main_loop());

        // The banner and the best score and HP labels appear only once at least one play has been
        // counted; game_start raises the count.
        if (Profile.playerData._playCount > 0)
        {
            var id = "ca-app-pub-XXXXXXXXXXXXXXXX/YOUR_BANNER_AD_UNIT_ID";
            if (Application.platform == RuntimePlatform.Android) {
                id = "ca-app-pub-XXXXXXXXXXXXXXXX/YOUR_ANDROID_BANNER_AD_UNIT_ID";
            }
            AdMobManager.ShowBanner(id);

            _best_score.gameObject.SetActive(true);
            _hp.gameObject.SetActive(true);
            _best_score.text = "BEST　" + Profile.playerData._hiScore;
            _hp.text = "HP　" + Profile.playerData._hp;
        }
    }
    

    public static StateGameEventBase GetEventComponent(string name)
    {
        // The as cast yields null when no component with that name is attached.
        return _instance.gameObject.GetComponent("StateGameEvent" + name) as StateGameEventBase;
    }

    /// <summary>
    /// The request waits in the queue until Update finds no current event; the handler becomes that
    /// event's exitHandler.
    /// </summary>
    public static void RequestEvent(string name, System.Action handler)
    {
        _instance._eventRequest.PushBack(name);
        _instance._eventRequestHandler.PushBack(handler);
    }

    public static void RequestEvent(string name)
    {
        RequestEvent(name, null);
    }

    public static void InvokeEvent(string name, System.Action handler)
    {
        // Adds the event as a component on this object, found by the type name "StateGameEvent"
        // plus name. It becomes the current event and is added to _events before EventInitialize
        // runs.
        StateGameEventBase event_mgr
            = _instance.gameObject.AddComponent(System.Type.GetType("StateGameEvent" + name)) as StateGameEventBase;
        _instance._event = event_mgr;
        event_mgr.exitHandler = handler;
        _instance._events.Add(event_mgr);
        event_mgr.EventInitialize();
    }

    public static bool IsEventInvoked(string name)
    {
        if (_instance == null) return false;

        return _instance.gameObject.GetComponent("StateGameEvent" + name) != null;
    }

    public static void StopEvent(string name)
    {
        _instance.stop_event(name);
    }

    public static void StopAllEvents(bool forced)
    {
        _instance.stop_all_events(forced);
    }

    void stop_event(string name)
    {
        var event_mgr = GetEventComponent(name);
        // Only the component found by name is finalized and destroyed. The list pass below then
        // removes every entry whose isExit is true, whether or not its name matches.
        if (event_mgr != null)
        {
            event_mgr.EventFinalize();
            DestroyImmediate(event_mgr);
            _event = null;
        }

        var exit_events = new List<StateGameEventBase>();
        foreach (var ev in _events)
        {
            if (ev.isExit) exit_events.Add(ev);
        }
        while (exit_events.Count > 0)
        {
            _events.Remove(exit_events[0]);
            exit_events.RemoveAt(0);
        }
    }

    void stop_all_events(bool forced)
    {
        foreach (var ev in _events)
        {
            // Without forced, only events that report isExit are finalized and destroyed; with
            // forced, every tracked event is.
            if (!ev.isExit && !forced) continue;
            ev.EventFinalize();
            DestroyImmediate(ev);
            _event = null;
        }
        // Removal happens in a second pass because _events cannot be changed while the foreach
        // above enumerates it.
        var exit_events = new List<StateGameEventBase>();
        foreach (var ev in _events)
        {
            if (ev.isExit || forced) exit_events.Add(ev);
        }
        while (exit_events.Count > 0)
        {
            _events.Remove(exit_events[0]);
            exit_events.RemoveAt(0);
        }
    }
    
    protected void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }
    
    protected override void Update()
    {
        base.Update();

        // At most one queued request starts per frame, and only while no event is current.
        if (_event == null && !_eventRequest.isEmpty)
        {
            string name = _eventRequest.PopFront();
            System.Action handler = _eventRequestHandler.PopFront();
            InvokeEvent(name, handler);
        }

        // Runs every frame, so an event that sets isExit is finalized and destroyed on the next
        // Update.
        StopAllEvents(false);
    }
    

    IEnumerator main_loop()
    {
        yield return new WaitForFixedUpdate();

        SceneManager.FadeOut(0f, 0.4f);

        Util.SendBroadcastMessage("signal_game_opening");
        yield return StartCoroutine(game_opening());
        
        Util.SendBroadcastMessage("signal_game_start");
        yield return StartCoroutine(game_start());
        
        Util.SendBroadcastMessage("signal_game_playing");
        yield return StartCoroutine(game_playing());

        // game_playing returns only after _is_game_over has left None, so every remaining event is
        // force-stopped before the game-over phase.
        StopAllEvents(true);
        if (_is_game_over != GameOverType.None)

        {
            _pause_button.SetActive(false);
            Profile.tempData.bossDestroyStage = 0;
            Util.SendBroadcastMessage("signal_game_over");
            yield return StartCoroutine(game_continue());
        }
    }

    IEnumerator game_opening()
    {
        SoundManager.StopBGM();

		Profile.tempData.openingDistance = 0;

        // Polls once per frame until OnClickStartButton sets the flag.
        while (!_is_play_start)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator game_start()
    {
        Profile.playerData._topSpeed = ParamManager.param.baseSpeed;

		Profile.tempData.distance = 0;
        Profile.playerData._score = 0;
        // The play count stops rising at 999999.
        if (Profile.playerData._playCount < 999999) Profile.playerData._playCount++;

        _ground.topSpeed = ParamManager.param.baseSpeed;
        
        _player.visibility = true;
		
		_game_header_panel = GameHeaderPanel.Create( this.transform );
        yield return new WaitForSeconds(0.1f);
        _pause_button.SetActive(true);
    }

    IEnumerator game_playing()
    {
        SoundManager.PlayBGM("bgm_01");
		_player.Run();

        while (_is_game_over == GameOverType.None)
        {
            // Speed grows linearly with distance up to a cap. For example, baseSpeed 10,
            // speedupScale 0.01 and distance 500 give 10 + 5 = 15, which is used unless maxSpeed
            // is lower.
            Profile.playerData._topSpeed = Mathf.Min(ParamManager.param.baseSpeed
                                                  + (float)(ParamManager.param.speedupScale * Profile.tempData.distance),
                                                           ParamManager.param.maxSpeed);
            _ground.topSpeed = Profile.playerData._topSpeed;
            // Distance counts in whole units of scoreDistance, and each kiraKira adds 10. For
            // example, distance 1234, scoreDistance 10 and kiraKira 3 give 123 + 30 = 153.
            Profile.playerData._score = (int)(Profile.tempData.distance / ParamManager.param.scoreDistance) + Profile.tempData.kiraKira * 10;

            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator game_continue()
    {
        SoundManager.StopBGM();

        _ground.topSpeed = 0f;

        // The score is final at this point because game_playing, which recomputed it each frame,
        // has ended.
        save_play_data();

        // Waits one second before hiding the header and opening the result screen.
        yield return new WaitForSeconds(1);

        _game_header_panel.gameObject.SetActive(false);
        _result_manager.Init();
    }

    public void OnClickStartButton()
    {
        SoundManager.PlaySE("se_tap");
        _is_play_start = true;
        _start_panel.SetActive(false);
    }

    public void OnClickStopButton()
    {
        SoundManager.PlaySE("se_tap");
        // Sets the flag read by pauseFlag and pauses through App before the dialog is shown; the
        // pause button stays hidden while the dialog is up.
        _pause_flag = true;
        App.pause(true);
        _pause_dialog_container.SetActive(true);
        _pause_button.SetActive(false);
    }

    void save_play_data()
    {
        // A new best is stored and reported to the leaderboard only when it beats the old one; the
        // player data file is saved either way.
        if (Profile.playerData._hiScore < Profile.playerData._score)
        {
            Profile.playerData._hiScore = Profile.playerData._score;
            var id = "best_score001";
            // Android reports to its own leaderboard id.
            if (Application.platform == RuntimePlatform.Android) {
                id = "YOUR_ANDROID_LEADERBOARD_ID";
            }
            RankingManager.ReportScore(id, Profile.playerData._hiScore, null);
        }

        ClassWriter.SaveFile(Profile.playerData, FileName.playerData);
    }
}
