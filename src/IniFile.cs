using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Implementation
{
    /// <summary>
    /// Reads and writes one section of an ini file ("key=value" lines under "[section]") relative
    /// to the program's folder.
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
            string[] lines = File.ReadAllLines(_Path, Encoding.UTF8);
            int sectionEnd;
            int index = FindKey(lines, key, out sectionEnd);
            return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Sets key to value in this section and keeps every other line of the file. A missing key
        /// is added after the section's last line; a missing section is added at the end.
        /// </summary>
        public void WriteValue(string key, string value)
        {
            List<string> lines = new List<string>(File.ReadAllLines(_Path, Encoding.UTF8));
            int sectionEnd;
            int index = FindKey(lines, key, out sectionEnd);
            if (index >= 0)
                lines[index] = key + "=" + value;
            else
            {
                if (sectionEnd == -1)
                {
                    lines.Add("[" + _Section + "]");
                    sectionEnd = lines.Count;
                }
                lines.Insert(sectionEnd, key + "=" + value);
            }
            File.WriteAllLines(_Path, lines, new UTF8Encoding(false));
        }

        /// <summary>
        /// The index of key's line in this section, or -1. sectionEnd is the index after the
        /// section's last line that is not blank, or -1 without the section.
        /// </summary>
        private int FindKey(IList<string> lines, string key, out int sectionEnd)
        {
            bool inSection = false;
            sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), _Section, StringComparison.OrdinalIgnoreCase);
                else if (inSection)
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return i;
                }
                if (inSection && line != "")
                    sectionEnd = i + 1;
            }
            return -1;
        }
    }
}
