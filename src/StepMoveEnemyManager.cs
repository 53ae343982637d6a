using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Works out once a frame how far things move in that frame. stepRoadSpeed is the road's step at
/// the game speed. Each registered speed gets its own step: speedMove[s] moves at s slowed by the
/// freeze drone, speedGrowMove[s] at s times the game speed slowed by the freeze drone, and
/// speedItem[s] at s times the game speed.
/// </summary>
public class StepMoveEnemyManager : MonoBehaviour
{
    /// <summary>
    /// Road speed in units per second at game speed 1.
    /// </summary>
    private const float ROAD_SPEED = 10f;

    [HideInInspector]
    public float stepRoadSpeed;

    public Dictionary<float, float> speedMove;
    public Dictionary<float, float> speedGrowMove;
    public Dictionary<float, float> speedItem;

    private ScenePlayController scenePlayController;
    private List<float> keysSpeedMove;
    private List<float> keysSpeedGrowMove;
    private List<float> keysSpeedItem;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        speedMove = new Dictionary<float, float>();
        speedGrowMove = new Dictionary<float, float>();
        speedItem = new Dictionary<float, float>();
        keysSpeedMove = new List<float>();
        keysSpeedGrowMove = new List<float>();
        keysSpeedItem = new List<float>();
        stepRoadSpeed = 0;
    }

    public void UpdateFrame()
    {
        float deltaTime = Time.deltaTime;
        float gameSpeed = scenePlayController.gameSpeed;
        float freeze = scenePlayController.gameSpeedWithFreezeDrone;

        stepRoadSpeed = ROAD_SPEED * gameSpeed * deltaTime;
        UpdateSteps(speedMove, keysSpeedMove, freeze * deltaTime);
        UpdateSteps(speedGrowMove, keysSpeedGrowMove, gameSpeed * freeze * deltaTime);
        UpdateSteps(speedItem, keysSpeedItem, gameSpeed * deltaTime);
    }

    public void AddKeySpeedMove(float speed)
    {
        AddKey(speedMove, keysSpeedMove, speed, scenePlayController.gameSpeedWithFreezeDrone * Time.deltaTime);
    }

    public void AddKeySpeedGrowMove(float speed)
    {
        AddKey(speedGrowMove, keysSpeedGrowMove, speed,
            scenePlayController.gameSpeed * scenePlayController.gameSpeedWithFreezeDrone * Time.deltaTime);
    }

    public void AddKeySpeedItem(float speed)
    {
        AddKey(speedItem, keysSpeedItem, speed, scenePlayController.gameSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Step of an enemy this frame: its own speed plus the part that grows with the game speed.
    /// Both speeds must have been registered.
    /// </summary>
    public float GetStepMove(float speed, float speedGrow)
    {
        return speedMove[speed] + speedGrowMove[speedGrow];
    }

    private static void AddKey(Dictionary<float, float> steps, List<float> keys, float speed, float factor)
    {
        if (steps.ContainsKey(speed))
        {
            return;
        }
        keys.Add(speed);
        steps.Add(speed, speed * factor);
    }

    private static void UpdateSteps(Dictionary<float, float> steps, List<float> keys, float factor)
    {
        for (int i = 0; i < keys.Count; i++)
        {
            steps[keys[i]] = keys[i] * factor;
        }
    }
}
