// Small replacement for the NGUI library's tweens and UIPlayTween, on the engine stand-in: a tween
// advances by itself each Update while enabled, in unscaled time, and sets alpha, local position or
// local rotation.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    Direction direction = Direction.Forward;

    /// <summary>Applies the tween at factor 0 (from) to 1 (to).</summary>
    protected abstract void Sample(float factor);

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        factor += (int)direction * (duration > 0 ? delta / duration : 1);
        if (style == Style.Loop)
        {
            factor -= (float)System.Math.Floor(factor);
        }
        else if (style == Style.PingPong)
        {
            if (factor > 1) { factor = 2 - factor; direction = Direction.Reverse; }
            if (factor < 0) { factor = -factor; direction = Direction.Forward; }
        }
        else if (factor >= 1 || factor <= 0)
        {
            factor = Mathf.Clamp01(factor);
            Sample(factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        Sample(factor);
    }

    public void Play(bool forward = true)
    {
        direction = forward ? Direction.Forward : Direction.Reverse;
        enabled = true;
    }

    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);

    /// <summary>Puts the tween back at the start of its current direction.</summary>
    public void ResetToBeginning()
    {
        factor = direction == Direction.Reverse ? 1 : 0;
        Sample(factor);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;

    protected override void Sample(float factor)
    {
        float value = from + (to - from) * factor;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = value;
        else GetComponent<UIWidget>().alpha = value;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) => transform.localEulerAngles = Vector3.Lerp(from, to, factor);
}

/// <summary>Plays the tweens of a target and runs onFinished once they have all finished.</summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    int playing;

    public void Play(bool forward)
    {
        UITweener[] tweens = (tweenTarget != null ? tweenTarget : gameObject).GetComponents<UITweener>();
        playing = tweens.Length;
        foreach (UITweener tween in tweens)
        {
            EventDelegate.Add(tween.onFinished, TweenFinished);
            tween.Play(forward);
        }
    }

    void TweenFinished()
    {
        if (playing > 0 && --playing == 0) EventDelegate.Execute(onFinished);
    }
}
