/*
 * XP enemy variant that also carries a public RivalData field.
 */
using UnityEngine;

public class XP_RivalEnemy : XP_Enemy
{
    public RivalData rivalData;
}
