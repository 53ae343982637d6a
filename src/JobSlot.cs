using System;
using RewardAds;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The widgets of one job row in JobView.
/// </summary>
[Serializable]
public class JobSlot
{
    public Transform root;
    public Image imgIcon;
    public Text txtTitle;
    public Text txtContent;
    public Text txtProcess;
    public Button btnClaim;
    public GameObject objAvailable;
    public GameObject objWaiting;
    public Text txtTimeWait;
    public RewardElement[] rewardElements;
}
