/*
 * Seeds the current user's site configuration in the registry from an install-time template, at
 * most once per template ID. CopyRegistryKeysIfRequired takes a template from the current-user
 * hive, else the local-machine hive, else the inert NullTemplate. It then compares the template's
 * ID with the ID stored in the LastAppliedTemplate value. When they differ, it deletes all
 * existing site subkeys, clears the stored ID, creates a provider for each parseable store entry
 * and writes the new ID last. If a run throws midway, the stored ID stays cleared, so the next
 * call starts over.
 */
using static Dazzle.DB.Tracer;
using System.Collections.Generic;
using Microsoft.Win32;
using Dazzle.Model;
using Dazzle.ResourceProvider;
using System;

namespace Dazzle.AppMonitor.Control
{
    /// <summary>
    /// Handles presetting of registry provider configuration from registry template keys set at install
    /// </summary>
    public static class RegistryProviderConfig
    {
        //Never delete this - registry keys added in previous versions may have created this
        private const string LAST_COPIED_VALUE_NAME = "LastAppliedTemplate";       

        public static void CopyRegistryKeysIfRequired()
        {
            ConfigTemplate template = ConfigTemplate.CreateFrom(Registry.CurrentUser)
                                   ?? ConfigTemplate.CreateFrom(Registry.LocalMachine)
                                   ?? ConfigTemplate.NullTemplate;

            // Example: template ID "B" against a stored "A", or against a missing value (null),
            // gives true and the config is rebuilt, while equal IDs give false. NullTemplate
            // always answers false, so with no template in either hive the existing config is left
            // alone.
            if (template.Supercedes(LastAppliedTemplateId))
                OnNewTemplate(template);
        }

        private static void OnNewTemplate(ConfigTemplate Template)
        {
            // Clearing first means sites from an earlier template do not survive alongside the new
            // ones.
            DeleteCurrentConfig();
            ExpandTemplateToUserKeys(Template);
        }

        private static void DeleteCurrentConfig()
        {
            using (RegistryKey localUserSitesKey = LocalUserSitesKey(ReadWrite.Writeable))
            {
                // Only direct subkeys are removed; values on the Sites key itself, apart from the
                // applied-template ID cleared below, stay.
                string[] siteKeys = localUserSitesKey.GetSubKeyNames();
                foreach (string siteKey in siteKeys)
                {
                    localUserSitesKey.DeleteSubKey(siteKey);
                }
            }
            LastAppliedTemplateId = null;
        }

        private static void ExpandTemplateToUserKeys(ConfigTemplate Template)
        {
            string storeConfigStr;
            string url;
            string friendlyName;
            bool enabled;
            string description;

            using (RegistryKey localUserSitesKey = LocalUserSitesKey(ReadWrite.Writeable))
            {
                LogTemplatedSiteConfig(Template);
                foreach (string store in Template.StoreConfigStrs.Keys)
                {
                    storeConfigStr = Template.StoreConfigStrs[store];
                    // A store entry that fails to parse, or for which CreateProvider returns null,
                    // is logged as invalid and skipped; the remaining entries are still processed.
                    bool success  = Config.ParseStoreConfigString(storeConfigStr, out friendlyName, out url, out enabled, out description);
                    if (success)
                    {
                        IProvider storeProvider = ResourceUtils.CreateProvider(null, localUserSitesKey, friendlyName, url, true);
                        if (storeProvider != null)
                        {
                            storeProvider.EnabledByAdmin = enabled;
                            storeProvider.Description = description;
                            Log.Write(System.Diagnostics.EventLogEntryType.Information, CommonResource.LogMsgInstallTimeStoreAdded
                                                                              , storeProvider.FriendlyName
                                                                              , storeProvider.ID
                                                                              , storeProvider.ConfigURL.ToString()
                                                                              , storeProvider.EnabledByAdmin
                                                                              , storeProvider.Description); 

                        }
                        else
                            LogInvalidInstallTimeStoreConfig(store, storeConfigStr);
                    }
                    else
                        LogInvalidInstallTimeStoreConfig(store, storeConfigStr);
                }
            }
            // Written after every entry has been tried, so entries that were skipped as invalid
            // still count this template as applied.
            LastAppliedTemplateId = Template.Id;
        }

