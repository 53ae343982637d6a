/*
 * Builds and updates the rival ladder stored in the user profile. RandomRival makes the current
 * boss plus nine rivals with scores spread below the boss's, sorts them highest first and saves
 * them. IncreaseScoreBoss later raises the boss by a tenth as a pending change and stores the new
 * boss score.
 */
using System.Collections.Generic;
using UnityEngine;

public class RivalManager
{
    private const int NUMBER_RIVAL = 9;
    private const float PERCENT_INCREASE_SCORE_BOSS = 0.1f;

    /// <summary>
    /// Nine names are drawn without repeats, so this list must hold at least NUMBER_RIVAL names.
    /// </summary>
    private static readonly string[] listNameRival =
    {
        "Blaze", "Viper", "Nitro", "Rusty", "Maverick", "Ghost", "Turbo", "Hunter", "Rocket",
        "Diesel", "Bolt", "Shadow", "Razor", "Duke", "Storm", "Piston", "Jinx", "Ace", "Fury", "Spike"
    };

    /// <summary>
    /// Created on the first read of Instance; a plain object, not a Unity component.
    /// </summary>
    private static RivalManager instance;

    public static RivalManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RivalManager();
            }
            return instance;
        }
    }

    public void RandomRival()
    {
        DataController dataController = DataController.instance;
        int levelBoss = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS);
        LevelBossData levelBossData = dataController.dataInput.GetLevelBossData(levelBoss);

        List<RivalData> listRival = new List<RivalData>();
        RivalData boss = new RivalData();
        boss.Name = levelBossData.nameBoss;
        boss.Score = levelBossData.bossScore;
        boss.IdSprite = levelBossData.idSpriteBoss;
        boss.IsBoss = true;
        listRival.Add(boss);

        List<string> listName = new List<string>(listNameRival);
        int numberAvatar = dataController.dataResource.listAvatarRival.Length;
        // The boss score is split into ten bands, and rival i gets a score in band NUMBER_RIVAL -
        // i. With a boss score of 1000 (step 100), rival 0 gets 900 to 1000 and rival 8 gets 100
        // to 200, which leaves the lowest band empty.
        float stepScore = (float)levelBossData.bossScore / (NUMBER_RIVAL + 1);

        for (int i = 0; i < NUMBER_RIVAL; i++)
        {
            int indexName = Random.Range(0, listName.Count);
            RivalData rival = new RivalData();
            rival.Name = listName[indexName];
            // Removing the picked name keeps the names in one ladder unique.
            listName.RemoveAt(indexName);
            rival.Score = Mathf.FloorToInt(Random.Range(stepScore * (NUMBER_RIVAL - i), stepScore * (NUMBER_RIVAL - i + 1)));
            // -1 marks no avatar when the resource list is empty.
            rival.IdSprite = numberAvatar > 0 ? Random.Range(0, numberAvatar) : -1;
            listRival.Add(rival);
        }

        // Uses RivalData.CompareTo, so a rival that rounds to exactly the boss score still sorts
        // after the boss.
        listRival.Sort();
        dataController.UserProfile.UpdateRivalData(listRival);
    }

    public void IncreaseScoreBoss()
    {
        UserProfileController userProfile = DataController.instance.UserProfile;
        List<RivalData> listRival = userProfile.dataPlayer.listRivalData;

        for (int i = 0; i < listRival.Count; i++)
        {
            RivalData boss = listRival[i];
            if (!boss.IsBoss)
            {
                continue;
            }

            // The rise is based on the score with any unapplied change included, and is at least 1
            // so small scores still grow. Example: score 95 with 5 pending gives 100, so 10 is
            // added to the change.
            int scoreBoss = boss.Score + boss.ScoreChange;
            boss.ScoreChange += Mathf.Max(1, Mathf.RoundToInt(scoreBoss * PERCENT_INCREASE_SCORE_BOSS));
            userProfile.UpdateRivalData(boss, i);
            // Stored under the profile's boss level, with the pending change counted in.
            PlayerPrefManager.SetScoreBoss(userProfile.dataPlayer.levelBoss, boss.Score + boss.ScoreChange);
            // Only the first boss in the list is raised.
            return;
        }
    }
}
