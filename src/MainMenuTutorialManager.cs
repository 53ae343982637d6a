/*
 * Two values drive the tutorial: TutorialProcess, the menu step kept in PlayerPrefs, and
 * TutProcess, a static TUTORIAL_PROCESS value that selects which talk list is shown. InitConstant
 * locks menu controls and strips button listeners, then maps the saved step to a talk list. It
 * then either shows the talks right away or waits for the next extra screen to close. Clicking
 * through the talks ends in OnTalkDone, which may save the next step and point at a button; the
 * pointer hides when that button is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First-run tutorial of the menu. Steps (TutorialProcess, saved): INTRO talks and points at
/// Play; the run at FAKE_PRE_GAME_PLAY is played with fake full-upgrade data; back in the menu
/// with its result the cutscene talks follow and the step becomes UPGRADE_IN_GARAGE, which points
/// at the garage, where GarageView shows its own upgrade tutorial and moves the step on to
/// PLAY_AFTER_UPGRADE; its talks end the tutorial and point at Play.
/// </summary>
public class MainMenuTutorialManager : MonoBehaviour
{
    /// <summary>
    /// Saved menu steps; KEY_TUTORIAL_PROCESS stores these int values, so renumbering them changes
    /// what saved progress means.
    /// </summary>
    public enum MainMenuTutorialProcess
    {
        INTRO = 0,
        FAKE_PRE_GAME_PLAY = 1,
        UPGRADE_IN_GARAGE = 2,
        PLAY_AFTER_UPGRADE = 3
    }

    [Serializable]
    public class TutorialTalk
    {
        /// <summary>
        /// Lines shown one per click; an empty array goes straight to the step's end action.
        /// </summary>
        public string[] talks;
    }

    const string KEY_FIRST_TIME_TUTORIAL = "KEY_FIRST_TIME_TUTORIAL";
    const string KEY_TUTORIAL_PROCESS = "KEY_TUTORIAL_PROCESS";

    public static bool IsFirstTimeTutorial
    {
        get
        {
            // Defaults to 1, so a player without the key counts as first-time until EndTutorial
            // writes 0.
            return PlayerPrefs.GetInt(KEY_FIRST_TIME_TUTORIAL, 1) == 1;
        }
        private set
        {
            PlayerPrefs.SetInt(KEY_FIRST_TIME_TUTORIAL, value ? 1 : 0);
        }
    }

    public static int TutorialProcess
    {
        get
        {
            // A missing key reads as INTRO.
            return PlayerPrefs.GetInt(KEY_TUTORIAL_PROCESS, (int)MainMenuTutorialProcess.INTRO);
        }
        set
        {
            PlayerPrefs.SetInt(KEY_TUTORIAL_PROCESS, value);
        }
    }

    /// <summary>
    /// The TUTORIAL_PROCESS step whose talks ShowTuts shows; it indexes listTutorialTalk.
    /// </summary>
    public static int TutProcess { get; set; }

    [SerializeField]
    private TutorialTalk[] listTutorialTalk;
    [SerializeField]
    private GameObject objTalk;
    [SerializeField]
    private Text txtTalk;
    [SerializeField]
    private Button btnNextTalk;
    [SerializeField]
    private Transform pointer;

    private UISceneMenuController menuController;
    private LobbyScreenView lobbyView;
    private Button btnPointed;
    private int indexTalk;

    public void InitConstant()
    {
        menuController = UISceneMenuController.instance;
        lobbyView = menuController.listMainScreenController[(int)TabIndex.LOBBY].GetComponent<LobbyScreenView>();
        btnNextTalk.onClick.AddListener(OnClickNextTalk);
        objTalk.SetActive(false);
        pointer.gameObject.SetActive(false);

        // Tabs, missions and map stay locked until the tutorial ends; the garage until its step.
        menuController.SetStateMainScrollRect(false);
        menuController.SetInteractiveUpperCanvas(false);
        // RemoveAllListeners drops every handler on these buttons; EndTutorial later calls the
        // lobby's ReregisterMissionEvent and ReregisterMapEvent.
        lobbyView.GetMissionButton().onClick.RemoveAllListeners();
        lobbyView.GetMapButton().onClick.RemoveAllListeners();
        // From UPGRADE_IN_GARAGE onward, the garage button keeps its handlers.
        if (TutorialProcess < (int)MainMenuTutorialProcess.UPGRADE_IN_GARAGE)
        {
            lobbyView.GetGarageButton().onClick.RemoveAllListeners();
        }

        switch (TutorialProcess)
        {
            case (int)MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY:
                // With a run result present, the cutscene talks come next; otherwise the intro
                // talks are shown again.
                TutProcess = ResultCollection.Instance.isHasResult ? TUTORIAL_PROCESS.PRE_CUTSCENE : TUTORIAL_PROCESS.TUT_1_1;
                break;
            case (int)MainMenuTutorialProcess.UPGRADE_IN_GARAGE:
                TutProcess = TUTORIAL_PROCESS.TUT_2_0;
                break;
            case (int)MainMenuTutorialProcess.PLAY_AFTER_UPGRADE:
                TutProcess = TUTORIAL_PROCESS.TUT_2_1;
                break;
            default:
                TutProcess = TUTORIAL_PROCESS.TUT_1_1;
                break;
        }

        // The cutscene waits for the result panel, which opens before the tutorial.
        if (TutProcess == TUTORIAL_PROCESS.PRE_CUTSCENE)
        {
            // The handler removes itself, so only the first extra-screen close starts the talks.
            EventGlobalManager.Instance.delegateExtraScreenClose += OnResultPanelClose;
            return;
        }

        ShowTuts();
    }

    private void OnDestroy()
    {
        // Removing a delegate handler that was never added, or was already removed, does nothing,
        // so this works whether or not the close event came.
        EventGlobalManager.Instance.delegateExtraScreenClose -= OnResultPanelClose;
    }

    private void OnResultPanelClose()
    {
        EventGlobalManager.Instance.delegateExtraScreenClose -= OnResultPanelClose;
        ShowTuts();
    }

    public void ShowTuts()
    {
        indexTalk = 0;
        // Hides any pointer left from an earlier step before the new talks appear.
        HidePointer();

        // A step with no talk list, or an empty one, goes straight to its end action.
        if (TutProcess >= listTutorialTalk.Length || listTutorialTalk[TutProcess].talks.Length == 0)
        {
            OnTalkDone();
            return;
        }

        objTalk.SetActive(true);
        txtTalk.text = listTutorialTalk[TutProcess].talks[0];
    }

    private void OnClickNextTalk()
    {
        indexTalk++;
        // Each click indexes the list again through TutProcess, so TutProcess must not change
        // while talks are showing.
        string[] talks = listTutorialTalk[TutProcess].talks;
        if (indexTalk < talks.Length)
        {
            txtTalk.text = talks[indexTalk];
            return;
        }

        objTalk.SetActive(false);
        OnTalkDone();
    }

    private void OnTalkDone()
    {
        switch (TutProcess)
        {
            case TUTORIAL_PROCESS.TUT_1_1:
                // Saves the fake-run step before pointing at Play, so the next menu load takes the
                // FAKE_PRE_GAME_PLAY branch.
                TutorialProcess = (int)MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY;
                PointAt(lobbyView.GetStartButton());
                break;
            case TUTORIAL_PROCESS.PRE_CUTSCENE:
                TutorialProcess = (int)MainMenuTutorialProcess.UPGRADE_IN_GARAGE;
                // Moves straight on to the garage talks in the same session and calls
                // ReregisterGarageEvent for the button that InitConstant stripped.
                TutProcess = TUTORIAL_PROCESS.TUT_2_0;
                lobbyView.ReregisterGarageEvent();
                ShowTuts();
                break;
            case TUTORIAL_PROCESS.TUT_2_0:
                // No step is saved here; TutorialProcess stays UPGRADE_IN_GARAGE until something
                // outside this class sets it.
                PointAt(lobbyView.GetGarageButton());
                break;
            case TUTORIAL_PROCESS.TUT_2_1:
                // Unlocks the menu, then points at Play; the pointer still hides on the next Play
                // click.
                EndTutorial();
                PointAt(lobbyView.GetStartButton());
                break;
        }
    }

    private void EndTutorial()
    {
        // Only the first-time flag is cleared; TutorialProcess stays at PLAY_AFTER_UPGRADE.
        IsFirstTimeTutorial = false;
        menuController.SetStateMainScrollRect(true);
        menuController.SetInteractiveUpperCanvas(true);
        lobbyView.ReregisterMissionEvent();
        lobbyView.ReregisterMapEvent();
    }

    private void PointAt(Button button)
    {
        btnPointed = button;
        pointer.position = button.transform.position;
        pointer.gameObject.SetActive(true);
        // HidePointer is added as an extra listener, so the button's own handlers still run, and
        // it detaches itself on the first click.
        button.onClick.AddListener(HidePointer);
    }

    private void HidePointer()
    {
        pointer.gameObject.SetActive(false);
        // btnPointed lets HidePointer detach itself from the pointed button; when no button is
        // pointed at, only the pointer is hidden.
        if (btnPointed != null)
        {
            btnPointed.onClick.RemoveListener(HidePointer);
            btnPointed = null;
        }
    }
}
