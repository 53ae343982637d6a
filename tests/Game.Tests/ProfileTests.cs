/*
 * Checks that changes to the user profile reach the saved preferences and come back after the
 * session restarts. Each test starts a GameSession and changes the profile through
 * UserProfileController or PlayerPrefManager. It then reads the values back directly, or calls
 * Restart so the profile is loaded from what was saved. The migration test clears the per-update
 * flags so startup runs those migrations again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProfileTests
{
    private static UserProfileController Profile => DataController.instance.UserProfile;

    [Fact]
    public void FirstStartCreatesTheDefaultProfileAndARestartLoadsWhatWasSaved()
    {
        using GameSession game = new GameSession();
        game.Start();
        // A first start gives a level 1 profile whose selected vehicle is unlocked.
        DataPlayer first = Profile.dataPlayer;
        Assert.Equal(1, first.level);
        Assert.True(Profile.IsThisCarUnlock(first.idVehicleSelect));

        Profile.UpdateCoin(1234);
        Profile.UpdateDiamond(56);
        Profile.UpdateFuel(-1);
        // UpdateLevel adds to the level, so the 1 a new profile starts with plus 2 is read back as
        // 3.
        Profile.UpdateLevel(2);
        Profile.UnlockACar(11);
        Profile.SetIdSelectCar(11);
        Profile.UpdateUserName("Rider");
        // Read after the updates, so the values loaded later are compared with what the profile
        // holds, not with the amounts passed.
        long coin = Profile.dataPlayer.coin;
        int diamond = Profile.dataPlayer.diamond;
        int fuel = Profile.dataPlayer.fuel;

        game.Restart();

        DataPlayer loaded = Profile.dataPlayer;
        Assert.Equal(coin, loaded.coin);
        Assert.Equal(diamond, loaded.diamond);
        Assert.Equal(fuel, loaded.fuel);
        Assert.Equal(3, loaded.level);
        Assert.Equal(11, loaded.idVehicleSelect);
        Assert.Equal("Rider", loaded.nameUser);
    }

    [Fact]
    public void EachRewardTypeChangesItsOwnSavedValueAndRaisesUpdateData()
    {
        using GameSession game = new GameSession();
        game.Start();
        List<USER_DATA_SIMPLE> raised = new List<USER_DATA_SIMPLE>();
        // UpdateData is static, so the handler is taken off before the asserts and does not
        // outlive the test.
        PlayerPrefManager.UpdateData += raised.Add;
        DataPlayer data = Profile.dataPlayer;
        long coin = data.coin;
        int diamond = data.diamond, fuel = data.fuel, gold = data.goldCash, maxFuel = data.fuelMax;

        Profile.UpdateReward(TypeGift.COIN, 10);
        Profile.UpdateReward(TypeGift.DIAMOND, 20);
        Profile.UpdateReward(TypeGift.FUEL, 3);
        Profile.UpdateReward(TypeGift.GOLD_CASH, 40);
        Profile.UpdateReward(TypeGift.MAX_FUEL, 2);
        Profile.UpdateReward(TypeGift.UNLIMITED_FUEL, 1);
        Profile.UpdateReward(TypeGift.DRONE_4, 1);
        Profile.UpdateReward(TypeGift.X2_COIN, 1);
        PlayerPrefManager.UpdateData -= raised.Add;

        Assert.Equal(coin + 10, PlayerPrefManager.GetDataUserSimpleLong(USER_DATA_SIMPLE.COIN));
        Assert.Equal(diamond + 20, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.DIAMOND));
        // Fuel is expected up by four after the FUEL reward of 3 and the rewards that follow it.
        Assert.Equal(fuel + 3 + 1, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.FUEL));
        Assert.Equal(gold + 40, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.GOLD_CASH));
        Assert.Equal(maxFuel + 2, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.MAX_FUEL));
        Assert.Equal(1, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY));
        // The DRONE_4 reward is expected to unlock drone 60.
        Assert.True(Profile.IsThisDroneUnlocked(60));
        Assert.Equal(1, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_BUY_X2_COIN));
        Assert.Contains(USER_DATA_SIMPLE.COIN, raised);
        Assert.Contains(USER_DATA_SIMPLE.GOLD_CASH, raised);
    }

    [Fact]
    public void ExpPastTheRequirementRaisesTheLevelOnceAndKeepsTheRest()
    {
        using GameSession game = new GameSession();
        game.Start();
        int level = Profile.dataPlayer.level;
        int require = DataController.instance.GetExpRequireToLevelUp();
        int levelUps = 0;
        Profile.OnLevelUp += () => levelUps++;

        // With a requirement of 100, 107 exp gives one level, leaves 7 and raises OnLevelUp once.
        Profile.UpdateExp(require + 7);

        Assert.Equal(level + 1, Profile.dataPlayer.level);
        Assert.Equal(7, Profile.dataPlayer.exp);
        Assert.Equal(1, levelUps);
        Assert.Equal(level + 1, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL));
    }

    [Fact]
    public void UnlocksAndUpgradesAreSavedAndReadBack()
    {
        using GameSession game = new GameSession();
        game.Start();
        Profile.UnlockGunSet(1502);
        Profile.UnlockPickUp(106);
        // Levels add up: pick-up 106 gains 2 and reads 3, and drone 55 gains 3 and reads 4, so
        // both start at level 1 when unlocked.
        Profile.UpdateLevelPickUp(106, 2);
        Profile.UnlockNewDrone(55);
        Profile.UpdateLevelDrone(55, 3);
        Profile.UnlockAvatar(1020);
        Profile.UpdateUnlockSkin(10, 2);
        Profile.UpdateCurrentSkin(10, 2);
        // Expected to read back as level 2 for vehicle 10 at index 1.
        Profile.UpdateLevelArmorVehicle(10, 1);

        game.Restart();

        Assert.True(Profile.IsThisGunSetUnlocked(1502));
        Assert.True(Profile.IsThisPickUpUnlocked(106));
        Assert.Equal(3, Profile.GetDataPickUp(106).level);
        Assert.Equal(4, Profile.GetDataDrone(55).level);
        Assert.True(Profile.IsThisAvatarUnlocked(1020));
        Assert.True(PlayerPrefManager.GetUnlockStateSkin(10, 2));
        Assert.Equal(2, PlayerPrefManager.GetCurrentSkin(10));
        Assert.Equal(2, PlayerPrefManager.GetLevelArmorVehicle(10, 1));
    }

    [Fact]
    public void UpdateMigrationsOfAnExistingPlayerWorkOnTheSavedAvatarLevelAndBossLevel()
    {
        using GameSession game = new GameSession();
        game.Start();
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX, 1);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL, 37);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, 2);
        foreach (string version in new[] { "1.7", "1.8", "1.8.2" })
        {
            // Zero marks each update's migration as not yet run, so the restart runs it on the
            // values set above.
            PlayerPrefs.SetInt("KEY_FIRST_TIME_UPDATE_" + version, 0);
        }

        game.Restart();

        // Avatar index 1 is expected to become 8, both in the profile and in the saved value.
        Assert.Equal(8, Profile.dataPlayer.avatarIndex);
        Assert.Equal(8, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX));
        // Level 37 must be logged as past level 30, and boss level 2's score must equal rival 0's
        // saved score.
        Assert.Equal(1, PlayerPrefs.GetInt("KEY_LOGED_PASS_LEVEL_EXP_30"));
        Assert.Equal(PlayerPrefManager.GetRivalScore(0, 0), PlayerPrefManager.GetScoreBoss(2));
    }
}
