// Stand-in for the NGUI plug-in: TweenPosition, tweens transform.localPosition.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    /// <summary>
    /// With a duration of 0 or less, the position is set at the next Update here, whereas NGUI sets
    /// it at once.
    /// </summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var tween = go.GetComponent<TweenPosition>();
        if (tween == null) tween = go.AddComponent<TweenPosition>();
        tween.from = tween.transform.localPosition;
        tween.to = pos;
        tween.Restart(duration);
        return tween;
    }

    protected override void Sample(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}
