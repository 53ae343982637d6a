/*
 * Boss state asset holding the speed at which the boss moves onto the screen, a float per pattern
 * stored as percentHpChangePattern, and info for each pattern.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Playables;


[CreateAssetMenu(fileName = "DataBossState", menuName = "Data/Boss/DataBossState", order = 0)]
public class DataBossState : ScriptableObject
{
    [Header("Tốc độ di chuyển vào màn hình")]
    public float speedAppear;
    public PatternAndFloatDictionary percentHpChangePattern;
    public PatternWithInfoDictinary listPattern;
}
