/// <summary>
/// Current state flags of the player's vehicle, cleared at the start of each run.
/// </summary>
public class StateParameterVehicle
{
    public bool isBoosting;
    public bool isBoostingFreeze;
    public bool isDie;
    public bool isWin;
    public bool isFever1;
    public bool isFever2;
    public bool isMagnetting;
    public bool isPowerUp;
    public bool isAmoring;
    public bool is2xCoin;

    public void Init(AbsVehicleController vehicleController)
    {
        isBoosting = false;
        isBoostingFreeze = false;
        isDie = false;
        isWin = false;
        isFever1 = false;
        isFever2 = false;
        isMagnetting = false;
        isPowerUp = false;
        isAmoring = false;
        is2xCoin = false;
    }
}
