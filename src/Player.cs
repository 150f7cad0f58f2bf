/*
 * Drives the runner character through a per-frame action state machine. The states are wait,
 * opening run, run, jump, slide, boss mode and crash, and each moving state adds the distance
 * travelled to Profile.tempData. All movement goes through four TweenPosition slots restarted by
 * set_tween_postion. Collisions reported by the loaded model go to on_player_hit, which lands the
 * player on an obstacle, sidesteps a lane or ends the game. The signal_game_* methods and the
 * public Run/Jump/FlyLow/MoveLane calls switch states. The first Player to wake is exposed as the
 * static instance.
 */
using System;
using System.Collections;
using UnityEngine;

public class Player : OreMonoBehaviour
{
    private static readonly string ANIME_PARAM_IDLE          = "Idle";
    private static readonly string ANIME_PARAM_JUMP_START    = "JumpStart";
    private static readonly string ANIME_PARAM_JUMP_END      = "JumpEnd";
    private static readonly string ANIME_PARAM_SLIDING_START = "SlidingStart";
    private static readonly string ANIME_PARAM_SLIDING_END   = "SlidingEnd";
    private static readonly string ANIME_PARAM_SUCTION_START = "SuctionStart";
    private static readonly string ANIME_PARAM_SUCTION_END   = "SuctionEnd";
    private static readonly string ANIME_PARAM_RUNNING_L     = "Running_L";
    private static readonly string ANIME_PARAM_RUNNING_R     = "Running_R";
    private static readonly string ANIME_PARAM_CRASH_START   = "CrashStart";
    private static readonly string ANIME_PARAM_CRASH_END     = "CrashEnd";

    private enum ANIME_STATE
    {
        Idle,
        Jump,
        Sliding,
        Suction,
        Running,
        Crash,
    };

    private static readonly float POSTION_Y = 2.0f;
    private static readonly float POSTION_Z = 0.9f;
    /// <summary>
    /// Camera x per lane, indexed by (int)LaneType. Lanes run 1 to 3 (on_player_hit never steps to
    /// 0 or 4), matching the ±6 body positions used by move_to_current_lane.
    /// </summary>
    public  static readonly float[] LANE_MOVE_CAMERA_X = { 0.0f, -6.0f, 0.0f, 6.0f };

    [SerializeField] private Ground            _ground;
    [SerializeField] private CameraController  _camera_controller;
    [SerializeField] private GameObject        _up_down_object;
    [SerializeField] private GameObject        _gravity_object;

    /// <summary>
    /// Slots used by set_tween_postion: 0 moves the player sideways, 1 moves the up/down object
    /// (jump and slide), 2 starts from the camera controller's position, and 3 lifts the gravity
    /// object onto obstacles.
    /// </summary>
    [SerializeField] private TweenPosition[]   _tween_positions;
    /// <summary>
    /// Curve 0 is the default; the jump uses 1 going up and 2 coming down, and lane moves use 1.
    /// </summary>
    [SerializeField] private AnimationCurve[]  _animation_curve;

    /// <summary>
    /// Set in boss mode so that hits on FallDownBuilding objects no longer end the game.
    /// </summary>
    private bool         _ignore_falldown;

    public LaneType laneType { get { return _lane_type; } }
    /// <summary>
    /// True for the whole jump, including its descent, which ends with Run().
    /// </summary>
    public bool isJump { get { return actionNow == (Action)act_jump; } }

    private static Player _instance;
    public  static Player instance { get { return _instance; } }

    public    Action          onGameOver;
    private   GameObject      _model_obj;
    private   LaneType        _lane_type = LaneType.Center;
    private   ANIME_STATE     _anime_state;
    private   Vector3         _camera_start_pos;
    /// <summary>
    /// True while the player stands on top of an obstacle; act_run keeps it in step with a downward
    /// sphere cast.
    /// </summary>
    private   bool            _is_geton;

    protected override void Awake()
    {
        base.Awake();
        // Later Players still run but are not exposed through instance.
        if (_instance == null) {
            _instance = this;
        }

        // The model loads in a coroutine, so no collisions are reported until load_model finishes.
        StartCoroutine(load_model());
        reset();
    }

