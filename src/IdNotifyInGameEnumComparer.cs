/*
 * Equality comparer for IdNotifyInGame that compares values directly and hashes by the underlying
 * integer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdNotifyInGameEnumComparer : IEqualityComparer<IdNotifyInGame>
{
    public bool Equals(IdNotifyInGame x, IdNotifyInGame y)
    {
        return (x == y);
    }

    public int GetHashCode(IdNotifyInGame x)
    {
        return (int)x;
    }
}
