/*
 * Builds the application's settings from the registry and the database and serves them by name.
 * The constructor first copies every value of two HKLM keys, with the Config subkey replacing
 * same-named root values. It then fills names still absent or empty from two database categories,
 * read with the connection string just taken from the registry. Finally it checks that each
 * required name has a non-empty value. After construction the collection is never changed, so
 * every typed property returns a non-empty string.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Microsoft.Win32;

namespace Obrotro.ObtaNo.Configuration {
    /// <summary>
    /// Manages retrieval of Application Settings
    /// </summary>
    /// <see cref="IAppSettings"/>
    internal class EsAppSettings : IAppSettings, ICollection {

        #region Constants

        private const string SecurityHashCategory = "Security Hash Configuration";
        private const string AppSettingsCategory = "Spectacle Configuration";
        private const string ConnectionStringRegistryValue = "ZTECH_CONNECTION";
        private const string CommonFilesInstallPathRegistryValue = "commonFilesInstallPath";
        private const string DataPathRegistryValue = "EDGE_DATA_PATH";
        private const string LoaderPathRegistryValue = "SPECT_LOADER_PATH";
        private const string LogPathRegistryValue = "SPECT_LOG_PATH";
        private const string TempPathRegistryValue = "SPECT_TEMP_PATH";
        private const string AgentLocationRegistryValue = "SPECT_LOC";
        private const string AppLocationRegistryValue = "ZTECH_LOC";
        private const string RootLocationRegistryValue = "SPECT_TOP_LOC";
        private const string RsProxyLocationRegistryValue = "RSPROXY_LOC";
        private const string ServerRootRegKey = @"SOFTWARE\Obrotro\System Monitoring\Server\ObtaNo\4.0";
        private const string ServerConfigRegKey = @"SOFTWARE\Obrotro\System Monitoring\Server\ObtaNo\4.0\Config";

        #endregion


        #region Fields

        /// <summary>
        /// NameValueCollection's default constructor compares names case-insensitively, so registry
        /// and database names match regardless of case.
        /// </summary>
        private NameValueCollection _settings;
		
       // Set of values that must have meaningful values or a MissingConfigurationValueException is thrown
        private string[] RequiredSettings = {
                                                 ConnectionStringRegistryValue, 
                                                 CommonFilesInstallPathRegistryValue,
                                                 DataPathRegistryValue, 
                                                 LoaderPathRegistryValue,	
                                                 LogPathRegistryValue, 
                                                 TempPathRegistryValue, 
                                                 AgentLocationRegistryValue, 
                                                 AppLocationRegistryValue,
                                                 RootLocationRegistryValue, 
                                                 RsProxyLocationRegistryValue	
                                            };

        #endregion

        #region Constructors

        public EsAppSettings()
        {
            _settings = new NameValueCollection();
            LoadRegistry();
            // The connection string must already be loaded from the registry here. Spectacle
            // Configuration is merged before Security Hash Configuration, so a name in both keeps
            // the first category's value.
            AddMissing(EsConfigurationManager.GetCategory(this.ConnectionString, AppSettingsCategory));
            AddMissing(EsConfigurationManager.GetCategory(this.ConnectionString, SecurityHashCategory));
            // Runs after both merges, so a required name that is empty in the registry still
            // passes if the database supplies it.
            this.Validate();
        }
        #endregion

        #region AppSetting Loading methods

        private void LoadRegistry() 
        {
            LoadRegistryKey(ServerRootRegKey);
            LoadRegistryKey(ServerConfigRegKey);
        }
        private void LoadRegistryKey(string keyName) 
        {
            var subKey = Registry.LocalMachine.OpenSubKey(keyName);
            // Each of the two keys must exist; a missing one throws EsConfigurationException with
            // its default message before any database access.
            if (subKey == null)
                throw new EsConfigurationException();
            // Set replaces any earlier value, which is how the Config subkey overrides the root
            // key.
            foreach (var valueName in subKey.GetValueNames())
                _settings.Set(valueName, subKey.GetValue(valueName).ToString());
        }
        private void AddMissing(NameValueCollection values)
        {
            // An empty string counts as missing: a registry value of "" is replaced by the
            // database value, but a non-empty one is kept.
            foreach (string key in values.AllKeys)
                if (String.IsNullOrEmpty(_settings[key]))
                    _settings.Set(key, values[key]);
        }
       private void Validate()
        {
            // Throws for the first required name, in array order, that is absent or empty; the
            // exception carries that name.
            foreach (var required in RequiredSettings)
                if (String.IsNullOrEmpty(this[required]))
                    throw new MissingConfigurationValueException(required);
        }
        #endregion

        #region Public Properties

        public string ConnectionString { get { return this[ConnectionStringRegistryValue]; } }
        public string CommonFilesInstallPath { get { return this[CommonFilesInstallPathRegistryValue]; } }
        public string DataPath { get { return this[DataPathRegistryValue]; } }
        public string LoaderPath { get { return this[LoaderPathRegistryValue]; } }
        public string LogPath { get { return this[LogPathRegistryValue]; } }
        public string TempPath { get { return this[TempPathRegistryValue]; } }
        public string AgentLocation { get { return this[AgentLocationRegistryValue]; } }
        public string AppLocation { get { return this[AppLocationRegistryValue]; } }
        public string RootLocation { get { return this[RootLocationRegistryValue]; } }
        public string RsProxyLocation { get { return this[RsProxyLocationRegistryValue]; } }

        public string this[string settingName]
        {
            // Returns null for a name that was never loaded.
            get { return this._settings[settingName]; }
        }

        #endregion

        #region ICollection Implementation

        /// <see cref="ICollection.CopyTo"/>
        public void CopyTo(Array array, int index)
        {
            this._settings.CopyTo(array, index);
        }

        /// <see cref="ICollection.Count"/>
        public int Count { get { return this._settings.Count; } }
        /// <see cref="ICollection.IsSynchronized"/>
        bool ICollection.IsSynchronized { get { return false; } }
        /// <see cref="ICollection.SyncRoot"/>
        object ICollection.SyncRoot { get { return null; } }

        /// <see cref="IEnumerable.GetEnumerator"/>
        public IEnumerator GetEnumerator()
        {
            // Enumerates the setting names, not their values; use the indexer to read each value.
            return this._settings.GetEnumerator();
        }

        #endregion
    }
}
