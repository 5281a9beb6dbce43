// Replacement for NGUI's tweens: only the members the scripts call, run each frame by the PlayerLoop clock.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback _callback;

    private EventDelegate(Callback callback)
    {
        _callback = callback;
    }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        list.Add(new EventDelegate(callback));
    }

    // Runs a copy, as a callback may clear and refill the very list that is running.
    internal static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate _delegate in list.ToArray())
        {
            _delegate._callback();
        }
    }
}

public abstract class Tweener : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float _duration;

    private float _elapsed;

    // Reuses the tween of this type already on the object, restarting it.
    protected static T Begin<T>(GameObject go, float duration) where T : Tweener, new()
    {
        T _tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        _tween._duration = duration;
        _tween._elapsed = 0;
        _tween.enabled = true;
        return _tween;
    }

    // At the end sets the final value, stops, then runs onFinished.
    protected void Update()
    {
        _elapsed += PlayerLoop.FrameTime;
        bool _done = _elapsed >= _duration - 1e-4f;
        Sample(_done ? 1 : _elapsed / _duration);
        if (_done)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void Sample(float t);
}

public class TweenPosition : Tweener
{
    private Vector3 _from, _to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition _tween = Begin<TweenPosition>(go, duration);
        _tween._from = go.transform.localPosition;
        _tween._to = pos;
        return _tween;
    }

    protected override void Sample(float t)
    {
        transform.localPosition = Vector3.Lerp(_from, _to, t);
    }
}

public class TweenRotation : Tweener
{
    private Vector3 _from, _to;

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation _tween = Begin<TweenRotation>(go, duration);
        _tween._from = go.transform.localEulerAngles;
        _tween._to = rot.eulerAngles;
        return _tween;
    }

    protected override void Sample(float t)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(_from, _to, t));
    }
}

public class TweenTransform : Tweener
{
    private Transform _from, _to;

    // Reads both transforms each frame, so from == to leaves the object where other tweens put it.
    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        TweenTransform _tween = Begin<TweenTransform>(go, duration);
        _tween._from = from;
        _tween._to = to;
        return _tween;
    }

    protected override void Sample(float t)
    {
        transform.position = Vector3.Lerp(_from.position, _to.position, t);
    }
}
