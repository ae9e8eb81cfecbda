// Stand-in for NGUI's tweens (TweenPosition, TweenRotation, TweenScale). Each moves its own
// object's transform from `from` to `to` over `duration` seconds of unscaled time and lands exactly
// on the end. Unlike NGUI, a tween waits for PlayForward or PlayReverse instead of playing on start.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;
    int _direction;

    public void PlayForward()
    {
        if (tweenFactor < 1f) _direction = 1;
    }

    public void PlayReverse()
    {
        if (tweenFactor > 0f) _direction = -1;
    }

    public void ResetToBeginning()
    {
        tweenFactor = 0f;
        Sample(0f);
    }

    void Update()
    {
        if (_direction == 0) return;
        tweenFactor = Mathf.Lerp(0f, 1f, tweenFactor + _direction * Time.unscaledDeltaTime / duration);
        Sample(tweenFactor);
        if (tweenFactor == 0f || tweenFactor == 1f) _direction = 0;
    }

    protected abstract void Sample(float factor);

    protected static Vector3 Lerp(Vector3 from, Vector3 to, float factor) =>
        factor >= 1f ? to : factor <= 0f ? from : from + (to - from) * factor;
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float factor) => transform.localPosition = Lerp(from, to, factor);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float factor) => transform.localEulerAngles = Lerp(from, to, factor);
}

public class TweenScale : UITweener
{
    public Vector3 from, to = Vector3.one;
    protected override void Sample(float factor) => transform.localScale = Lerp(from, to, factor);
}
