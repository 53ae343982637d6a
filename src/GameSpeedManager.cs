/*
 * Drives scenePlayController.gameSpeed from the selected vehicle's distance-to-speed table.
 * ChangeSpeed moves to the next threshold as distance passes it and ramps speed up slowly.
 * DecreaseGameSpeed drops speed fast, then snaps to the current threshold's speed. The public
 * IncreaseGameSpeed sets a speed outright and cancels both ramps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameSpeedManager : MonoBehaviour
{
    private ScenePlayController scenePlayController;
    private int indexDistanceCurrent;
    private IntFloatDictionary distanceAndSpeed;
    private List<int> distances;
    private IEnumerator decreaseSpeed, increaseSpeed;
    private bool keyChangeSpeed = true;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        int idVehicleSelect = DataController.instance.UserProfile.dataPlayer.idVehicleSelect;
        int hashId = DataConfig.HASH_ID_VEHICLE[idVehicleSelect];
        distanceAndSpeed = DataController.instance.dataInput.GetShopDataVehicle(hashId).distanceAndSpeed;

        distances = new List<int>(68);
        // Thresholds are walked by list index in the table's enumeration order, so the keys must
        // enumerate in ascending order.
        foreach (var pair in distanceAndSpeed)
        {
            distances.Add(pair.Key);
        }

        indexDistanceCurrent = 0;
    }

    public void ChangeSpeed(float y)
    {
        // Advances at most one threshold per call: with keys 0, 100 and 250 and a y of 300, the
        // index goes to 1 now and to 2 on the next call.
        if (indexDistanceCurrent < distances.Count - 1 && y > distances[indexDistanceCurrent + 1])
        {
            indexDistanceCurrent++;
            IncreaseGameSpeed();
        }
    }

    private void IncreaseGameSpeed()
    {
        increaseSpeed = IIncreaseGameSpeed(distanceAndSpeed[distances[indexDistanceCurrent]]);
        StartCoroutine(increaseSpeed);
    }

    public void IncreaseGameSpeed(float speed)
    {
        scenePlayController.gameSpeed = speed;
        if (increaseSpeed != null)
        {
            StopCoroutine(increaseSpeed);
        }

        if (decreaseSpeed != null)
        {
            StopCoroutine(decreaseSpeed);
            decreaseSpeed = null;
        }
    }

    private IEnumerator IIncreaseGameSpeed(float speedChangeTo)
    {
        keyChangeSpeed = false;

        // Adds 0.01 every 0.1 s until within 0.02 of the target, so going from 1.0 to 1.2 takes
        // about 18 steps, roughly 1.8 s, and stops just short.
        while ((speedChangeTo - scenePlayController.gameSpeed) > 0.02f)
        {
            scenePlayController.gameSpeed += 0.01f;
            yield return Yielders.Get(0.1f);
        }

        keyChangeSpeed = true;
    }

    public void DecreaseGameSpeed(float speedChangeTo)
    {
        // While one decrease runs, further calls are ignored; it clears decreaseSpeed when done.
        if (decreaseSpeed == null)
        {
            decreaseSpeed = IDecreaseGameSpeed(speedChangeTo);
            StartCoroutine(decreaseSpeed);
        }
    }

    private IEnumerator IDecreaseGameSpeed(float speedChangeTo)
    {
        keyChangeSpeed = false;

        // Drops 0.2 per frame while more than 0.2 above the target, then sets the current
        // threshold's speed rather than speedChangeTo.
        while ((scenePlayController.gameSpeed - speedChangeTo) > 0.2f)
        {
            scenePlayController.gameSpeed -= 0.2f;
            yield return null;
        }

        scenePlayController.gameSpeed = distanceAndSpeed[distances[indexDistanceCurrent]];
        keyChangeSpeed = true;
        decreaseSpeed = null;
    }
}
