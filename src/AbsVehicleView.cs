/*
 * Visual helper for a vehicle: it tweens the scale with coroutines and steps the sprite sort order
 * up or down across sorting layers through the SortLayer on the same object. Init must be called
 * after SortLayer exists on the object.
 */
using System.Collections;
using UnityEngine;

public class AbsVehicleView : MonoBehaviour
{
    private AbsVehicleController vehicleController;
    private Transform mTrans;
    private SortLayer sortLayer;

    public void Init(AbsVehicleController vehicleController)
    {
        this.vehicleController = vehicleController;
        mTrans = transform;
        sortLayer = gameObject.GetComponent<SortLayer>();
    }

    public virtual void ZoomVehicle(Vector3 zoomTo, float duration)
    {
        StartCoroutine(I_ZoomVehicle(zoomTo, duration));
    }

    public virtual IEnumerator I_ZoomVehicle(Vector3 zoomTo, float duration)
    {
        Vector3 scaleStart = mTrans.localScale;
        // If the target is not smaller, the zoom waits 0.7 s before growing. Otherwise it shrinks
        // at once.
        bool isZoomIn = mTrans.localScale.x >= zoomTo.x;
        if (!isZoomIn)
        {
            yield return Yielders.Get(0.7f);
        }

        float timeStart = Time.time;
        while (Time.time - timeStart < duration)
        {
            if (isZoomIn)
            {
                // Linear interpolation by elapsed time over duration: halfway through, the scale
                // is midway between start and target.
                mTrans.localScale = scaleStart - (Time.time - timeStart) / duration * (scaleStart - zoomTo);
            }
            else
            {
                mTrans.localScale = scaleStart + (Time.time - timeStart) / duration * (zoomTo - scaleStart);
            }
            yield return null;
        }
    }

    public virtual void IncreaseOrderLayer(string layer, float duration)
    {
        StartCoroutine(I_IncreaseOrderLayer(layer, duration));
    }

    public virtual IEnumerator I_IncreaseOrderLayer(string layer, float duration)
    {
        // The layer name is changed first, and the order then rises in ten steps of 10 (100 in
        // total). Each step waits duration/10, so a duration of 1 s gives 0.1 s per step.
        sortLayer.ChangeNameLayer(layer);
        int stepOrder = 10;
        int orderMax = 100;
        float timeDelayChangeOrder = stepOrder * duration / orderMax;
        for (int i = 0; i < orderMax; i += stepOrder)
        {
            sortLayer.IncreaseOrderLayer(stepOrder);
            yield return Yielders.Get(timeDelayChangeOrder);
        }
        // Keeps the coroutine running for one more duration after the steps.
        yield return Yielders.Get(duration);
    }

    public virtual void DecreaseOrderLayer(string layer, float duration)
    {
        StartCoroutine(I_DecreaseOrderLayer(layer, duration));
    }

    public virtual IEnumerator I_DecreaseOrderLayer(string layer, float duration)
    {
        int stepOrder = 10;
        int orderMax = 100;
        float timeDelayChangeOrder = stepOrder * duration / orderMax;
        // Lowers the order by the same 100 in ten steps and switches the layer name only at the
        // end, so it undoes one increase.
        for (int i = orderMax; i > 0; i -= stepOrder)
        {
            sortLayer.DecreaseOrderLayer(stepOrder);
            yield return Yielders.Get(timeDelayChangeOrder);
        }
        sortLayer.ChangeNameLayer(layer);
    }
}
