using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drone slots around the player's vehicle. A drone marks its slot as used when it takes it and
/// frees it when it goes.
/// </summary>
public class PublicInfoVehicle : MonoBehaviour
{
    public List<DronePositionState> listDronePosition = new List<DronePositionState>();

    public void Init(AbsVehicleController vehicleController)
    {
        for (int i = 0; i < listDronePosition.Count; i++)
        {
            listDronePosition[i].index = i;
            listDronePosition[i].isBeUsing = false;
        }
    }

    public int GetDroneNumber()
    {
        int number = 0;
        for (int i = 0; i < listDronePosition.Count; i++)
        {
            if (listDronePosition[i].isBeUsing)
            {
                number++;
            }
        }
        return number;
    }

    /// <summary>
    /// First free slot, or null when every slot holds a drone.
    /// </summary>
    public DronePositionState GetDroneAvailablePosition()
    {
        for (int i = 0; i < listDronePosition.Count; i++)
        {
            if (!listDronePosition[i].isBeUsing)
            {
                return listDronePosition[i];
            }
        }
        return null;
    }
}
