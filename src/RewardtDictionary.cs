/*
 * Map from gift type to amount, marked serialisable for Unity.
 */
using System;

[Serializable]
public class RewardtDictionary : SerializableDictionary<TypeGift, int>
{
}
