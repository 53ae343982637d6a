/*
 * Static helpers: coroutines that run an action after a condition holds or repeat it on a
 * real-time interval, a DOTween timer that needs no coroutine, a descending sort of HPInPattern by
 * HP, and a point offset from an origin in the XY plane. The two IEnumerator methods do nothing
 * until a MonoBehaviour starts them as coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public static class Helper
{
    public static IEnumerator StartAction(Action action, Func<bool> condition)
    {
        // WaitUntil checks the condition once per frame, and the action runs once after it first
        // returns true.
        yield return new WaitUntil(condition);
        action();
    }

    public static IEnumerator StartThread(Action onTick, Func<bool> stop, Action onDone, float interval)
    {
        // The tick runs before each wait, so onTick runs at least once unless stop is already true
        // at the start; stop is checked only between waits.
        while (!stop())
        {
            onTick();
            yield return new WaitForSecondsRealtime(interval);
        }
        onDone();
    }

    public static void StartActionNotUseCorutines(Action action, float delay)
    {
        float counter = 0;
        // Tweens a local counter from 0 to delay over delay seconds, using only the tween's
        // completion as a timer.
        DOTween.To(() => counter, x => counter = x, delay, delay).OnComplete(() => action());
    }

    /// <summary>
    /// Selection sort that works in place, largest HP first, and returns the same list; items with
    /// equal HP keep no guaranteed order.
    /// </summary>
    public static List<HPInPattern> SelectionSortPattern(List<HPInPattern> listPattern)
    {
        for (int i = 0; i < listPattern.Count - 1; i++)
        {
            int indexMax = i;
            for (int j = i + 1; j < listPattern.Count; j++)
            {
                if (listPattern[j].HP > listPattern[indexMax].HP)
                {
                    indexMax = j;
                }
            }
            if (indexMax != i)
            {
                HPInPattern temp = listPattern[i];
                listPattern[i] = listPattern[indexMax];
                listPattern[indexMax] = temp;
            }
        }
        return listPattern;
    }

    public static Vector3 GetPointDistanceFromObject(float distance, Vector2 dir, Vector3 origin)
    {
        // A zero dir normalizes to zero, so the origin comes back unchanged.
        Vector2 offset = dir.normalized * distance;
        return origin + new Vector3(offset.x, offset.y, 0);
    }
}
