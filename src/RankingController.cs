/*
 * Drives the ranking board for the current boss level. It reads the player's rival list, the boss
 * level data and the player's best rep from DataController, and pushes avatars, names and scores
 * into RankingView by rival index. The player's last shown row is kept in PlayerPrefs, so each
 * refresh animates the player from that row to the new one and then saves the new row. InitState
 * replays pending rival score changes one at a time, then saves the rival list back to the profile
 * and repositions the player. A map update event rebuilds the whole board for the new rival list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RankingController : AbsMainMenuController {
	private RankingView rankingView;
	private LevelBossData levelBoss;
    private List<RivalData> listRival;
    private int scoreBoss;
    private int rankingPlayer;

    const string keyOldRanking = "StringKeyOldRank";

    private Coroutine coInitState;

    /// <summary>
    /// Returns 0 when nothing has been saved yet, and RankingView treats row 0 as no earlier row to
    /// show.
    /// </summary>
    private int OldRankingPlayer {
        get {
            return PlayerPrefs.GetInt(keyOldRanking, 0);
        }

        set {
            PlayerPrefs.SetInt(keyOldRanking, value);
        }
    }

    public override void InitConstant () {
		rankingView = GetComponent<RankingView> ();

		base.InitConstant();

		listRival = dataController.UserProfile.dataPlayer.listRivalData;

		int currentLevelBoss = dataController.UserProfile.dataPlayer.levelBoss;
		// levelBoss is picked from dataInput.listLevelBoss by the player's boss level.
		levelBoss = dataController.dataInput.listLevelBoss [currentLevelBoss];

        // A stored value of -1 means no score exists for this boss level, so the level's default
        // bossScore is used.
        scoreBoss = PlayerPrefManager.GetScoreBoss(currentLevelBoss);
        if (scoreBoss == -1) {
            scoreBoss = levelBoss.bossScore;
        }
    
        // The view creates one row per rival here. The data and score calls below address those
        // rows by rival index, so this call must come first.
        rankingView.InitConstant(this, listRival.Count);
    
        SetDataBoss();
		SetDataPlayer();
        InitDataListRanking();
        rankingPlayer = GetRankingPlayer(dataController.UserProfile.dataPlayer.RepMax);
        // The player animates from the saved row to the new row, and the new row is then saved for
        // the next refresh.
        rankingView.SetPositionPlayerOnBoard(OldRankingPlayer, rankingPlayer);
        OldRankingPlayer = rankingPlayer;
        UpdateScorePlayer();
        UpdateScoreRankList();

        // The handler is added on every InitConstant call, so each call adds one more
        // subscription.
        EventMainMenuManager.instance.delegateOnUpdateNewMap += UpdateNewListRival;
    }

    void UpdateNewListRival() {
        listRival = dataController.UserProfile.dataPlayer.listRivalData;

        int currentLevelBoss = dataController.UserProfile.dataPlayer.levelBoss;
        levelBoss = dataController.dataInput.listLevelBoss[currentLevelBoss];

        // The view's row count is matched to the new rival count before the rows are filled, so
        // every rival index has a row.
        rankingView.UpdateNumberListRival(listRival.Count);

        SetDataBoss();
        SetDataPlayer();
        InitDataListRanking();
        rankingPlayer = GetRankingPlayer(dataController.UserProfile.dataPlayer.RepMax);
        rankingView.SetPositionPlayerOnBoard(OldRankingPlayer, rankingPlayer);
        OldRankingPlayer = rankingPlayer;
        UpdateScorePlayer();
        UpdateScoreRankList();
    }

    public override void InitState () {
		base.InitState ();
        // Stopping the earlier coroutine keeps two replays from changing the same list at once.
        if (coInitState != null) {
            StopCoroutine(coInitState);
        }
        coInitState = StartCoroutine(I_InitState());
	}

    bool IsListRivalHasBoss() {
        for (int i = 0; i < listRival.Count; i++) {
            if (listRival[i].IsBoss) {
                return true;
            }
        }
        return false;
    }

    IEnumerator I_InitState() {
        rankingView.SetBossAnimObject(dataController.UserProfile.dataPlayer.levelBoss);
        rankingView.SetEnableInforBoss(IsListRivalHasBoss());
        if (IsHasChange) {
            // The count is taken once, before the loop, so the loop runs that many times whatever
            // ChangeRankingRival does to the flags.
            int numberRival = GetNumberRivalChange;
            for (int i = 0; i < numberRival; i++) {
                ChangeRankingRival();
                // 3.1 seconds outlasts the view's rival animation, which waits 1 second and then
                // 2, so each move ends before the next one starts.
                yield return Yielders.Get(3.1f);
            }
        }
        // The changed rival list is written back to the profile before the player's row is worked
        // out again from it.
        dataController.UserProfile.UpdateRivalData(listRival);
        SetDataPlayer();
        rankingPlayer = GetRankingPlayer(dataController.UserProfile.dataPlayer.RepMax);
        rankingView.SetPositionPlayerOnBoard(OldRankingPlayer, rankingPlayer);
        OldRankingPlayer = rankingPlayer;
        UpdateScorePlayer();
        UpdateScoreRankList();
    }

    int GetNumberRivalChange {
        get {
            int numberRival = 0;
            for (int i = 0; i < listRival.Count; i++) {
                if (listRival[i].IsHasChange) {
                    numberRival++;
                }
            }
            return numberRival;
        }
    }

    void InitDataListRanking() {
        for (int i = 0; i < listRival.Count; i++) {
            RivalData rivalData = listRival[i];

            // Boss rivals take their avatar from listAvatarBoss by IdSprite; other rivals get
            // theirs through GetAvatarRival.
            Sprite avatar = !rivalData.IsBoss ? dataController.dataResource.GetAvatarRival(rivalData.IdSprite) : dataController.dataResource.listAvatarBoss[rivalData.IdSprite];
            string name = listRival[i].Name;

            rankingView.SetDataRival(i, avatar, name);
        }
    }

    void UpdateScoreRankList() {
        for (int i = 0; i < listRival.Count; i++) {
            RivalData rival = listRival[i];

            string score = rival.Score.ToString();

            rankingView.SetScoreRival(i, score);
        }
    }

    void UpdateScorePlayer(){
        rankingView.SetScorePlayer(dataController.UserProfile.dataPlayer.RepMax.ToString());
    }

	void SetDataBoss(){
		int idBoss = DataController.instance.UserProfile.levelBossData.idSpriteBoss;
		Sprite avatar = dataController.dataResource.listAvatarBoss [idBoss];

		rankingView.SetBossInfor (avatar, levelBoss.nameBoss, levelBoss.gemReward.ToString (), Utils.RoundBigNumber (levelBoss.coinReward));
	}

	void SetDataPlayer(){
		int IdAvatarPlayer = dataController.UserProfile.dataPlayer.avatarIndex;
		Sprite avatarPlayer = dataController.dataResource.GetAvatarRival (IdAvatarPlayer);

		string nameUser = dataController.UserProfile.dataPlayer.nameUser;

		rankingView.SetCusorAndPlayerInfor (avatarPlayer, nameUser, dataController.UserProfile.dataPlayer.RepMax.ToString ());
	}

	/// <summary>
	/// Rows 0 to 3 get alpha 0.9, 0.8, 0.7 and 0.6, and every later row gets 0.4. The index is the
	/// row's sibling position, which counts the player row.
	/// </summary>
	public float GetAlphaColor(int index){
        float alpha;
        switch (index)
        {
            case 0:
                alpha = .9f;
                break;

            case 1:
                alpha = .8f;
                break;

            case 2:
                alpha = .7f;
                break;

            case 3:
                alpha = .6f;
                break;

            default:
                alpha = .4f;
                break;
        }
        return alpha;
    }

    /// <summary>
    /// Returns the player's row. It counts rivals from the top while their score is above the
    /// player's and stops at the first rival the player ties or beats, so the list is read as
    /// sorted from high to low. With rival scores 500, 300 and 100 and a player score of 200, it
    /// returns 2. The two branches differ only when the player ties or beats the first rival: with
    /// a boss in the list the result is 1, leaving row 0 to the boss; without a boss it is 0.
    /// </summary>
    int GetRankingPlayer(int score) {
        int ranking = 0;
        if (IsListRivalHasBoss()) {
            for (int i = 0; i < listRival.Count; i++) {
                if (score >= listRival[i].Score) {
                    break;
                }
                ranking = i;
            }
        }
        else {
            ranking = -1;
            for (int i = 0; i < listRival.Count; i++) {
                if (score >= listRival[i].Score) {
                    break;
                }
                ranking = i;
            }
        }
        return ++ranking;
    }

    /// <summary>
    /// Counts rivals above the new score the same way, starting from 0, and adds one. It adds one
    /// more when the new score is below the player's best rep, because the player row sits above
    /// it. With scores 500, 300 and 100 and a new score of 400 it gives 1, or 2 if the player has
    /// 450.
    /// </summary>
    int GetRankingRival(int score) {
        int ranking = 0;
        for (int i = 0; i < listRival.Count; i++) {
            if (score >= listRival[i].Score) {
                break;
            }
            ranking = i;
        }
        ranking++;

        return (score < dataController.UserProfile.dataPlayer.RepMax) ? ranking + 1 : ranking;
    }

    bool IsHasChange {
        get {
            for (int i = 0; i < listRival.Count; i++) {
                if (listRival[i].IsHasChange) {
                    return true;
                }
            }
            return false;
        }
    }

    void ChangeRankingRival() {
        int i = 0;
        RivalData rivalData = new RivalData();

        // Scans from the end, so the lowest-listed rival with a pending change goes first, and i
        // ends at that rival's list index.
        for (int j = 0; j < listRival.Count; j++) {
            i = listRival.Count - 1 - j;
            if (listRival[i].IsHasChange) {
                rivalData = listRival[i];
                break;
            }
        }

        string name = rivalData.Name;
        Sprite avatar = !rivalData.IsBoss ? dataController.dataResource.GetAvatarRival(rivalData.IdSprite) : dataController.dataResource.listAvatarBoss[rivalData.IdSprite];
        // The new score is the current score plus ScoreChange. The view animates the move before
        // the change is applied to the data.
        int newScore = rivalData.Score + rivalData.ScoreChange;
        rankingView.SetCusorData(avatar, name);
        int newRankingIndexRival = GetRankingRival(newScore);
        rankingView.SetPositionRivalOnBoard(i, newRankingIndexRival, rivalData.Score.ToString(), newScore.ToString());

        // Applying the change and then sorting puts listRival in its new order for the next call
        // and for GetRankingRival.
        rivalData.UpdateScoreFromScoreChange();
        listRival.Sort();
    }

    /// <summary>
    /// Each call moves the cursor one step toward its target row.
    /// </summary>
    public override void UpdateState () {
		rankingView.UpdateStateCusor ();
	}

}
