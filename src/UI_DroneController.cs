/*
 * Connects gameplay drone events to the drone HUD. A spawn shows the slot given by the event index
 * and sets its icon, an update fills that slot's timer, and an end hides the slot again.
 */
using UnityEngine;
using DG.Tweening;

public class UI_DroneController : AbsSceneGamePlayController, IListenObserver
{
    private UI_DroneViewer droneViewer;

    public override void InitConstant()
    {
        base.InitConstant();
        // The viewer is fetched and initialised before subscribing, because every handler writes
        // through it.
        droneViewer = GetComponent<UI_DroneViewer>();
        droneViewer.InitConstant(this);
        InitListenObserver();
    }

    public void InitListenObserver()
    {
        scenePlayController.evenGamePlayManager.OnDroneSpawn += OnDroneSpawn;
        scenePlayController.evenGamePlayManager.OnDroneUpdate += OnDroneUpdate;
        scenePlayController.evenGamePlayManager.OnDroneEnd += OnDroneEnd;
    }

    public void OnDroneSpawn(IdDrone idDrone, int index)
    {
        droneViewer.SetStateDrone(index, true );
        droneViewer.SetIcon(index, GetIconDrone(idDrone));
    }

    public void OnDroneUpdate(IdDrone idDrone, int index, float currentTime, float maxTime )
    {
        droneViewer.FillTime(index, currentTime, maxTime);
    }

    public void OnDroneEnd(IdDrone idDrone, int index)
    {
        droneViewer.SetStateDrone(index, false );
    }

    public Sprite GetIconDrone(IdDrone idDrone)
    {
        // HASH_ID_DRONE turns the drone id into an index, and that index picks the sprite from
        // listDroneBigSize.
        return  DataController.instance.dataResource.listDroneBigSize[DataConfig.HASH_ID_DRONE[(int)idDrone]];
    }
}
