/*
 * Spawns drones into slots using an algorithm that Init chooses, so Init must run before any spawn
 * request. It keeps scenePlayController.listDroneController in step with the spawned drones, and
 * that list is what HaveDrone searches and what the reset and destroy loops walk.
 */
using System.Collections.Generic;
using UnityEngine;

public class DroneSpawnController : MonoBehaviour
{
	[HideInInspector]
	public ScenePlayController scenePlayController;

	private ISpawnDroneAlgorithm spawnDroneAlgorithm;

	public void Init(ScenePlayController scenePlayController)
	{
		this.scenePlayController = scenePlayController;
		SetUpSpawnAlgorithm();
	}

	public void RequestSpawnDrone(DronePositionState posSpawn)
	{
		SpawnDrone(posSpawn);
	}

	private void SpawnDrone(DronePositionState posStart)
	{
		// NONE means the algorithm chose not to spawn anything this time.
		int idDrone = (int)spawnDroneAlgorithm.SpawnDrone();
		if (idDrone == (int)IdDrone.NONE)
		{
			return;
		}
		// If the algorithm picks DRONE_FREEZE while a DRONE_FREEZE drone is in play, DRONE_NORMAL
		// is spawned instead.
		if (idDrone == (int)IdDrone.DRONE_FREEZE && HaveDrone(IdDrone.DRONE_FREEZE))
		{
			idDrone = (int)IdDrone.DRONE_NORMAL;
		}
		BaseDroneController baseDroneController = scenePlayController.poolManager.SpawnDrone(idDrone);
		// HASH_ID_DRONE maps the drone id to its index in listDataDrone.
		int index = DataConfig.HASH_ID_DRONE[idDrone];
		baseDroneController.SetParentPos(posStart);
		// The drone is listed before Init, so HaveDrone counts it from then on.
		scenePlayController.listDroneController.Add(baseDroneController);
		DroneInventory droneData = DataController.instance.UserProfile.GetDataDrone(idDrone);
		baseDroneController.Init(scenePlayController, droneData.level, posStart.index, DataController.instance.dataInput.listDataDrone[index]);
	}

	private bool HaveDrone(IdDrone idDrone)
	{
		List<BaseDroneController> list = scenePlayController.listDroneController;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].id == (int)idDrone)
			{
				return true;
			}
		}
		return false;
	}

	public void ResetPositionDrone()
	{
		for (int i = 0; i < scenePlayController.listDroneController.Count; i++)
		{
			// Each drone is given its list index, so list order decides the slot it returns to.
			scenePlayController.listDroneController[i].ResetPosition(i);
		}
	}

	public void DestroyAllDrone()
	{
		for (int i = 0; i < scenePlayController.listDroneController.Count; i++)
		{
			scenePlayController.listDroneController[i].ForceDestroy();
		}
	}

	public void SetUpSpawnAlgorithm()
	{
		// Only step 1 of the first-time tutorial uses SpawnDroneAlgorithm2.
		if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1)
		{
			spawnDroneAlgorithm = new SpawnDroneAlgorithm2();
		}
		else
		{
			spawnDroneAlgorithm = new SpawnDroneAlgorithm1();
		}
		// The algorithm receives this controller so it can reach the scene state.
		spawnDroneAlgorithm.Init(this);
	}
}
