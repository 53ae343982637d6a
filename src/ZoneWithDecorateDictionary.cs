/*
 * Non-generic Serializable subclass of SerializableDictionary, keyed by TypeZone with
 * ListGameObject values.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoneWithDecorateDictionary : SerializableDictionary<TypeZone, ListGameObject>
{
}
