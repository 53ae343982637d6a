using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Effect prefabs a vehicle instantiates once and toggles while items are active.
/// </summary>
[CreateAssetMenu(menuName = "Data/DataEffectVehicle", fileName = "DataEffectVehicle.asset")]
public class DataEffectVehicle : SerializedScriptableObject
{
    public FxVehicleDictionary fxVehicle;
}
