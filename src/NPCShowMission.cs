/// <summary>
/// Four values, NPC_01 to NPC_04, numbered 0 to 3.
/// </summary>
public enum NPCShowMission
{
    NPC_01,
    NPC_02,
    NPC_03,
    NPC_04
}
