using BepInEx;
using BepInEx.Configuration;
using CalviBex.I18N;

/// <summary>
/// The class BepInEx starts: binds the settings in both languages and gives the game the enemy,
/// item and vehicle names to show in the current language.
/// </summary>
[BepInPlugin("calvibex.namelocalizer", "Name Localizer", "1.0.0")]
public class Plugin : BaseUnityPlugin
{
    private I18NRegistry _i18n;
    private ConfigEntry<bool> _useNicknames;

    private void Awake()
    {
        _i18n = new I18NRegistry(Config, Logger);
        _i18n.BindLanguage(LanguageDetector.DetectDefault());
        _useNicknames = _i18n.Bind(
            "Names", "名称",
            "Use Nicknames", "使用昵称",
            "Show enemies by their nicknames in Chinese.", "中文模式下以昵称显示敌人。",
            false);
        _i18n.BindReadOnly(
            "Mod Info", "模组信息",
            "Version", "版本",
            Info.Metadata.Version, Info.Metadata.Version);
    }

    private I18NRegistry.DisplayLanguage Language => _i18n.LanguageEntry.Value;

    public string GetEnemyName(string rawName)
        => EnemyNameLocalizer.Translate(rawName, Language, _useNicknames.Value);

    public string GetItemName(string rawName)
        => Language == I18NRegistry.DisplayLanguage.English
            ? ItemNameLocalizer.CleanDisplayName(rawName)
            : ItemNameLocalizer.Translate(rawName);

    public string GetVehicleName(bool isRacing)
        => ItemNameLocalizer.GetVehicleDisplayName(isRacing, Language);
}
