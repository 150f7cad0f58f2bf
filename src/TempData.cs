/// <summary>
/// Data of the current run only; Profile.ResetTempData makes a new one.
/// </summary>
public class TempData
{
    public int hp = 0;
    public double distance = 0;
    public double openingDistance = 0;
    public int kiraKira = 0;
    public int bossDestroyStage = 0;
    public float playerSlidingTime = 0f;
    // 0..100
    public float vacuumPower = 100f;
    // StageData.PollutionStage as int.
    public int pollutionStage = 0;
    public float startPollutionLevel = 0f;

    // One decimal, as StageData.airPollutionText.
    public string startPollutionLevelText { get { return string.Format("{0:f1}", startPollutionLevel); } }
}
