/// <summary>
/// Saved settings; ClassWriter saves and loads the public fields.
/// </summary>
[System.Serializable]
public class SystemData
{
    public bool _volumeBgm = true;
    public bool _volumeSE = true;
}
