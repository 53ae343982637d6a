/*
 * Plain record pairing a rocket wave sender with a fake rocket and a gun position index.
 */
using UnityEngine;

public class DataSendRocketFake
{
    public DFAWaveRockets sender;
    public RocketDFAFake rocketFake;
    public int indexPosGun;
}
