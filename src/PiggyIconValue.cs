/*
 * Shows the saved piggy percent as a whole-number label capped at 100. Start shows it only in the
 * PiggyCollectPercent state. Once shown, Update rewrites it every frame, and other code toggles it
 * through the static instance with ActiveContent.
 */
using UnityEngine;
using UnityEngine.UI;

public class PiggyIconValue : MonoBehaviour
{
    public static PiggyIconValue instance;

    [SerializeField]
    private GameObject content;
    [SerializeField]
    private Text txtValue;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        ActiveContent(Singleton<PiggyController>.Instance.StatePiggy == StatePiggy.PiggyCollectPercent);
    }

    private void Update()
    {
        if (content.activeSelf)
        {
            ShowValue();
        }
    }

    public void ActiveContent(bool isActive)
    {
        content.SetActive(isActive);
        if (isActive)
        {
            ShowValue();
        }
    }

    private void ShowValue()
    {
        float percent = Mathf.Min(DataController.instance.PiggyProfile.CurrentPercentToReward, 100f);
        // The cast truncates, so 99.9 shows as 99%.
        txtValue.text = string.Format("{0}%", (int)percent);
    }
}
