using System.Collections.Generic;

/// <summary>
/// Tutorial order: the player's drones one after another in inventory order, starting over after
/// the last.
/// </summary>
public class SpawnDroneAlgorithm2 : ISpawnDroneAlgorithm
{
    private int indexNext;

    public void Init(DroneSpawnController droneSpawnController)
    {
        indexNext = 0;
    }

    public IdDrone SpawnDrone()
    {
        List<DroneInventory> listDrone = DataController.instance.UserProfile.dataPlayer.listDroneInventory;
        if (listDrone.Count == 0)
        {
            return IdDrone.NONE;
        }

        IdDrone idDrone = (IdDrone)listDrone[indexNext % listDrone.Count].id;
        indexNext++;
        return idDrone;
    }
}
