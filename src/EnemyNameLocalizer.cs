/*
 * Turns raw enemy names, such as "Enemy - Duck(Clone)" or "EnemyCeilingEye", into display names:
 * English gets a cleaned name, other languages get a Chinese name from fixed tables. For Chinese,
 * Translate tries lookups from most to least literal, and the first hit wins: the trimmed raw
 * name, then a normalized key, then that key with component suffixes cut, then a "count name"
 * group form. Every lookup goes through TryGetName. In nickname mode, TryGetName falls back from
 * the small nickname table to the standard table and converts the hit through the
 * Chinese-to-nickname table. All three tables compare keys ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CalviBex.I18N;

internal static class EnemyNameLocalizer
{
    /// <summary>
    /// Null, empty or whitespace input gives an empty string. Anything the tables cannot resolve
    /// comes back trimmed but otherwise unchanged.
    /// </summary>
    public static string Translate(string rawName, I18NRegistry.DisplayLanguage language, bool useNicknames)
    {
        if (string.IsNullOrWhiteSpace(rawName)) return string.Empty;

        string trimmed = rawName.Trim();
        // English never reads the translation values; it only uses NameMap to decide whether to
        // keep a name whole.
        if (language == I18NRegistry.DisplayLanguage.English)
            return NormalizeEnglishName(trimmed);

        // With nicknames on, NicknameMap is only the first table tried, because TryGetName still
        // reaches NameMap for keys it lacks.
        Dictionary<string, string> activeMap = useNicknames ? NicknameMap : NameMap;
        string translated;

        // 原始名称
        if (TryGetName(activeMap, trimmed, out translated)) return translated;

        // 规范化名称
        string normalized = NormalizeKey(trimmed);
        // The raw lookup above is the only step that can hit keys like "Enemy Duck", since
        // normalization strips a leading "Enemy ".
        if (TryGetName(activeMap, normalized, out translated)) return translated;

        // 去掉组件后缀
        string simplified = SimplifyEnemyComponentName(normalized);
        // The second lookup is skipped when no suffix was stripped, because the same key was just
        // tried.
        if (!string.Equals(simplified, normalized, StringComparison.OrdinalIgnoreCase) && TryGetName(activeMap, simplified, out translated))
            return translated;

        // 敌人组，例如 "3 Gnomes"
        Match match = GroupCountRegex.Match(normalized);
        if (match.Success)
        {
            string count = match.Groups["count"].Value;
            string name = match.Groups["name"].Value.Trim();
            // Only one trailing "s" is dropped. For example, "2 Ducks" misses on "Ducks", then
            // hits on "Duck" and returns "2 邪恶鸭子".
            string singular = name.EndsWith("s", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 1) : name;

            if (TryGetName(activeMap, name, out translated)) return count + " " + translated;
            if (TryGetName(activeMap, singular, out translated)) return count + " " + translated;

            string simplifiedName = SimplifyEnemyComponentName(name);
            if (TryGetName(activeMap, simplifiedName, out translated)) return count + " " + translated;

            string simplifiedSingular = SimplifyEnemyComponentName(singular);
            if (TryGetName(activeMap, simplifiedSingular, out translated)) return count + " " + translated;
        }

        // Returns the trimmed input, not the normalized key, so unknown names keep their original
        // spelling.
        return trimmed;
    }

    /// <summary>
    /// Looks the key up in the active table first. In nickname mode a miss retries NameMap, so most
    /// enemies still get a nickname without needing their own NicknameMap entry.
    /// </summary>
    private static bool TryGetName(Dictionary<string, string> activeMap, string key, out string translated)
    {
        if (activeMap.TryGetValue(key, out translated)) return true;

        // 昵称表没有时回退到标准名称，再转换为昵称
        if (!ReferenceEquals(activeMap, NameMap) && NameMap.TryGetValue(key, out translated))
        {
            string nickname;
            // Standard names without a nickname entry, such as "追击收割者", are returned unchanged.
            // For example, "Duck" misses NicknameMap, hits "邪恶鸭子" in NameMap, and becomes "暴走鸭".
            if (ChineseNicknameMap.TryGetValue(translated, out nickname))
                translated = nickname;
            return true;
        }

        translated = null;
        return false;
    }

    /// <summary>
    /// Suffix stripping would cut a known name like "Ceiling Eye" to "Ceiling", so names already in
    /// NameMap skip it.
    /// </summary>
    private static string NormalizeEnglishName(string rawName)
    {
        string normalized = NormalizeKey(rawName);
        // A known name is kept whole, as in the Chinese lookups, so "Ceiling Eye" is not cut.
        if (NameMap.ContainsKey(normalized)) return normalized;
        string simplified = SimplifyEnemyComponentName(normalized);
        // Simplification returns empty only when the normalized key is itself empty, so this falls
        // through only in that case.
        if (!string.IsNullOrWhiteSpace(simplified)) return simplified;
        return normalized;
    }

    /// <summary>
    /// Traced example: "EnemyCeilingEye(Clone)" loses "(Clone)", is split into "Enemy Ceiling Eye",
    /// then loses the leading word, giving "Ceiling Eye".
    /// </summary>
    private static string NormalizeKey(string rawName)
    {
        // "Enemy Group - " must be removed before hyphens become spaces. Otherwise only "Enemy "
        // would be stripped later, leaving "Group" in front of the name.
        string cleaned = rawName
            .Replace("(Clone)", string.Empty)
            .Replace("Enemy Group - ", string.Empty)
            .Replace("Enemy - ", string.Empty)
            .Replace("_", " ")
            .Replace("-", " ")
            .Trim();
        // The camel-case split must run before the leading "Enemy" is stripped, because
        // "EnemyDuck" has no space for the prefix pattern to match.
        cleaned = CamelCaseBoundaryRegex.Replace(cleaned, " ");
        cleaned = LeadingEnemyRegex.Replace(cleaned, string.Empty);
        // Collapses the runs of spaces left by the replacements, so "Slow_-Mouth" ends up as "Slow
        // Mouth".
        cleaned = WhitespaceRegex.Replace(cleaned, " ").Trim();
        return cleaned;
    }

    /// <summary>
    /// Cuts everything from the first whole-word component token to the end. For example, "Duck
    /// Anim Controller" becomes "Duck".
    /// </summary>
    private static string SimplifyEnemyComponentName(string cleaned)
    {
        if (string.IsNullOrWhiteSpace(cleaned)) return string.Empty;

        string stripped = ComponentSuffixRegex.Replace(cleaned, string.Empty).Trim();
        // If the whole name is a component word, such as "Eye" or "Bomb Thrower", stripping leaves
        // nothing and the input is kept.
        if (!string.IsNullOrWhiteSpace(stripped)) return stripped;
        return cleaned;
    }

    /// <summary>
    /// Needs at least one whitespace after the leading digits, so a name like "3Gnomes" is not
    /// treated as a group.
    /// </summary>
    private static readonly Regex GroupCountRegex = new Regex("^(?<count>\\d+)\\s+(?<name>.+)$", RegexOptions.Compiled);
    /// <summary>
    /// Matches the empty position between a lowercase and an uppercase letter, so replacing it
    /// inserts a space. Runs of capitals like "AI" are not split.
    /// </summary>
    private static readonly Regex CamelCaseBoundaryRegex = new Regex("(?<=[a-z])(?=[A-Z])", RegexOptions.Compiled);
    private static readonly Regex LeadingEnemyRegex = new Regex("^Enemy\\s+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    private static readonly Regex WhitespaceRegex = new Regex("\\s+", RegexOptions.Compiled);
    /// <summary>
    /// The word boundaries keep tokens from matching inside words. For example, "Up" does not cut
    /// "Upscream", because "s" follows with no boundary.
    /// </summary>
    private static readonly Regex ComponentSuffixRegex = new Regex(
        "\\b(Anim|Animation System|Always Active|Attaching|Bot Tilt|Bomb|Camera Visuals|Catch Cutscene|Chase Offset|Controller|Cute Face|Director|Explosion|Eye|Eye Idle|Eye Target|Eye Tilt|Eye Tremble|Float|Fuse|Gas Checker|Gas Guider|Hair|Hair Lean|Hair Target|Hair Tilt|Heal Aura|Hive Attack|Lean|Local Camera|Loop|Old|Particle|Particle Puke Collision|Player Avatar Attached|Pupil|Screen Vein Effect|Sphere Effect|Stun Fly|Tentacle|Tilt|Up|Visual|Visuals)\\b.*$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    // 标准中文名称
    private static readonly Dictionary<string, string> NameMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        { "Animal", "蟑螂" },
        { "Enemy Animal", "蟑螂" },
        { "Apex Predator", "邪恶鸭子" },
        { "Bang", "炸弹骷髅" },
        { "Banger", "炸弹骷髅" },
        { "Enemy Bang", "炸弹骷髅" },
        { "Baby", "扔东西小孩" },
        { "Beamer", "激光小丑" },
        { "Enemy Beamer", "激光小丑" },
        { "Bella", "三轮车" },
        { "Birthday Boy", "生日男孩" },
        { "Enemy Birthday Boy", "生日男孩" },
        { "Bomb Thrower", "疯狂厨师青蛙" },
        { "Enemy Bomb Thrower", "疯狂厨师青蛙" },
        { "Bowtie", "尖叫大白" },
        { "Enemy Bowtie", "尖叫大白" },
        { "Ceiling Eye", "邪恶大眼" },
        { "Enemy Ceiling Eye", "邪恶大眼" },
        { "Chef", "疯狂厨师青蛙" },
        { "Cleanup Crew", "清洁工" },
        { "Clown", "激光小丑" },
        { "Dog", "小狗" },
        { "Elsa", "小狗" },
        { "Enemy Elsa", "小狗" },
        { "Duck", "邪恶鸭子" },
        { "Enemy Duck", "邪恶鸭子" },
        { "Floater", "外星人" },
        { "Enemy Floater", "外星人" },
        { "Frog", "疯狂厨师青蛙" },
        { "Gambit", "赌盘怪" },
        { "Gnome", "红帽子侏儒" },
        { "Gnomes", "红帽子侏儒" },
        { "Enemy Gnome", "红帽子侏儒" },
        { "Head", "咬人骷髅头" },
        { "Enemy Head", "咬人骷髅头" },
        { "Head Grabber", "抢头怪" },
        { "Enemy Head Grabber", "抢头怪" },
        { "Headgrab", "抢头怪" },
        { "Headman", "咬人骷髅头" },
        { "Heart Hugger", "爱心花" },
        { "Enemy Heart Hugger", "爱心花" },
        { "Hidden", "隐身怪" },
        { "Enemy Hidden", "隐身怪" },
        { "Hunter", "猎人" },
        { "Huntsman", "猎人" },
        { "Enemy Hunter", "猎人" },
        { "Loom", "拍手女" },
        { "Mentalist", "外星人" },
        { "Oogly", "绿灯怪" },
        { "Enemy Oogly", "绿灯怪" },
        { "Peeper", "邪恶大眼" },
        { "Peeper Ceiling Eye", "邪恶大眼" },
        { "Reaper", "电锯小丑" },
        { "Robe", "长袍无脸男" },
        { "Enemy Robe", "长袍无脸男" },
        { "Rugrat", "熊孩子" },
        { "Runner", "电锯小丑" },
        { "Enemy Runner", "电锯小丑" },
        { "Shadow", "拍手女" },
        { "Enemy Shadow", "拍手女" },
        { "Shadow Child", "娃娃脸小孩" },
        { "Slow Mouth", "呕吐怪" },
        { "Enemy Slow Mouth", "呕吐怪" },
        { "Slow Walker", "大锤版钟馗" },
        { "Enemy Slow Walker", "大锤版钟馗" },
        { "Spewer", "呕吐怪" },
        { "Spinny", "赌盘怪" },
        { "Enemy Spinny", "赌盘怪" },
        { "Thin Man", "娃娃脸小孩" },
        { "Enemy Thin Man", "娃娃脸小孩" },
        { "Tick", "吸血虫" },
        { "Enemy Tick", "吸血虫" },
        { "Tricycle", "三轮车" },
        { "Enemy Tricycle", "三轮车" },
        { "Trudge", "大锤版钟馗" },
        { "Tumbler", "疯狂厨师青蛙" },
        { "Enemy Tumbler", "疯狂厨师青蛙" },
        { "Upscream", "尖叫" },
        { "Enemy Upscream", "尖叫" },
        { "Valuable Thrower", "熊孩子" },
        { "Enemy Valuable Thrower", "熊孩子" },
        { "Reaper Runner", "追击收割者" },
        { "Soldier", "士兵" },
        { "Soldier Ghost", "幽灵士兵" },
        { "Gusher", "喷酸虫" },
        { "Roaster", "喷火虫" },
        { "Voodoo", "巫毒娃娃" },
        { "Lost droid", "迷失的机器人" },
        { "Droid", "机器人" },
        { "Destroyer", "毁灭者" },
        { "Rolling Giant", "滚动巨人" },
        { "Lost Destroyer", "迷失的毁灭者" },
        { "Carnivore", "肉食者" },
        { "Rugrats", "淘气小兵" }
    };

    // 昵称（优先于标准名称）
    private static readonly Dictionary<string, string> NicknameMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        { "Animal", "小六子" },
        { "Enemy Animal", "小六子" },
        { "Dog", "摸摸小狗" },
        { "Elsa", "摸摸小狗" },
        { "Enemy Elsa", "摸摸小狗" }
    };

    // 标准中文名称 -> 昵称
    private static readonly Dictionary<string, string> ChineseNicknameMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        { "蟑螂", "小六子" },
        { "邪恶鸭子", "暴走鸭" },
        { "炸弹骷髅", "东方快递" },
        { "扔东西小孩", "败家小子" },
        { "激光小丑", "激光哥" },
        { "三轮车", "鬼火少年" },
        { "生日男孩", "气球哥" },
        { "疯狂厨师青蛙", "青蛙厨神" },
        { "尖叫大白", "白色电风扇" },
        { "邪恶大眼", "大眼哥" },
        { "清洁工", "丢头哥" },
        { "小狗", "摸摸小狗" },
        { "外星人", "外星人" },
        { "赌盘怪", "转转乐" },
        { "红帽子侏儒", "地精矿工" },
        { "咬人骷髅头", "大头鬼" },
        { "抢头怪", "抢头哥" },
        { "爱心花", "心动花花" },
        { "隐身怪", "隐身老六" },
        { "猎人", "男枪" },
        { "拍手女", "老奶奶" },
        { "绿灯怪", "夜店绿苍蝇" },
        { "电锯小丑", "双刀妹" },
        { "长袍无脸男", "无脸鬼手男" },
        { "熊孩子", "败家小子" },
        { "娃娃脸小孩", "末影人" },
        { "呕吐怪", "口水哥" },
        { "大锤版钟馗", "大锤哥" },
        { "吸血虫", "面包虫" },
        { "尖叫", "尖叫鸡" }
    };
}
