/*
 * Registers settings with English and Chinese labels, binds each under its English section and
 * key, and keeps its display attributes in the language chosen by a bound language entry. Every
 * bind goes through NewI18N, which records both texts and applies the current language once;
 * RefreshAttrs later rewrites every recorded attribute object after a switch. Read-only entries
 * hold text, not user input, so their stored value is forced to the current language's text and
 * put back whenever it changes. Entries bound before BindLanguage keep English labels until
 * RefreshAttrs or RefreshNow runs.
 */
using System;
using System.Collections.Generic;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace CalviBex.I18N
{
    internal sealed class I18NRegistry
    {
        public enum DisplayLanguage { 中文, English }
        public ConfigEntry<DisplayLanguage> LanguageEntry { get; private set; }
        /// <summary>
        /// False until BindLanguage has assigned LanguageEntry, so every label applied before that
        /// uses the English texts.
        /// </summary>
        public bool UseChinese => LanguageEntry != null && LanguageEntry.Value == DisplayLanguage.中文;

        /// <summary>
        /// Raised after a language switch has relabelled everything, by RefreshNow, and when a
        /// read-only entry's value had to be put back; each subscriber runs separately through
        /// InvokeLanguageChanged.
        /// </summary>
        public event Action LanguageChanged;

        /// <summary>
        /// One registered setting: both language versions of its section, key and description, its
        /// attribute object, and, for read-only entries only, the two value texts and the bound
        /// entry.
        /// </summary>
        public sealed class CfgI18N
        {
            public string SectionEN, SectionCN;
            public string KeyEN, KeyCN;
            public string DescEN, DescCN;
            public ConfigurationManagerAttributes Attrs;
            public string ValueEN, ValueCN;
            public ConfigEntry<string> ReadOnlyEntry;
        }

        private readonly List<CfgI18N> _all = new List<CfgI18N>(20);
        /// <summary>
        /// English section to the most recently registered setting in it; a later registration in
        /// the same section replaces the earlier one.
        /// </summary>
        private readonly Dictionary<string, CfgI18N> _bySection = new Dictionary<string, CfgI18N>(StringComparer.Ordinal);
        /// <summary>
        /// English section, then English key, to its setting; registering the same pair twice keeps
        /// the second.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, CfgI18N>> _bySectionAndKey =
            new Dictionary<string, Dictionary<string, CfgI18N>>(StringComparer.Ordinal);
        private readonly ConfigFile _config;
        private readonly ManualLogSource _logger;

        public I18NRegistry(ConfigFile config, ManualLogSource logger = null)
        {
            // A missing config throws at once; the logger may be null, in which case subscriber
            // failures go unreported.
            _config = config ?? throw new ArgumentNullException(nameof(config));
            _logger = logger;
        }
        public int RegisteredCount => _all.Count;

        public ConfigEntry<DisplayLanguage> BindLanguage(bool defaultChinese,
            string sectionEN = "Mod Info", string sectionCN = "模组信息")
        {
            // A value already stored in the config file takes precedence over this default when
            // Bind runs.
            var defVal = defaultChinese ? DisplayLanguage.中文 : DisplayLanguage.English;
            var i18n = NewI18N(
                sectionEN, sectionCN,
                "Language", "语言",
                "Switch display language.", "切换显示语言。", readOnly: false);

            // Bound under the English section and the fixed key "Language", so the config file
            // entry is the same whichever language is displayed.
            LanguageEntry = _config.Bind(
                sectionEN, "Language",
                defVal,
                new ConfigDescription(i18n.DescEN, null, i18n.Attrs));
            // Its labels were applied before the stored language was read, so they are applied again.
            ApplyI18N(i18n);

            // A switch first rewrites every label and then notifies subscribers, so handlers
            // already see the new texts.
            LanguageEntry.SettingChanged += (_, __) => { RefreshAttrs(); InvokeLanguageChanged(); };
            return LanguageEntry;
        }

        public ConfigEntry<T> Bind<T>(
            string sectEN, string sectCN,
            string keyEN, string keyCN,
            string descEN, string descCN,
            T defaultValue,
            AcceptableValueBase acceptableValues = null,
            int order = 0,
            Action<ConfigEntryBase> customDrawer = null,
            bool? showRangeAsPercent = null,
            bool? isAdvanced = null,
            bool? browsable = null)
        {
            // Only the English section and key reach the config file; the Chinese names live only
            // in the attribute object.
            var i18n = NewI18N(sectEN, sectCN, keyEN, keyCN, descEN, descCN, readOnly: false);
            // Zero means leave Order unset, so order: 0 and no order look the same, while order: 5
            // sets Order to 5.
            if (order != 0) i18n.Attrs.Order = order;
            if (customDrawer != null) i18n.Attrs.CustomDrawer = customDrawer;
            if (showRangeAsPercent.HasValue) i18n.Attrs.ShowRangeAsPercent = showRangeAsPercent.Value;
            if (isAdvanced.HasValue) i18n.Attrs.IsAdvanced = isAdvanced.Value;
            if (browsable.HasValue) i18n.Attrs.Browsable = browsable.Value;
            // descEN goes into the ConfigDescription itself, while the attribute's Description
            // carries whichever language is current.
            return _config.Bind(sectEN, keyEN, defaultValue, new ConfigDescription(descEN, acceptableValues, i18n.Attrs));
        }

        public ConfigEntry<string> BindReadOnly(
            string sectEN, string sectCN,
            string keyEN, string keyCN,
            string valueEN, string valueCN,
            int order = 0,
            Action<ConfigEntryBase> customDrawer = null)
        {
            var i18n = NewI18N(
                sectEN, sectCN,
                keyEN, keyCN,
                descEN: "", descCN: "", readOnly: true);

            i18n.ValueEN = valueEN;
            i18n.ValueCN = valueCN;
            if (order != 0) i18n.Attrs.Order = order;
            if (customDrawer != null) i18n.Attrs.CustomDrawer = customDrawer;

            // The English value is only the default; a value already in the config file is loaded
            // here and then overwritten below.
            i18n.ReadOnlyEntry = _config.Bind(sectEN, keyEN, valueEN,
                new ConfigDescription("", null, i18n.Attrs));

            // With Chinese selected, a stored English text is replaced by valueCN here before the
            // guard is attached.
            var target = UseChinese ? valueCN : valueEN;
            if (i18n.ReadOnlyEntry.Value != target)
                i18n.ReadOnlyEntry.Value = target;

            i18n.ReadOnlyEntry.SettingChanged += MakeReadOnlyValueGuard(i18n);
            return i18n.ReadOnlyEntry;
        }

        private EventHandler MakeReadOnlyValueGuard(CfgI18N i18n)
        {
            // If resetting the value raises SettingChanged again, the nested call finds it equal
            // to the target and returns without notifying, so the guard does not loop.
            return (_, __) =>
            {
                if (i18n.ReadOnlyEntry == null) return;
                var target = UseChinese ? i18n.ValueCN : i18n.ValueEN;
                if (i18n.ReadOnlyEntry.Value != target)
                {
                    i18n.ReadOnlyEntry.Value = target;
                    InvokeLanguageChanged();
                }
            };
        }

        /// <summary>
        /// The delegate is copied to a local and each subscriber is called separately, so one that
        /// throws is logged as a warning (when a logger exists) and the rest still run.
        /// </summary>
        private void InvokeLanguageChanged()
        {
            var handlers = LanguageChanged;
            if (handlers == null) return;
            foreach (Action act in handlers.GetInvocationList())
            {
                try { act(); }
                catch (Exception e) { _logger?.LogWarning($"LanguageChanged 订阅方异常：{e.Message}"); }
            }
        }

        private CfgI18N NewI18N(
            string sectEN, string sectCN,
            string keyEN, string keyCN,
            string descEN, string descCN,
            bool readOnly)
        {
            // Read-only settings get ReadOnly and HideDefaultButton; others start with every
            // attribute null.
            var i18n = new CfgI18N
            {
                SectionEN = sectEN, SectionCN = sectCN,
                KeyEN = keyEN, KeyCN = keyCN,
                DescEN = descEN, DescCN = descCN,
                Attrs = readOnly
                    ? new ConfigurationManagerAttributes { ReadOnly = true, HideDefaultButton = true }
                    : new ConfigurationManagerAttributes()
            };
            // Labels are applied before the entry is bound, so the attribute object already holds
            // current-language text when handed to the config.
            ApplyI18N(i18n);
            _all.Add(i18n);
            _bySection[sectEN] = i18n;

            if (!_bySectionAndKey.TryGetValue(sectEN, out var keyMap))
            {
                keyMap = new Dictionary<string, CfgI18N>(StringComparer.Ordinal);
                _bySectionAndKey[sectEN] = keyMap;
            }
            keyMap[keyEN] = i18n;
            return i18n;
        }

        private void ApplyI18N(CfgI18N i18n)
        {
            var ch = UseChinese;
            // Category, DispName and Description are overwritten on the same attribute object, so
            // a language switch needs no rebinding.
            i18n.Attrs.Category = ch ? i18n.SectionCN : i18n.SectionEN;
            i18n.Attrs.DispName = ch ? i18n.KeyCN : i18n.KeyEN;
            i18n.Attrs.Description = ch ? i18n.DescCN : i18n.DescEN;

            // Only read-only settings have an entry here; the assignment is skipped when the text
            // already matches, avoiding a needless SettingChanged.
            if (i18n.ReadOnlyEntry != null)
            {
                var target = ch ? i18n.ValueCN : i18n.ValueEN;
                if (i18n.ReadOnlyEntry.Value != target)
                    i18n.ReadOnlyEntry.Value = target;
            }
        }

        public void RefreshAttrs()
        {
            // Runs in registration order and raises no LanguageChanged; RefreshNow adds that
            // notification.
            for (int i = 0; i < _all.Count; i++)
                ApplyI18N(_all[i]);
        }

        public void RefreshNow()
        {
            RefreshAttrs();
            InvokeLanguageChanged();
        }

        public IReadOnlyList<CfgI18N> All => _all;

        public bool TryGetBySection(string sectEN, out CfgI18N i18n)
            => _bySection.TryGetValue(sectEN, out i18n);

        /// <summary>
        /// Searches sections in dictionary order and returns the first match, so when two sections
        /// share an English key the key alone does not decide which is returned.
        /// </summary>
        public bool TryGetByKey(string keyEN, out CfgI18N i18n)
        {
            i18n = null;
            foreach (var sec in _bySectionAndKey)
                if (sec.Value.TryGetValue(keyEN, out i18n))
                    return true;
            return false;
        }
    }
}
