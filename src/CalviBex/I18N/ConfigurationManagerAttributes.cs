/*
 * Holds optional display hints for one setting, which I18NRegistry passes as the tag object of a
 * BepInEx ConfigDescription; fields stay null unless a caller sets them.
 */
using System;
using BepInEx.Configuration;

namespace CalviBex.I18N
{
    internal sealed class ConfigurationManagerAttributes
    {
        public bool? ShowRangeAsPercent;
        public Action<ConfigEntryBase> CustomDrawer;
        public bool? Browsable;
        public string Category;
        public object DefaultValue;
        public bool? HideDefaultButton;
        public bool? HideSettingName;
        public string Description;
        public string DispName;
        public int? Order;
        public bool? ReadOnly;
        public bool? IsAdvanced;
    }
}