    protected override void Start()
    {
        base.Start();
        transform.position = new Vector3(0, POSTION_Y, POSTION_Z);
        transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
    }

    protected override void Update()
    {
        base.Update();
        action();
    }

    void OnDestroy()
    {
        // Clears the static slot only if it points here, so destroying an unregistered Player
        // leaves the registered one in place.
        if (_instance == this) {
            _instance = null;
        }
    }

    IEnumerator load_model()
    {
        // The model number comes from profile data, so this polls each fixed-update step until
        // that data exists.
        while (Profile.playerData == null) {
            yield return new WaitForFixedUpdate();
        }
        _model_obj = Util.InstantiateGameObject("Models/Characters/Ply_charaB_" + Profile.playerData.fileModelNo);
        // Parented under the up/down object so that jump and slide tweens carry the model.
        _model_obj.transform.parent = _up_down_object.transform;
        _model_obj.transform.localPosition = Vector3.zero;
        _model_obj.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 180f, 0f));
        transform.localRotation = Quaternion.Euler (new Vector3 (0f, 180f, 0f));
        // Collisions on the model's collider are routed to on_player_hit.
        CheckCollider check_collider = CheckCollider.AddScript (_model_obj);
        check_collider.OnCollisionEnterCallBack = on_player_hit;
    }

    public void UpgradeModel()
    {
        // Unity cannot start a coroutine on an inactive object, so an inactive player keeps its
        // old model.
        if (gameObject.activeSelf) {
            Destroy (_model_obj);
            StartCoroutine (load_model ());
        }
    }

    public void reset()
    {
        // The queued action takes effect on the next action() call from Update.
        actionNext = act_wait;
    }

    void act_wait()
    {
        if (actionIsFirst) {
        }
    }

    void act_opening_run()
    {
        if (actionIsFirst) {
        }

        // During the opening, distance goes to openingDistance instead: e.g. a converted speed of
        // 20 with a 0.02 s delta adds 0.4.
        double distance = Util.ConvertKMHToMS(_ground.speed) * AppTime.deltaTime[(int)AppTime.Type.Playing];
        Profile.tempData.openingDistance += distance;
    }

    void act_run()
    {
        if (actionIsFirst) {
            // Re-centres on the stored lane each time running resumes, e.g. after a jump, a slide
            // or boss mode.
            move_to_current_lane (0.125f, 6.0f, null, true);
        }

        double distance = Util.ConvertKMHToMS(_ground.speed) * AppTime.deltaTime[(int)AppTime.Type.Playing];
        Profile.tempData.distance += distance;
        if (_is_geton) {
            RaycastHit hit;
            // When nothing is found below, the gravity object eases back to 0 over 0.2 s and
            // standing ends.
            if (!check_geton (out hit)) {
                set_tween_postion (3, _gravity_object.transform.localPosition, new Vector3 (0f, 0f, 0f), 0.2f);
                _is_geton = false;
            }

            if (_is_geton) {
                // Follows the obstacle top by moving the gravity object to the hit height relative
                // to the player.
                set_tween_postion (3, _gravity_object.transform.localPosition, new Vector3 (0f, hit.point.y - transform.position.y, 0f), 0.1f);
            }
        }
    }


    void act_jump()
    {
        if (actionIsFirst) {
            SoundManager.PlaySE ("se_jump");
            change_animator (ANIME_PARAM_JUMP_START, ANIME_STATE.Jump);
            // Two chained halves: rise to y 5 over jumpTime/2 on curve 1, then fall to 0 over
            // jumpTime/2 after a 0.01 s delay on curve 2, then Run. E.g. jumpTime 0.8 gives 0.4 s
            // each way.
            set_tween_postion (1, _up_down_object.transform.localPosition, new Vector3 (0f, 5f, 0f), ParamManager.param.jumpTime / 2f, 0f, 1, () =>
            {
                change_animator (ANIME_PARAM_JUMP_END, ANIME_STATE.Idle);
                set_tween_postion (1, _up_down_object.transform.localPosition, new Vector3 (0f, 0f, 0f), ParamManager.param.jumpTime / 2f, 0.01f, 2, () =>
                {
                    Run ();
                });
            });
        }

        double distance = Util.ConvertKMHToMS(_ground.speed) * AppTime.deltaTime[(int)AppTime.Type.Playing];
        Profile.tempData.distance += distance;
    }

    void act_flylow()
    {
        if (actionIsFirst) {
            SoundManager.PlaySE ("se_sliding");
            change_animator (ANIME_PARAM_SLIDING_START, ANIME_STATE.Sliding);
            set_tween_postion (1, _up_down_object.transform.localPosition, new Vector3 (0, -1f, 0f), 0.15f);
            // The remaining slide time is kept in tempData and counted down only from the next
            // frame; at 0 or below the player rises back and runs.
            Profile.tempData.playerSlidingTime = ParamManager.param.slidingTime;
        } else {
            Profile.tempData.playerSlidingTime -= AppTime.deltaTime[(int)AppTime.Type.Playing];
            if (Profile.tempData.playerSlidingTime <= 0.0f) {
                change_animator (ANIME_PARAM_SLIDING_END, ANIME_STATE.Idle);
                set_tween_postion (1, _up_down_object.transform.localPosition, new Vector3 (0f, 0f, 0f), 0.15f);
                Run ();
            }
        }

        double distance = Util.ConvertKMHToMS(_ground.speed) * AppTime.deltaTime[(int)AppTime.Type.Playing];
        Profile.tempData.distance += distance;
    }

    void act_boss_mode()
    {
        if (actionIsFirst) {
            // Moves to x -6, the Left lane body position, without changing _lane_type, so the next
            // act_run goes back to the stored lane.
            Vector3 endPos = transform.localPosition;
            endPos.x = -6.0f;
            endPos.y = POSTION_Y;
            set_tween_postion (0, transform.localPosition, endPos, 0.5f, 0f);
            set_tween_postion (1, _up_down_object.transform.localPosition, Vector3.zero, 0.5f, 0f);
        }
    }

    void act_crash()
    {
        if (actionIsFirst) {
            // Deactivating the object stops Update and this component's coroutines, which freezes
            // the state machine.
            gameObject.SetActive (false);
        }
    }

    void signal_game_opening()
    {
        reset();
        actionNext = act_opening_run;
    }

    void signal_game_playing()
    {
        Run();
    }

    void signal_game_boss_mode()
    {
        _ignore_falldown = true;
        actionNext = act_boss_mode;
    }

    void signal_game_vacuum_mode()
    {
        // Leaving boss mode makes FallDownBuilding hits fatal again.
        _ignore_falldown = false;
        Run();
    }

    void Idling()
    {
        actionNext = act_wait;
    }

    public void Run()
    {
        actionNext = act_run;
    }

    public void Jump()
    {
        actionNext = act_jump;
    }

    public void FlyLow()
    {
        actionNext = act_flylow;
    }

    delegate void TweenOnFinish();
    /// <summary>
    /// Restarts slot no to run from `from` to `to`. The transform is snapped to `from` first, so
    /// the tween starts there even if the slot was mid-flight. Passing null for on_finish leaves
    /// the slot with no finish handler.
    /// </summary>
    void set_tween_postion(int no, Vector3 from, Vector3 to, float duration, float delay = 0, int curve_no = 0, Action on_finish = null)
    {
        _tween_positions[no].transform.localPosition = from;
        _tween_positions[no].from = from;
        _tween_positions[no].to = to;
        _tween_positions[no].duration = duration;
        _tween_positions[no].delay = delay;
        _tween_positions[no].ResetToBeginning();
        _tween_positions[no].Play (true);
        _tween_positions[no].animationCurve = _animation_curve[curve_no];

        // f is built even when on_finish is null, but it is registered only when on_finish is not
        // null.
        TweenOnFinish f = () => { on_finish(); };
        // Clearing before adding drops an earlier call's handler, so it cannot run when this tween
        // ends.
        _tween_positions[no].onFinished.Clear ();
        if (on_finish != null) {
            _tween_positions[no].SetOnFinished (f.Invoke);
        }
    }

    void on_player_hit(Collision collision)
    {
        // Skips colliders without a parent, since every test below reads the parent's name, and
        // skips every hit once a collision game over is set.
        if (collision.transform.parent == null || GameManager.isGameOver == GameManager.GameOverType.Collision) {
            return;
        }
        if (collision.transform.parent.name.StartsWith ("obstacle")) {
            // A contact normal pointing up means the player came down on the obstacle's top: drop
            // the jump offset, raise the gravity object to the contact height and then resume
            // running.
            if (collision.contacts [0].normal.y >= 0.99f) {
                set_tween_postion (1, _up_down_object.transform.localPosition, new Vector3 (0f, 0f, 0f), 0.1f);
                set_tween_postion (3, _gravity_object.transform.localPosition, new Vector3 (0f, collision.contacts [0].point.y - transform.position.y, 0f), 0.1f, 0f, 0, () => {
                    Run ();
                });
                _is_geton = true;
                return;
            } else if (collision.contacts [0].normal.z >= -0.9f) {
                if (collision.contacts [0].normal.x < 0f) {
                    MoveLane (_lane_type - 1 == 0 ? _lane_type : (LaneType) ((int) _lane_type - 1), 0.125f, null);
                } else if (collision.contacts [0].normal.x > 0f) {
                    MoveLane ((int) _lane_type + 1 == 4 ? _lane_type : (LaneType) ((int) _lane_type + 1), 0.125f, null);
                }
                return;
            }
        }

        // An obstacle hit whose normal.z is below -0.9 counts as head-on.
        bool is_head_on = collision.transform.parent.name.StartsWith("obstacle") && collision.contacts[0].normal.z < -0.9f;
        // FallDownBuilding hits are fatal unless boss mode has set _ignore_falldown.
        if (is_head_on || (collision.transform.tag == "FallDownBuilding" && !_ignore_falldown)) {
            Util.CallAction(onGameOver);
            GameManager.isGameOver = GameManager.GameOverType.Collision;
            SoundManager.PlaySE("se_Clash");
            actionNext = act_crash;
            // Disabling the model's box collider stops further collision reports after the crash.
            BoxCollider boxCollider = GetComponentInChildren<CheckCollider> ().GetComponent<BoxCollider> ();
            boxCollider.enabled = false;
            GameObject particle = GameObject.Instantiate (GroundObject.instance.obstacleHitParticle);
            particle.transform.localPosition = collision.contacts [0].point;
        }
    }

    public void MoveLane(LaneType lane_type, float time, Action on_finish)
    {
        // Asking for the outer lane the player already occupies plays a bump. On Right, for
        // example, the camera goes to 7.2 over time/2 and the body to 7. Both then return to 6,
        // with the camera taking time/2 and the body time.
        if (lane_type == LaneType.Left || lane_type == LaneType.Right) {
            if (_lane_type == lane_type) {
                _camera_controller.SetPosition (
                    new Vector3 (LANE_MOVE_CAMERA_X [(int)_lane_type] * 1.2f, ParamManager.param.cameraPositonY, ParamManager.param.cameraPositonZ),
                    time / 2f);

                move_to_current_lane (time, 7.0f, () =>
                {
                    _camera_controller.SetPosition (
                        new Vector3 (LANE_MOVE_CAMERA_X [(int)_lane_type], ParamManager.param.cameraPositonY, ParamManager.param.cameraPositonZ),
                        time / 2f);

                    move_to_current_lane (time, 6.0f, on_finish, false);
                }, false);
                return;
            }
        }
        // The lane is stored first because move_to_current_lane reads _lane_type to find its
        // target.
        _lane_type = lane_type;
        move_to_current_lane (time, 6.0f, on_finish, true);
    }

    /// <summary>
    /// Tweens the body to the lane's x (-move_x, 0 or move_x) in time seconds on curve 1, picking
    /// the running animation by direction; nothing changes when already there. With
    /// _is_camrera_move set, the camera also tweens to the lane and is snapped to the exact value
    /// when done.
    /// </summary>
    void move_to_current_lane(float time, float move_x = 6f, Action on_finish = null, bool _is_camrera_move = true)
    {
        Vector3 lanePos = transform.localPosition;
        if (_lane_type == LaneType.Left) {
            lanePos.x = -move_x;
        } else if (_lane_type == LaneType.Right) {
            lanePos.x = move_x;
        } else {
            lanePos.x = 0.0f;
        }
        if (transform.localPosition.x < lanePos.x) {
            change_animator (ANIME_PARAM_RUNNING_R, ANIME_STATE.Running);
        } else if (transform.localPosition.x > lanePos.x) {
            change_animator (ANIME_PARAM_RUNNING_L, ANIME_STATE.Running);
        }
        set_tween_postion (0, transform.localPosition, lanePos, time, 0.0f, 1, () =>
        {
            Util.CallAction (on_finish);
        });
        if (_is_camrera_move) {
            set_tween_postion (2, _camera_controller.position,
                new Vector3 (
                        LANE_MOVE_CAMERA_X [(int)_lane_type],
                        ParamManager.param.cameraPositonY,
                        ParamManager.param.cameraPositonZ),
                     time,
                    0.0f,
                    1,
                    () => {
                        _camera_controller.position = new Vector3 (
                        LANE_MOVE_CAMERA_X [(int)_lane_type],
                        ParamManager.param.cameraPositonY,
                        ParamManager.param.cameraPositonZ);
                    });
        }
    }

    /// <summary>
    /// After a 0.01 s wait, sets the camera to the current lane's x over 0.06 s.
    /// </summary>
    IEnumerator wait_camera_move()
    {
        yield return new WaitForSeconds(0.01f);
        _camera_controller.SetPosition( new Vector3(LANE_MOVE_CAMERA_X[(int)_lane_type], ParamManager.param.cameraPositonY, ParamManager.param.cameraPositonZ), 0.06f);
    }

    public void PlayAnimeSuction()
    {
        // Suction can start only from Idle.
        if (_anime_state != ANIME_STATE.Suction && _anime_state == ANIME_STATE.Idle) {
            change_animator(ANIME_PARAM_SUCTION_START, ANIME_STATE.Suction);
            StartCoroutine(end_anime_suction());
        }
    }

    /// <summary>
    /// Polls every 0.2 s until vacuuming stops or another state replaces Suction. It then ends
    /// suction if that is still the state, or re-issues Idle if the state is already Idle.
    /// </summary>
    IEnumerator end_anime_suction()
    {
        while (GroundObject.IsVacuumTrash() && _anime_state == ANIME_STATE.Suction) {
            yield return new WaitForSeconds(0.2f);
        }
        if (_anime_state == ANIME_STATE.Suction) {
            change_animator(ANIME_PARAM_SUCTION_END, ANIME_STATE.Idle);
        } else if (_anime_state == ANIME_STATE.Idle) {
            change_animator(ANIME_PARAM_IDLE, ANIME_STATE.Idle);
        }
    }

    /// <summary>
    /// Records the state only, with two guards: once Crash, only Crash is accepted, and Running is
    /// accepted only from Idle or Running, so a lane change during a jump or a slide keeps that
    /// state.
    /// </summary>
    void change_animator(string trigger, ANIME_STATE state)
    {
        if (_anime_state == ANIME_STATE.Crash && state != ANIME_STATE.Crash) {
            return;
        }
        if (state == ANIME_STATE.Running && _anime_state != ANIME_STATE.Idle && _anime_state != ANIME_STATE.Running) {
            return;
        }
        _anime_state = state;
    }

    /// <summary>
    /// Casts a sphere down from the model box collider's world centre, with radius half the box's z
    /// size, and returns true at the first hit whose parent is named obstacle. hit then holds that
    /// hit; with no match it holds the last hit examined, or a default if there were none.
    /// </summary>
    bool check_geton(out RaycastHit hit)
    {
        BoxCollider boxCollider = GetComponentInChildren<CheckCollider> ().GetComponent<BoxCollider> ();
        Vector3 center = boxCollider.transform.TransformPoint (boxCollider.center);
        RaycastHit[] hits = Physics.SphereCastAll (center, boxCollider.size.z / 2f, Vector3.down);
        hit = new RaycastHit ();
        foreach (RaycastHit h in hits) {
            hit = h;
            if (h.collider.transform.parent.name.StartsWith ("obstacle")) {
                return true;
            }
        }
        return false;
    }
}
