/*
 * Coroutine helpers: a callback run after a delay on a given behaviour, and a wait measured in
 * real time.
 */
using System;
using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
    public static void After(MonoBehaviour owner, float seconds, Action action)
    {
        owner.StartCoroutine(IAfter(seconds, action));
    }

    private static IEnumerator IAfter(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    public static IEnumerator WaitForRealSeconds(float seconds)
    {
        // WaitForSeconds counts scaled time, so After stalls while timeScale is 0; this wait
        // counts realtimeSinceStartup and keeps running during a pause.
        float timeEnd = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < timeEnd)
        {
            yield return null;
        }
    }
}
