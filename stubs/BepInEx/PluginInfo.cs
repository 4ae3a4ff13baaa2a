// Stand-in for BepInEx's record of one installed plug-in: its declared metadata.
namespace BepInEx
{
    public class PluginInfo
    {
        public BepInPlugin Metadata { get; set; }
    }
}
