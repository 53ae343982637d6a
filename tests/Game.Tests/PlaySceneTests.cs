/*
 * Checks the play scene from the lobby's Play button on: fuel and HUD at the start, then touch,
 * drag and release, distance, score and speed steps, the scrolling road and camera, and pause.
 * Each test opens a GameSession, seeds Unity's random generator and loads the scene through the
 * session's commands. The helpers read the live play controller and turn world positions into drag
 * commands, so steering depends on the current camera and the player's sensitivity.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs of the play scene, from the lobby's Play button on, as the program loads the scenes.
/// </summary>
public class PlaySceneTests
{
    private static ScenePlayController Play => ScenePlayController.instance;
    private static AbsVehicleController Ship => Play.shipController;
    private static float Distance => Play.backgroundManager.GetDistance();

    /// <summary>
    /// The drag that takes the ship to world x, for a finger that went down mid-screen on the run's
    /// first touch.
    /// </summary>
    private static string DragTo(float x)
    {
        Camera cam = Play.cameraFollow;
        float sensitivity = DataController.instance.UserProfile.dataPlayer.sensitivity;
        // 2 * orthographicSize * aspect is the visible world width, and x becomes a fraction of it
        // around the screen's middle, divided by the sensitivity. A 1080 wide screen, size 8,
        // aspect 0.5625 and sensitivity 1 give a width of 9, so x 2.25 maps to 1080 * 0.75 = 810.
        float screenX = Screen.width * (0.5f + x / sensitivity / (2 * cam.orthographicSize * cam.aspect));
        // Invariant culture keeps a dot as the decimal sign whatever the machine's locale.
        return "drag " + screenX.ToString(CultureInfo.InvariantCulture) + " 1500";
    }

    private static GameSession StartRun()
    {
        GameSession session = new GameSession();
        // Seeded before Start so spawns repeat from run to run.
        Random.InitState(7);
        session.Start();
        session.Run("call LobbyScreenUIController.OnClickButtonPlay", "frames 5");
        return session;
    }

    [Fact]
    public void PlayInTheLobbySpendsFuelAndShowsTheHudWithTheSelectedShip()
    {
        using GameSession session = new GameSession();
        session.Start();
        int fuel = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.FUEL);

        session.Run("call LobbyScreenUIController.OnClickButtonPlay", "frames 5");
        string screen = session.Run("show");

        Assert.Equal("01 GamePlay", SceneManager.GetActiveScene().name);
        // One press of Play costs exactly one fuel.
        Assert.Equal(fuel - 1, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.FUEL));
        Assert.Contains("UI/Hold/Text: Hold to start", screen);
        Assert.Contains("UI/Info/Score: 0", screen);
        Assert.Contains("UI/Info/Coin: 0", screen);
        Assert.Contains("UI/Info/Gem: 0", screen);
        Assert.Equal(1f, GameObject.Find("UI/Info/HP").GetComponent<Image>().fillAmount);
        Assert.Equal(DataController.instance.UserProfile.dataPlayer.idVehicleSelect, Ship.id);
        Assert.True(Ship.gameObject.activeInHierarchy);
        Assert.IsType<PreStartGameState>(Play.gamePlayStateController.currentState);
    }

    [Fact]
    public void TouchStartsTheRunDragSteersInsideTheRoadReleaseSlowsTime()
    {
        using GameSession session = StartRun();

        string screen = session.Run("touch 540 1500", "show");
        Assert.IsType<InGameState>(Play.gamePlayStateController.currentState);
        // The first touch starts a nitro boost at the nitro game speed; half a second later it has
        // ended and speed is back at 1.
        Assert.True(Ship.stateParameterShip.isBoosting);
        Assert.Equal(DataController.instance.dataInput.gameSpeedWithNitro, Play.gameSpeed);
        Assert.DoesNotContain("Hold to start", screen);
        session.Run("wait 0.5");
        Assert.False(Ship.stateParameterShip.isBoosting);
        Assert.Equal(1f, Play.gameSpeed);

        LaneRacingController lanes = Play.laneRacingController;
        session.Run(DragTo(lanes.GetPosLane(Lane.LANE_2).x), "frames 5");
        Assert.Equal((int)Lane.LANE_2, lanes.GetIndexLane(Ship.transform.position.x));
        session.Run(DragTo(lanes.GetPosLane(Lane.LANE_4).x), "frames 5");
        Assert.Equal((int)Lane.LANE_4, lanes.GetIndexLane(Ship.transform.position.x));
        // Screen x 0 drags as far left as possible. The ship must stop between 2.5 lane widths
        // left of x 0, taken as the road's edge, and the first lane's centre.
        session.Run("drag 0 1500", "frames 5");
        float roadEdge = 2.5f * lanes.GetWidthLane();
        Assert.InRange(Ship.transform.position.x, -roadEdge, lanes.GetPosLane(Lane.LANE_1).x);

        screen = session.Run("release", "show");
        Assert.Contains("UI/Hold/Text: Hold to start", screen);
        // Letting go shows the hold prompt again and slows time to a tenth.
        Assert.Equal(0.1f, Time.timeScale);
    }

    [Fact]
    public void DistanceAndScoreGrowSpeedStepsUpAtTheTierAndNitroSpeedsItUp()
    {
        using GameSession session = StartRun();
        session.Run("touch 540 1500", "wait 5");
        Assert.Equal(1f, Play.gameSpeed);
        float distance = Distance;
        // 15 is the length of "UI/Info/Score: " with its space, so the rest of the line is the
        // score shown.
        int score = int.Parse(session.Run("show").Split('\n').First(l => l.StartsWith("UI/Info/Score: ")).Substring(15));

        session.Run("wait 2");
        Assert.True(Distance > distance);
        Assert.True(ResultCollection.Instance.rep > score);
        Assert.Contains("UI/Info/Score: " + ResultCollection.Instance.rep, session.Run("show"));

        IntFloatDictionary tiers = DataController.instance.dataInput.GetShopDataVehicle(DataConfig.HASH_ID_VEHICLE[Ship.id]).distanceAndSpeed;
        // The smallest positive distance key in the ship's distanceAndSpeed table is the first
        // speed step.
        int tier = tiers.Keys.Where(k => k > 0).Min();
        // Runs up to 120 seconds, until the distance is 100 past that key; the speed must then be
        // the table's value or at most 0.02 below it.
        for (int i = 0; i < 120 && Distance < tier + 100; i++)
        {
            session.Run("wait 1");
        }
        Assert.InRange(Play.gameSpeed, tiers[tier] - 0.02f, tiers[tier]);

        AbsItemInGame nitro = Play.itemController.Spawn(IdItemInGame.BOOSTER_NITRO, Ship.transform.position + Vector3.up * 3, null);
        for (int i = 0; i < 300 && !Ship.stateParameterShip.isBoosting; i++)
        {
            session.Run(DragTo(nitro.transform.position.x));
        }
        Assert.True(Ship.stateParameterShip.isBoosting);
        Assert.Equal(DataController.instance.dataInput.gameSpeedWithNitro, Play.gameSpeed);
        // maxTimeNitro plus one second lets the boost end, and the speed falls back to the tier's
        // value.
        session.Run("wait " + (Ship.infoParameterShip.maxTimeNitro + 1));
        Assert.False(Ship.stateParameterShip.isBoosting);
        Assert.InRange(Play.gameSpeed, tiers[tier] - 0.02f, tiers[tier]);
    }

    [Fact]
    public void TheRoadScrollsAndLoopsRoadsideObjectsComeAndGoAndTheCameraFollows()
    {
        using GameSession session = StartRun();
        Renderer road = GameObject.Find("ScenePlay/Background/Road").GetComponent<Renderer>();
        int zone = (int)DataController.instance.UserProfile.levelBossData.typeZone;
        session.Run("touch 540 1500");

        bool looped = false;
        AbsDecorateController light = null, decorate = null;
        float offset = road.material.mainTextureOffset.y;
        // Runs up to 1200 frames, until the texture offset has wrapped and a light and a
        // decoration have both appeared. A drop in the offset marks a wrap, and the offset must
        // stay within 0 to 1.
        for (int i = 0; i < 1200 && !(looped && light != null && decorate != null); i++)
        {
            session.Run("frames 1");
            float next = road.material.mainTextureOffset.y;
            Assert.InRange(next, 0f, 1f);
            looped |= next < offset;
            offset = next;
            light ??= Play.listLights.FirstOrDefault();
            decorate ??= Play.listDecorate.FirstOrDefault();
        }
        Assert.True(looped);
        // The zone is the thousands part of a roadside item's id, so zone 2 matches ids 2000 to
        // 2999.
        Assert.Equal(zone, light.id / 1000);
        Assert.Equal(zone, decorate.id / 1000);
        bool lightGone = false, decorateGone = false;
        // Within 240 more frames both remembered items must have left their lists.
        for (int i = 0; i < 240; i++)
        {
            session.Run("frames 1");
            lightGone |= !Play.listLights.Contains(light);
            decorateGone |= !Play.listDecorate.Contains(decorate);
        }
        Assert.True(lightGone && decorateGone);

        // Screen x 300 is left of the 540 where the finger went down, so the ship moves left, and
        // the camera must sit at half the ship's x.
        session.Run("drag 300 1500", "frames 5");
        Transform camera = Play.cameraFollow.transform;
        Assert.True(Ship.transform.position.x < 0);
        Assert.Equal(Ship.transform.position.x / 2, camera.position.x, 3);
    }

    [Fact]
    public void PauseStopsTheRunAndResumeGoesOnFromThere()
    {
        using GameSession session = StartRun();
        session.Run("touch 540 1500", "wait 5");
        Vector3 ship = Ship.transform.position;

        // While the game is paused, three seconds must change neither the distance, the ship's
        // position nor any enemy's position.
        session.Run("pause");
        Assert.IsType<PauseGameState>(Play.gamePlayStateController.currentState);
        float distance = Distance;
        Vector3[] enemies = Play.listEnemyController.Select(e => e.transform.position).ToArray();
        session.Run("wait 3");
        Assert.Equal(distance, Distance);
        Assert.Equal(ship, Ship.transform.position);
        Assert.Equal(enemies, Play.listEnemyController.Select(e => e.transform.position).ToArray());

        // Resume returns to play with the hold prompt up, and after a new touch the distance grows
        // again.
        string screen = session.Run("resume", "frames 1", "show");
        Assert.IsType<InGameState>(Play.gamePlayStateController.currentState);
        Assert.Contains("UI/Hold/Text: Hold to start", screen);
        session.Run("touch 540 1500", "wait 1");
        Assert.True(Distance > distance);
    }
}
