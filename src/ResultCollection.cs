/// <summary>
/// Holds the tallies of one run as a singleton component. Gameplay adds coin, gem and items through
/// the Add methods, UpdateData sends the profile only the coin and gem not yet sent, and Reset
/// clears the run for the next one.
/// </summary>
public class ResultCollection : Singleton<ResultCollection>
{
    public int coin;
    public int gem;
    public int rep;
    public int exp;
    public int distance;
    public int damage;
    public int bonus;
    public int itemCollect;

    public bool meetBoss;
    public bool hasDefeatedBoss;
    public bool isHasResult;

    public int timePlayGame;
    public int numberClickContinues;
    public int idDroneOpenned;
    public string currentScene;

    /// <summary>
    /// Amounts of coin and gem already sent to the profile, so repeated UpdateData calls send only
    /// what is new.
    /// </summary>
    private int coinCommitted;
    private int gemCommitted;

    /// <summary>
    /// Leaves timePlayGame, idDroneOpenned and currentScene unchanged.
    /// </summary>
    public void Reset()
    {
        coin = 0;
        gem = 0;
        rep = 0;
        exp = 0;
        distance = 0;
        damage = 0;
        bonus = 0;
        itemCollect = 0;
        meetBoss = false;
        hasDefeatedBoss = false;
        isHasResult = false;
        numberClickContinues = 0;
        coinCommitted = 0;
        gemCommitted = 0;
    }

    /// <summary>
    /// Example: coin 150 with 100 committed sends +50 and commits 150, and a second call with coin
    /// still 150 sends nothing. A coin lower than the committed amount sends a negative difference.
    /// </summary>
    public void UpdateData()
    {
        UserProfileController userProfile = DataController.instance.UserProfile;
        if (coin != coinCommitted)
        {
            userProfile.UpdateCoin(coin - coinCommitted);
            coinCommitted = coin;
        }
        if (gem != gemCommitted)
        {
            userProfile.UpdateDiamond(gem - gemCommitted);
            gemCommitted = gem;
        }
    }

    public void AddMoney(int value)
    {
        // The doubling applies before the value is added, so the x2 purchase doubles every pickup
        // that follows.
        if (DataController.instance.UserProfile.dataPlayer.isBuyX2Coin)
        {
            value *= 2;
        }
        coin += value;
    }

    public void AddGem(int value)
    {
        gem += value;
    }

    public void AddItemCollect(int value)
    {
        itemCollect += value;
    }

    public void SetIdDrone(int idDrone)
    {
        idDroneOpenned = idDrone;
    }

    /// <summary>
    /// Gem price of the next continue: the list entry at the number of continues clicked so far, so
    /// entry 0 prices the first.
    /// </summary>
    public int GetDiamondNeed()
    {
        return DataController.instance.dataInput.listGemBuyToPlayContinues[numberClickContinues];
    }
}
