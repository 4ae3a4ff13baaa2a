/*
 * Tests the order in which LanguageDetector.DetectDefault asks its sources: the game's locale,
 * then Unity's, then the installed plug-ins. A non-Chinese locale does not end the search.
 */
using CalviBex.I18N;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using Xunit;

public class LanguageDetectorTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with no locales, no plug-ins
    /// and an empty detector cache.
    /// </summary>
    public LanguageDetectorTests() => PluginTests.ResetGame();

    [Fact]
    public void GameLocaleIsAskedBeforeUnitysAndANonChineseOneFallsThroughToThePluginScan()
    {
        PluginTests.SetGameLocale("en");
        LocalizationSettings.SelectedLocale = new Locale("zh-TW");
        // The game's "en" is asked before Unity's "zh-TW", so the answer is false.
        Assert.False(LanguageDetector.DetectDefault());

        PluginTests.Install("some.mod", "汉化补丁");
        // A plug-in named "汉化补丁" still turns the answer to true, because an English locale falls
        // through to the plug-in scan.
        Assert.True(LanguageDetector.DetectDefault());
    }

    [Fact]
    public void UnityLocaleIsUsedWhenTheGameHasNone()
    {
        LocalizationSettings.SelectedLocale = new Locale("zh-Hant");
        Assert.True(LanguageDetector.DetectDefault());

        // A LocalizationManager without an ActiveLocale counts as no game locale, so Unity's
        // zh-Hant still decides.
        LocalizationManager.instance = new LocalizationManager();
        Assert.True(LanguageDetector.DetectDefault());
    }

    /// <summary>
    /// The GUID must match whole: the XUnity GUID matches in any case, but the same GUID with
    /// ".extra" does not.
    /// </summary>
    [Theory]
    [InlineData("my.chinese.pack", "Pack", true)]
    [InlineData("some.mod", "汉化补丁", true)]
    [InlineData("GravyDevSupreme.XUnity.AutoTranslator", "Translator", true)]
    [InlineData("gravydevsupreme.xunity.autotranslator.extra", "Translator", false)]
    [InlineData("some.mod", "Other", false)]
    public void InstalledPluginsDecide(string guid, string name, bool chinese)
    {
        PluginTests.Install(guid, name);
        Assert.Equal(chinese, LanguageDetector.DetectDefault());
    }

    [Fact]
    public void NullOrBlankListsFallBackToTheDefaults()
    {
        PluginTests.Install("some.mod", "Other");
        // Blank entries give no match, so the default lists are used, and "Other" matches none of
        // them.
        Assert.False(LanguageDetector.DetectDefault(new[] { "", null }, new string[0]));

        PluginTests.Install("gravydevsupreme.xunity.autotranslator", "Translator");
        Assert.True(LanguageDetector.DetectDefault(null, null));
    }

    [Theory]
    [InlineData("ZH-cn", true)]
    [InlineData("en", false)]
    [InlineData(null, false)]
    public void ChineseCodes(string code, bool chinese)
    {
        // Case is ignored ("ZH-cn" counts), and null is not Chinese.
        Assert.Equal(chinese, LanguageDetector.IsChineseCode(code));
    }
}
