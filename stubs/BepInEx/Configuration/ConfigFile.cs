// Stand-in for BepInEx's ConfigFile: keeps the entries of one .cfg file, "[Section]" and
// "Key = Value" lines in UTF-8, read when it is made and written whenever an entry is bound or
// changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly string _path;
        /// <summary>
        /// Section, then key, then the value as text, in file order; entries that are bound keep
        /// theirs up to date, and lines of settings no longer bound stay as they were.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _text =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.Ordinal);
        private readonly List<ConfigEntryBase> _entries = new List<ConfigEntryBase>();

        public ConfigFile(string path)
        {
            _path = Path.GetFullPath(path);
            if (!File.Exists(_path)) return;

            Dictionary<string, string> section = null;
            foreach (var raw in File.ReadAllLines(_path, Encoding.UTF8))
            {
                var line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = SectionText(line.Substring(1, line.Length - 2).Trim());
                else if (section != null && eq > 0)
                    section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        /// <summary>Every bound entry, in the order it was bound.</summary>
        public IReadOnlyList<ConfigEntryBase> Entries => _entries;

        /// <summary>
        /// Returns the entry already bound under this section and key; otherwise binds a new one
        /// holding the file's value when the file has one, else the default.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
        {
            foreach (var bound in _entries)
                if (bound.Section == section && bound.Key == key)
                    return (ConfigEntry<T>)bound;

            var value = SectionText(section).TryGetValue(key, out var text) ? ConfigEntry<T>.Parse(text) : defaultValue;
            var entry = new ConfigEntry<T>(this, section, key, value, configDescription);
            _entries.Add(entry);
            Store(entry);
            return entry;
        }

        internal void Store(ConfigEntryBase entry)
        {
            SectionText(entry.Section)[entry.Key] = entry.GetSerializedValue();

            var sb = new StringBuilder();
            foreach (var section in _text)
            {
                sb.Append('[').Append(section.Key).Append("]\n");
                foreach (var kv in section.Value)
                    sb.Append(kv.Key).Append(" = ").Append(kv.Value).Append('\n');
                sb.Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, sb.ToString(), new UTF8Encoding(false));
        }

        private Dictionary<string, string> SectionText(string section)
        {
            if (!_text.TryGetValue(section, out var keys))
            {
                keys = new Dictionary<string, string>(StringComparer.Ordinal);
                _text[section] = keys;
            }
            return keys;
        }
    }
}
