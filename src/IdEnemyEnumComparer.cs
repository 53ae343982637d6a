/*
 * Equality comparer for IdEnemy comparing values directly and hashing by the underlying integer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdEnemyEnumComparer : IEqualityComparer<IdEnemy>
{
    public bool Equals(IdEnemy x, IdEnemy y)
    {
        return (x == y);
    }

    public int GetHashCode(IdEnemy x)
    {
        return (int)x;
    }
}
