/*
 * Asset that maps each boss attack pattern type to its pattern info; dictionary keys keep one
 * entry per type.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "DataInfoAttackBoss", menuName = "Data/Boss/DataInfoAttackBoss", order = 2)]
public class DataInfoAttackBoss : SerializedScriptableObject
{
    public Dictionary<TypePattern, InforPattern> DataBossAttack = new Dictionary<TypePattern, InforPattern>();
}
