using System.Collections.Generic;
using SDK.game;
using UnityEngine;

/// <summary>
/// Badge count for the missions entry: the current jobs that are done and can be claimed now, that
/// is, not cooling down after an earlier claim (JobController's keyAvailableJob flag).
/// </summary>
public class JobNotify : BaseNotify
{
    protected override void UpdateAllData()
    {
        int basicStateNumerical = 0;
        List<int> listIndexJob = dataController.UserProfile.dataPlayer.listCurrentIndexJob;
        for (int i = 0; i < listIndexJob.Count; i++)
        {
            bool isAvailable = PlayerPrefs.GetInt(string.Format("keyAvailableJob{0}", i), 0) == 0;
            if (isAvailable && dataController.dataInput.listJobs[listIndexJob[i]].IsDoneJob())
            {
                basicStateNumerical++;
            }
        }

        if (OnChangeStateNotify != null) OnChangeStateNotify(basicStateNumerical);
    }
}
