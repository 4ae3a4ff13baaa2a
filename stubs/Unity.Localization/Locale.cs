// Stand-in for Unity's Localization package: a locale, identified by a code such as "zh-CN",
// and the locale selected in Unity's localization settings.
namespace UnityEngine.Localization
{
    public class Locale
    {
        public Locale(string code)
        {
            Identifier = new LocaleIdentifier(code);
        }

        public LocaleIdentifier Identifier { get; }
    }

    public class LocaleIdentifier
    {
        public LocaleIdentifier(string code)
        {
            Code = code;
        }

        public string Code { get; }
    }
}

namespace UnityEngine.Localization.Settings
{
    public static class LocalizationSettings
    {
        public static Locale SelectedLocale { get; set; }
    }
}
