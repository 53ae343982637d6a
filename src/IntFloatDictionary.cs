/*
 * Non-generic subclass fixing SerializableDictionary to int keys and float values.
 */
using UnityEngine;

[System.Serializable]
public class IntFloatDictionary : SerializableDictionary<int, float>
{
}
