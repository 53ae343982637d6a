/*
 * One skill slot: its gun position index, skill type, delay and per-skill wave settings.
 */
using System;

[Serializable]
public class SlotSkill
{
    public int indexPosGun;
    public TypeSkill typeSkill;
    public float timeDelay;
    public InfoDFAWaveMachineGun DFA_MachineGun_Info;
    public InfoDFAWaveRocket DFA_Rocket_Info;
    public InfoHeliosRocketWave HeliosRocket;
}
