/*
 * Inspector-serializable map from each boss effect id to its effect prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class FxBossDictionary : SerializableDictionary<IdEffectBoss, GameObject> //idEff, fxPrefab
{
}
