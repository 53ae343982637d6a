using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's hub, kept across scenes: the profile, the game data and the shared services. The
/// menu scene holds it; a copy that arrives with a reloaded menu scene destroys itself, so
/// instance always stays the first one.
/// </summary>
public class DataController : MonoBehaviour
{
    public static DataController instance;

    public UserProfileController UserProfile;
    public DataInputController dataInput;
    public DataResource dataResource;
    public DataResourceFever dataFever;

    public PopUpManager popUpManager;
    public ExchangeController exchangecontroller;
    public RateController rateController;
    public MusicController musicController;
    public VideoRewardController videoRewardController;

    public PiggyProfile PiggyProfile { get; private set; }

    [SerializeField]
    private EnergyRegener energyRegener;
    [SerializeField]
    private PushNotificationManager pushNotificationManager;
    [SerializeField]
    private Canvas canvasGlobal;
    [SerializeField]
    private GameObject heartFx;

    private const float TIME_HEART_FX = 1f;
    private float counterOneSecond;

    #region Life cycle
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        PiggyProfile = new PiggyProfile();
        if (dataFever == null)
        {
            dataFever = dataInput.dataTempestLevel[0];
        }

        UserProfile.Init(this);
        rateController.Init();
        videoRewardController.Init();
        pushNotificationManager.Init();
        energyRegener.Init();
        musicController.Init(dataInput.listSongDatas);

        Singleton<PiggyController>.Instance.Init();
    }

    private void Update()
    {
        if (instance != this)
        {
            return;
        }

        counterOneSecond += Time.unscaledDeltaTime;
        if (counterOneSecond < 1f)
        {
            return;
        }

        counterOneSecond -= 1f;
        energyRegener.UpdateEachSecond();
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause && instance == this)
        {
            ApplicationPause();
        }
    }

    private void OnApplicationQuit()
    {
        if (instance == this)
        {
            ApplicationPause();
        }
    }

    private void ApplicationPause()
    {
        UserProfile.ApplicationPause();
        // The schedule is rebuilt on every pause, so the previous one is dropped first.
        pushNotificationManager.timePushNotifies.Clear();
        energyRegener.ApplicationPause();
        pushNotificationManager.ApplicationPause();
    }
    #endregion

    #region Profile
    /// <summary>
    /// listUserExp[level - 1] is the exp needed to leave that level; its last level is the top one.
    /// </summary>
    public int GetExpRequireToLevelUp()
    {
        List<UserExp> listUserExp = dataInput.listUserExp;
        int index = Mathf.Clamp(UserProfile.dataPlayer.level - 1, 0, listUserExp.Count - 1);
        return listUserExp[index].expRequire;
    }

    public bool IsMaxLevel()
    {
        return UserProfile.dataPlayer.level >= dataInput.listUserExp.Count;
    }

    /// <summary>
    /// Items the current mission level asks for; -1 when there is no mission or its levels are
    /// all done.
    /// </summary>
    public int GetAmountNeededMissionCollection()
    {
        int indexMission = UserProfile.dataPlayer.currentIndexMission;
        if (indexMission < 0 || indexMission >= dataInput.listDataMissions.Count)
        {
            return -1;
        }

        List<MissionData> listData = dataInput.listDataMissions[indexMission].listData;
        int levelMission = UserProfile.dataPlayer.currentMissionLevel;
        if (listData == null || levelMission >= listData.Count)
        {
            return -1;
        }

        return listData[levelMission].amountNeeded;
    }

    /// <summary>
    /// A drone the chest can give: one not owned yet or still below its top rank; -1 when every
    /// drone is at its top rank.
    /// </summary>
    public int GetRandomIdDroneChest()
    {
        List<int> listIdCanOpen = new List<int>();
        for (int i = 0; i < dataInput.listDataDrone.Count; i++)
        {
            ShopDataDrone dataDrone = dataInput.listDataDrone[i];
            DroneInventory droneInventory = UserProfile.GetDataDrone(dataDrone.id);
            if (droneInventory == null || droneInventory.rankMax < dataDrone.maxRank)
            {
                listIdCanOpen.Add(dataDrone.id);
            }
        }

        if (listIdCanOpen.Count == 0)
        {
            return -1;
        }

        return listIdCanOpen[Random.Range(0, listIdCanOpen.Count)];
    }
    #endregion

    #region Services
    public CounterRegen GetCounter()
    {
        GameObject counterObject = new GameObject("Counter");
        counterObject.transform.SetParent(transform, false);
        return counterObject.AddComponent<CounterRegen>();
    }

    public void GoToNextScene()
    {
        SceneManager.LoadScene("01 GamePlay");
    }

    public void UpdateCameraCanvasGlobal(Camera camera)
    {
        canvasGlobal.worldCamera = camera;
    }

    /// <summary>
    /// Icons fly one after another from one point to the other and vanish on arrival.
    /// </summary>
    public void SpawnCurrency(Sprite icon, GameObject fx, Vector3 from, Vector3 to, int amount = 5)
    {
        if (fx == null)
        {
            return;
        }

        for (int i = 0; i < amount; i++)
        {
            GameObject item = Instantiate(fx, from, Quaternion.identity, canvasGlobal.transform);
            Image image = item.GetComponentInChildren<Image>();
            if (image != null)
            {
                image.sprite = icon;
            }
            item.SetActive(true);
            item.transform.DOMove(to, DataConfig.TIME_MOVE)
                .SetDelay(DataConfig.TIME_DELAYMOVE + DataConfig.TIME_DELAY_SPAWN * i)
                .SetUpdate(true)
                .OnComplete(() => Destroy(item));
        }
    }

    public void SpawnerHeartFx(Vector3 position)
    {
        GameObject heart = Instantiate(heartFx, position, Quaternion.identity, canvasGlobal.transform);
        heart.SetActive(true);
        Destroy(heart, TIME_HEART_FX);
    }
    #endregion
}
