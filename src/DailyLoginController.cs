/*
 * Runs the daily-login reward screen on top of AbsExtraScreenController. InitConstant reads the
 * gift list and the saved index of the last claimed day from dataController. It then has
 * DailyLoginViewer build one item per gift and marks each item as claimed or pending. The viewer's
 * claim button calls OnClaimReward, which advances the saved index on the shared dailyGifts object
 * and refreshes the local copy. It then marks that day, grants the reward through the user profile
 * and plays a fly-in effect or a drone notice.
 */
using UnityEngine;
public class DailyLoginController : AbsExtraScreenController
{

    DailyLoginViewer dailyLoginViewer;
    [HideInInspector] public int indexDayRewarded;
    [HideInInspector] public DataDailyLogin dailyGifts;
    public override void InitConstant()
    {
        base.InitConstant();
        dailyGifts = dataController.dataInput.dailyGifts;
        // Local copy of the saved index. Every day at or below it counts as claimed, so an index
        // of 2 shows days 0, 1 and 2 as rewarded.
        indexDayRewarded = dailyGifts.DayRewardedIndex;
        dailyLoginViewer = GetComponent<DailyLoginViewer>();
        // The viewer must build its items before SetUpGift runs, because each setter indexes into
        // that item list.
        dailyLoginViewer.InitConstant(this);
        SetUpGift();
    }
    private void SetUpGift()
    {
        for (int i = 0; i < dailyGifts.lsDailyGift.Count; i++)
        {
            DataDailyGift dataGift = dailyGifts.GetGiftInfo(i);
            // Labels are one-based: idDay 0 shows as day 1.
            dailyLoginViewer.SetDayCount(i, dataGift.idDay + 1);
            dailyLoginViewer.SetItemNumber(i, dataGift.quantity);
            dailyLoginViewer.SetItemImage(i, dataGift.typeGift);
            if (i <= indexDayRewarded)
            {
                dailyLoginViewer.SetRewarded(i, true);
                dailyLoginViewer.SetHightlight(i, false);
            }
            else
            {
                dailyLoginViewer.SetRewarded(i, false);
                dailyLoginViewer.SetHightlight(i, dataGift.hightlight);
            }
        }
    }
    public void OnClaimReward()
    {
        AudioAssistant.Shot("UI_OK_Back");
        dailyGifts.DayRewardedIndex += 1;
        indexDayRewarded = dailyGifts.DayRewardedIndex;
        // With 7 gifts and a saved index of 6, the index becomes 7 and the method returns here, so
        // no item, reward or effect is touched.
        if (indexDayRewarded >= DataController.instance.dataInput.dailyGifts.lsDailyGift.Count) return;
        dailyLoginViewer.SetRewarded(indexDayRewarded, true);
        dailyLoginViewer.SetHightlight(indexDayRewarded, false);
        // The reward goes to the user profile before the effect plays.
        SetUpRewared();
        SetUpFx();
    }
    private void SetUpFx()
    {
        DataDailyGift dataGift = dailyGifts.lsDailyGift[indexDayRewarded];
        TypeGift typeGift = dataGift.typeGift;
        switch (typeGift)
        {
            case default(TypeGift):
            case TypeGift.GOLD_CASH:
            case TypeGift.DIAMOND:
            case TypeGift.EXP:
            case TypeGift.FUEL:
            case TypeGift.MAX_FUEL:
            case TypeGift.UNLIMITED_FUEL:
                // Icon and effect lists are read at the enum's integer value, so their order must
                // follow TypeGift.
                Sprite sprite = dataController.dataResource.listIconReward[(int)typeGift];
                Transform transformFrom = dailyLoginViewer.GetTransform(indexDayRewarded);
                GameObject fx = dataController.dataResource.listFxIconReward[(int)typeGift];
                dataController.SpawnCurrency(sprite, fx, transformFrom.position, EventGlobalManager.Instance.OnGetRewardTransform(typeGift).position);
                break;
            case TypeGift.DRONE_1:
            case TypeGift.DRONE_2:
            case TypeGift.DRONE_3:
            case TypeGift.DRONE_4:
            case TypeGift.DRONE_5:
            case TypeGift.DRONE_6:
                // Drone gifts get no fly-in; the viewer shows its notice panel instead. Any type
                // not listed in this switch gets no effect at all.
                dailyLoginViewer.SetUpNotify(typeGift);
                break;
        }
    }
    private void SetUpRewared()
    {
        DataDailyGift dataGift = dailyGifts.lsDailyGift[indexDayRewarded];
        TypeGift typeGift = dataGift.typeGift;
        int quantity = dataGift.quantity;
        dataController.UserProfile.UpdateReward(typeGift, quantity);
    }
}
