// Stand-in for I2 Localization's manager: holds the current language name; the game's own Localization class does the lookups.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage { get; set; } = "English";
    }
}
