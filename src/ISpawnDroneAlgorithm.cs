/// <summary>
/// Strategy choosing which drone id to spawn, bound to a controller through Init.
/// </summary>
public interface ISpawnDroneAlgorithm
{
    void Init(DroneSpawnController droneSpawnController);
    IdDrone SpawnDrone();
}
