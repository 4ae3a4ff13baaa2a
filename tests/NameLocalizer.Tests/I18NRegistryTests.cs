/*
 * Tests I18NRegistry over a real ConfigFile at a new temporary path for each registry, so no test
 * reads another's file. It checks that switching the language relabels every bound setting before
 * LanguageChanged handlers run, and that a throwing handler is logged while the rest still run. It
 * also checks that a read-only entry keeps the current language's text, that the chosen language
 * is read back from the same file, and the lookups by section and by key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BepInEx.Configuration;
using BepInEx.Logging;
using CalviBex.I18N;
using Xunit;

// The stand-ins keep static state (installed plug-ins, locales, the current folder, the console),
// so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class I18NRegistryTests
{
    /// <summary>
    /// A new GUID folder, formatted "N" (32 hex digits), makes each call a path no earlier call
    /// used. Only the path is built: ConfigFile creates the folder when it first writes.
    /// </summary>
    internal static string TempConfigPath()
        => Path.Combine(Path.GetTempPath(), "NameLocalizer.Tests", Guid.NewGuid().ToString("N"), "test.cfg");

    /// <summary>
    /// The logger stays null unless a test passes one; only the throwing-handler test needs it.
    /// </summary>
    private static I18NRegistry NewRegistry(string path = null, ManualLogSource logger = null)
        => new I18NRegistry(new ConfigFile(path ?? TempConfigPath()), logger);

    [Fact]
    public void LanguageSwitchRelabelsEverySettingBeforeSubscribersRun()
    {
        var registry = NewRegistry();
        // Plugin passes LanguageDetector.DetectDefault() here, which is true for Chinese, so false
        // starts the registry in English.
        registry.BindLanguage(false);
        registry.Bind("Names", "名称", "Use Nicknames", "使用昵称", "Nicknames.", "昵称。", false);
        registry.BindReadOnly("Mod Info", "模组信息", "Version", "版本", "one", "一");
        var seen = new List<string>();
        registry.LanguageChanged += () =>
        {
            foreach (var i18n in registry.All)
                seen.Add(i18n.Attrs.Category + "/" + i18n.Attrs.DispName + "/" + i18n.Attrs.Description);
            // Index 2 is the Version row, the third bound, because the language row comes first.
            seen.Add(registry.All[2].ReadOnlyEntry.Value);
        };

        registry.LanguageEntry.Value = I18NRegistry.DisplayLanguage.中文;

        // The language row comes first, and the Version row has an empty description. The
        // read-only value is already "一" when the handler reads it.
        Assert.Equal(new[] { "模组信息/语言/切换显示语言。", "名称/使用昵称/昵称。", "模组信息/版本/", "一" }, seen);
    }

    [Fact]
    public void ThrowingSubscriberIsLoggedAndTheOthersStillRun()
    {
        var registry = NewRegistry(logger: new ManualLogSource("Test"));
        registry.BindLanguage(false);
        bool ran = false;
        // Handlers are added in this order, so the throwing one runs before the one that sets ran.
        registry.LanguageChanged += () => throw new InvalidOperationException("boom");
        registry.LanguageChanged += () => ran = true;
        // ManualLogSource writes to Console, so the console is swapped to capture the warning and
        // restored in finally even if the assignment throws.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            registry.LanguageEntry.Value = I18NRegistry.DisplayLanguage.中文;
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.True(ran);
        Assert.Contains("boom", output.ToString());
    }

    [Fact]
    public void ReadOnlyEntryAlwaysShowsTheCurrentLanguageText()
    {
        var path = TempConfigPath();
        // A value already saved under Mod Info/Version lets the next lines show that the read-only
        // entry ignores the file.
        new ConfigFile(path).Bind("Mod Info", "Version", "stale", new ConfigDescription("", null));
        var registry = NewRegistry(path);
        registry.BindLanguage(false);

        var version = registry.BindReadOnly("Mod Info", "模组信息", "Version", "版本", "one", "一");
        Assert.Equal("one", version.Value);
        // The edit is undone: the value stays "one", and after the switch it becomes "一".
        version.Value = "edited";
        Assert.Equal("one", version.Value);
        registry.LanguageEntry.Value = I18NRegistry.DisplayLanguage.中文;
        version.Value = "edited";
        Assert.Equal("一", version.Value);
    }

    [Fact]
    public void ChosenLanguageIsBoundAgainFromTheSameFile()
    {
        var path = TempConfigPath();
        // The ConfigEntry setter saves 中文 to the file, so a second registry on the same path reads
        // it back even though its default is English.
        NewRegistry(path).BindLanguage(false).Value = I18NRegistry.DisplayLanguage.中文;
        var chinese = NewRegistry(path).BindLanguage(false);
        Assert.Equal(I18NRegistry.DisplayLanguage.中文, chinese.Value);

        // Chosen while the labels are in Chinese.
        chinese.Value = I18NRegistry.DisplayLanguage.English;
        // A default of true (Chinese) still yields English: the value stored in the file wins over
        // the default.
        Assert.Equal(I18NRegistry.DisplayLanguage.English, NewRegistry(path).BindLanguage(true).Value);
    }

    [Fact]
    public void LookupsBySectionAndByKey()
    {
        var registry = NewRegistry();
        registry.Bind("Names", "名称", "First", "甲", "", "", 1);
        registry.Bind("Names", "名称", "Second", "乙", "", "", 2);

        // Two settings share "Names", and the lookup returns the later bound, "Second".
        Assert.True(registry.TryGetBySection("Names", out var last));
        Assert.Equal("Second", last.KeyEN);
        // The lookup uses the English key and returns the entry whose Chinese key is "甲".
        Assert.True(registry.TryGetByKey("First", out var first));
        Assert.Equal("甲", first.KeyCN);
        Assert.False(registry.TryGetBySection("Missing", out _));
        Assert.False(registry.TryGetByKey("Missing", out _));
    }
}
