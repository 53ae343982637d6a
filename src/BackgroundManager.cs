/*
 * Scrolls the gameplay background and tracks distance travelled, driven by UpdateFrame each frame
 * after InitFirst has wired the controllers and listeners. In LOOP the scroll backgrounds update
 * and distance grows by stepRoadSpeed, and after the first swipe that distance feeds the speed
 * manager and gameplay events. In MOVE both backgrounds slide down by stepRoadSpeed per frame
 * until factorScaleBG units are covered, then the state returns to LOOP. The FEVER2 bonus start
 * brings the extra background in from above. The bonus end, one frame later, brings the main
 * background back the same way, and when that slide finishes the extra background is hidden.
 */
using System.Collections;
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    private ScenePlayController scenePlayController;

    private StepMoveEnemyManager stepSpeedManager;

    [SerializeField]
    private StateBg stageBg;
    public ScrollBackground scrollBackgroundMain;
    public ScrollBackground scrollBackgroundExtra;

    /// <summary>
    /// Cleared through DelayUpdateDistance(true) to freeze the distance count.
    /// </summary>
    private bool canUpdateDistance = true;

    private bool canLoopMainBg;
    private bool canLoopExtraBg;

    private bool canStart;
    private bool canUpdateExtraBg;

    private bool startBonusLevel;

    private float distance;

    private float factorScaleBG;
    private Vector3 v3_PosStartExtraBg;

    #region Move Background
    private float tempDistanceMove;
    private Vector3 v3_TempPosMoveMainBg;
    private Vector3 v3_TempPosMoveAdvanceBg;

    private static readonly float TIME_DELAY_MOVE_BG = 0.5f;
    #endregion Move Background


    public void InitFirst(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        this.stepSpeedManager = scenePlayController.stepMoveEnemyManager;
        canLoopMainBg = true;
        // This value is both the total slide of one MOVE phase and the y position where an
        // incoming background starts.
        factorScaleBG = 23;
        v3_PosStartExtraBg = new Vector3(0, factorScaleBG, 0);
        stageBg = StateBg.LOOP;
        scrollBackgroundMain.Init(scenePlayController);
        InitListener();
    }

    public void InitListener()
    {
        // Distance counted before the first swipe is discarded here, so speed and events are based
        // only on distance from that point.
        scenePlayController.playerInput.OnFirstTimeSwipe += () =>
        {
            canStart = true;
            distance = 0;
        };

        scenePlayController.evenGamePlayManager.OnStartBonusLevel += StartBonusLevel;

        scenePlayController.evenGamePlayManager.OnEndBonusLevel += EndBonusLevel;

    }

    public void UpdateFrame()
    {
        switch (stageBg)
        {
            case StateBg.LOOP:
                LoopBg();
                break;
            case StateBg.MOVE:
                MoveBg();
                break;
            default:
                break;
        }
    }

    #region LOOP
    public void LoopBg()
    {
        scrollBackgroundMain.UpdateFrame();

        if (canUpdateExtraBg && scrollBackgroundExtra != null)
        {
            scrollBackgroundExtra.UpdateFrame();
        }

        if (canUpdateDistance)
        {
            // Distance is added once per frame, so it depends on frame count as well as on
            // stepRoadSpeed.
            distance += stepSpeedManager.stepRoadSpeed;
            if (canStart)
            {
                scenePlayController.gameSpeedManager.ChangeSpeed(distance);
                scenePlayController.evenGamePlayManager.OnDistanceChange(distance);
            }
        }
    }

    #endregion LOOP


    #region MOVE

    public void MoveBg()
    {
        // A step that would overshoot is not applied and ends the phase. At 0.4 per frame, 57
        // frames reach 22.8 and the next step would give 23.2, so the slide stops at 22.8.
        if (tempDistanceMove + stepSpeedManager.stepRoadSpeed <= factorScaleBG)
        {
            tempDistanceMove += stepSpeedManager.stepRoadSpeed;

            v3_TempPosMoveMainBg = scrollBackgroundMain.mTransf.localPosition;
            v3_TempPosMoveMainBg.y -= stepSpeedManager.stepRoadSpeed;
            // The slide works in local space and pins z to 0.
            v3_TempPosMoveMainBg.z = 0;
            scrollBackgroundMain.mTransf.localPosition = v3_TempPosMoveMainBg;

            if (scrollBackgroundExtra != null)
            {
                v3_TempPosMoveAdvanceBg = scrollBackgroundExtra.mTransf.localPosition;
                v3_TempPosMoveAdvanceBg.y -= stepSpeedManager.stepRoadSpeed;
                v3_TempPosMoveAdvanceBg.z = 0;
                scrollBackgroundExtra.mTransf.localPosition = v3_TempPosMoveAdvanceBg;
            }

        }
        else
        {
            // Reset so the next MOVE phase again covers factorScaleBG.
            tempDistanceMove = 0;
            stageBg = StateBg.LOOP;
            EndMoveBackground();
        }
    }
    #endregion MOVE


    public virtual void StartBonusLevel(IdBonusLevel idBonusLevel)
    {
        // Only FEVER2 changes the background; other bonus ids are ignored.
        switch (idBonusLevel)
        {
            case IdBonusLevel.FEVER2:
                if (scrollBackgroundExtra != null)
                {
                    scrollBackgroundExtra.gameObject.SetActive(true);
                    scrollBackgroundExtra.Init(scenePlayController);
                    // Places the extra background at y = 23 in world space, so the MOVE phase
                    // slides it down into view.
                    scrollBackgroundExtra.mTransf.position = v3_PosStartExtraBg;
                    canUpdateExtraBg = true;
                }
                // Keeps the extra background alive when this MOVE ends, because EndMoveBackground
                // checks this flag.
                startBonusLevel = true;
                stageBg = StateBg.MOVE;

                break;
            default:
                break;
        }
    }

    public virtual void EndBonusLevel(IdBonusLevel idBonusLevel)
    {
        switch (idBonusLevel)
        {
            case IdBonusLevel.FEVER2:
                // The reset and the new MOVE phase happen one frame after the event, through the
                // coroutine.
                StartCoroutine(I_EndBonusLevel());
                break;
            default:
                break;
        }
    }

    private IEnumerator I_EndBonusLevel()
    {
        yield return null;
        // Puts the main background back above the view and clears the bonus flag, so when this
        // slide ends EndMoveBackground hides the extra background.
        scrollBackgroundMain.mTransf.position = v3_PosStartExtraBg;
        startBonusLevel = false;
        stageBg = StateBg.MOVE;
    }

    /// <summary>
    /// When moving the background is done outside a bonus level = disable extra background
    /// </summary>
    public void EndMoveBackground()
    {
        if (!startBonusLevel)
        {
            canUpdateExtraBg = false;
            if (scrollBackgroundExtra != null)
            {
                scrollBackgroundExtra.gameObject.SetActive(false);
            }
        }
    }

    public float GetDistance()
    {
        return distance;
    }

    public void DelayUpdateDistance(bool value)
    {
        // The parameter is inverted: true stops distance counting and false resumes it.
        canUpdateDistance = !value;
    }

}
