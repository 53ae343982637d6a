/*
 * Inspector-serializable map from each vehicle effect id to its effect prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class FxVehicleDictionary : SerializableDictionary<IdEffectVehicle, GameObject> //idEff, fxPrefab
{
}
