/*
 * Helios boss state that adds, on top of the base boss data, a float per pattern for rockets and a
 * rocket count per pattern.
 */
using Sirenix.OdinInspector;
using UnityEngine;
[CreateAssetMenu(fileName = "DataBossHelios", menuName = "Data/Boss/DataBossHelios", order = 1)]
public class DataBossHelios : DataBossState
{
    public PatternAndFloatDictionary percentPatternRocket;
    public PatternWithNumberRocket rockShoots;
}
