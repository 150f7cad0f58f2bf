/*
 * Spawns and moves a road obstacle. Create builds a GameObject named "obstacle" plus the set
 * number, attaches this component and instantiates the cell type's model under it with its render
 * order set. init stores the cell type, lane and road position, picks a lateral swing for the lane
 * and starts main_loop, which calls action() every frame. The queued on-ground action moves
 * roadPos toward and past the player, and destroys the object once it is far enough behind.
 * Player's collision and ground checks recognise obstacles by the "obstacle" name prefix.
 */
using System.Collections;
using UnityEngine;
using System;

public class Obstacle : OnRoadObjectBehaviour
{
    /// <summary>
    /// Indexed by (int)MapCellType; the value is used for all three axes of the model's localScale.
    /// </summary>
    static readonly float[] OBSTACLE_SCALE = { 0.0f, 0.0f, 0.0f, 1.0f, 1.0f, 1.0f };

    private MapCellType _cell_type;
    private int _set_no;
    private LaneType _lane;
    private bool _is_moving;
    /// <summary>
    /// Rows are MapCellType values and columns are the lane minus one, so the three columns serve
    /// lanes 1 to 3. In the last three rows, lane 1 swings to -1.5, lane 2 to 0 and lane 3 to 1.5.
    /// </summary>
    private readonly float[,] SWING_LIST = {
        {  0.0f, 0.0f, 0.0f }, // DROP_NORMAL
        {  0.0f, 0.0f, 0.0f }, // DROP_DARK
        {  0.0f, 0.0f, 0.0f }, // WALL
        { -1.5f, 0.0f, 1.5f }, // SAND_DORODORO
        { -1.5f, 0.0f, 1.5f }, // SAND_DIRT
        { -1.5f, 0.0f, 1.5f }, // SAND_PIPE
    };

    /// <summary>
    /// Per cell type, enables the extra approach speed in act_on_ground; all six entries start
    /// false.
    /// </summary>
    static private bool[] IS_OBSTACLE_SPEED = new bool[6];

    public MapCellType cellType { get { return _cell_type; } }
    public int setNo { get { return _set_no; } }
    public LaneType lane { get { return _lane; } }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Left empty without calling base.Update, so the per-frame action runs only from main_loop.
    /// </summary>
    protected override void Update()
    {
    }

    /// <summary>
    /// The name doubles as a type tag: Player treats any collider whose parent name starts with
    /// "obstacle" as an obstacle. init runs before the model is attached.
    /// </summary>
    public static Obstacle Create(Transform parent, float road_pos, MapCellType cell_type, int set_no, LaneType lane)
    {
        GameObject parentObject = new GameObject("obstacle" + set_no);
        Obstacle obs = parentObject.AddComponent<Obstacle>();
        parentObject.transform.parent = parent;
        obs.init(cell_type, road_pos, set_no, lane);

        // The model prefab is chosen by the cell type's integer value.
        GameObject modelObject = GameObject.Instantiate(GroundObject.instance.roadObject[(int)cell_type]);
        foreach (Renderer child in modelObject.GetComponentsInChildren<Renderer>()) {
            child.sortingLayerName = "Obstacle";
            // Particle renderers get order 1, so they draw over the mesh renderers (order 0) in
            // the same Obstacle layer.
            if (child.GetComponent<ParticleSystem>() != null) {
                child.sortingOrder = 1;
            } else {
                child.sortingOrder = 0;
            }
        }

        modelObject.transform.parent = parentObject.transform;
        modelObject.transform.localScale = new Vector3(OBSTACLE_SCALE[(int)cell_type], OBSTACLE_SCALE[(int)cell_type], OBSTACLE_SCALE[(int)cell_type]);
        modelObject.transform.localPosition = Vector3.zero;
        return obs;
    }

    private void init(MapCellType cell_type, float road_pos, int set_no, LaneType lane)
    {
        _cell_type = cell_type;
        _set_no    = set_no;
        _lane      = lane;
        roadPos    = road_pos;
        // Lanes are numbered from 1, so subtracting one gives the 0-based column; a lane value of
        // 0 would index -1 and throw.
        swing      = SWING_LIST[(int)cell_type, (int)_lane-1];
        // actionNext only queues the action; the action() calls in main_loop run it.
        actionNext = act_on_ground;

        StartCoroutine(main_loop());
    }

    /// <summary>
    /// Runs action() after rendering, once per frame, until the object is destroyed.
    /// </summary>
    IEnumerator main_loop()
    {
        while (true) {
            action();
            yield return new WaitForEndOfFrame();
        }
    }

    public bool isMoving { get { return _is_moving; } }

    void act_on_ground()
    {
        // Scroll toward the player: e.g. speedPerSecond 30 with a 0.02 s Playing delta lowers
        // roadPos by 0.6 this frame.
        roadPos -= ground.speedPerSecond * AppTime.deltaTime[(int)AppTime.Type.Playing];
        // Within 60 units, an obstacle whose type flag is set also closes in by carRunSpeed per
        // frame and reports isMoving.
        if (IS_OBSTACLE_SPEED[(int)_cell_type] && roadPos < 60.0f) {
            roadPos += -ParamManager.param.carRunSpeed;
            _is_moving = true;
        } else {
            _is_moving = false;
        }

        transform.localPosition = calc_position();
        // Once 8 units behind, the obstacle is removed, which also ends main_loop.
        if (roadPos < -8.0f) {
            Destroy(gameObject);
        }
    }
}
