using UnityEngine;

/// <summary>
/// Colours of the lobby and garage gun slots, one per bullet colour.
/// </summary>
public static class DataConfigLobby
{
    public static Color COLOR_BLUE = new Color32(64, 160, 255, 255);
    public static Color COLOR_YELLOW = new Color32(255, 214, 64, 255);
    public static Color COLOR_GREEN = new Color32(96, 220, 96, 255);
    public static Color COLOR_PURPLE = new Color32(176, 96, 255, 255);
    public static Color COLOR_PINK = new Color32(255, 112, 200, 255);
}
