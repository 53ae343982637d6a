/*
 * A serializable job target. Its title, description and progress are built from the shared job
 * base text, quantityTarget and the profile's count for targetJob.
 */
using System;

[Serializable]
public class DataJob
{
    public IdJobBase targetJob;
    public int quantityTarget;
    public bool canEnable = true;
    public JobBasicReward[] jobReward;

    public string titleJob
    {
        get { return string.Format(GetJobBase().titleJob, quantityTarget); }
    }

    public string descriptionJob
    {
        get { return string.Format(GetJobBase().descriptionJob, quantityTarget); }
    }

    public bool IsDoneJob()
    {
        return GetQuantityDone() >= quantityTarget;
    }

    public string GetProcess()
    {
        // The progress text caps the done count at the target, so 7 done of 5 shows 5/5, while
        // IsDoneJob compares the raw count.
        return string.Format("{0}/{1}", Math.Min(GetQuantityDone(), quantityTarget), quantityTarget);
    }

    private int GetQuantityDone()
    {
        return DataController.instance.UserProfile.GetQuantityJob((int)targetJob);
    }

    private JobBase GetJobBase()
    {
        // targetJob is mapped through DataConfig.HASH_ID_JOB_BASE to find its row in listJobBase.
        return DataController.instance.dataInput.listJobBase[DataConfig.HASH_ID_JOB_BASE[(int)targetJob]];
    }
}
