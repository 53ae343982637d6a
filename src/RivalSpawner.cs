using System.Collections.Generic;

/// <summary>
/// Rivals of the run. The next rival is the one with the lowest score above the player's among
/// those not yet beaten (the boss always counts). A rival the player passes comes on the road as
/// a rival car and is listed in listRivalPass; rivals beaten in earlier runs (listRialPlayed) come
/// as XP rivals instead. SaveRival marks the passed rivals as beaten.
/// </summary>
public class RivalSpawner : AbsSpawnEnemy
{
    private static RivalSpawner instance;

    public static RivalSpawner Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RivalSpawner();
            }
            return instance;
        }
    }

    public List<RivalData> listRialPlayed = new List<RivalData>();
    public List<RivalData> listRivalPass = new List<RivalData>();

    private List<RivalData> ListRival
    {
        get { return DataController.instance.UserProfile.dataPlayer.listRivalData; }
    }

    public override void Init(ScenePlayController scenePlayController)
    {
        base.Init(scenePlayController);
        ResetData();
    }

    public void ResetData()
    {
        listRivalPass.Clear();
        listRialPlayed.Clear();
        List<RivalData> listRival = ListRival;
        for (int i = 0; i < listRival.Count; i++)
        {
            if (listRival[i].played && !listRival[i].IsBoss)
            {
                listRialPlayed.Add(listRival[i]);
            }
        }
    }

    /// <summary>
    /// A rival car with the default avatar, for block cells of id 13.
    /// </summary>
    public override AbsEnemyController Spawn()
    {
        AbsEnemyController enemy = scenePlayController.poolManager.SpawnEnemy((int)IdEnemy.RIVAL);
        SetAvatar(enemy, -1);
        return enemy;
    }

    public AbsEnemyController Spawn(RivalData rivalData)
    {
        AbsEnemyController enemy = scenePlayController.poolManager.SpawnEnemy((int)IdEnemy.RIVAL);
        SetAvatar(enemy, rivalData.IdSprite);
        rivalData.isAppear = true;
        if (!listRivalPass.Contains(rivalData))
        {
            listRivalPass.Add(rivalData);
        }
        return enemy;
    }

    public AbsEnemyController SpawnXP_RIVAL(RivalData rivalData)
    {
        AbsEnemyController enemy = scenePlayController.poolManager.SpawnEnemy((int)IdEnemy.ENEMY_RIVAL_XP);
        XP_RivalEnemy xpRival = enemy as XP_RivalEnemy;
        if (xpRival != null)
        {
            xpRival.rivalData = rivalData;
        }
        SetAvatar(enemy, rivalData.IdSprite);
        rivalData.isAppear = true;
        return enemy;
    }

    private void SetAvatar(AbsEnemyController enemy, int idSprite)
    {
        AvatarEnemy avatar = enemy.GetComponentInChildren<AvatarEnemy>(true);
        if (avatar != null)
        {
            avatar.SetupAvatar(DataController.instance.dataResource.GetAvatarRival(idSprite));
        }
    }

    /// <summary>
    /// Endless when no rival is left to chase.
    /// </summary>
    public bool IsPlayEndless()
    {
        return GetRivalNext(int.MinValue) == -1;
    }

    /// <summary>
    /// Index in the rival list of the next rival above score, or -1 when there is none.
    /// </summary>
    public int GetRivalNext(int score)
    {
        List<RivalData> listRival = ListRival;
        int indexNext = -1;
        for (int i = 0; i < listRival.Count; i++)
        {
            RivalData rival = listRival[i];
            if (rival.played && !rival.IsBoss)
            {
                continue;
            }

            if (rival.Score > score && (indexNext == -1 || rival.Score < listRival[indexNext].Score))
            {
                indexNext = i;
            }
        }
        return indexNext;
    }

    public RivalData GetRival(int index)
    {
        return ListRival[index];
    }

    public void SaveRival()
    {
        List<RivalData> listRival = ListRival;
        for (int i = 0; i < listRivalPass.Count; i++)
        {
            RivalData rival = listRivalPass[i];
            rival.played = true;
            int index = listRival.IndexOf(rival);
            if (index >= 0)
            {
                DataController.instance.UserProfile.UpdateRivalData(rival, index);
            }
        }
    }
}
