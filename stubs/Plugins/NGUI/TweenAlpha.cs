// Stand-in for the NGUI plug-in: TweenAlpha, tweens the alpha of the UIWidget on the same object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIWidget _widget;

    private UIWidget widget
    {
        get
        {
            if (_widget == null) _widget = GetComponent<UIWidget>();
            return _widget;
        }
    }

    /// <summary>
    /// With a duration of 0 or less, the target alpha is set only at the next Update in this stub,
    /// whereas NGUI sets it at once.
    /// </summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var tween = go.GetComponent<TweenAlpha>();
        if (tween == null) tween = go.AddComponent<TweenAlpha>();
        tween.from = tween.widget != null ? tween.widget.alpha : 1f;
        tween.to = alpha;
        tween.Restart(duration);
        return tween;
    }

    protected override void Sample(float factor)
    {
        if (widget != null) widget.alpha = from + (to - from) * factor;
    }
}
