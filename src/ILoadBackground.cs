/*
 * Contract for background loader components: a start position, then spawning.
 */
using UnityEngine;

public abstract class ILoadBackground : MonoBehaviour
{
    public abstract void Init(Vector3 v3_PosStart);
    public abstract void SpawnBackground();
}
