/*
 * Base for UI elements that show one piece of user data. Init stores the controller, subscribes to
 * PlayerPrefManager.UpdateData and refreshes once. Later refreshes come from that event and from
 * being re-enabled. OnDestroy removes the subscription. Subclasses override UpdateData and filter
 * on typeShow.
 */
using UnityEngine;

public class SimpleDataUIShow : MonoBehaviour
{
    [SerializeField]
    protected USER_DATA_SIMPLE typeShow;
    protected DataController dataController;

    bool isInit = false;

    public virtual void Init(DataController dataController)
    {
        this.dataController = dataController;
        PlayerPrefManager.UpdateData += UpdateData;
        UpdateData(typeShow);
        isInit = true;
    }

    private void OnDestroy()
    {
        PlayerPrefManager.UpdateData -= UpdateData;
    }

    private void OnEnable()
    {
        // Skipped before Init, since dataController is still unset then.
        if (!isInit) return;

        UpdateData(typeShow);
    }

    protected virtual void UpdateData(USER_DATA_SIMPLE typeShow)
    {

    }
}
