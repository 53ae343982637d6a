/*
 * Equality comparer for Language keys that compares and hashes them by their integer enum value.
 */
using System.Collections.Generic;

public class KeyLanguageEnumComparer : IEqualityComparer<Language>
{
    public bool Equals(Language x, Language y)
    {
        return x == y;
    }

    public int GetHashCode(Language x)
    {
        return (int)x;
    }
}
