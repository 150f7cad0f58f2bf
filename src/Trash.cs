/*
 * Road item that scrolls toward the player and, once vacuumed, flies to the player and is
 * destroyed. Create assembles the object, trigger collider, gravity-free rigidbody and model, and
 * init sets the lane offset and starts a loop that calls action at each end of frame. init sets
 * actionNext to act_on_ground and SetVacuumInit switches it to act_vacuum, which on arrival
 * credits KiraKira or HP items and ends the vacuum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trash : OnRoadObjectBehaviour {
    int _trash_set_no;
    public int trashSetNo { get { return _trash_set_no; } }

    LaneType _trash_lane;
    public LaneType trashLane { get { return _trash_lane; } }

    bool _is_throw = false;    // trueの場合、もうプレーンの外にあってもDestroyしない。
    public bool isThrow { get { return _is_throw; } set { _is_throw = value; } }

    MapCellType _map_cell_type; // 種類を保存しておく
    float _move_point;
    Vector3 _throw_start_pos;   // 投げる時の開始座標

    public static Trash Create(Transform parent, float road_pos, MapCellType type, int trash_set_no, LaneType trash_lane) {
        GameObject go = new GameObject("trash" + trash_set_no);
        go.layer = 12;

        Trash trash = go.AddComponent<Trash>();

        BoxCollider collider = go.AddComponent<BoxCollider>();
        collider.size = new Vector3(1.5f, 1.5f, 1.5f);
        collider.center = new Vector3(0.0f, 0.7f, 0.0f);
        collider.isTrigger = true;

        Rigidbody body = go.AddComponent<Rigidbody>();
        body.useGravity = false;

        go.transform.parent = parent;

        trash.init(type, road_pos, trash_set_no, trash_lane);

        // The model prefab is picked by the MapCellType's integer value and placed three times
        // larger under the item at zero offset.
        GameObject model_go = GameObject.Instantiate(GroundObject.instance.roadObject[(int)type]);
        model_go.GetComponentInChildren<Renderer>().sortingLayerName = "Trash";
        model_go.transform.parent = go.transform;
        model_go.transform.localScale = new Vector3(3, 3, 3);
        model_go.transform.localPosition = Vector3.zero;

        return trash;
    }

    private void init(MapCellType type, float road_pos, int trash_set_no, LaneType trash_lane) {
        _map_cell_type = type;
        _trash_set_no = trash_set_no;
        _trash_lane = trash_lane;

        roadPos = road_pos;
        swing = 0;
        // Lane sets the sideways offset: Left is -1.5, Right is 1.5 and any other lane stays 0.
        if (trash_lane == LaneType.Left) {
            swing = -1.5f;
        } else if (trash_lane == LaneType.Right) {
            swing = 1.5f;
        }

        actionNext = act_on_ground;
        StartCoroutine(main_loop());
    }

    protected override void Start() {
        base.Start();
    }

    /// <summary>
    /// The empty override keeps the base Update body from running; movement happens only through
    /// main_loop.
    /// </summary>
    protected override void Update() {
    }

    IEnumerator main_loop() {
        while (true) {
            action();
            yield return new WaitForEndOfFrame();
        }
    }

    private void act_on_ground() {
        // Road position shrinks each frame by speed times the Playing clock's frame time.
        roadPos -= ground.speedPerSecond * AppTime.deltaTime[(int)AppTime.Type.Playing];
        transform.localPosition = calc_position();

        if (_is_throw == false) {
            // Unless thrown, the item is destroyed once its road position passes -1.5.
            if (roadPos < -1.5f) {
                Destroy(gameObject);
            }
        }
    }

    private void act_vacuum() {
        // Moves linearly from the start point toward one unit behind the player on z by
        // _move_point, plus a downward offset of 0.7 times Util.Math.Parabola of progress clamped
        // to 1.
        transform.localPosition = _throw_start_pos + (Player.instance.transform.localPosition + new Vector3(0.0f, 0.0f, -1.0f) - _throw_start_pos) * _move_point + new Vector3(0.0f, -0.7f * Util.Math.Parabola(_move_point > 1 ? 1 : _move_point), 0.0f);

        // At 4 per second, progress passes 1 after about 0.25 seconds of Playing time.
        _move_point += 4.0f * AppTime.deltaTime[(int)AppTime.Type.Playing]; // 値が大きいほど投げる時間が少なくなる
        if (_move_point > 1) {   // この値になったら終了
            if (_map_cell_type == MapCellType.Set_KiraKira) {
                Profile.tempData.kiraKira++;
                SoundManager.PlaySE("se_item_small");
            }
            // HP items raise both the player data HP and the temporary per-run tally.
            if (_map_cell_type == MapCellType.Set_HP) {
                Profile.playerData._hp++;
                Profile.tempData.hp++;
                SoundManager.PlaySE("se_item_big");
            }
            VacuumArea.instance.VacuumEnd();
            Destroy(gameObject);
        }
    }

    public void SetVacuumInit() {
        _throw_start_pos = transform.localPosition;
        _move_point = 0;
        create_trail();
        var collider = GetComponent<BoxCollider>();
        // The collider stops being a trigger for the flight.
        collider.isTrigger = false;
        actionNext = act_vacuum;
    }

    private void create_trail() {
        GameObject go = GameObject.Instantiate(GroundObject.instance.trailItemObject);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
    }
}
