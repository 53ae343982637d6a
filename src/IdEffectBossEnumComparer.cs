/*
 * Equality comparer for IdEffectBoss that compares values directly and hashes by the underlying
 * integer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdEffectBossEnumComparer : IEqualityComparer<IdEffectBoss>
{
    public bool Equals(IdEffectBoss x, IdEffectBoss y)
    {
        return (x == y);
    }

    public int GetHashCode(IdEffectBoss x)
    {
        return (int)x;
    }

}
