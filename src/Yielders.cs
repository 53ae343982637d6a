/*
 * Caches one WaitForSeconds per distinct duration, so coroutines reuse it instead of allocating on
 * each yield.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Yielders

{

    static Dictionary<float, WaitForSeconds> _timeInterval = new Dictionary<float, WaitForSeconds>(50);

    public static WaitForSeconds Get(float seconds)

    {
        if (!_timeInterval.ContainsKey(seconds))
            _timeInterval.Add(seconds, new WaitForSeconds(seconds));
        return _timeInterval[seconds];
    }

}
