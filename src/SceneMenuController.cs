/*
 * Sets up the main menu scene. Start restores normal time, points the global canvas at the menu
 * camera, creates the menu UI and grants unlocks earned by player level. Each frame it updates the
 * UI state and, about once a second, the UI's once-per-second work. The back button either exits
 * or opens the quit popup, depending on the distribution channel.
 */
using UnityEngine;

public class SceneMenuController : BaseScene
{

    [SerializeField] private UISceneMenuController sceneUIControllerPrefab;

    private UISceneMenuController sceneUIControllerIns;

    [SerializeField] private EventMainMenuManager sceneEventManager;
    [SerializeField] private Camera cameraMain;


    private bool isInit;

    private float tempCounter;

   
    void Start()
    {
        // Time.timeScale is global and survives scene loads, so the menu resets it to normal
        // speed.
        Time.timeScale = 1;
        ResultCollection.Instance.currentScene = "00 MainMenu";

        DataController.instance.UpdateCameraCanvasGlobal(cameraMain);
        sceneEventManager.Init();
        // The UI instance is created here in Start, before the first Update, which calls it
        // without a check.
        sceneUIControllerIns = Instantiate(sceneUIControllerPrefab);
        sceneUIControllerIns.Init(cameraMain);

        CheckUnlock();
    }

    protected override void Update()
    {
        base.Update();
        sceneUIControllerIns.UpdateState();
        UpdateEachSecond();

    }

    private void UpdateEachSecond()
    {
        // tempCounter starts at 0, so the first frame fires at once; afterwards it is reset to 1
        // and fires again when the summed frame times use it up.
        tempCounter -= Time.deltaTime;
        if(tempCounter > 0)
        {
            return;
        }
        tempCounter = 1.0f;

        sceneUIControllerIns.UpdateEachSecond();
    }

    protected override void OnBaseBack()
    {
        Debug.Log("OnBaseBack CallAndroid.Instance.GetChannel() = " + CallAndroid.Instance.GetChannel());
        base.OnBaseBack();
        // While a level-up request is pending, the back press does nothing beyond the base
        // handling.
        if (UISceneMenuController.instance.IsRequestingLevelUp == true)
        {
            return;
        }
        // Two distribution channels exit the app directly; every other channel shows the quit
        // popup.
        if (CallAndroid.Instance.GetChannel() == Channel.Oppo || CallAndroid.Instance.GetChannel() == Channel.Vivo)
        {
            CallAndroid.Instance.ExitGame();
        }
        else
        {
            sceneEventManager.OnClickOpenExtraPanel((int)TypeOpenScene.POPUP_QUIT_GAME, false);
        }
    }

    private void CheckUnlock()
    {
        DataController dataCtrl = DataController.instance;
        // Each unlock runs only if it has not happened yet, so returning to the menu after passing
        // a level threshold changes nothing more.
        if(dataCtrl.UserProfile.IsThisPickUpUnlocked(PickUpCollection.FLAME) == false)
        {
            if (dataCtrl.UserProfile.dataPlayer.level >= DataConfig.LEVEL_START_FEVER_ONE)
            {
                dataCtrl.UserProfile.UnlockPickUp(PickUpCollection.FLAME);
            } 
        }

        if (dataCtrl.UserProfile.IsThisPickUpUnlocked(PickUpCollection.PIRATE) == false)
        {
            if (dataCtrl.UserProfile.dataPlayer.level >= DataConfig.LEVEL_START_FEVER_TWO)
            {
                dataCtrl.UserProfile.UnlockPickUp(PickUpCollection.PIRATE);
            }
        }

        if(dataCtrl.UserProfile.dataPlayer.isActiveMission == false)
        {
            if(dataCtrl.UserProfile.dataPlayer.level >= DataConfig.LEVEL_START_MISSION)
            {
                dataCtrl.UserProfile.UpdateActiveMission();
            }
        }
    }
}
