/*
 * Value struct pairing a pattern type with a float HP amount.
 */
using UnityEngine;

public struct HPInPattern
{
    public TypePattern typePattern;
    public float HP;
}
