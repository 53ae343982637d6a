/*
 * Spawns a random zone light at the left or right edge after a random delay, and pauses and clears
 * all lights while a bonus level runs. Init must run before UpdateFrame: it picks the first delay,
 * counts the zone's light prefabs and subscribes to the bonus events. UpdateFrame adds
 * Time.deltaTime, not multiplied by gameSpeed, and spawns once the delay is passed.
 */
using UnityEngine;

public class SpawnLight : MonoBehaviour, ISpawnDecorate
{
    private ScenePlayController scenePlayController;

    private ObjectPoolManager poolManager;

    private TypeZone typeZone;

    [SerializeField] private int timeDelayMinLight = 3;

    [SerializeField] private int timeDelayMaxLight = 5;

    private bool canSpawn;

    /// <summary>
    /// Delay in whole seconds before the next light.
    /// </summary>
    private int i_TimeDelay;

    private int numberLightToRandom;

    [SerializeField] private Transform edgeLeft;

    [SerializeField] private Transform edgeRight;

    private float f_TempTimeCount = 0;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        this.poolManager = scenePlayController.poolManager;
        this.typeZone = DataController.instance.UserProfile.levelBossData.typeZone;

        // Integer Random.Range excludes the max, so with the defaults 3 and 5 the delay is 3 or 4
        // seconds, never 5.
        this.i_TimeDelay = Random.Range(timeDelayMinLight, timeDelayMaxLight);

        // When the zone has no lights this is zero and Spawn does nothing.
        this.numberLightToRandom =
            this.scenePlayController.dataResource.listLights[this.typeZone].m_objects.Length;

        this.canSpawn = true;
        AddListener();
    }

    public void AddListener()
    {
        this.scenePlayController.evenGamePlayManager.OnStartBonusLevel += this.StartBonusLevel;
        this.scenePlayController.evenGamePlayManager.OnEndBonusLevel += this.EndBonusLevel;
    }

    public void UpdateFrame()
    {
        if (!this.canSpawn)
            return;

        this.f_TempTimeCount += Time.deltaTime;
        if (f_TempTimeCount > this.i_TimeDelay)
        {
            // A new delay is rolled after every spawn.
            Spawn();
            this.i_TimeDelay = Random.Range(timeDelayMinLight, timeDelayMaxLight);

            this.f_TempTimeCount = 0;
        }
    }

    void StartBonusLevel(IdBonusLevel idBonusLevel)
    {
        this.canSpawn = false;
        this.DeleteLight();
    }

    void EndBonusLevel(IdBonusLevel idBonusLevel)
    {
        this.canSpawn = true;
        // The timer restarts, so the first light after a bonus waits a full delay; the delay
        // itself is not rerolled.
        this.f_TempTimeCount = 0;
    }

    public void Spawn()
    {
        Vector3 v3_TempPosition = Vector3.zero;

        if (this.numberLightToRandom != 0)
        {
            // 1 picks the left edge and 0 the right, with even odds.
            v3_TempPosition = Random.Range(0, 2) != 1
                ? this.edgeRight.position
                : this.edgeLeft.position;
            // Index into the zone's light list in the pool, from 0 up to the count minus one.
            int randLight = Random.Range(0, this.numberLightToRandom);

            AbsDecorateController light = this.poolManager.SpawnDecorateOutLane(randLight, this.typeZone);
            light.Init(scenePlayController, v3_TempPosition);
            scenePlayController.listLights.Add(light);
            light.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Deactivating a light also takes it out of listLights, so the list is walked from the end.
    /// </summary>
    public void DeleteLight()
    {
        for (int i = this.scenePlayController.listLights.Count - 1; i >= 0; i--)
        {
            this.scenePlayController.listLights[i].gameObject.SetActive(false);
        }
    }
}
