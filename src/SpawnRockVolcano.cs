/*
 * Throws decorative rocks and a volcano effect only during the FEVER2 bonus level. Rocks spawn
 * every 0.3 and the effect every 1 unit of game-speed-scaled time. The spawn side hops between
 * left, right and middle, never repeating twice in a row. Init captures the spawn transform's
 * position and arms both timers at their thresholds, so the first rock and effect come on the
 * first frame with a positive delta after spawning starts. Spawning starts on the start-of-bonus
 * event and stops on the before-end event, which rearms the timers for the next FEVER2.
 */
using UnityEngine;

public class SpawnRockVolcano : MonoBehaviour, ISpawnDecorate
{
    [SerializeField] private Transform mTransfSpawnRock;

    private ScenePlayController scenePlayController = null;

    private readonly float TIME_UPDATE_SPAWN_ROCK = 0.3f;
    private readonly float TIME_UPDATE_SPAWN_FX = 1f;

    private readonly float RANGE_SPAWN_ROCK_LEFT_X_MIN = -3f;
    private readonly float RANGE_SPAWN_ROCK_LEFT_X_MAX = -2.5f;

    private readonly float RANGE_SPAWN_ROCK_RIGHT_X_MIN = 2.5f;
    private readonly float RANGE_SPAWN_ROCK_RIGHT_X_MAX = 3f;

    private float f_TempTimeSpawnRock = 0;

    private float f_TempTimeSpawnFX = 0;

    private float f_TempDeltaTime = 0;

    private bool canSpawn = false;

    private GameObject fxRock;

    /// <summary>
    /// Starts at LEFT, so the first rock lands right or in the middle.
    /// </summary>
    private POSITION_SPAWN e_posSpawn = POSITION_SPAWN.LEFT;

    /// <summary>
    /// Only x is rewritten for each rock, so y and z stay where the spawn transform was at Init.
    /// </summary>
    private Vector3 v3_TempPosition = Vector3.zero;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        this.v3_TempPosition = this.mTransfSpawnRock.position;
        this.f_TempTimeSpawnRock = this.TIME_UPDATE_SPAWN_ROCK;
        this.f_TempTimeSpawnFX = this.TIME_UPDATE_SPAWN_FX;
        AddListener();
    }
    
    public void AddListener()
    {
        this.scenePlayController.evenGamePlayManager.OnStartBonusLevel += this.StartSpawn;
        this.scenePlayController.evenGamePlayManager.OnBeforeEndBonusLevel += this.EndSpawn;
    }

    public void UpdateFrame()
    {
        if (!this.canSpawn)
            return;
        
        // Scaled by gameSpeed, so both intervals shrink in real time as the game speeds up.
        this.f_TempDeltaTime = Time.deltaTime * scenePlayController.gameSpeed;

        this.f_TempTimeSpawnRock += this.f_TempDeltaTime;
        this.f_TempTimeSpawnFX += this.f_TempDeltaTime;

        // Strict comparison: a timer equal to its threshold spawns only after the next positive
        // delta.
        if (this.f_TempTimeSpawnRock > this.TIME_UPDATE_SPAWN_ROCK)
        {
            this.Spawn();
            this.f_TempTimeSpawnRock = 0;
        }

        if (f_TempTimeSpawnFX > this.TIME_UPDATE_SPAWN_FX)
        {
            this.SpawnFx();
            this.f_TempTimeSpawnFX = 0;
        }
    }

    public virtual void Spawn()
    {
        // Pool ids ROCK_1 to ROCK_6 inclusive, because the int max is excluded and so 1 is added.
        int startRange = (int)IdObjIngame.ROCK_1;
        int endRange = (int)IdObjIngame.ROCK_6;

        int randId = Random.Range(startRange, endRange + 1);

        this.ChangeEnumPosition();
        this.v3_TempPosition.x = this.GetXSpawn();

        GameObject rock = this.scenePlayController.poolManager.SpawnGameObj(randId);
        // Registered in the scene's object list before Init and activation.
        scenePlayController.listObjectController.Add(rock.GetComponent<AbsObjectController>());
        rock.GetComponent<RockDeco>().Init(this.v3_TempPosition);
        rock.SetActive(true);
    }

    public virtual void SpawnFx()
    {
        this.fxRock =
            this.scenePlayController.poolManager.SpawnGameObj((int)IdObjIngame.FX_VOLCANO);
        scenePlayController.listObjectController.Add(this.fxRock.GetComponent<AbsObjectController>());
        // The effect uses the transform's current position, unlike the rocks, which use the copy
        // taken at Init.
        fxRock.GetComponent<FXFever2>().Init(this.mTransfSpawnRock.position);
        this.fxRock.SetActive(true);
    }

    /// <summary>
    /// Left gives x from -3 to -2.5, right from 2.5 to 3, and middle from -0.2 to 0.2.
    /// </summary>
    private float GetXSpawn()
    {
        float f_TempPosition = 0;

        if (this.e_posSpawn == POSITION_SPAWN.LEFT)
        {
            f_TempPosition = Random.Range(this.RANGE_SPAWN_ROCK_LEFT_X_MIN,
                this.RANGE_SPAWN_ROCK_LEFT_X_MAX);
        }
        else if (this.e_posSpawn == POSITION_SPAWN.RIGHT)
        {
            f_TempPosition = Random.Range(this.RANGE_SPAWN_ROCK_RIGHT_X_MIN,
                this.RANGE_SPAWN_ROCK_RIGHT_X_MAX);
        }
        else if (this.e_posSpawn == POSITION_SPAWN.MID)
        {
            f_TempPosition = Random.Range(-0.2f, 0.2f);
        }

        return f_TempPosition;
    }

    /// <summary>
    /// Each side moves to one of the two other sides with even odds, so two rocks in a row never
    /// share a side.
    /// </summary>
    private void ChangeEnumPosition()
    {
        if (this.e_posSpawn == POSITION_SPAWN.LEFT)
        {
            e_posSpawn = Random.Range(0, 2) != 0 ? POSITION_SPAWN.RIGHT : POSITION_SPAWN.MID;
        }
        else if (this.e_posSpawn == POSITION_SPAWN.RIGHT)
        {
            e_posSpawn = Random.Range(0, 2) != 0 ? POSITION_SPAWN.LEFT : POSITION_SPAWN.MID;
        }
        else if (this.e_posSpawn == POSITION_SPAWN.MID)
        {
            e_posSpawn = Random.Range(0, 2) == 0 ? POSITION_SPAWN.LEFT : POSITION_SPAWN.RIGHT;
        }
    }

    private void StartSpawn(IdBonusLevel idBonusLevel)
    {
        // Other bonus levels leave this spawner off.
        if (idBonusLevel != IdBonusLevel.FEVER2)
            return;

        this.canSpawn = true;
    }

    private void EndSpawn(IdBonusLevel idBonusLevel)
    {
        if (idBonusLevel != IdBonusLevel.FEVER2)
            return;

        this.canSpawn = false;
        // Rearmed at the thresholds so the next FEVER2 spawns at once.
        this.f_TempTimeSpawnRock = this.TIME_UPDATE_SPAWN_ROCK;
        this.f_TempTimeSpawnFX = this.TIME_UPDATE_SPAWN_FX;
    }

    public enum POSITION_SPAWN
    {
        LEFT,
        RIGHT,
        MID,
    }
}
