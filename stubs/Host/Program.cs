// Stand-in for the game, BepInEx and the settings menu, and no more: sets the game's locale,
// Unity's locale and the other installed plug-ins from its flags, loads the plug-in as BepInEx
// does, then reads commands from standard input, one a line, in place of the game's objects and
// the menu, and prints one answer each.
using System;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

internal static class Program
{
    private const string Usage =
        "Commands / 命令: enemy RAW | item RAW | vehicle cargo|racing | menu | set KEY = VALUE";

    private const string Flags =
        "Flags / 选项: --game-locale CODE | --unity-locale CODE | --plugin GUID=NAME";

    private static void Main(string[] args)
    {
        for (int i = 0; i < args.Length; i += 2)
        {
            string value = i + 1 < args.Length ? args[i + 1] : null;
            if (value != null && args[i] == "--game-locale")
                LocalizationManager.instance = new LocalizationManager
                {
                    ActiveLocale = new ActiveGameLocale { LocaleReference = new Locale(value) }
                };
            else if (value != null && args[i] == "--unity-locale")
                LocalizationSettings.SelectedLocale = new Locale(value);
            else if (value != null && args[i] == "--plugin" && value.Contains('='))
            {
                string[] guidAndName = value.Split('=', 2);
                Chainloader.PluginInfos[guidAndName[0]] = new PluginInfo
                {
                    Metadata = new BepInPlugin(guidAndName[0], guidAndName[1], "1.0.0")
                };
            }
            else
            {
                Console.WriteLine(Flags);
                return;
            }
        }

        var plugin = (Plugin)Chainloader.LoadPlugin(typeof(Plugin));
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Answer(plugin, line.Trim()));
    }

    private static string Answer(Plugin plugin, string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "enemy":
                return plugin.GetEnemyName(rest);
            case "item":
                return plugin.GetItemName(rest);
            case "vehicle" when rest == "cargo" || rest == "racing":
                return plugin.GetVehicleName(rest == "racing");
            case "menu":
                return string.Join(Environment.NewLine, plugin.Config.Entries.Select(MenuRow));
            case "set" when rest.Contains('='):
                return Set(plugin.Config, rest);
            default:
                return Usage;
        }
    }

    /// <summary>
    /// One setting as the settings menu draws it: the labels are read by field name from the
    /// attributes object in the entry's tags, as the menu does.
    /// </summary>
    private static string MenuRow(ConfigEntryBase entry)
    {
        var attrs = entry.Description.Tags.FirstOrDefault(t => t.GetType().Name == "ConfigurationManagerAttributes");
        string Field(string name) => attrs?.GetType().GetField(name)?.GetValue(attrs) as string;

        var row = $"[{Field("Category")}] {Field("DispName")} = {entry.GetSerializedValue()}";
        var description = Field("Description");
        return string.IsNullOrEmpty(description) ? row : row + "  # " + description;
    }

    /// <summary>Sets the setting whose English key is given from text, as an edit in the menu does.</summary>
    private static string Set(ConfigFile config, string assignment)
    {
        int eq = assignment.IndexOf('=');
        string key = assignment.Substring(0, eq).Trim();
        var entry = config.Entries.FirstOrDefault(e => e.Key == key);
        if (entry == null)
            return $"No setting {key} / 没有设置 {key}";

        try
        {
            entry.SetSerializedValue(assignment.Substring(eq + 1).Trim());
        }
        catch (Exception e)
        {
            return $"Invalid value / 无效的值: {e.Message}";
        }
        return MenuRow(entry);
    }
}
