// Stand-in for BepInEx's Chainloader: the installed plug-ins by GUID, and the loading of one
// plug-in class.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();

        /// <summary>
        /// Records the plug-in under its GUID, creates it, then calls its Awake, as Unity does
        /// when the plug-in's object wakes.
        /// </summary>
        public static BaseUnityPlugin LoadPlugin(Type pluginType)
        {
            var metadata = (BepInPlugin)Attribute.GetCustomAttribute(pluginType, typeof(BepInPlugin));
            var info = new PluginInfo { Metadata = metadata };
            PluginInfos[metadata.GUID] = info;
            info.Instance = (BaseUnityPlugin)Activator.CreateInstance(pluginType);
            pluginType.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(info.Instance, null);
            return info.Instance;
        }
    }
}
