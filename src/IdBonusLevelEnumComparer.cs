/*
 * Equality comparer for IdBonusLevel that compares values directly and hashes by the underlying
 * integer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdBonusLevelEnumComparer : IEqualityComparer<IdBonusLevel>
{
    public bool Equals(IdBonusLevel x, IdBonusLevel y)
    {
        return (x == y);
    }

    public int GetHashCode(IdBonusLevel x)
    {
        return (int)x;
    }

}
