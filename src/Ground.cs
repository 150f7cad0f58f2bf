using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// The road: its scroll speed and the map of obstacles and trash laid on it.
/// </summary>
public class Ground : MonoBehaviour
{
    // Road x per unit of swing: a swing of 1.5 lies under the side lanes at x = +-6.
    private const float SWING_TO_X = 4.0f;

    private static Ground _instance = null;
    public static Ground Instance { get { return _instance; } }

    private float _top_speed = 0f;
    private float _speed = 0f;

    // km/h; 0 until the run starts.
    public float topSpeed { get { return _top_speed; } set { _top_speed = value; } }
    // km/h, follows topSpeed.
    public float speed { get { return _speed; } }
    // m/s
    public float speedPerSecond { get { return Util.ConvertKMHToMS(_speed); } }

    void Awake()
    {
        if (_instance == null) _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    void Update()
    {
        _speed = _top_speed;
    }

    // The road runs along +z from the player.
    public Vector3 calc_pos(float roadpos, float swing)
    {
        return new Vector3(swing * SWING_TO_X, 0f, roadpos);
    }

    /// <summary>
    /// Lays the current stage's map parts one after the other from startDropDistance on, a row every
    /// mapPartsInterval; each row holds [left, center, right] cells of MapCellType numbers or -1.
    /// </summary>
    public void LoadMap()
    {
        int[] parts_no = Profile.playStageData.currentMapPartsNo;
        float road_pos = ParamManager.param.startDropDistance;
        for (int set_no = 0; set_no < parts_no.Length; set_no++)
        {
            string json = DebugMenu.debugMapPartsString[parts_no[set_no].ToString()] as string;
            if (json == null)
            {
                LoadStreamingAssetsFile.LoadStart("map_parts/map_parts" + parts_no[set_no] + ".json", (text) => { json = text; });
            }
            foreach (object row in (List<object>)Json.Deserialize(json))
            {
                List<object> cells = (List<object>)row;
                for (int i = 0; i < cells.Count; i++)
                {
                    int cell = Util.ToInt(cells[i]);
                    if (cell < 0) continue;
                    LaneType lane = (LaneType)(i + 1);
                    if (cell == (int)MapCellType.Set_KiraKira || cell == (int)MapCellType.Set_HP)
                    {
                        Trash.Create(transform, road_pos, (MapCellType)cell, set_no, lane);
                    }
                    else
                    {
                        Obstacle.Create(transform, road_pos, (MapCellType)cell, set_no, lane);
                    }
                }
                road_pos += ParamManager.param.mapPartsInterval;
            }
        }
    }
}
