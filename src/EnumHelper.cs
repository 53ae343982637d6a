using System;

/// <summary>
/// Small parsing helpers.
/// </summary>
public static class EnumHelper
{
    /// <summary>
    /// Parses an enum member name, ignoring case and surrounding spaces; throws on an unknown name.
    /// </summary>
    public static T ParseEnum<T>(string value)
    {
        return (T)Enum.Parse(typeof(T), value.Trim(), true);
    }
}
