using System;
using System.IO;
using System.Text;

namespace Implementation
{
    /// <summary>
    /// Reads one section of an ini file ("key=value" lines under "[section]") relative to the
    /// program's folder.
    /// </summary>
    public class IniFile
    {
        /// <summary>
        /// The settings file next to the program: language file, car caption and backup folder.
        /// </summary>
        public const string SettingsFile = "Settings.ini";
        public const string SettingsSection = "Settings";

        private readonly string _Path;
        private readonly string _Section;

        public IniFile() : this(SettingsFile, SettingsSection)
        {
        }

        public IniFile(string path, string section)
        {
            _Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            _Section = section;
        }

        /// <summary>
        /// The value of key in this section, or "" where the file, the section or the key is
        /// missing.
        /// </summary>
        public string ReadValue(string key)
        {
            if (!File.Exists(_Path))
                return "";
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(_Path, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), _Section, StringComparison.OrdinalIgnoreCase);
                else if (inSection)
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(equals + 1).Trim();
                }
            }
            return "";
        }
    }
}
