// Stand-in for BepInEx's setting description: what ConfigFile.Bind is handed beside the value;
// only the tags, such as the attributes object that the settings menu reads, are kept.
namespace BepInEx.Configuration
{
    public class ConfigDescription
    {
        public ConfigDescription(string description, AcceptableValueBase acceptableValues, params object[] tags)
        {
            Tags = tags;
        }

        public object[] Tags { get; }
    }

    /// <summary>Stand-in for BepInEx's base of accepted-value rules; no rule is written here.</summary>
    public abstract class AcceptableValueBase
    {
    }
}
