using System.Collections.Generic;

/// <summary>
/// Saved player progress; ClassWriter saves and loads the public fields.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public int _score = 0;
    public int _hiScore = 0;
    public int _hp = 0;
    public int _playCount = 0;
    public float _topSpeed = 0f;
    // Model number 1..UpgradeManager.UPGRADE_MAX.
    public int _modelNo = 1;
    public List<StageData> stageDatas = new List<StageData>();

    // The model number as three digits, e.g. 1 gives "001".
    public string fileModelNo { get { return string.Format("{0:000}", _modelNo); } }
}
