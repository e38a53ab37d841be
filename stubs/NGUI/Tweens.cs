// Stand-in for NGUI's tweens: a tween plays while enabled, moves its value from "from" to "to"
// over its duration on the game clock, and at the end disables itself and calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public static UITweener current;

    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float elapsed;
    private bool forward = true;

    public float tweenFactor { get; private set; }

    void OnEnable() { elapsed = 0f; }

    /// <summary>Plays from the start, forwards (from "from" to "to") or backwards.</summary>
    public void Play(bool forward)
    {
        this.forward = forward;
        elapsed = 0f;
        enabled = true;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        tweenFactor = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
        OnUpdate(forward ? tweenFactor : 1f - tweenFactor);
        if (tweenFactor < 1f) return;
        enabled = false;
        UITweener previous = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = previous;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { UIRect rect = GetComponent<UIRect>(); return rect != null ? rect.alpha : 1f; }
        set { UIRect rect = GetComponent<UIRect>(); if (rect != null) rect.alpha = value; }
    }

    protected override void OnUpdate(float factor) { value = from + (to - from) * factor; }
}
