using UnityEngine;

/// <summary>
/// Score (rep) of the run. Distance and destroyed enemies give rep through the vehicle's point
/// factors, doubled while the rep boost lasts; the extra is the bonus. Each new whole score is
/// announced and moves the rival target, and ResultCollection follows the run as it goes.
/// </summary>
public class ScoreGame : MonoBehaviour
{
    private const int MULTIPLE_REP_BOOST = 2;
    private const int REP_PER_EXP = 100;

    private ScenePlayController scenePlayController;
    private UIScenePlayView uiScenePlayView;
    private AbsVehicleController shipController;

    private float rep;
    private float bonus;
    private float damage;
    private float distance;
    private int score;
    private bool isRepBoost;
    private bool isSummarized;

    public void Init(ScenePlayController scenePlayController, UIScenePlayView uiScenePlayView)
    {
        this.scenePlayController = scenePlayController;
        this.uiScenePlayView = uiScenePlayView;
        shipController = scenePlayController.shipController;

        EventGamePlayManager eventGamePlay = scenePlayController.evenGamePlayManager;
        eventGamePlay.OnEnemyDie += OnEnemyDie;
        eventGamePlay.OnDistanceChange += OnDistanceChange;
        eventGamePlay.OnActiveRepBoost += OnActiveRepBoost;
        eventGamePlay.OnDeActiveRepBoost += OnDeActiveRepBoost;
        eventGamePlay.OnWin += OnGameSummary;
        eventGamePlay.OnGameOver += OnGameSummary;
    }

    private void OnDistanceChange(float distance)
    {
        float distanceMove = distance - this.distance;
        this.distance = distance;
        AddRep(distanceMove * shipController.infoParameterShip.factorPointDistance);
        SaveResult();
    }

    private void OnEnemyDie(AbsEnemyController enemy, float scoreEnemy)
    {
        damage += enemy.infoParameter.hpMax;
        AddRep(scoreEnemy * shipController.infoParameterShip.factorPointDestroyEnemy);
        SaveResult();
    }

    private void OnActiveRepBoost()
    {
        isRepBoost = true;
    }

    private void OnDeActiveRepBoost()
    {
        isRepBoost = false;
    }

    /// <summary>
    /// A dead ship scores nothing, so the road passing under the continue panel does not count.
    /// </summary>
    private void AddRep(float value)
    {
        if (value <= 0 || shipController.stateParameterShip.isDie)
        {
            return;
        }

        if (isRepBoost)
        {
            bonus += value * (MULTIPLE_REP_BOOST - 1);
            value *= MULTIPLE_REP_BOOST;
        }
        rep += value;

        if ((int)rep == score)
        {
            return;
        }
        score = (int)rep;
        if (scenePlayController.evenGamePlayManager.OnScoreChange != null)
        {
            scenePlayController.evenGamePlayManager.OnScoreChange(score);
        }
        uiScenePlayView.SetUpRival(score);
    }

    private void SaveResult()
    {
        ResultCollection result = ResultCollection.Instance;
        result.rep = score;
        result.distance = (int)distance;
        result.damage = (int)damage;
        result.bonus = (int)bonus;
    }

    /// <summary>
    /// Runs once a run, at the win, the game over or the tutorial's end: every REP_PER_EXP rep
    /// give one exp, on top of any exp already collected.
    /// </summary>
    public void OnGameSummary()
    {
        if (isSummarized)
        {
            return;
        }
        isSummarized = true;

        SaveResult();
        ResultCollection.Instance.exp += score / REP_PER_EXP;
    }
}
