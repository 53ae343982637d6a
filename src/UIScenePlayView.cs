/*
 * Runs the in-game HUD for one play session. Init receives the ScenePlayController and sets up the
 * continue panel, a ScoreGame component, the info widgets, the rival preview and the event
 * subscriptions. UpdateFrame, called once per frame, adds to the session timer and ticks the
 * mission notifier once per real second. SetUpRival takes the current score and updates the
 * rival's remaining score; when a new rival is picked, it spawns the one previously previewed.
 * Death, win and game-over all lead to EndGame, which restores timeScale, saves the rounded
 * session time and loads the main menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIScenePlayView : SerializedMonoBehaviour
{
    private ScenePlayController scenePlayController;
    private DataController dataController;

    [SerializeField]
    private List<AbsController> listUIGamePlay;

    [SerializeField]
    private Dictionary<IdNotifyInGame, AbsController> listNotify;

    #region Panel View

    [Header("Panel")] [SerializeField] private GameObject gameOverObj;
    [SerializeField] private Transform transParentGameOver;
    [SerializeField] private UI_PanelPlayContinue pnPlaycontinue;
    [SerializeField] private SimpleDataUIShow[] showInfos;
    [SerializeField] private GameObject pnInfoGame;
    public GameObject fxOverHit;
    
    [Header("UI Enemy")]
    [SerializeField] private Text txtScoreEnemy;
    [SerializeField] private Text txtBossFight;
    [SerializeField] private Text txtNameEnemy;
    [SerializeField] private Image iAvataEnemy;
    [SerializeField] private GameObject infoEnemy;
    [SerializeField] private GameObject foeAppear;

    [SerializeField] private Transform transCoin;
    [SerializeField] private Transform transExp;
    [SerializeField] private Transform transGem;
    [SerializeField] private Transform transEnergy;
    [SerializeField] private Transform transGoldCash;
    
    [Header("Fade Screen")]
    public Animation animStartGame;
    #endregion

    private RivalSpawner rivalSpawn;
    private System.Text.StringBuilder sbItemCollection;
    /// <summary>
    /// -1 means no rival has been previewed yet. SetUpRival rejects a GetRivalNext result of -1, so
    /// any real index differs from this on the first pick.
    /// </summary>
    private int indexRivalcurrent = -1;

    private IEnumerator slowMotion;

    [HideInInspector]
    public bool isModePlayEndless = false;

    private List<int> listTimeSession;
    private float timeSesssion;

    private int currentMissionCollection = 0;
    private float tempCounter;
    /// <summary>
    /// The rival shown in the enemy panel, whose score the player is chasing. It is spawned only
    /// when a later SetUpRival call replaces it with the next rival.
    /// </summary>
    private RivalData rivalDataNext;
    
    private FastString fastStringScore = new FastString(8);

    public void Init(ScenePlayController scenePlayController)
    {
        timeSesssion = 0;
        listTimeSession = new List<int>();
        this.scenePlayController = scenePlayController;
        dataController = DataController.instance;
        pnPlaycontinue.InitFirst(scenePlayController, dataController);
        // Added at runtime. OnDie later fetches it with GetComponent, so Init must run before any
        // death event.
        gameObject.AddComponent<ScoreGame>().Init(scenePlayController, this);

        rivalSpawn = RivalSpawner.Instance;
        isModePlayEndless = rivalSpawn.IsPlayEndless();
        // Endless mode shows no rival panel. Otherwise SetUpRival(0) previews the first rival, and
        // nothing spawns because rivalDataNext is still null.
        if (!isModePlayEndless)
        {
            SetUpRival(0);
        }
        
        CoroutineUtil.After(this,DataController.instance.dataInput.timeStartGame-0.5f,() =>
        {
            animStartGame.Play("PlayIn");
        });

        for (int i = 0; i < showInfos.Length; i++)
        {
            showInfos[i].Init(dataController);
        }

        InitListenObserver();
        InitModePlay(isModePlayEndless);
        
        InitUIGamePlay();
        InitNotifyGamePlay();
    }

    private void InitUIGamePlay()
    {
        for (int i = 0; i < listUIGamePlay.Count; i++)
        {
            listUIGamePlay[i].InitConstant();
        }
    }

    private void InitNotifyGamePlay()
    {
        foreach (KeyValuePair<IdNotifyInGame, AbsController> keyValuePair in listNotify)
        {
            keyValuePair.Value.InitConstant();
        }
    }

    private void OnDestroy()
    {
        EventGlobalManager.Instance.delegateGetRewardTrans -= GetRewardTransf;
    }

    /// <summary>
    /// Gives the HUD anchor for a gift type. Any type not listed here returns null.
    /// </summary>
    private Transform GetRewardTransf(TypeGift typeGift)
    {
        Transform trans = null;
        switch (typeGift)
        {
            case TypeGift.COIN:
                trans = transCoin;
                break;
            case TypeGift.DIAMOND:
                trans = transGem;
                break;
            case TypeGift.FUEL:
                trans = transEnergy;
                break;
            case TypeGift.EXP:
                trans = transExp;
                break;
            case TypeGift.GOLD_CASH:
                trans = transGoldCash;
                break;
        }

        return trans;
    }

    private void InitListenObserver()
    {
        scenePlayController.evenGamePlayManager.OnDie += OnDie;
        scenePlayController.evenGamePlayManager.OnWin += OnWin;
        scenePlayController.evenGamePlayManager.OnPlayContinues += OnPlayContinue;
        scenePlayController.evenGamePlayManager.OnGameOver+= OnEndGame;

        EventGlobalManager.Instance.delegateGetRewardTrans += GetRewardTransf;
    }

    public void InitModePlay(bool isEndless)
    {
        if (isEndless)
        {
            infoEnemy.SetActive(false);
        }

    }

    public void UpdateFrame()
    {
        timeSesssion += Time.deltaTime;
        UpdateEachSecond();
    }

    private void UpdateEachSecond()
    {
        // Real time is subtracted, so this countdown ignores Time.timeScale. tempCounter starts at
        // 0, so the first frame already fires.
        tempCounter -= Time.unscaledDeltaTime;
        if (tempCounter > 0) return;
        // Resets to exactly 1 rather than adding 1, so overshoot is dropped. For example, -0.03
        // becomes 1.0, and the next tick comes a full second later.
        tempCounter = 1.0f;
        listNotify[IdNotifyInGame.JOB_AND_MISSION].UpdateEachSecond();
    }

    private void OnDie()
    {
        listTimeSession.Add(Utils.RoundTimeSession(timeSesssion));

        // Slows the game to 12% speed at the moment of death. SlowMotionDie lowers it further, and
        // OnPlayContinue or EndGame restores it.
        Time.timeScale = 0.12f;
        // In the fake pre-gameplay tutorial, once the boss has been met, death skips the continue
        // panel. It shows the summary and ends after 2 real seconds, which stays independent of
        // the slowed timeScale.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == (int)MainMenuTutorialManager.MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY &&
            ResultCollection.Instance.meetBoss)
        {
            GetComponent<ScoreGame>().OnGameSummary();
            StartCoroutine(DelayEndGame(2f));
        }
        else
        {
            pnPlaycontinue.gameObject.SetActive(true);
            pnPlaycontinue.Init();
            pnInfoGame.SetActive(true);
            slowMotion = SlowMotionDie();
            StartCoroutine(slowMotion);
        }
    }

    private IEnumerator DelayEndGame(float time)
    {
        yield return CoroutineUtil.WaitForRealSeconds(time);
        EndGame();
    }

    private IEnumerator SlowMotionDie()
    {
        // Lowers timeScale by 0.01 every 0.015 s until it reaches 0.02, roughly ten steps from
        // 0.12. It stops early if something has raised timeScale above 0.6.
        while (Time.timeScale > 0.02f)
        {
            if (Time.timeScale > 0.6f)
            {
                break;
            }
            Time.timeScale += -0.01f;
            yield return Yielders.Get(0.015f);
        }

        StopCoroutine(slowMotion);
    }

    private void OnWin()
    {
        // Waits 4 seconds after the win before lowering the music and leaving the scene.
        CoroutineUtil.After(this, 4f,()=> 
        {
            AudioAssistant.instance.ChangeMusicVolume(0.7f);
            ResultCollection.Instance.isHasResult = true;
            EndGame();
        });
    }

    private void OnPlayContinue()
    {
        // slowMotion is null if no death has happened in this view, so the guard avoids
        // StopCoroutine(null).
        if (slowMotion != null)
            StopCoroutine(slowMotion);

        Time.timeScale = 1.0f;
        pnInfoGame.SetActive(false);
    }

    private void OnEndGame()
    {
        EndGame();
    }

    public void EndGame()
    {
        // OnDie may have left timeScale slowed, and timeScale carries across scene loads, so it is
        // reset before leaving.
        Time.timeScale = 1;

        ResultCollection.Instance.isHasResult = true;
        dataController.UserProfile.UpdateSessionTimeLatest(Utils.RoundTimeSession(timeSesssion));

        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == (int)MainMenuTutorialManager.MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY)
        {
            DataController.instance.UserProfile.RemoveDataFake();
        }

        // Loads the main menu by name, so the scene must be in the build with exactly this name.
        SceneManager.LoadScene("00 MainMenu");
    }

    /// <summary>
    /// First refreshes the remaining score for the current preview. Then, if GetRivalNext returns a
    /// new index, it spawns the previewed rival and previews the next one. Example: preview score
    /// 500 at score 320 shows 180; if the index then changes from 1 to 2, rival 1 is spawned and
    /// rival 2 is shown.
    /// </summary>
    public void SetUpRival(int score)
    {
        SetUpRepPlayer(score);
        if (isModePlayEndless)
        {
            return;
        }
        
        var indexRivalNext = rivalSpawn.GetRivalNext(score);
        if (indexRivalNext == -1 || indexRivalcurrent == indexRivalNext)
        {
            return;
        }

        // On the first pick this is null, so nothing spawns. The foe-appear indicator is shown
        // only for non-boss rivals.
        if (rivalDataNext != null)
        {
            if(!rivalDataNext.IsBoss)
                foeAppear.SetActive(true);
            scenePlayController.evenGamePlayManager.RivalSpanw(rivalDataNext);
        }

        indexRivalcurrent = indexRivalNext;
        rivalDataNext = rivalSpawn.GetRival(indexRivalcurrent);
        var scoreCalc = rivalDataNext.Score - score;
        // Clamps the display at zero once the player has passed the rival's score.
        if (scoreCalc <= 0) scoreCalc = 0;
        txtScoreEnemy.text = Utils.RoundBigNumber(fastStringScore, scoreCalc);

        if (rivalDataNext.IsBoss)
        {
            // Boss avatars come from a separate list indexed directly by IdSprite, while other
            // rivals go through GetAvatarRival.
            iAvataEnemy.sprite = dataController.dataResource.listAvatarBoss[rivalDataNext.IdSprite];
        }
        else
        {
            iAvataEnemy.sprite = dataController.dataResource.GetAvatarRival(rivalDataNext.IdSprite);
        }
    }
    
    private void SetUpRepPlayer(int score)
    {
        if (rivalDataNext == null)
        {
            return;
        }
        
        var scoreCalc = rivalDataNext.Score - score;
        // Reaching a boss's score hides the score and name texts, shows the boss-fight text and
        // asks the spawn controller for the boss.
        if (scoreCalc <= 0)
        {
            scoreCalc = 0;
            if (rivalDataNext.IsBoss)
            {
                txtBossFight.gameObject.SetActive(true);
                txtScoreEnemy.gameObject.SetActive(false);
                txtNameEnemy.gameObject.SetActive(false);
                scenePlayController.spawnEnemyController.SpawnBoss();
            }
        }

        txtScoreEnemy.text = Utils.RoundBigNumber(fastStringScore, scoreCalc);
        
    }

    protected override void OnAfterDeserialize()
    {
        // Odin rebuilds the dictionary during deserialization. Copying it with
        // IdNotifyInGameEnumComparer makes every later key lookup use that comparer instead of the
        // default one.
        listNotify = new Dictionary<IdNotifyInGame, AbsController>(listNotify, new IdNotifyInGameEnumComparer());
    }
}
