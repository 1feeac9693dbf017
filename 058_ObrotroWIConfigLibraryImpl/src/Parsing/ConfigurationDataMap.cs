using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;

namespace Obrotro.WI.ConfigLibraryImpl.Parsing
{
    /// <summary>
    /// The settings of a WebInterface.conf file: one Key=Value per line, '#' starting a comment line.
    /// Keys are matched without regard to case and keep the case they were written in. The text is
    /// kept line by line, so Config gives back the comments and the order of the file read, with
    /// changed values written in place, removed keys dropped and new keys appended at the end.
    /// </summary>
    public class ConfigurationDataMap
    {
        // One entry per line: a string for a comment or blank line, a Setting for Key=Value.
        private ArrayList lines = new ArrayList();
        private Hashtable settings = new Hashtable(StringComparer.OrdinalIgnoreCase);
        private bool obliterationEnabled;

        private class Setting
        {
            public string Key;
            public string Value;
            public int LineNumber;
        }

        public ConfigurationDataMap(string configData)
        {
            if (configData == null)
            {
                return;
            }
            string[] text = configData.Replace("\r\n", "\n").Split('\n');
            int count = text.Length;
            // A final line break leaves one empty piece after it, which is no line of the file.
            if (count > 0 && text[count - 1].Length == 0)
            {
                count--;
            }
            for (int i = 0; i < count; i++)
            {
                string line = text[i];
                string trimmed = line.Trim();
                int sep = line.IndexOf('=');
                if (trimmed.Length == 0 || trimmed.StartsWith("#") || sep <= 0 || line.Substring(0, sep).Trim().Length == 0)
                {
                    lines.Add(line);
                    continue;
                }
                Setting setting = new Setting();
                setting.Key = line.Substring(0, sep).Trim();
                setting.Value = line.Substring(sep + 1);
                setting.LineNumber = i + 1;
                // A key written twice keeps its first line and takes the later value.
                Setting earlier = (Setting)settings[setting.Key];
                if (earlier != null)
                {
                    earlier.Value = setting.Value;
                    continue;
                }
                settings[setting.Key] = setting;
                lines.Add(setting);
            }
        }

        /// <summary>
        /// The value written for key, or null when the file has no such key. Setting null removes it.
        /// </summary>
        public string this[string key]
        {
            get
            {
                Setting setting = (Setting)settings[key];
                return setting == null ? null : setting.Value;
            }
            set
            {
                if (value == null)
                {
                    Remove(key);
                    return;
                }
                Setting setting = (Setting)settings[key];
                if (setting == null)
                {
                    setting = new Setting();
                    setting.Key = key;
                    settings[key] = setting;
                    lines.Add(setting);
                }
                setting.Value = value;
            }
        }

        public bool Contains(string key)
        {
            return settings.ContainsKey(key);
        }

        public void Remove(string key)
        {
            Setting setting = (Setting)settings[key];
            if (setting != null)
            {
                settings.Remove(key);
                lines.Remove(setting);
            }
        }

        /// <summary>
        /// When set, settings that a newer version no longer reads are removed as they are parsed.
        /// </summary>
        public bool ObliterationEnabled
        {
            get { return obliterationEnabled; }
            set { obliterationEnabled = value; }
        }

        /// <summary>
        /// Removes key only while ObliterationEnabled is set; returns whether it was removed.
        /// </summary>
        public bool TryObliterate(string key)
        {
            return TryObliterate(key, false);
        }

        /// <summary>
        /// Removes key while ObliterationEnabled is set, or in any case when force is set.
        /// </summary>
        public bool TryObliterate(string key, bool force)
        {
            if (!(obliterationEnabled || force) || !Contains(key))
            {
                return false;
            }
            Remove(key);
            return true;
        }

        /// <summary>
        /// The line of the file read where key stands (counting from 1), or 0 for a key the file
        /// did not hold.
        /// </summary>
        public int GetLineNumber(string key)
        {
            Setting setting = (Setting)settings[key];
            return setting == null ? 0 : setting.LineNumber;
        }

        /// <summary>
        /// Every key that starts with prefix, in any case, as written and in file order.
        /// </summary>
        public StringCollection GetKeysStartsWith(string prefix)
        {
            StringCollection keys = new StringCollection();
            foreach (object line in lines)
            {
                Setting setting = line as Setting;
                if (setting != null && setting.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    keys.Add(setting.Key);
                }
            }
            return keys;
        }

        /// <summary>
        /// The file text, one line per comment or setting, each ended by CR LF.
        /// </summary>
        public string Config
        {
            get
            {
                StringBuilder text = new StringBuilder();
                foreach (object line in lines)
                {
                    Setting setting = line as Setting;
                    text.Append(setting == null ? (string)line : setting.Key + "=" + setting.Value);
                    text.Append("\r\n");
                }
                return text.ToString();
            }
        }
    }
}
