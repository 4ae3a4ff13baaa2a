/*
 * Tests Plugin end to end, loading it through Chainloader.LoadPlugin in a fresh current folder, so
 * its config file starts absent. Settings are changed by SetSerializedValue as a menu edit would,
 * and Entries stays in bind order: language, nicknames, version.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using CalviBex.I18N;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using Xunit;

public class PluginTests
{
    public PluginTests() => ResetGame();

    /// <summary>
    /// No game or Unity locale, no plug-in installed, and LanguageDetector's reflection cache
    /// empty, as before its first call.
    /// </summary>
    internal static void ResetGame()
    {
        LocalizationManager.instance = null;
        LocalizationSettings.SelectedLocale = null;
        Chainloader.PluginInfos.Clear();
        // Readonly and const fields are skipped because reflection cannot set them. Every other
        // private static field is cleared to null.
        foreach (var field in typeof(LanguageDetector).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            if (!field.IsInitOnly && !field.IsLiteral)
                field.SetValue(null, null);
    }

    internal static void SetGameLocale(string code)
        => LocalizationManager.instance = new LocalizationManager
        {
            ActiveLocale = new ActiveGameLocale { LocaleReference = new Locale(code) }
        };

    /// <summary>
    /// An earlier record under the same GUID is replaced.
    /// </summary>
    internal static void Install(string guid, string name)
        => Chainloader.PluginInfos[guid] = new PluginInfo { Metadata = new BepInPlugin(guid, name, "1.0.0") };

    /// <summary>Loads Plugin as the loader does, in a new game folder.</summary>
    private static Plugin LoadFresh()
    {
        // A fresh GUID folder becomes the current folder, because BaseUnityPlugin builds its
        // config path relative to it. This shared process state is one reason tests never run in
        // parallel.
        var folder = Path.GetDirectoryName(I18NRegistryTests.TempConfigPath());
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        return Load();
    }

    /// <summary>
    /// Without a new folder, this load reads the file the previous load wrote, which acts as a
    /// restart.
    /// </summary>
    private static Plugin Load() => (Plugin)Chainloader.LoadPlugin(typeof(Plugin));

    private static string Labels(ConfigEntryBase entry)
    {
        // The attributes object is expected as the first tag.
        var attrs = (ConfigurationManagerAttributes)entry.Description.Tags[0];
        return attrs.Category + "/" + attrs.DispName;
    }

    [Fact]
    public void StartWritesTheThreeSettings()
    {
        LoadFresh();
        var text = File.ReadAllText(Path.Combine("BepInEx", "config", "calvibex.namelocalizer.cfg"));
        Assert.Contains("Language = English", text);
        Assert.Contains("Use Nicknames = False", text);
        Assert.Contains("Version = 1.0.0", text);
    }

    [Fact]
    public void LanguageSwitchRelabelsTheMenuAndTheNamesAndIsKept()
    {
        var plugin = LoadFresh();
        Assert.Equal("Gnome", plugin.GetEnemyName("Enemy - Gnome(Clone)"));

        // The text is parsed as the enum member name, which switches the language and relabels
        // every row.
        plugin.Config.Entries[0].SetSerializedValue("中文");
        Assert.Equal(new[] { "模组信息/语言", "名称/使用昵称", "模组信息/版本" }, plugin.Config.Entries.Select(Labels));
        Assert.Equal("红帽子侏儒", plugin.GetEnemyName("Enemy - Gnome(Clone)"));

        // The restarted plug-in reads 中文 from the file, so its labels start in Chinese.
        var restarted = Load();
        Assert.Equal("模组信息/语言", Labels(restarted.Config.Entries[0]));
        Assert.Equal("红帽子侏儒", restarted.GetEnemyName("Enemy - Gnome(Clone)"));
    }

    [Fact]
    public void GameLocaleSetsTheLanguageOnTheFirstLoad()
    {
        SetGameLocale("zh-CN");
        // No file exists yet, so the detected default from the zh-CN game locale decides the first
        // value.
        Assert.Equal("中文", LoadFresh().Config.Entries[0].GetSerializedValue());
    }

    [Fact]
    public void VersionRowGoesBackAfterAnEdit()
    {
        var version = LoadFresh().Config.Entries[2];
        version.SetSerializedValue("x");
        // The Version row reverts to the plug-in's version after any edit.
        Assert.Equal("1.0.0", version.GetSerializedValue());
    }

    [Fact]
    public void NamesFollowTheLanguageAndTheNicknameSetting()
    {
        var plugin = LoadFresh();
        Assert.Equal(new[] { "Gnome", "Gold Fish", "Racing Vehicle" },
            new[] { plugin.GetEnemyName("Enemy - Gnome(Clone)"), plugin.GetItemName("ValuableGoldFish"), plugin.GetVehicleName(true) });

        plugin.Config.Entries[0].SetSerializedValue("中文");
        // In Chinese, items go through ItemNameLocalizer.Translate instead of CleanDisplayName,
        // and false asks for the cargo vehicle.
        Assert.Equal(new[] { "红帽子侏儒", "金鱼", "载货车" },
            new[] { plugin.GetEnemyName("Enemy - Gnome(Clone)"), plugin.GetItemName("ValuableGoldFish"), plugin.GetVehicleName(false) });

        // "true" is parsed by Convert.ChangeType to a bool, so nicknames turn Gnome into 地精矿工.
        plugin.Config.Entries[1].SetSerializedValue("true");
        Assert.Equal("地精矿工", plugin.GetEnemyName("Enemy - Gnome(Clone)"));
    }
}
