using System;
using UnityEngine;

/// <summary>
/// Runs the current mission for its hoursWait; when that time is up, a new mission is set up.
/// The due time is saved, so time spent outside the game counts.
/// </summary>
public class CounterMission : MonoBehaviour
{
    const string KEY_COUNTER_MISSION = "KEY_COUNTER_MISSION";

    private CounterRegen counterMission;

    public void Init()
    {
        EventGlobalManager.Instance.delegateMissionChange += OnMissionChange;
        StartCounter(false);
    }

    private void OnDestroy()
    {
        EventGlobalManager.Instance.delegateMissionChange -= OnMissionChange;
    }

    private void OnMissionChange()
    {
        StartCounter(true);
    }

    private void StartCounter(bool isNewMission)
    {
        DataPlayer dataPlayer = DataController.instance.UserProfile.dataPlayer;
        if (!dataPlayer.isActiveMission || dataPlayer.currentIndexMission < 0)
        {
            return;
        }

        int hoursWait = DataController.instance.dataInput.listDataMissions[dataPlayer.currentIndexMission].hoursWait;
        if (hoursWait <= 0)
        {
            return;
        }

        TimeSpan missionSpan = new TimeSpan(hoursWait, 0, 0);
        if (counterMission == null)
        {
            counterMission = CounterRegen.CreateACounter(KEY_COUNTER_MISSION, missionSpan, OnCountMissionDone, transform);
            if (!isNewMission)
            {
                return;
            }
        }

        counterMission.ChangeDefaultSpan(missionSpan);
        counterMission.ResetTimeSpan();
    }

    private void OnCountMissionDone(int amount, bool doneInGame)
    {
        DataController.instance.UserProfile.SetUpNewMission();
    }
}
