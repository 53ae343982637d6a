/*
 * Equality comparer for IdWeapon comparing values directly and hashing by the underlying integer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdWeaponEnumComparer : IEqualityComparer<IdWeapon>
{
    public bool Equals(IdWeapon x, IdWeapon y)
    {
        return (x == y);
    }

    public int GetHashCode(IdWeapon x)
    {
        return (int)x;
    }
}
