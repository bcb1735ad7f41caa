using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's time wrappers and delayed calls.
/// </summary>
public static class Tool
{
    public static float deltaTime => Time.deltaTime;
    public static float time => Time.time;
    public static float unscaledTime => Time.unscaledTime;

    /// <summary>
    /// Runs action on mono after one frame and then delayTime seconds of scaled (or unscaled) time.
    /// </summary>
    public static Coroutine SetCoroutine(MonoBehaviour mono, Action action, float delayTime, bool isUnscaledTime = false)
    {
        return mono.StartCoroutine(DelayAction(action, delayTime, isUnscaledTime));
    }

    static IEnumerator DelayAction(Action action, float delayTime, bool isUnscaledTime)
    {
        yield return null;
        for (float t = 0; t < delayTime; t += isUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime)
        {
            yield return null;
        }
        action();
    }
}
