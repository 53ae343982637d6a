/*
 * Init reads the boss level's zone, counts that zone's decoration prefabs and starts each child
 * ISpawnDecorate. UpdateFrame then runs those child spawners every frame and, when placing is
 * allowed, counts time toward a random delay before it takes one decoration from the pool. Bonus
 * level events switch the timed placing off and back on.
 */
using UnityEngine;

/// <summary>
/// Runs the decoration spawners on this object and its children, and every few seconds puts one of
/// the zone's decorations at the road edge its prefab asks for, except during bonus levels.
/// </summary>
public class SpawnDecorateController : MonoBehaviour
{
    /// <summary>
    /// Bounds in seconds of the random wait between timed decorations; a new wait is drawn after
    /// each spawn.
    /// </summary>
    [SerializeField] private float timeDelayMinDecorate = 8f;
    [SerializeField] private float timeDelayMaxDecorate = 15f;

    private ScenePlayController scenePlayController;
    private ISpawnDecorate[] spawners;
    private TypeZone typeZone;
    private int numberDecorateToRandom;
    private bool canSpawn;
    private float timeDelay;
    private float tempTimeCount;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        typeZone = DataController.instance.UserProfile.levelBossData.typeZone;

        ZoneWithDecorateDictionary decorates = scenePlayController.dataResource.lisDecorates;
        // Zero when the zone has no entry or no prefabs, which turns timed placing off while the
        // child spawners keep running.
        numberDecorateToRandom = decorates != null && decorates.ContainsKey(typeZone) ? decorates[typeZone].m_objects.Length : 0;
        timeDelay = Random.Range(timeDelayMinDecorate, timeDelayMaxDecorate);
        tempTimeCount = 0;
        canSpawn = true;

        scenePlayController.evenGamePlayManager.OnStartBonusLevel += (idBonusLevel) => { canSpawn = false; };
        scenePlayController.evenGamePlayManager.OnEndBonusLevel += (idBonusLevel) =>
        {
            canSpawn = true;
            // The count restarts but the delay is not drawn again, so the first decoration after a
            // bonus level waits the full delay.
            tempTimeCount = 0;
        };

        spawners = GetComponentsInChildren<ISpawnDecorate>(true);
        for (int i = 0; i < spawners.Length; i++)
        {
            spawners[i].Init(scenePlayController);
        }
    }

    public void UpdateFrame()
    {
        for (int i = 0; i < spawners.Length; i++)
        {
            spawners[i].UpdateFrame();
        }

        // Child spawners have already run at this point, so they keep working even when timed
        // placing is off.
        if (!canSpawn || numberDecorateToRandom == 0)
        {
            return;
        }

        tempTimeCount += Time.deltaTime;
        // Example: with timeDelay 10.3, the spawn happens on the first frame after the count
        // passes 10.3, and the extra time past the delay is dropped rather than carried over.
        if (tempTimeCount > timeDelay)
        {
            Spawn();
            timeDelay = Random.Range(timeDelayMinDecorate, timeDelayMaxDecorate);
            tempTimeCount = 0;
        }
    }

    private void Spawn()
    {
        AbsDecorateController decorate =
            scenePlayController.poolManager.SpawnDecorate(Random.Range(0, numberDecorateToRandom), typeZone);
        // The position is set before the object is made active, and the scene's decoration list
        // keeps a reference to it.
        decorate.Init(scenePlayController, GetPositionSpawn(decorate.edgeSpawn));
        scenePlayController.listDecorate.Add(decorate);
        decorate.gameObject.SetActive(true);
    }

    /// <summary>
    /// On the enemy spawn line: beside the outer lanes for an edge, on the middle lane for MID.
    /// </summary>
    private Vector3 GetPositionSpawn(EDGE_SPAWN edgeSpawn)
    {
        LaneRacingController laneRacingController = scenePlayController.laneRacingController;
        switch (edgeSpawn)
        {
            case EDGE_SPAWN.EDGE_LEFT:
                return laneRacingController.GetPosLane(Lane.OUT_LEFT);
            case EDGE_SPAWN.EDGE_RIGHT:
                // The lane number just after LANE_5 gives the right edge, mirroring OUT_LEFT on
                // the left.
                return laneRacingController.GetPosLane((int)Lane.LANE_5 + 1);
            default:
                return laneRacingController.GetPosLane(Lane.LANE_3);
        }
    }
}
