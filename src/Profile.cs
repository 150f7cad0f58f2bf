using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's saved data, the stage table and the current run's data.
/// </summary>
public class Profile : MonoBehaviour
{
    private const string STAGE_PARAM_FILE = "stageparam.csv";

    private static Profile _instance = null;

    private PlayerData _player_data = null;
    private SystemData _system_data = null;
    private TempData _temp_data = null;
    private StageData _play_stage_data = null;
    private bool _is_load = false;

    public static PlayerData playerData { get { return (_instance != null) ? _instance._player_data : null; } }
    public static SystemData systemData { get { return (_instance != null) ? _instance._system_data : null; } }
    public static TempData tempData { get { return (_instance != null) ? _instance._temp_data : null; } }
    public static StageData playStageData { get { return (_instance != null) ? _instance._play_stage_data : null; } }
    public static bool isLoad { get { return _instance != null && _instance._is_load; } }

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(this);
            return;
        }
        _instance = this;

        _player_data = (PlayerData)ClassWriter.LoadFile(new PlayerData(), FileName.playerData);
        _system_data = (SystemData)ClassWriter.LoadFile(new SystemData(), "SystemData");
        LoadStreamingAssetsFile.LoadStart(STAGE_PARAM_FILE, set_stage_masters);

        _play_stage_data = _player_data.stageDatas[0];
        ResetTempData();
        _is_load = true;
    }

    void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    public static void ResetTempData()
    {
        TempData temp = new TempData();
        float pollution = playStageData.airPollution;
        if (pollution >= ParamManager.param.pollutionParam1)
        {
            temp.pollutionStage = (int)StageData.PollutionStage.MAX;
        }
        else if (pollution >= ParamManager.param.pollutionParam2)
        {
            temp.pollutionStage = (int)StageData.PollutionStage.MIDDLE;
        }
        else
        {
            temp.pollutionStage = (int)StageData.PollutionStage.MIN;
        }
        temp.startPollutionLevel = pollution;
        temp.vacuumPower = 100f;
        _instance._temp_data = temp;
    }

    /// <summary>
    /// Reads the stage table again from url (the debug menu's reload), then calls cbk.
    /// </summary>
    public static void DebugStageParamReload(string url, Action cbk)
    {
        LoadStreamingAssetsFile.LoadStart(url, (text) =>
        {
            _instance.set_stage_masters(text);
            cbk();
        });
    }

    /// <summary>
    /// Each row after the header is one stage; saved stages keep their progress and get the row
    /// of the same position as master, new rows become new stages.
    /// </summary>
    private void set_stage_masters(string csv)
    {
        string[] lines = csv.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        List<StageData> stage_datas = _player_data.stageDatas;
        for (int i = 1; i < lines.Length; i++)
        {
            StageDataBase master = new StageDataBase(new List<string>(lines[i].Split(',')));
            if (i - 1 < stage_datas.Count)
            {
                stage_datas[i - 1].SetMaster(master);
            }
            else
            {
                stage_datas.Add(new StageData(master));
            }
        }
    }
}
