/*
 * Boss weapon slot: its weapon, whether the slot is destroyed, and an idUbh value.
 */
using System;

[Serializable]
public class SlotAttack
{
    public BossWeaponController weapon;
    public bool isSlotDie;
    public int idUbh;
}
