/// <summary>
/// Vehicle UI bound to a vehicle controller, with gun setup and a gun state toggle.
/// </summary>
public interface IVehicleUI
{
    void Init(AbsVehicleController vehicleController);
    void SetUpGun();
    void SetStateVehicleGun(bool state);
}
