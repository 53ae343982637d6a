/*
 * Holds a loop interval, a timer field and a middle spawn point for a decorate controller.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class SpawnFXFever2 : AbsDecorateController
{
    public static readonly float TIME_LOOP_SPAWN_FX = 2f;

    private float f_TempTime = 0;

    [SerializeField] private Transform tranSpawnMid;
    
}
