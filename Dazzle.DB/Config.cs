using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Dazzle
{
    /// <summary>
    /// Whether the user may add stores: any store, only secure (https) ones, or none (Never, also
    /// written No). Never by default when a merchandising server configures the machine.
    /// </summary>
    public enum AllowAddStore
    {
        Yes,
        AnySecureStore,
        Never,
        No = Never
    }

    /// <summary>
    /// Settings of the Dazzle installation. The user's settings are values of
    /// HKCU\Software\Obrotro\Dazzle, the administrator's of HKLM\Software\Obrotro\Dazzle; a user
    /// value overrides the administrator's. ReInit drops what was read so it is read again.
    /// </summary>
    public static class Config
    {
        private const string SettingsKey = @"Software\Obrotro\Dazzle";
        private static readonly Dictionary<string, object> cache = new Dictionary<string, object>();

        /// <summary>
        /// The program that launches and picks applications: the Dazzle program itself.
        /// </summary>
        public static string AppPickerProg
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                return entry != null ? entry.Location : null;
            }
        }

        /// <summary>
        /// %LOCALAPPDATA%\Obrotro\Dazzle: the user's trace, caches and credentials.
        /// </summary>
        public static string AnthemLocalStoreDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrotro", "Dazzle"); }
        }

        public static string RawCacheDir
        {
            get { return Path.Combine(AnthemLocalStoreDirectory, "Client_Cache"); }
        }

        public static string ImageCacheDir
        {
            get { return Path.Combine(AnthemLocalStoreDirectory, "Icons"); }
        }

        /// <summary>
        /// Where the small programs that shortcuts start (ShowAppPicker.exe) are written.
        /// </summary>
        public static string BatchFileDir
        {
            get { return Path.Combine(AnthemLocalStoreDirectory, "Bin"); }
        }

        /// <summary>
        /// The movie shown the first time the picker opens, beside the program.
        /// </summary>
        public static string SplashMovie
        {
            get { return Path.Combine(Path.GetDirectoryName(AppPickerProg ?? "."), "Splash.wmv"); }
        }

        /// <summary>
        /// The folder under the start menu's Programs that holds the subscribed applications'
        /// shortcuts; "" is Programs itself.
        /// </summary>
        public static string StartMenuRootUnderPrograms
        {
            get { return (string)Read("StartMenuRoot", ""); }
            set { Write("StartMenuRoot", value ?? ""); }
        }

        public static bool HideWelcomeScreen
        {
            get { return ReadBool("HideWelcomeScreen", false); }
            set { Write("HideWelcomeScreen", value ? 1 : 0); }
        }

        /// <summary>
        /// Set once a merchandising server has sent the store list; from then on stores are the
        /// administrator's.
        /// </summary>
        public static bool ConfiguredByMerchandisingServer
        {
            get { return ReadBool("ConfiguredByMerchandisingServer", false); }
            set { Write("ConfiguredByMerchandisingServer", value ? 1 : 0); }
        }

        public static AllowAddStore AllowAddStore
        {
            get
            {
                object v = Read("AllowAddStore", null);
                AllowAddStore allow;
                if (v == null)
                    return ConfiguredByMerchandisingServer ? AllowAddStore.Never : AllowAddStore.Yes;
                return Enum.TryParse(v.ToString(), true, out allow) ? allow : AllowAddStore.Yes;
            }
        }

        /// <summary>
        /// The test and diagnostic command-line options (-dump, -sub, -tp...) are accepted only
        /// when the value AllowExtendedCommandLine is set.
        /// </summary>
        public static bool AllowExtendedCommandLine
        {
            get { return ReadBool("AllowExtendedCommandLine", false); }
        }

        public static bool UsingRadeDeploy
        {
            get { return ReadBool("UsingRadeDeploy", false); }
        }

        public static TimeSpan RefreshInterval
        {
            get { return TimeSpan.FromMinutes(ReadInt("RefreshIntervalMinutes", 60)); }
        }

        public static TimeSpan BubbleSuppressPeriod
        {
            get { return TimeSpan.FromMinutes(ReadInt("BubbleSuppressMinutes", 240)); }
        }

        public static TimeSpan TutorialBubbleTimeOut
        {
            get { return TimeSpan.FromSeconds(ReadInt("TutorialBubbleTimeOutSeconds", 10)); }
        }

        /// <summary>
        /// How long a second instance waits for the first one's window before giving up.
        /// </summary>
        public static TimeSpan MaxLingerTimeOnStartup
        {
            get { return TimeSpan.FromSeconds(ReadInt("MaxLingerSecondsOnStartup", 30)); }
        }

        /// <summary>
        /// Save the servers' responses into the trace directory (diagnostics); this process only.
        /// </summary>
        public static bool LogCalls { get; set; }

        /// <summary>
        /// Make every streaming download fail (diagnostics); this process only.
        /// </summary>
        public static bool FakeStreamingErrors { get; set; }

        public static void ReInit()
        {
            lock (cache)
                cache.Clear();
        }

        /// <summary>
        /// The stores an installation preset: the values named Store... of key, each a store
        /// config string (see ParseStoreConfigString), by value name.
        /// </summary>
        public static Dictionary<string, string> ReadInstallTimeStoreConfig(RegistryKey key)
        {
            Dictionary<string, string> stores = new Dictionary<string, string>();
            foreach (string name in key.GetValueNames())
            {
                string value = key.GetValue(name) as string;
                if (value != null && name.StartsWith("Store", StringComparison.OrdinalIgnoreCase))
                    stores[name] = value;
            }
            return stores;
        }

        /// <summary>
        /// A store config string is "name;URL[;On|Off[;description]]": enabled by default, the
        /// description may hold further ';'. False when the name or URL is empty or the third
        /// field is neither On nor Off.
        /// </summary>
        public static bool ParseStoreConfigString(string storeConfigStr, out string friendlyName, out string url, out bool enabled, out string description)
        {
            friendlyName = url = description = null;
            enabled = true;
            if (storeConfigStr == null)
                return false;
            string[] fields = storeConfigStr.Split(new[] { ';' }, 4);
            if (fields.Length < 2)
                return false;
            friendlyName = fields[0].Trim();
            url = fields[1].Trim();
            if (fields.Length > 2)
            {
                string on = fields[2].Trim();
                if (on.Equals("Off", StringComparison.OrdinalIgnoreCase))
                    enabled = false;
                else if (!on.Equals("On", StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            description = fields.Length > 3 ? fields[3].Trim() : "";
            return friendlyName.Length > 0 && url.Length > 0;
        }

        private static object Read(string name, object defaultValue)
        {
            lock (cache)
            {
                object value;
                if (!cache.TryGetValue(name, out value))
                {
                    value = ReadFrom(Registry.CurrentUser, name) ?? ReadFrom(Registry.LocalMachine, name);
                    cache[name] = value;
                }
                return value ?? defaultValue;
            }
        }

        private static object ReadFrom(RegistryKey hive, string name)
        {
            try
            {
                using (RegistryKey key = hive.OpenSubKey(SettingsKey))
                    return key == null ? null : key.GetValue(name);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static bool ReadBool(string name, bool defaultValue)
        {
            object v = Read(name, null);
            if (v == null)
                return defaultValue;
            bool b;
            return bool.TryParse(v.ToString(), out b) ? b : v.ToString() != "0";
        }

        private static int ReadInt(string name, int defaultValue)
        {
            int i;
            object v = Read(name, null);
            return v != null && int.TryParse(v.ToString(), out i) ? i : defaultValue;
        }

        private static void Write(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
                key.SetValue(name, value);
            lock (cache)
                cache[name] = value;
        }
    }
}
