/*
 * Guesses whether a mod should default to Chinese, first by reading the game's current locale code
 * through reflection and then, when that code is missing or not Chinese, by scanning the BepInEx
 * plugin list for Chinese-related names and listed translator GUIDs. Locale reading tries the
 * game's own LocalizationManager and then Unity Localization's SelectedLocale; both paths read the
 * code through Identifier and Code properties that ResolveReflectionCache looks up once and keeps
 * in static fields. Every reflection step and the plugin scan catch exceptions, so a failed lookup
 * yields null or false rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BepInEx.Bootstrap;

namespace CalviBex.I18N
{
    /// <summary>
    /// 兜底：游戏语言检测 + 环境插件启发式
    /// 检测顺序：当前语言 → 环境插件 → 默认英文
    /// </summary>
    internal static class LanguageDetector
    {
        /// <summary>
        /// Matched as case-insensitive substrings of each plugin's GUID and display name.
        /// </summary>
        public static readonly string[] DefaultChineseKeywords = new[]
        {
            "chinese", "简体", "繁體", "繁体", "汉化", "中文"
        };

        /// <summary>
        /// Matched against whole plugin GUIDs, ignoring case.
        /// </summary>
        public static readonly string[] DefaultChineseEnvironmentPluginGuids = new[]
        {
            "gravydevsupreme.xunity.autotranslator"
        };

        /// <summary>
        /// Compared as a case-insensitive prefix, so "zh", "zh-CN" and "ZH-Hant" all count as
        /// Chinese.
        /// </summary>
        private const string ChineseLocaleCodePrefix = "zh";

        /// <summary>
        /// Guards ResolveReflectionCache so its lookup runs at most once.
        /// </summary>
        private static bool _reflectionResolved;
        private static Type _localizationSettingsType;
        private static PropertyInfo _selectedLocaleProp;
        private static PropertyInfo _localeIdentifierProp;
        private static PropertyInfo _identifierCodeProp;

        /// <summary>
        /// 用静态配置探测默认语言（BepInEx.Chainloader 是静态类，MOD 启动早期即可调用）
        ///
        /// 检测顺序：
        ///   1. 游戏当前语言（LocalizationManager.instance.ActiveLocale）
        ///   2. 环境插件 GUID（XUnity.AutoTranslator 等）
        ///   3. 默认英文
        /// </summary>
        public static bool DetectDefault()
        {
            // Layer 1: 游戏内当前语言
            if (DetectFromGameLocale()) return true;

            // Layer 2: 插件检测（fallback）
            return DetectDefault(DefaultChineseKeywords, DefaultChineseEnvironmentPluginGuids);
        }

        /// <summary>游戏语言是否为中文（语言代码以 "zh" 开头）</summary>
        public static bool IsGameLocaleChinese() => DetectFromGameLocale();

        /// <summary>读取游戏当前语言代码（如 "zh-CN"）；未能读取时返回 false。</summary>
        public static bool TryReadGameLocaleCode(out string code)
        {
            code = null;
            try
            {
                // The game's own manager is tried first; an empty code counts as not found and
                // falls back to Unity Localization's selected locale.
                code = TryReadGameActiveLocaleCode();
                if (!string.IsNullOrEmpty(code))
                    return true;

                code = TryReadSelectedLocaleCode();
                return !string.IsNullOrEmpty(code);
            }
            catch { code = null; return false; }
        }

        /// <summary>判断 code 是否属于中文区域（zh / zh-CN / zh-TW / zh-Hans / zh-Hant / …）。</summary>
        public static bool IsChineseCode(string code)
            => !string.IsNullOrEmpty(code)
               && code.StartsWith(ChineseLocaleCodePrefix, StringComparison.OrdinalIgnoreCase);

        private static bool DetectFromGameLocale()
        {
            // False both when no code can be read and when a non-Chinese code is read, so
            // DetectDefault moves on to the plugin scan either way; an English game with a
            // matching translator plugin still defaults to Chinese.
            return TryReadGameLocaleCode(out var code) && IsChineseCode(code);
        }

        /// <summary>
        /// 通过反射读取游戏的 LocalizationManager.instance.ActiveLocale.LocaleReference 的语言代码。
        /// 找不到时返回 null。
        /// </summary>
        private static string TryReadGameActiveLocaleCode()
        {
            try
            {
                // Type.GetType returns null when that type or assembly is not loaded, which ends
                // this lookup quietly.
                var managerType = Type.GetType("LocalizationManager, Assembly-CSharp");
                if (managerType == null) return null;

                // instance must be a public static field; ActiveLocale and LocaleReference are
                // then read as public fields on the object it holds.
                var instanceField = managerType.GetField("instance", BindingFlags.Public | BindingFlags.Static);
                var manager = instanceField?.GetValue(null);
                if (manager == null) return null;

                var activeLocaleField = managerType.GetField("ActiveLocale");
                var activeLocale = activeLocaleField?.GetValue(manager);
                if (activeLocale == null) return null;

                var localeRefField = activeLocale.GetType().GetField("LocaleReference");
                var localeRef = localeRefField?.GetValue(activeLocale);
                // Reuses the Identifier and Code properties cached from the Unity Localization
                // Locale type, so the cache is resolved first.
                ResolveReflectionCache();
                // If LocaleReference is not of the Locale type the cached Identifier property
                // belongs to, reflection throws inside ReadLocaleCode and the result is null.
                return ReadLocaleCode(localeRef);
            }
            catch { return null; }
        }

        /// <summary>
        /// 通过反射读取 UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocale
        /// 的 Identifier.Code（需要 com.unity.localization 包）。
        /// </summary>
        private static string TryReadSelectedLocaleCode()
        {
            try
            {
                ResolveReflectionCache();
                // Without the Unity Localization assembly the cache holds nulls and this returns
                // null straight away.
                if (_localizationSettingsType == null || _selectedLocaleProp == null) return null;

                // SelectedLocale is a static property, so no target object is passed.
                var locale = _selectedLocaleProp.GetValue(null, null);
                return ReadLocaleCode(locale);
            }
            catch { return null; }
        }

        private static string ReadLocaleCode(object locale)
        {
            if (locale == null) return null;
            try
            {
                var identifier = _localeIdentifierProp?.GetValue(locale, null);
                if (identifier == null) return null;
                // A Code value that is not a string also yields null through the as cast.
                return _identifierCodeProp?.GetValue(identifier, null) as string;
            }
            catch { return null; }
        }

        private static void ResolveReflectionCache()
        {
            if (_reflectionResolved) return;
            // Set before the lookup, so a failed or partial result is kept and never retried.
            _reflectionResolved = true;
            try
            {
                _localizationSettingsType = Type.GetType(
                    "UnityEngine.Localization.Settings.LocalizationSettings, Unity.Localization");
                if (_localizationSettingsType != null)
                {
                    _selectedLocaleProp = _localizationSettingsType.GetProperty("SelectedLocale");
                    if (_selectedLocaleProp != null)
                    {
                        // Follows declared property types: SelectedLocale's type gives Identifier,
                        // and Identifier's type gives Code.
                        _localeIdentifierProp = _selectedLocaleProp.PropertyType?.GetProperty("Identifier");
                        var identifierType = _localeIdentifierProp?.PropertyType;
                        _identifierCodeProp = identifierType?.GetProperty("Code");
                    }
                }
            }
            catch { _localizationSettingsType = null; _selectedLocaleProp = null; }
        }

        /// <summary>
        /// 返回默认语言是否为中文：
        /// - 扫描 BepInEx.Bootstrap.Chainloader.PluginInfos，命中任一关键字/环境插件 → true（默认中文）
        /// - 全部未命中 → false
        /// - keywords/pluginGuids 为 null 或为空时使用默认值
        /// </summary>
        public static bool DetectDefault(
            IEnumerable<string> chineseKeywords,
            IEnumerable<string> chineseEnvironmentPluginGuids)
        {
            // A null list, an empty list, or one holding only null or empty strings falls back to
            // the defaults, so passing an empty list still uses them.
            var keywords = ToFilteredArray(chineseKeywords) ?? DefaultChineseKeywords;
            var pluginGuids = ToFilteredArray(chineseEnvironmentPluginGuids) ?? DefaultChineseEnvironmentPluginGuids;

            try
            {
                // Stops at the first plugin that matches anything; a GUID such as
                // "example.chinese.patch" contains the keyword "chinese" and returns true.
                foreach (var kv in Chainloader.PluginInfos)
                {
                    // Null GUIDs or names become empty strings, which no non-empty keyword can
                    // match.
                    var guid = kv.Key ?? string.Empty;
                    var name = kv.Value?.Metadata?.Name ?? string.Empty;

                    for (int i = 0; i < keywords.Length; i++)
                    {
                        var keyword = keywords[i];
                        if (guid.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0 ||
                            name.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0)
                            return true;
                    }

                    // Listed GUIDs need an exact, case-insensitive match, unlike keywords.
                    for (int i = 0; i < pluginGuids.Length; i++)
                        if (string.Equals(guid, pluginGuids[i], StringComparison.OrdinalIgnoreCase))
                            return true;
                }
            }
            catch { /* ignore, fall through */ }

            // Reached when no plugin matched or the scan threw.
            return false;
        }

        private static string[] ToFilteredArray(IEnumerable<string> source)
        {
            // Null input maps to null so the caller uses its defaults; input such as {"", null}
            // maps to null as well.
            if (source == null) return null;
            var list = new List<string>();
            foreach (var s in source)
                if (!string.IsNullOrEmpty(s))
                    list.Add(s);
            return list.Count > 0 ? list.ToArray() : null;
        }
    }
}
