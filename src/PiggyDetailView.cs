/*
 * Presents the piggy detail screen: the Spine pig with a skin and effect per tier, the lock and
 * unlock panels, a percent bar, a cooldown clock, and one button whose action switches between
 * claim, upgrade and disabled. PiggyDetailController calls Init and the setters, and Update then
 * counts the cooldown down each frame in unscaled time. Claiming goes through PiggyController and
 * asks the controller to reload without animations. It then plays the reward animation, returns
 * the pig to sleep after that animation's duration, and tweens the bar back to empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;

public class PiggyDetailView : MonoBehaviour
{
    public SkeletonGraphic skeletonAnimation_Pig;
    [SerializeField]
    private Transform fxHeartTransf;
    public NameSkinPiggy[] skinsPig;

    [Header("Animation")]
    [SpineAnimation]
    public string cheerAnim;
    [SpineAnimation]
    public string idleAnim;
    [SpineAnimation]
    public string rewardAnim;
    [SpineAnimation]
    public string sleepAnim;
    /// <summary>
    /// Length of the reward animation in seconds, read in Start and used to time the switch back to
    /// sleep after a claim.
    /// </summary>
    private float timeAnimReward;

    [Header("Panel")]
    public GameObject[] PanelUnlocked;
    public GameObject[] PanelLock;

    [Header("UI")]
    public Text levelUnlock_Txt;
    public RectTransform recTransValuePerecnt;
    public Image percentCircle;
    public Text timeCoolDown_Txt;
    public UnityEngine.UI.Button btnUpgrade;
    public Text btnUpgrade_Txt;
    public Text valueReward_Txt;

    /// <summary>
    /// Set by SetTimeCoolDown; while it is true, Update decrements timeLeftCoolDown and displays
    /// it.
    /// </summary>
    private bool isShowCoolDown;
    private float timeLeftCoolDown;

    [Header("Color")]
    public Image colorCoolDown;
    public Sprite sptClaim;
    public Sprite sptUpgrade;
    public Sprite sptDisable;

    public Transform posReward;

    PiggyDetailController controller;
    BackObj backObj;

    [Header("FX")]
    public GameObject[] fxPig_Lv;

    void Awake()
    {
        backObj = GetComponent<BackObj>();
    }

    private void Start()
    {
        timeAnimReward = skeletonAnimation_Pig.Skeleton.Data.FindAnimation(rewardAnim).Duration;
    }

    /// <summary>
    /// skinsPig and fxPig_Lv are indexed by tier, so skinsPig needs an entry for every tier used.
    /// The skeleton is reinitialised with the tier's skin before that skin is set.
    /// </summary>
    public void Init(PiggyDetailController controller)
    {
        isShowCoolDown = false;
        this.controller = controller;
        int level = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        skeletonAnimation_Pig.initialSkinName = skinsPig[level].skinName;
        skeletonAnimation_Pig.Initialize(true);
        skeletonAnimation_Pig.Skeleton.SetSkin(skinsPig[level].skinName);
        ActiveEffectPig(level);
    }

    public void SpawnFxHeart()
    {
        DataController.instance.SpawnerHeartFx(fxHeartTransf.position);
    }

    /// <summary>
    /// Leaves only the effect at the tier index switched on: for tier 1, index 1 is active and all
    /// others are off. A tier beyond the array switches all of them off.
    /// </summary>
    void ActiveEffectPig(int levelPig)
    {
        for (int i = 0; i < fxPig_Lv.Length; i++)
        {
            if (i == levelPig)
            {
                fxPig_Lv[i].SetActive(true);
            }
            else
            {
                fxPig_Lv[i].SetActive(false);
            }
        }
    }

    public void SetValueReward(float valueReward)
    {
        valueReward_Txt.text = valueReward.ToString();
    }

    public void ActivePanelUnLock(bool isActive)
    {
        for (int i = 0; i < PanelUnlocked.Length; i++)
        {
            PanelUnlocked[i].SetActive(isActive);
        }
        for (int i = 0; i < PanelLock.Length; i++)
        {
            PanelLock[i].SetActive(!isActive);
        }
        if (!isActive)
        {
            // The locked panel shows the current tier's unlock level, formatted into the localized
            // text.
            levelUnlock_Txt.text = string.Format(Localization.Get(KeyLocalizationConfig.piggy_btn_level_unlock.ToString()), Singleton<PiggyController>.Instance.dataPiggy[DataController.instance.PiggyProfile.CurrentlevelPiggy].levelUnlock);
        }
    }

    public void SetTimeCoolDown(float timeLeft, bool isCoolDown, bool isPlayAnim = true)
    {
        if (isCoolDown)
        {
            timeLeftCoolDown = timeLeft;
            // One second is added. With 59.4 s left the value starts at 60.4, which Update first
            // shows as 60 after casting to whole seconds.
            timeLeftCoolDown += 1;
            isShowCoolDown = true;
            colorCoolDown.gameObject.SetActive(true);
            colorCoolDown.color = new Color(93 / 255f, 229 / 255f, 214 / 255f, 1f);
            if (isPlayAnim)
            {
                skeletonAnimation_Pig.AnimationState.ClearTrack(0);
                skeletonAnimation_Pig.AnimationState.SetAnimation(0, sleepAnim, true);
            }
        }
        else
        {
            isShowCoolDown = false;
            timeCoolDown_Txt.text = "00:00:00";
            colorCoolDown.gameObject.SetActive(false);
            if (isPlayAnim)
            {
                // With animation enabled, the pig cheers when the bank is full and idles
                // otherwise.
                if (Singleton<PiggyController>.Instance.IsPiggyFullPercent)
                {
                    skeletonAnimation_Pig.AnimationState.ClearTrack(0);
                    skeletonAnimation_Pig.AnimationState.SetAnimation(0, cheerAnim, true);
                }
                else
                {
                    skeletonAnimation_Pig.AnimationState.ClearTrack(0);
                    skeletonAnimation_Pig.AnimationState.SetAnimation(0, idleAnim, true);
                }
            }
        }
    }

    public void SetValuePercent(float percent)
    {
        // Maps percent to bar height at 2.6 units per percent, so 50 gives 130. From 100 on, the
        // height jumps to 270 and the circle is shown.
        if (percent >= 100)
        {
            percentCircle.gameObject.SetActive(true);
            recTransValuePerecnt.sizeDelta = new Vector2(recTransValuePerecnt.sizeDelta.x, 270f);
        }
        else
        {
            percentCircle.gameObject.SetActive(false);
            recTransValuePerecnt.sizeDelta = new Vector2(recTransValuePerecnt.sizeDelta.x, percent * 2.6f); // fit fillAmount image 100f to sizeDelta image 260f
        }
    }

    public void SetBtnUpgrade(float currentPercent, bool isPlayAnim = true)
    {
        this.btnUpgrade.interactable = true;
        // Listeners are cleared first so repeated calls leave no more than one action on the
        // button.
        btnUpgrade.onClick.RemoveAllListeners();
        if (currentPercent >= 100)
        {
            btnUpgrade_Txt.text = Localization.Get(KeyLocalizationConfig.job_lb_claim.ToString());
            this.btnUpgrade.onClick.AddListener(ClaimReward);
            this.btnUpgrade.GetComponent<Image>().sprite = sptClaim;
            percentCircle.fillAmount = 1;
        }
        else
        {
            int level = DataController.instance.PiggyProfile.CurrentlevelPiggy;
            // At the last tier and below 100 percent, the button is disabled with the claim label,
            // since no higher tier exists to upgrade to.
            if (level >= (Singleton<PiggyController>.Instance.dataPiggy.Count - 1))
            {
                btnUpgrade_Txt.text = Localization.Get(KeyLocalizationConfig.job_lb_claim.ToString());
                this.btnUpgrade.GetComponent<Image>().sprite = sptDisable;
                this.btnUpgrade.interactable = false;
            }
            else
            {
                btnUpgrade_Txt.text = Localization.Get(KeyLocalizationConfig.piggy_lb_upgrade.ToString());
                this.btnUpgrade.GetComponent<Image>().sprite = sptUpgrade;
                this.btnUpgrade.onClick.AddListener(OpenCanvasUpgradePiggy);
            }
        }
    }

    public void OpenCanvasUpgradePiggy()
    {
        AudioAssistant.Shot("UI_setting_profile");
        // Closes this screen through its BackObj before the upgrade panel opens.
        backObj.DoOff();
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.PIGGY_UPGRADE, false);
    }

    void ClaimReward()
    {
        Singleton<PiggyController>.Instance.ClaimReward();
        // The reward icon lists are indexed by TypeGift.
        int indexPicture = (int)TypeGift.DIAMOND;
        Sprite gemIcon = DataController.instance.dataResource.listIconReward[indexPicture];
        GameObject fxGemIcon = DataController.instance.dataResource.listFxIconReward[indexPicture];
        int amountSpawner = 2;
        DataController.instance.SpawnCurrency(gemIcon, fxGemIcon, posReward.position, EventGlobalManager.Instance.OnGetRewardTransform(TypeGift.DIAMOND).position, amountSpawner);
        // Runs after PiggyController.ClaimReward, so the reload sees the cooldown state. It passes
        // no animation, which leaves the reward animation below in control.
        controller.ReLoadUI();
        SpawnFxHeart();
        skeletonAnimation_Pig.AnimationState.ClearTrack(0);
        skeletonAnimation_Pig.AnimationState.SetAnimation(0, rewardAnim, false);
        Helper.StartActionNotUseCorutines(() =>
        {
            skeletonAnimation_Pig.AnimationState.ClearTrack(0);
            skeletonAnimation_Pig.AnimationState.SetAnimation(0, sleepAnim, true);
        }, timeAnimReward);
        // Empties the circle in 0.15 s, then shrinks the bar from 270 to 0 in 0.5 s.
        float fillValue = 1;
        DOTween.To(() => fillValue, x => fillValue = x, 0f, 0.15f).OnUpdate(() => {
            percentCircle.fillAmount = fillValue;
        }).OnComplete(() => {
            float sizeY = 270f;
            DOTween.To(() => sizeY, x => sizeY = x, 0f, 0.5f).OnUpdate(() =>
            {
                recTransValuePerecnt.sizeDelta = new Vector2(recTransValuePerecnt.sizeDelta.x, sizeY);
            });
        });
    }

    void Update()
    {
        if (isShowCoolDown)
        {
            timeLeftCoolDown -= Time.unscaledDeltaTime;
            timeCoolDown_Txt.text = TimeManager.ShowTime((long)timeLeftCoolDown);
            // When the clock reaches zero, the cooldown flag is set to -1 only if this object is
            // itself active.
            if (timeLeftCoolDown <= 0)
            {
                isShowCoolDown = false;
                if (gameObject.activeSelf)
                    DataController.instance.PiggyProfile.PiggyHasCoolDowned = -1;
            }
        }
    }
}

[System.Serializable]
public class NameSkinPiggy
{
    [SerializeField]
    public string skinName;
}
