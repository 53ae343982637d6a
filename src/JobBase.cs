/*
 * Holds a job's id and the localization keys for its title and description; both string properties
 * look up the localized text on every read and ignore any assignment.
 */
using UnityEngine;

[System.Serializable]
public class JobBase : ScriptableObject
{
    public string titleJob
    {
        get { return Localization.Get(keyLocalizationTitJob.ToString()); }
        private set { }
    }
    public string descriptionJob
    {
        get { return Localization.Get(keyLocalizationDesJob.ToString()); }
        private set { }
    }

    public int idJob;
    public KeyLocalizationConfig keyLocalizationTitJob;
    public KeyLocalizationConfig keyLocalizationDesJob;
}
