/*
 * Equality comparer for IdItemInGame that compares values directly and hashes by the underlying
 * integer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdItemEnumComparer : IEqualityComparer<IdItemInGame>
{
    public bool Equals(IdItemInGame x, IdItemInGame y)
    {
        return (x == y);
    }

    public int GetHashCode(IdItemInGame x)
    {
        return (int)x;
    }

}