        private static void LogInvalidInstallTimeStoreConfig(string store, string storeConfigStr)
        {
            Misc.Trace("Invalid store config specified at install time: {0}={1}" ,store ,storeConfigStr);
            Log.Write(System.Diagnostics.EventLogEntryType.Warning, CommonResource.LogMsgInstallTimeStoreInvalidConfig, store, storeConfigStr);
        }

        private static string LastAppliedTemplateId
        {
            // Returns null when the Sites key does not exist yet or lacks the value, which
            // Supercedes treats as different from any real template ID.
            get { using (var key = LocalUserSitesKey(ReadWrite.ReadOnly)) return key != null ? (string)key.GetValue(LAST_COPIED_VALUE_NAME) : null; }
            // Setting null removes the value, and the false argument makes a missing value no
            // error.
            set { using (var key = LocalUserSitesKey(ReadWrite.Writeable)) if (value != null) key.SetValue(LAST_COPIED_VALUE_NAME, value); else key.DeleteValue(LAST_COPIED_VALUE_NAME, false); }
        }

        private static RegistryKey LocalUserSitesKey(ReadWrite readWrite)
        {
            // Writeable mode uses CreateSubKey, which creates the key if absent, so writers get a
            // key back; read-only mode uses OpenSubKey, which yields null when the key is missing.
            return readWrite == ReadWrite.Writeable ? Registry.CurrentUser.CreateSubKey(@"Software\Obrotro\Dazzle\Sites") : Registry.CurrentUser.OpenSubKey(@"Software\Obrotro\Dazzle\Sites", false);
        }
        enum ReadWrite
        {
            ReadOnly,
            Writeable
        }

        private static void LogTemplatedSiteConfig(ConfigTemplate template)
        {
            Misc.Trace("Setting up initial site config from template...");
            foreach (string key in template.StoreConfigStrs.Keys)
            {
                Misc.Trace(key + ": " + template.StoreConfigStrs[key]);

            }
        }
        
        /// <summary>
        /// Snapshot of one registry template: its store entries keyed by entry name, plus its ID.
        /// The entries are held as strings in memory, so deleting site subkeys afterwards leaves an
        /// already built template unchanged.
        /// </summary>
        private class ConfigTemplate
        {
            public readonly Dictionary<string, string> StoreConfigStrs;
            public readonly string Id;

            internal ConfigTemplate(Dictionary<string, string> storeConfigStrs, string id)
            {
                StoreConfigStrs = storeConfigStrs;
                Id = id;
            }

            internal static ConfigTemplate CreateFrom(RegistryKey registryKey)
            {
                using (RegistryKey ts = registryKey.OpenSubKey(@"Software\Obrotro\Dazzle\Sites"))
                {
                    if (ts != null)
                    {
                        string id = (string)ts.GetValue("ConfigId", "");
                        Dictionary<string, string> storeConfigStrs = Config.ReadInstallTimeStoreConfig(ts);

                        // A template counts only with a non-empty ConfigId and at least one store
                        // entry; otherwise null is returned so the caller falls through to the
                        // next hive.
                        if ((!String.IsNullOrEmpty(id)) && (storeConfigStrs.Count > 0))

                            return new ConfigTemplate(storeConfigStrs, id);
                    }
                }
                return null;
            }

            internal virtual bool Supercedes(string LastCopiedId)
            {
                return Id != LastCopiedId;
            }

            /// <summary>
            /// Shared fallback whose empty ID and entries never trigger a rebuild.
            /// </summary>
            internal static readonly ConfigTemplate NullTemplate = new NullTemplate();
        }

        private class NullTemplate : ConfigTemplate
        {
            internal NullTemplate() : base(new Dictionary<string, string>(), "") { }

            internal override bool Supercedes(string LastCopiedId)
            {
                return false;
            }
        }
    }
}
