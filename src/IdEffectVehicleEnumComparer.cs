/*
 * Equality comparer for IdEffectVehicle that compares values directly and hashes by the underlying
 * integer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class IdEffectVehicleEnumComparer : IEqualityComparer<IdEffectVehicle>
{
    public bool Equals(IdEffectVehicle x, IdEffectVehicle y)
    {
        return (x == y);
    }

    public int GetHashCode(IdEffectVehicle x)
    {
        return (int)x;
    }
}
