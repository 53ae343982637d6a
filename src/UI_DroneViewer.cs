/*
 * Maps each drone slot index straight onto the serialized droneElements array, so event indexes
 * must lie from zero to its length minus one.
 */
using UnityEngine;
using DG.Tweening;

public class UI_DroneViewer : MonoBehaviour
{
    [SerializeField]
    private DroneElement[] droneElements;

    private UI_DroneController uiDroneController;

    public void InitConstant(UI_DroneController uiDroneController)
    {
        this.uiDroneController = uiDroneController;
    }

    public void SetStateDrone(int index, bool state)
    {
        droneElements[index].gameObject.SetActive(state);
    }

    public void SetIcon(int index, Sprite icon)
    {
        droneElements[index].SetIcon(icon);
    }

    public void FillTime(int index, float currentTime, float maxTime)
    {
        droneElements[index].SetFillTime(currentTime, maxTime);
    }
}
