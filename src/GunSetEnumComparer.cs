/*
 * Equality comparer for IndexGunSet that compares the enum values directly and uses each value's
 * integer as its hash.
 */
using System.Collections.Generic;
public class GunSetEnumComparer : IEqualityComparer<IndexGunSet>
{
    public bool Equals(IndexGunSet x, IndexGunSet y)
    {
        return x == y;
    }

    public int GetHashCode(IndexGunSet x)
    {
        return (int) x;
    }
}
