// Stand-in for BepInEx's record of one installed plug-in: its declared metadata and, once
// loaded, its instance.
namespace BepInEx
{
    public class PluginInfo
    {
        public BepInPlugin Metadata { get; set; }
        public BaseUnityPlugin Instance { get; set; }
    }
}
