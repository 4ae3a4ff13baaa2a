/*
 * Table tests of EnemyNameLocalizer and ItemNameLocalizer on raw Unity object names, covering the
 * English clean-up, the Chinese tables, nicknames and fallbacks for unknown or blank names.
 */
using CalviBex.I18N;
using Xunit;

public class NameLocalizerTests
{
    /// <summary>
    /// In English, the "Enemy - " prefix, " Visuals" and "(Clone)" are dropped and CamelCase is
    /// split, for example "SlowMouth" to "Slow Mouth". Counts keep their number: "3 Gnomes" becomes
    /// "3 红帽子侏儒". Nicknames change Gnome but not Soldier. Unknown names come back trimmed, and a
    /// blank name comes back empty.
    /// </summary>
    [Theory]
    [InlineData("Enemy - SlowMouth Visuals(Clone)", false, false, "Slow Mouth")]
    [InlineData("Enemy - Ceiling Eye(Clone)", false, false, "Ceiling Eye")]
    [InlineData("Ceiling Eye", true, false, "邪恶大眼")]
    [InlineData("Enemy - Gnome(Clone)", true, false, "红帽子侏儒")]
    [InlineData("Enemy - Tick Controller(Clone)", true, false, "吸血虫")]
    [InlineData("3 Gnomes", true, false, "3 红帽子侏儒")]
    [InlineData("2 Ducks", true, false, "2 邪恶鸭子")]
    [InlineData("Dog", true, true, "摸摸小狗")]
    [InlineData("Gnome", true, true, "地精矿工")]
    [InlineData("Soldier", true, true, "士兵")]
    [InlineData("  Mystery Thing  ", true, false, "Mystery Thing")]
    [InlineData("   ", true, false, "")]
    public void EnemyNames(string raw, bool chinese, bool useNicknames, string expected)
    {
        var language = chinese ? I18NRegistry.DisplayLanguage.中文 : I18NRegistry.DisplayLanguage.English;
        Assert.Equal(expected, EnemyNameLocalizer.Translate(raw, language, useNicknames));
    }

    /// <summary>
    /// "(Clone)" and the "Valuable" prefix (with or without a space) are dropped before lookup. An
    /// unknown name falls back to its split English form, for example "ValuableOddThing" to "Odd
    /// Thing".
    /// </summary>
    [Theory]
    [InlineData("Grenade(Clone)", "手榴弹")]
    [InlineData("RechargeDrone", "充能无人机")]
    [InlineData("CART", "C.A.R.T.运输车")]
    [InlineData("Pocket_CART", "C.A.R.T.小车")]
    [InlineData("Valuable Manor Vase Big(Clone)", "大花瓶")]
    [InlineData("Wizard OddThing", "Odd Thing")]
    [InlineData("ValuableGoldFish", "金鱼")]
    [InlineData("Valuable Gold Tooth", "金牙")]
    [InlineData("ValuableOddThing", "Odd Thing")]
    [InlineData(" ", "")]
    public void ItemNames(string raw, string expected)
    {
        Assert.Equal(expected, ItemNameLocalizer.Translate(raw));
    }

    [Fact]
    public void ItemDisplayAndVehicleNames()
    {
        // The English clean-up strips "Item_" and "(Clone)" and splits CamelCase, for example
        // "ValuableGoldFish" to "Gold Fish".
        Assert.Equal("Sword", ItemNameLocalizer.CleanDisplayName("Item_Sword(Clone)"));
        Assert.Equal("Gold Fish", ItemNameLocalizer.CleanDisplayName("ValuableGoldFish"));
        Assert.Equal("Racing Vehicle", ItemNameLocalizer.GetVehicleDisplayName(true, I18NRegistry.DisplayLanguage.English));
        Assert.Equal("载货车", ItemNameLocalizer.GetVehicleDisplayName(false, I18NRegistry.DisplayLanguage.中文));
    }
}
