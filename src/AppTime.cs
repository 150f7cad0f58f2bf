using UnityEngine;

/// <summary>
/// Frame time per clock type; each type has its own scale on top of Time.deltaTime.
/// </summary>
public static class AppTime
{
    public enum Type
    {
        System = 0,
        UI,
        Effect,
        Playing,
        AnimeScore,
        Max,
    }

    private static float[] _scale = { 1f, 1f, 1f, 1f, 1f };
    private static float[] _delta_time = new float[(int)Type.Max];
    private static int _frame = -1;

    // Refreshed once a frame on first use.
    public static float[] deltaTime
    {
        get
        {
            if (_frame != Time.frameCount)
            {
                _frame = Time.frameCount;
                for (int i = 0; i < _delta_time.Length; i++) _delta_time[i] = Time.deltaTime * _scale[i];
            }
            return _delta_time;
        }
    }

    public static void ResetScale()
    {
        for (int i = 0; i < _scale.Length; i++) _scale[i] = 1f;
        _frame = -1;
    }
}
