/*
 * Equality comparer for AdsType that compares values directly and uses the underlying int as the
 * hash.
 */
using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsTypeEnumComparer : IEqualityComparer<AdsType>
{
    public bool Equals(AdsType x, AdsType y)
    {
        return x == y;
    }

    public int GetHashCode(AdsType x)
    {
        return (int)x;
    }
}
