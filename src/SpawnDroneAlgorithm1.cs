/*
 * SpawnDrone reads the inventory from the user profile and checks each id against the scene's
 * flying drones. It collects the drones not in flight and draws from them, or from the whole
 * inventory when every drone is flying. It returns NONE for an empty inventory.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks at random one of the player's drones, preferring those not already flying.
/// </summary>
public class SpawnDroneAlgorithm1 : ISpawnDroneAlgorithm
{
    private DroneSpawnController droneSpawnController;
    /// <summary>
    /// Reused on every call and cleared before it is filled.
    /// </summary>
    private readonly List<int> listIdCanSpawn = new List<int>();

    public void Init(DroneSpawnController droneSpawnController)
    {
        this.droneSpawnController = droneSpawnController;
    }

    public IdDrone SpawnDrone()
    {
        List<DroneInventory> listDrone = DataController.instance.UserProfile.dataPlayer.listDroneInventory;
        if (listDrone.Count == 0)
        {
            return IdDrone.NONE;
        }

        listIdCanSpawn.Clear();
        for (int i = 0; i < listDrone.Count; i++)
        {
            if (!IsFlying(listDrone[i].id))
            {
                listIdCanSpawn.Add(listDrone[i].id);
            }
        }

        if (listIdCanSpawn.Count == 0)
        {
            // Every drone is already flying, so a duplicate is picked rather than nothing.
            return (IdDrone)listDrone[Random.Range(0, listDrone.Count)].id;
        }
        return (IdDrone)listIdCanSpawn[Random.Range(0, listIdCanSpawn.Count)];
    }

    /// <summary>
    /// Linear scan of the flying drones by id, so inventory entries that share an id count as
    /// flying together.
    /// </summary>
    private bool IsFlying(int idDrone)
    {
        List<BaseDroneController> listDroneFlying = droneSpawnController.scenePlayController.listDroneController;
        for (int i = 0; i < listDroneFlying.Count; i++)
        {
            if (listDroneFlying[i].id == idDrone)
            {
                return true;
            }
        }
        return false;
    }
}
