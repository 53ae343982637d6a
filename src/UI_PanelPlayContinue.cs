/*
 * Runs the continue-after-death offer: a five-second countdown that ends the game unless the
 * player pays diamonds, watches a reward video, or gets a free continue in the first-time
 * tutorial's fake pre-game step. InitFirst wires the buttons once, and Init resets state and
 * restarts the countdown each time the panel is shown. Each continue path stops the countdown
 * through the shared countDownContinue reference, calls OnPlayContinues and deactivates the panel.
 * The price comes from ResultCollection, and numberClickContinues rises after each diamond
 * continue, up to the last price entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_PanelPlayContinue : MonoBehaviour
{

    private ScenePlayController scenePlayController;

    private DataController dataController;
    [SerializeField]
    private AbsExtraScreenController buyGemContinue;

    [SerializeField]
    private Button btnPlayContinue;

    [SerializeField]
    private Button btn_AdsToContinue;

    [SerializeField]
    private Button btn_Free;

    [SerializeField]
    private Button btnEndContinue;

    [SerializeField]
    private Image imgCountDown;

    [SerializeField]
    private Sprite[] listAvatarNumber;

    [SerializeField]
    private Text txtPlayContinue;

    [SerializeField]
    private GameObject character;

    [SerializeField]
    private Image iBgButtonWatch;

    [SerializeField]
    private Image iBgButtonGem;

    private bool playedAds;

    /// <summary>
    /// Set once a diamond continue has gone through, so a later end tap or skip does not also
    /// trigger game over.
    /// </summary>
    private bool isTouchedPlayContinue;

    /// <summary>
    /// The running countdown enumerator, kept so every continue path can stop exactly this
    /// coroutine with StopCoroutine.
    /// </summary>
    private IEnumerator countDownContinue;

    private bool canCountDown;

    public void InitFirst(ScenePlayController scenePlayController, DataController dataController)
    {
		// Registers the button listeners once; Init runs each time the panel is shown.
		Debug.Log("PanelPlayContinue InitFirst");
        this.scenePlayController = scenePlayController;
        this.dataController = dataController;

        btn_AdsToContinue.onClick.AddListener(OnClickPlayAdsToContinue);
        btnPlayContinue.onClick.AddListener(OnPlayContinueByBuyGem);
        btnEndContinue.onClick.AddListener(OnEndPlayContinue);
        btn_Free.onClick.AddListener(OnFinishedWathVideoAds);

        playedAds = false;
    }

    /// <summary>
    /// Video results come in through this global event while the panel is shown. A panel that never
    /// opened is never awoken, so OnDestroy could not remove a listener added in InitFirst.
    /// </summary>
    private void OnEnable()
    {
        EventManager.Instance.AddEvent(EventType.WatchVideoFinished, OnWatchVideoFinished);
    }

    private void OnDisable()
    {
        EventManager.Instance.RemoveEvent(EventType.WatchVideoFinished, OnWatchVideoFinished);
    }

    public void Init()
    {
        // Refreshes the result data before the price is read for the button text.
        ResultCollection.Instance.UpdateData();
        txtPlayContinue.text = ResultCollection.Instance.GetDiamondNeed().ToString();

        canCountDown = true;

        isTouchedPlayContinue = false;

        character.SetActive(false);

        iBgButtonWatch.sprite = dataController.dataResource.spriteButtonPurple;

        // After 0.8 real seconds the end button can be tapped again; the continue paths switch its
        // raycast off, and this restores it for the new showing.
        StartCoroutine(I_IgnoreBuyGem(0.8f));

        InitStateButtonPlayContinue();

        InitABTesting();

        if (canCountDown)
        {
            countDownContinue = CountDownContinue();
            StartCoroutine(countDownContinue);
        }



        // In the first-time tutorial's fake pre-game step, the free button takes the place of the
        // diamond button.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == (int)MainMenuTutorialManager.MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY)
        {
            btn_Free.gameObject.SetActive(true);
            btnPlayContinue.gameObject.SetActive(false);
        }
        else
        {
            btn_Free.gameObject.SetActive(false);
            btnPlayContinue.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// True when the price exceeds the balance outside the first-time tutorial, for example a price
    /// of 20 with a balance of 15. In that case a diamond tap opens the buy panel instead of
    /// continuing.
    /// </summary>
    public bool CanShowPanelGemContinue()
    {
        return (ResultCollection.Instance.GetDiamondNeed() > dataController.UserProfile.dataPlayer.diamond) && !MainMenuTutorialManager.IsFirstTimeTutorial;
    }

    public void InitPanelBuyGemContinue ()
    {
        buyGemContinue.InitConstant();
        buyGemContinue.SetActivePanel(true);

        // Assigning the handler, rather than adding one, replaces any handler from an earlier
        // opening, so repeated openings do not stack handlers.
        buyGemContinue.GetComponent<BackObj>().delegateOnThisPopUpHide = delegate
        {
            // When the popup hides, a balance that now covers the price pays and continues.
            // Otherwise the countdown, which was stopped when the popup opened, starts again from
            // five.
            if (dataController.UserProfile.dataPlayer.diamond >= ResultCollection.Instance.GetDiamondNeed())
            {
                dataController.UserProfile.UpdateDiamond(-ResultCollection.Instance.GetDiamondNeed());

                // Tăng thêm giá chơi tiếp tục
                if (ResultCollection.Instance.numberClickContinues < dataController.dataInput.listGemBuyToPlayContinues.Count - 1) //Nếu số lần chơi tiếp tục lớn chưa hết số lượng giá thì tiếp tục tăng số lần bấm
                {
                    ResultCollection.Instance.numberClickContinues++; //Nếu số lần chơi tiếp tục lớn chưa hết số lượng giá thì tiếp tục tăng số lần bấm

                }

                // Reuses the free-continue path, which stops the countdown, continues the run and
                // hides the panel.
                OnFinishedWathVideoAds();
            }
            else
            {
                countDownContinue = CountDownContinue();
                StartCoroutine(countDownContinue);
            }
        };
    }

    public void InitStateButtonPlayContinue()
    {
        // The diamond button is disabled only when the player is short of diamonds and in the
        // first-time tutorial. Outside the tutorial a short balance leaves it active, so the tap
        // can open the buy panel.
        if ((ResultCollection.Instance.GetDiamondNeed() > dataController.UserProfile.dataPlayer.diamond) && MainMenuTutorialManager.IsFirstTimeTutorial)
        {
            btnPlayContinue.interactable = false;
            btnPlayContinue.GetComponent<ButtonTouchHandler>().interactable = false;
            iBgButtonGem.sprite = dataController.dataResource.spriteButtonGray;
            txtPlayContinue.color = Color.white;
        }
        else
        {
            btnPlayContinue.interactable = true;
            btnPlayContinue.GetComponent<ButtonTouchHandler>().interactable = true;
            iBgButtonGem.sprite = dataController.dataResource.spriteButtonYellow;
        }
    }
    public void InitABTesting()
    {
        btn_AdsToContinue.gameObject.SetActive(true);
    }

    private void HandleAdsOpen()
    {
    }

    /// <summary>
    /// Only Continue videos count here, so a reward-popup video that finishes does not continue the
    /// run.
    /// </summary>
    private void OnWatchVideoFinished(EventInfo eventInfo)
    {
        if ((RewardVideoType) eventInfo.value == RewardVideoType.Continue )
        {
            HandleShowResult(ShowResult.Finished);
        }
    }



    /// <summary>
    /// Finished continues for free and counts a job step. Skipped ends the run as the timeout does.
    /// Failed leaves the countdown running, shows the character and grays the watch button.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                playedAds = true;
                scenePlayController.evenGamePlayManager.UpdateJobData(IdJobData.VideoContinue);
                OnFinishedWathVideoAds();
                break;
            case ShowResult.Skipped:
                isTouchedPlayContinue = false;
                OnEndPlayContinue();
                break;
            case ShowResult.Failed:
                isTouchedPlayContinue = false;
                character.SetActive(true);
                iBgButtonWatch.sprite = dataController.dataResource.spriteButtonGray;
                break;
        }
    }

    private IEnumerator CountDownContinue()
    {
        // Shows sprite 5 down to 1 and plays a tick each second, so listAvatarNumber needs at
        // least six entries; index 0 is never shown.
        int time = 5;
        for (int i = time; i > 0; i--)
        {
            imgCountDown.sprite = listAvatarNumber[i];
            AudioAssistant.Shot("countDown"); 
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.0f));
        }
        // When time runs out in the tutorial's fake pre-game step the run continues anyway;
        // otherwise the game ends.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == (int)MainMenuTutorialManager.MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY)
        {
            OnFinishedWathVideoAds();
        }
        else
        {
            OnEndPlayContinue();
        }
    }

    private IEnumerator I_IgnoreBuyGem(float time)
    {
        yield return CoroutineUtil.WaitForRealSeconds(time);
        btnEndContinue.GetComponent<Image>().raycastTarget = true;
    }

    private void OnClickPlayAdsToContinue()
    {
        // This only requests the video; the result arrives through the WatchVideoFinished event,
        // which OnWatchVideoFinished handles.
        EventManager.Instance.DispathEvent(new EventInfo(EventType.ShowRewardVideo, RewardVideoType.Continue));
    }

    private void OnPlayContinueByBuyGem()
    {

        // When the player is short outside the tutorial, the buy panel opens and the countdown
        // pauses until the panel hides.
        if (CanShowPanelGemContinue())
        {
            InitPanelBuyGemContinue();
            StopCoroutine(countDownContinue);
        }
        else
        {
            OnPlayContinue();
        }
    }

    private void OnPlayContinue()
    {
        int amountGem = dataController.UserProfile.dataPlayer.diamond;
        int needGem = ResultCollection.Instance.GetDiamondNeed();
        // When the balance is below the price the tap does nothing, and the countdown keeps
        // running.
        if(needGem <= amountGem)
        {
            isTouchedPlayContinue = true;
            // Blocks the end button at once, so it cannot also fire while the continue goes ahead.
            btnEndContinue.GetComponent<Image>().raycastTarget = false;
            dataController.UserProfile.UpdateDiamond(-needGem);
            scenePlayController.evenGamePlayManager.UpdateJobData(IdJobData.VideoContinue);

            StopCoroutine(countDownContinue);
            scenePlayController.evenGamePlayManager.OnPlayContinues();

            // Nếu số lần chơi tiếp tục lớn chưa hết số lượng giá thì tiếp tục tăng số lần bấm
            if (ResultCollection.Instance.numberClickContinues < dataController.dataInput.listGemBuyToPlayContinues.Count - 1)
            {
                ResultCollection.Instance.numberClickContinues++;
            }

            gameObject.SetActive(false);
        }
    }

    private void OnEndPlayContinue()
    {
        // In the tutorial's fake pre-game step, ending becomes a free continue, and this check
        // comes before the isTouchedPlayContinue guard.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == (int)MainMenuTutorialManager.MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY)
        {
            OnFinishedWathVideoAds();
            return;
        }

        if (isTouchedPlayContinue)
        {
            return;
        }
        scenePlayController.evenGamePlayManager.OnGameOver();


    }

    /// <summary>
    /// Shared by the video, free, tutorial and post-purchase paths. It stops the countdown,
    /// continues the run, restarts input without a touch-down and hides the panel.
    /// </summary>
    public virtual void OnFinishedWathVideoAds()
    {
        btnEndContinue.GetComponent<Image>().raycastTarget = false;
        StopCoroutine(countDownContinue);
        scenePlayController.evenGamePlayManager.OnPlayContinues();
        scenePlayController.playerInput.StartGameNotTouchDown();
        gameObject.SetActive(false);
    }


    protected void OnDestroy()
    {
		Debug.Log("PanelPlayContinue OnDestroy");
    }
}
