// Stand-in for the game's LocalizationManager: the running instance and the locale the game
// shows, held as Unity Localization's Locale.
using UnityEngine.Localization;

public class LocalizationManager
{
    public static LocalizationManager instance;
    public ActiveGameLocale ActiveLocale;
}

public class ActiveGameLocale
{
    public Locale LocaleReference;
}
