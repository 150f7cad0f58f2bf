// Stand-in for the NGUI plug-in: UITweener, the base of the tween components.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public AnimationCurve animationCurve;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float _time;
    private bool _forward = true;

    // Sets the value for a factor (0 = from, 1 = to).
    protected abstract void Sample(float factor);

    public void ResetToBeginning()
    {
        _time = 0f;
        Sample(_forward ? 0f : 1f);
    }

    public void Play(bool forward)
    {
        _forward = forward;
        enabled = true;
    }

    public void SetOnFinished(EventDelegate.Callback callback)
    {
        EventDelegate.Set(onFinished, callback);
    }

    protected void Restart(float newDuration)
    {
        duration = newDuration;
        _time = 0f;
        _forward = true;
        enabled = true;
    }

    protected void Update()
    {
        _time += Time.deltaTime;
        float t = _time - delay;
        if (t < 0f) return;
        float f = duration > 0f ? Mathf.Clamp01(t / duration) : 1f;
        if (f < 1f)
        {
            if (!_forward) f = 1f - f;
            Sample(animationCurve != null ? animationCurve.Evaluate(f) : f);
            return;
        }
        Sample(_forward ? 1f : 0f);
        enabled = false;
        // A callback may begin this tweener again; that new run is left as it is.
        EventDelegate.Execute(onFinished);
    }
}
