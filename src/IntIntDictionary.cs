/*
 * Non-generic subclass fixing SerializableDictionary to int keys and int values.
 */
using UnityEngine;
[System.Serializable]
public class IntIntDictionary : SerializableDictionary<int, int>
{
}
