/*
 * Feeds enemies onto the lanes row by row, using blocks named in the level's comma-separated
 * pattern. It also runs bonus-level plane waves, swaps in rivals and XP rivals, and stages the
 * single boss entrance. Init must run first: it fetches the spawner singletons, parses the pattern
 * and wires the game events. SpawnEnemy is the repeated entry point, and it asks RequestSpawnEnemy
 * for a new row once the slowest enemy of the last row has moved far enough. The canSpawnEnemy,
 * spawningRival, delaySpawn and spawnedBoss flags are each set by an event or by the boss routine,
 * and they pause or end row spawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class SpawnEnemyController : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static SpawnEnemyController instance;

    /// <summary>
    /// Lower bound of the random vertical jitter added to a spawn point when the block allows it;
    /// with offsetSpawnMax it keeps the jitter between -3 and 3.
    /// </summary>
    [SerializeField] [Range(-3, 0)] private float offsetSpawnMin;

    [SerializeField] [Range(0, 3)] private float offsetSpawnMax;

    private ScenePlayController scenePlayController;
    private LaneRacingController laneRacingController;
    /// <summary>
    /// Raw block names from the pattern; its length is where the block cursor wraps back to zero.
    /// </summary>
    private string[] levelOrderBlock;
    /// <summary>
    /// Parsed copy of levelOrderBlock, in the same order and of the same length.
    /// </summary>
    private TypeBlock[] blockOrders;
    /// <summary>
    /// Row of the current block to spawn next; -1 before any block is loaded, which makes
    /// CheckStateSpawnBlock load the first one.
    /// </summary>
    private int indexRowSpawnCurrent;
    private int indexBlockSpawnCurrent;
    /// <summary>
    /// An enemy's travel is measured as this value minus the enemy's y.
    /// </summary>
    private float ySpawnEnemy;
    /// <summary>
    /// Stays false until the player's first swipe.
    /// </summary>
    private bool canSpawnEnemy;
    /// <summary>
    /// True from the start of a bonus level until one second after it ends; it blocks row spawning
    /// and holds back the boss.
    /// </summary>
    private bool spawningRival = false;
    public bool delaySpawn = false;

    /// <summary>
    /// Set as soon as the boss routine starts, not when the boss appears, so rows stop while the
    /// boss is still waiting.
    /// </summary>
    private bool spawnedBoss = false;

    /// <summary>
    /// Queue of rivals announced by the RivalSpanw event; the oldest one replaces the next
    /// changeable cell.
    /// </summary>
    List<RivalData> listRivalCanAppear;

    /// <summary>
    /// At most one XP rival is pending at a time; its data waits in dataRivalChangeToXp until a
    /// changeable cell uses it.
    /// </summary>
    private bool changeRivalToXp = false;
    private RivalData dataRivalChangeToXp;
    List<RivalData> listRivalPlayed;
    /// <summary>
    /// Handle to the plane coroutine, so the bonus-end handler can stop it.
    /// </summary>
    IEnumerator spawnPlanes;

    #region Local Data

    private DataInputController dataInputController;
    private DataPlayer dataPlayer;
    private DataBlock dataBlock;
    public DataBlockManager dataBlockManager;
    /// <summary>
    /// Lowest move speed seen in the row being built; it is reset to 15 before each row.
    /// </summary>
    private float speedEnemyFollow;
    /// <summary>
    /// Slowest enemy of the last row that was below the speed threshold; how far it has moved
    /// decides when the next row comes.
    /// </summary>
    private AbsEnemyController enemyFollow;

    #endregion

    #region Enemy Spawner

    private AbsSpawnEnemy normalSpawner;
    private AbsSpawnEnemy trap1Spawner;
    private AbsSpawnEnemy trap2Spawner;
    private AbsSpawnEnemy bossSpawner;
    private RivalSpawner rivalSpawner;
    private PlaneSpanwer planeSpawner;

    #endregion

    #region Init

    private void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Order matters: InitEnemySpawner sets rivalSpawner, which InitInforBoss and InitListener both
    /// read, and InitInforBoss creates listRivalCanAppear before the listener that appends to it is
    /// added.
    /// </summary>
    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        this.laneRacingController = this.scenePlayController.laneRacingController;
        dataInputController = DataController.instance.dataInput;
        dataPlayer = DataController.instance.UserProfile.dataPlayer;
        this.ySpawnEnemy = this.laneRacingController.GetYSpawnEnemy();
        InitEnemySpawner();
        InitSpawnBlock();
        InitInforBoss();
        InitListener();
    }

    private void InitSpawnBlock()
    {
        int idVehicle = dataPlayer.idVehicleSelect;
        int indexTypeVehicle = DataConfig.HASH_ID_VEHICLE[idVehicle];

        // The tutorial's fake pre-game run plays a fixed tutorial pattern instead of the profile's
        // boss level.
        if (MainMenuTutorialManager.IsFirstTimeTutorial &&
            MainMenuTutorialManager.TutorialProcess == (int)MainMenuTutorialManager.MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY)
        {
            this.levelOrderBlock = dataInputController.levelBossTut1
                .GetPattern().Split(',');

        }
        else
        {
            this.levelOrderBlock =
                DataController.instance
                    .UserProfile.levelBossData
                    .GetPattern().Split(',');
        }

        // Each name must parse to a TypeBlock; the order here is the order in which blocks are
        // played.
        this.blockOrders = new TypeBlock[levelOrderBlock.Length];

        for (int i = 0; i < this.blockOrders.Length; i++)
        {
            this.blockOrders[i] = EnumHelper.ParseEnum<TypeBlock>(levelOrderBlock[i]);
        }

        // Starting at -1 makes the first request load the block at index 0.
        this.indexRowSpawnCurrent = -1;
        this.indexBlockSpawnCurrent = 0;
        this.speedEnemyFollow = 10;
        this.canSpawnEnemy = false;

        // A fresh block manager is built on each Init.
        this.dataBlockManager = new DataBlockManager();
        this.dataBlockManager.Init(this.scenePlayController);
    }

    private void InitListener()
    {
        // Row spawning is gated until the first swipe.
        this.scenePlayController.playerInput.OnFirstTimeSwipe += () => { this.canSpawnEnemy = true; };

        // XP-rival checks on score changes are wired only outside endless play.
        if (!rivalSpawner.IsPlayEndless())
        {
            this.scenePlayController.evenGamePlayManager.OnScoreChange += CheckHaveRivalXP;
        }

        // During a bonus level, row spawning stops and the plane coroutine takes over.
        this.scenePlayController.evenGamePlayManager.OnStartBonusLevel += (idBonus) =>
        {
            spawningRival = true;
            spawnPlanes = I_RequestSpawnPlanes();
            StartCoroutine(spawnPlanes);
        };

        this.scenePlayController.evenGamePlayManager.OnEndBonusLevel += (idBonus) =>
        {
            StopCoroutine(spawnPlanes);
            DeleteEnemyWithItem();
            // Every listed enemy is hit first, and rows resume one second later.
            CoroutineUtil.After(this, 1.0f, () => { spawningRival = false; });
        };
        this.scenePlayController.evenGamePlayManager.RivalSpanw += (rivalData) => { listRivalCanAppear.Add(rivalData); };
        this.scenePlayController.evenGamePlayManager.delaySpawnEnemy += (delay) => { this.delaySpawn = delay; };
    }

    private void InitInforBoss()
    {
        this.listRivalCanAppear = new List<RivalData>();
        this.listRivalPlayed = rivalSpawner.listRialPlayed;
    }

    #endregion

    #region Main Spawn Enemy

    /// <summary>
    /// Returns early while any gate flag is set. Otherwise a row is requested when the tracked
    /// enemy has moved farther than the gap stored for the previous row, or when no active enemy is
    /// tracked. Example: ySpawnEnemy 10 and an enemy at y 4 give a travel of 6; if GetDistance
    /// returns 5, a new row spawns.
    /// </summary>
    public void SpawnEnemy()
    {
        if (!canSpawnEnemy || spawnedBoss || spawningRival || delaySpawn)
        {
            return;
        }

        // On the first call enemyFollow is null, so the distance lookup is skipped by
        // short-circuiting.
        if (enemyFollow != null && enemyFollow.gameObject.activeInHierarchy &&
            (ySpawnEnemy - enemyFollow.yPosIfNotDelay >
             dataBlockManager.GetDistance(indexRowSpawnCurrent - 1)))
        {
            RequestSpawnEnemy();
        }
        else if (enemyFollow == null || !enemyFollow.gameObject.activeInHierarchy)
        {
            RequestSpawnEnemy();
        }
    }

    /// <summary>
    /// Loads the next block if needed, walks one row of the block's enemy matrix across every lane,
    /// spawns each non-zero cell and then advances the row cursor.
    /// </summary>
    public void RequestSpawnEnemy()
    {
        CheckStateSpawnBlock();
        // Only an enemy slower than 15 can become the new tracked enemy; if none in the row is
        // slower, the previous tracked enemy stays.
        this.speedEnemyFollow = 15;

        //Spawn Enemy

        for (int i = 0; i < LaneRacingController.NUMBER_LANE; i++)
        {
            // The matrix is row-major: for example, with 4 lanes, row 2 lane 3 would be cell 11.
            int idx = this.indexRowSpawnCurrent * LaneRacingController.NUMBER_LANE + i;
            // Zero marks an empty cell; mission enemies are skipped when
            // GetAmountNeededMissionCollection returns -1.
            if (dataBlockManager.matrixEnemy[idx] != 0 && (dataBlockManager.matrixEnemy[idx] != (int)IdEnemy.ENEMY_MISSION || DataController.instance.GetAmountNeededMissionCollection() != -1))
            {
                Vector3 posSpawn = laneRacingController.GetPosLane(i);
                bool checkCanRamdomPosition = this.dataBlockManager.CheckCanRamdomPosition(indexRowSpawnCurrent,
                    dataBlockManager.matrixEnemy[idx]);
                bool checkCanChangeEnemy = this.dataBlockManager.CheckCanChangeEnemy(this.dataBlockManager.matrixEnemy[idx]);
                if (checkCanRamdomPosition)
                {
                    posSpawn.y += Random.Range(offsetSpawnMin, offsetSpawnMax);
                }

                AbsEnemyController enemy;

                // Priority order is a queued rival, then the pending XP rival, then the block's
                // own enemy; both swaps need a cell the block marks as changeable.
                if (listRivalCanAppear.Count > 0 && checkCanChangeEnemy)
                {
                    RivalData rivalData = listRivalCanAppear[0];
                    listRivalCanAppear.RemoveAt(0);
                    enemy = SpawnRival((int)IdEnemy.RIVAL, posSpawn, rivalData);
                }
                else if (changeRivalToXp && checkCanChangeEnemy)
                {
                    enemy = SpawnXP_Rival((int)IdEnemy.RIVAL, posSpawn, dataRivalChangeToXp);
                    changeRivalToXp = false;
                }
                else
                {
                    enemy = SpawnEnemy(this.dataBlockManager.matrixEnemy[idx], posSpawn);
                }

                if (speedEnemyFollow > enemy.infoParameter.speedMove)
                {
                    this.speedEnemyFollow = enemy.infoParameter.speedMove;
                    this.enemyFollow = enemy;
                }
            }
        }

        // Incremented after the row, so after the last row it equals the row count and the next
        // call loads a new block.
        indexRowSpawnCurrent++;
    }

    /// <summary>
    /// Waits for the fever state change plus 0.7 s plus half the game speed. It then spawns a plane
    /// every deltaTimeSpawnEnemy seconds, each starting at x 12, y 0, and loops until the bonus-end
    /// handler stops it.
    /// </summary>
    IEnumerator I_RequestSpawnPlanes()
    {
        float offsetDelaySpawn = 0.7f;
        yield return Yielders.Get(DataController.instance.dataFever.timeChangeState + offsetDelaySpawn +
                             this.scenePlayController.gameSpeed / 2);

        float timeDelaySpawn = planeSpawner.dataTempestLevel.deltaTimeSpawnEnemy;
        while (true)
        {
            AbsEnemyController enemy = planeSpawner.Spawn();
            this.scenePlayController.listEnemyController.Add(enemy);

            enemy.Init(this.scenePlayController, Vector3.right * 12);

            enemy.gameObject.SetActive(true);

            yield return Yielders.Get(timeDelaySpawn);
        }
    }

    #endregion

    #region Utilities

    /// <summary>
    /// Grabs each spawner singleton and initialises it with the scene; this must happen before any
    /// spawn call.
    /// </summary>
    public void InitEnemySpawner()
    {
        this.normalSpawner = NormalEnemySpawner.Instance;
        this.trap1Spawner = Trap1Spawner.Instance;
        this.trap2Spawner = Trap2Spawner.Instance;
        this.bossSpawner = BossSpawner.Instance;
        this.rivalSpawner = RivalSpawner.Instance;
        this.planeSpawner = PlaneSpanwer.Instance;
        this.normalSpawner.Init(this.scenePlayController);
        this.trap1Spawner.Init(this.scenePlayController);
        this.trap2Spawner.Init(this.scenePlayController);
        this.bossSpawner.Init(this.scenePlayController);
        this.rivalSpawner.Init(this.scenePlayController);
        this.planeSpawner.Init(this.scenePlayController);
    }

    /// <summary>
    /// ENEMY_NORMAL, ENEMY_TRAP1, ENEMY_TRAP2 and RIVAL have their own spawners; any other id comes
    /// from the pool manager.
    /// </summary>
    public AbsEnemyController SpawnEnemy(int id, Vector3 posStart)
    {
        AbsEnemyController enemy;
        switch (id)
        {
            case (int)IdEnemy.ENEMY_NORMAL:
                enemy = normalSpawner.Spawn();
                break;
            case (int)IdEnemy.ENEMY_TRAP1:
                enemy = trap1Spawner.Spawn();
                break;
            case (int)IdEnemy.ENEMY_TRAP2:
                enemy = trap2Spawner.Spawn();
                break;
            case (int)IdEnemy.RIVAL:
                enemy = rivalSpawner.Spawn();
                break;
            default:
                enemy = scenePlayController.poolManager.SpawnEnemy(id);
                break;
        }

        // Added to the scene's enemy list before Init and activation, in the same order as the
        // rival variants below.
        scenePlayController.listEnemyController.Add(enemy);

        enemy.Init(this.scenePlayController, posStart);
        enemy.gameObject.SetActive(true);

        return enemy;
    }

    /// <summary>
    /// Takes the rival from the rival spawner, built from the given data, then registers,
    /// initialises and activates it like a normal enemy.
    /// </summary>
    public AbsEnemyController SpawnRival(int id, Vector3 posStart, RivalData rivalData)
    {
        AbsEnemyController enemy = rivalSpawner.Spawn(rivalData);
        scenePlayController.listEnemyController.Add(enemy);
        enemy.Init(this.scenePlayController, posStart);
        enemy.gameObject.SetActive(true);
        return enemy;
    }

    /// <summary>
    /// Same steps as SpawnRival, but the rival spawner builds the XP form from the data.
    /// </summary>
    public AbsEnemyController SpawnXP_Rival(int id, Vector3 posStart, RivalData rivalData)
    {
        AbsEnemyController enemy = rivalSpawner.SpawnXP_RIVAL(rivalData);
        scenePlayController.listEnemyController.Add(enemy);
        enemy.Init(this.scenePlayController, posStart);
        enemy.gameObject.SetActive(true);
        return enemy;
    }

    /// <summary>
    /// Picks one block uniformly at random among the blocks of the given type.
    /// </summary>
    void GetBlock(TypeBlock blockLevel)
    {
        int idxBlock =
            Random.Range(0, this.dataInputController.listDataBlocks[blockLevel].dataBlocks.Count);
        this.dataBlock = this.dataInputController.listDataBlocks[blockLevel].dataBlocks[idxBlock];
        // A null entry leaves the manager holding its previous block.
        if (this.dataBlock == null)
        {
            return;
        }

        this.dataBlockManager.SetDataBlock(this.dataBlock);
    }

    /// <summary>
    /// A new block is loaded before the first row and whenever the row cursor has reached the
    /// current block's row count.
    /// </summary>
    public void CheckStateSpawnBlock()
    {
        if (this.indexRowSpawnCurrent == -1 ||
            this.indexRowSpawnCurrent == this.dataBlockManager.GetNumberRowInBlock())
        {
            this.GetBlock(this.blockOrders[this.indexBlockSpawnCurrent]);
            this.indexRowSpawnCurrent = 0;
            this.RollBlockSpawn();
        }
    }

    /// <summary>
    /// Moves the cursor to the next block name and wraps to the first: with three names it runs 0,
    /// 1, 2, 0.
    /// </summary>
    private void RollBlockSpawn()
    {
        this.indexBlockSpawnCurrent++;
        if (this.indexBlockSpawnCurrent == this.levelOrderBlock.Length)
        {
            this.indexBlockSpawnCurrent = 0;
        }
    }

    /// <summary>
    /// Only the first call starts the routine; later calls return at once.
    /// </summary>
    public void SpawnBoss()
    {
        if (this.spawnedBoss)
        {
            return;
        }

        StartCoroutine(I_SpawnBoss());
    }

    IEnumerator I_SpawnBoss()
    {
        this.spawnedBoss = true;
        // The boss waits, checking every second, until there is no bonus level, no fever item and
        // no fever.
        while (this.spawningRival ||
               this.scenePlayController.itemController.GetNumberItemCurrent((int)IdItemInGame.FEVER) != 0
               || this.scenePlayController.shipController.stateParameterShip.isFever1 ||
               this.scenePlayController.shipController.stateParameterShip.isFever2)
        {
            yield return Yielders.Get(1.0f);
        }

        this.scenePlayController.backgroundManager.DelayUpdateDistance(true);
        DataController.instance.musicController.StartBossFight();

        yield return Yielders.Get(2f);
        this.scenePlayController.evenGamePlayManager.OnBossAppear.Invoke();

        yield return Yielders.Get(2f);
        var enemy = bossSpawner.Spawn();
        Vector2 posBoss;
        // The boss enters at lane 3's x, at a y five units past the camera's orthographic size.
        posBoss.x = this.laneRacingController.GetPosLane(Lane.LANE_3).x;
        posBoss.y = this.scenePlayController.cameraFollow.orthographicSize + 5;
        enemy.Init(this.scenePlayController, posBoss);
        // Stored on the scene before activation.
        this.scenePlayController.bossController = enemy;
        enemy.gameObject.SetActive(true);
    }


    /// <summary>
    /// Finds the lowest-scoring played rival whose score is below the current score, among scores
    /// under 100000. Example: played scores 500, 1200 and 3000 with a current score of 1500 leave
    /// 500 and 1200, and 500 is picked.
    /// </summary>
    public void CheckHaveRivalXP(int score)
    {
        int minScore = 100000;
        int indexRivalTemp = -1;
        for (int i = 0; i < listRivalPlayed.Count; i++)
        {
            if (score > listRivalPlayed[i].Score)
            {
                if (listRivalPlayed[i].Score < minScore)
                {
                    minScore = listRivalPlayed[i].Score;
                    indexRivalTemp = i;
                }
            }
        }

        // Nothing is picked while an XP rival is already pending; the chosen rival is removed from
        // the list so it is picked only once.
        if (indexRivalTemp != -1 && !changeRivalToXp)
        {
            dataRivalChangeToXp = listRivalPlayed[indexRivalTemp];
            changeRivalToXp = true;
            listRivalPlayed.RemoveAt(indexRivalTemp);
        }
    }


    /// <summary>
    /// Hits every listed enemy for 20000 with the flag set, walking from the end of the list.
    /// </summary>
    public void DeleteEnemyWithItem()
    {
        for (var i = scenePlayController.listEnemyController.Count - 1; i >= 0; i--)
        {
            scenePlayController.listEnemyController[i].HP(20000, true);
        }
    }

    /// <summary>
    /// Same as DeleteEnemyWithItem, but with the flag cleared.
    /// </summary>
    public void DeleteEnemyNoItem()
    {
        for (var i = scenePlayController.listEnemyController.Count - 1; i >= 0; i--)
        {
            scenePlayController.listEnemyController[i].HP(20000, false);
        }
    }

    /// <summary>
    /// Returns true from the moment the boss routine starts, even before the boss appears.
    /// </summary>
    public bool HasBoss()
    {
        return this.spawnedBoss;
    }

    #endregion
}
