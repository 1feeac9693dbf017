namespace Dazzle.AppMonitor.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Xml;
    using Dazzle.AppMonitor.Control;
    using Dazzle.AppMonitor.WpfUi.EditFarms;
    using Dazzle.DB;
    using Dazzle.Model;
    using Dazzle.ResourceProvider;

    /// <summary>
    ///   Store configuration helpers
    /// </summary>
    internal static class StoreConfig
    {
        /// <summary>
        /// Merchandising server sends back new configuration changes as a string version of the delivery configuration
        /// This method parses this config string checking for validity and triggers config ui updates. The method also
        /// takes into account that admin providers, for stores, cannot be added, deleted and conifugred using the UI.
        /// </summary>
        /// <param name="configStr">A string version of the store updates delivered by merchandising server</param>
        internal static void ProcessMerchandisingServerConfigUpdate(string configStr)
        {
            // Applies an administrator store list. It matches the list against the current
            // admin-configured stores by name, keeps non-admin stores, and hands the result to
            // UpdateStores. Any exception is traced and swallowed.
            using (Tracer.Misc.Block("ProcessMerchandisingServerConfigUpdate: {0}", configStr))
            {
                try
                {
                    // The flag is set before parsing, so it stays on even if the update that
                    // follows fails.
                    if (!Config.ConfiguredByMerchandisingServer)
                    {
                        // if this is the first time we are receiving a config update set the ConfiguredByMerchandisingServer to true
                        // at this point any user defined stores will be wiped off
                        Tracer.Misc.Trace("Turning on ConfiguredByMerchandisingServer flag");
                        Config.ConfiguredByMerchandisingServer = true;
                    }

                    // create a store list from the admin supplied store configuration
                    var adminSetStores = GetStoresFromMerchandisingServerConfigUpdate(configStr);

                    // note down the prior stores
                    var priorStores = ResourceUtils.GetProviders(Controller.State, true);
                    // Remembered so that the first list arriving into an empty store set always
                    // triggers a refresh.
                    var emptyBefore = priorStores.Count == 0;

                    // create a mirroring store list so that we may maniupuate the list without affecting the collection
                    // the current providers (stores) will be replaced with new providers when the the new store configuration has been accepted.
                    // the ConfiguredByAdministrator and Id fields must match in the admin supplied stores to consider a configuration change and not an add operation
                    var currentStores = new List<ConfigUiStore>();
                    foreach (var currenProvider in priorStores)
                    {
                        currentStores.Add(new ConfigUiStore(currenProvider));
                    }

                    var updatedStores = new List<ConfigUiStore>();
                    foreach (var suppliedStore in adminSetStores)
                    {
                        // check that the store to update is delivered via MS and not selfserv- some stores may have the same name and url as MS delivered stores
                        var certifieStore = currentStores.FirstOrDefault(store => store.StoreName.Equals(suppliedStore.StoreName, StringComparison.CurrentCultureIgnoreCase) && store.SourceProvider.ConfiguredByAdministator);
                        if (certifieStore != null)
                        {                           
                                certifieStore.ConfigUrl = suppliedStore.ConfigUrl; 
                                certifieStore.EnabledByAdmin = suppliedStore.EnabledByAdmin;
                                certifieStore.Description = suppliedStore.Description;
                                updatedStores.Add(certifieStore);
                                // Removing the match means each existing store can be matched only
                                // once; a second supplied entry with the same name is added as a
                                // new store.
                                currentStores.Remove(certifieStore);                            

                        }
                        else
                        {
                        // Supplied stores with no admin-configured match go in as new entries.
                        updatedStores.Add(suppliedStore);
                        }
                    }

                    // Add any stores still in the prior provider list that were not configured by admin, so that Dazzle does not automatically delete
                    // this could be because either they were In box (configuredByAdmin = false) b
                    // this is an admin supplied store- so delete any self serve stores...
                    var remainingNonAdminStores = currentStores.Where(store => !store.SourceProvider.ConfiguredByAdministator);
                    updatedStores.AddRange(remainingNonAdminStores);

                    // Passing true sends errors to the event log instead of a message box and
                    // passes the admin flag to newly added providers.
                    var someStoresChanged = UpdateStores(updatedStores, true);


                    // If the app picker is open refresh the apps if the first connection to a merchandising server has happened
                    // or if the store list has changed
                    if (Controller.State.IsAppPickerOpen)
                    {
                        // Refreshes an open app picker only for the first list or when something
                        // changed.
                        if (emptyBefore || someStoresChanged)
                        {
                            Controller.RefreshStart();
                        }
                    }
                }
                catch (Exception e)
                {
                    Tracer.Misc.Error(e, "An error occured while processing a configuration update from the server");
                }
            }
        }

       /// <summary>
       /// Correct store name duplication
       /// </summary>
       /// <param name="stores">The stores to process</param>
       /// <param name="adminUpdate">Indidicates whether the stores were supplied by merchandising server</param>
       /// <returns>
       /// True if correction took place</returns>
       private static bool FixStoreNameClashes(IEnumerable<ConfigUiStore> stores, bool adminUpdate)
        {
            // Renames only user stores; new entries in an admin update and stores already
            // configured by the administrator keep their names. Example: with admin store "Apps"
            // and user store "apps", the user store becomes "apps1", or "apps2" if "apps1" is
            // taken.
            bool someAlteration = false;

            foreach (var store in stores)
            {
                var uiStore = store;
                if (uiStore.SourceProvider == null && adminUpdate)
                {
                    continue;
                }

                if (uiStore.SourceProvider != null && uiStore.SourceProvider.ConfiguredByAdministator)
                {
                    continue;
                }

                // Counting ignores case, and a rename takes effect immediately. With two user
                // stores named "X", the first becomes "X1" and the second no longer clashes, so it
                // keeps "X".
                if (stores.Count(f => uiStore.StoreName.Equals(f.StoreName, StringComparison.CurrentCultureIgnoreCase)) > 1)
                {
                    uiStore.StoreName = GetUniqueStoreName(uiStore.StoreName, stores);
                    someAlteration = true;
                }
            }

            return someAlteration;
        }

       /// <summary>
       /// Get a unique store name
       /// </summary>
       /// <param name="storeName">as supplied from user or Merchandising Server</param>
       /// <param name="stores">list of current stores</param>
       /// <returns>Unique store name</returns>
        private static string GetUniqueStoreName(string storeName, IEnumerable<ConfigUiStore> stores)
        {
            // Appends 1, 2, 3 and so on with no separator and returns the first name not yet used,
            // ignoring case.
            for (int i = 1; i < int.MaxValue; i++)
            {
                string seq = storeName + i;
                if (!IsStoreNamePresent(seq, stores))
                {
                    return seq;
                }
            }

            Tracer.Misc.Error("Error when recieveing and update from merchendising server and the user store name clashes");
            return storeName + " (user defined store)";
        }

        /// <summary>
        /// Check if a store name is present in a store list
        /// </summary>
        /// <param name="storeName">The store name to check</param>
        /// <param name="stores">A list of stores</param>
        /// <returns>True if the name is present</returns>
        private static bool IsStoreNamePresent(string storeName, IEnumerable<ConfigUiStore> stores)
        {
            // Uses a current-culture, case-insensitive comparison, the same as the clash check.
            return stores.Any(f => storeName.Equals(f.StoreName, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Parse store configuration updates supplied by merchadising server and transofmrn them into a list of ConfigUistores
        /// Whilst parsing inlude logic to discard invalid entries and log events accordingly
        /// </summary>
        /// <param name="configStr">The updates </param>
        /// <returns>
        /// List of configUiStores supplied by merchandsing server
        /// </returns>
        private static List<ConfigUiStore> GetStoresFromMerchandisingServerConfigUpdate(string configStr)
        {
            try
            {
                // A null XmlResolver stops external DTDs and entities from being fetched while
                // loading.
                var storesConfigDoc = new XmlDocument { XmlResolver = null };
                storesConfigDoc.LoadXml(configStr);
                // If the StoreConfigs list is missing, the next line throws; the handler below
                // logs the whole string and rethrows.
                var storeConfigListMode = storesConfigDoc.SelectSingleNode("//list[@name='StoreConfigs']");
                // The path is relative to the StoreConfigs list, so only entry elements inside it
                // are taken.
                var storeEntries = storeConfigListMode.SelectNodes(".//entry");
                // Having no entries is only traced; the empty list is still returned and applied.
                if (storeEntries.Count == 0)
                {
                    Tracer.Misc.Trace("No stores were specified");
                }

                var storeList = new List<ConfigUiStore>();

                foreach (XmlNode entry in storeEntries)
                {
                    // Extract config string and parse
                    var storeConfigStr = entry.InnerText;

                    string storeName, url;
                    string description;
                    bool enabledByAdmin;

                    // Entries that fail to parse are logged and skipped; the rest of the list
                    // still applies.
                    var valid = Config.ParseStoreConfigString(storeConfigStr, out storeName, out url, out enabledByAdmin, out description);
                    if (valid)
                    {
                        Tracer.Misc.Trace("MS supplied new store name='{0}' url='{1}' enabled='{2}' description='{3}'", storeName, url, enabledByAdmin, description);
                        storeList.Add(new ConfigUiStore(storeName)
                        {
                            ConfigUrl = url,
                            EnabledByAdmin = enabledByAdmin,
                            Description = description
                        });
                    }
                    else
                    {
                        LogInvalidConfigUpdate(storeConfigStr);
                    }
                }

                return storeList;
            }
            catch (Exception exc)
            {
                LogInvalidConfigUpdate(configStr);
                throw exc;
            }
        }

        /// <summary>
        /// Log an invalid store configurations warning
        /// </summary>
        /// <param name="storeConfigStr">Confguration than was invalid</param>
        private static void LogInvalidConfigUpdate(string storeConfigStr)
        {
            // Invalid link- skip
            Tracer.Misc.Trace("Invalid store config received from MS: '{0}'", storeConfigStr);
            // Writes a warning to the event log as well as the trace.
            Log.Write(EventLogEntryType.Warning, CommonResource.LogMsgMSInvalidStoreConfigString, storeConfigStr);
        }

        /// <summary>
        /// Helper method for updating stores based on a set of StoreUiStore objects. This method is shared with store configuration code from 
        /// StoreEditor.cs, and MerchandisingServerProcessAppDescription.cs
        /// </summary>
        /// <param name="stores">Provides the list of new providers to user</param>
        /// <param name="adminUpdate">Indicates whether the configuration updates originates from an administrator configuration file</param>
        /// <returns>True if some stores were changed, deleted or added</returns>
        internal static bool UpdateStores(IEnumerable<ConfigUiStore> stores, bool adminUpdate)
        {
            // Matches each wanted store to a prior provider by Id and updates or re-adds it. It
            // adds stores with no match and deletes prior providers that nothing matched. It
            // returns true if any rename, change, add or delete happened.
            using (Tracer.Misc.Block("UpdateStoresHelper adminUpdate={0}", adminUpdate))
            {
                // true of some stores where modified, deleted or added
                var hasChanged = FixStoreNameClashes(stores, adminUpdate);

                // Find stores that have been removed or modified
                var priorProviders = ResourceUtils.GetProviders(Controller.State, true);
                // used[i] marks prior provider i as claimed, so each one is matched at most once
                // and the unclaimed rest are deleted at the end.
                bool[] used = new bool[priorProviders.Count];

                foreach (var store in stores)
                {
                    bool found = false;
                    bool clashFound = false;
                    IProvider matchingProvider = null;
                    for (int i = 0; i < priorProviders.Count; i++)
                    {
                        if (i >= used.Length || used[i] == false)
                        {
                            matchingProvider = priorProviders[i];
                            if (matchingProvider.ID == store.Id)
                            {
                                // A changed URL is first checked by the provider's factory.
                                if (matchingProvider.ConfigURL != store.ConfigUrl)
                                {
                                    // Check if the new provider is valid. The new store might clash with existing stores
                                    if (matchingProvider.Factory.ValidateURLFormat(store.ConfigUrl) == false)
                                    {
                                        // Looks like the new provider clashes with an existing one. Delete token store and
                                        // add the provider as a new Provider. This will land in the null Provider handler for 
                                        // the if (found==false) call below
                                        clashFound = true;
                                        // Leaves found false and the old provider unclaimed, so
                                        // the store is added as a new provider and the old one is
                                        // deleted at the end.
                                        break;
                                    }
                                    else
                                    {
                                        // This is a valid URL, and we can attempt to flush the old tokens
                                        try
                                        {
                                            // Stored credentials belong to the old URL, so they
                                            // are flushed; a failure is only traced.
                                            matchingProvider.FlushCredentials(false);
                                        }
                                        catch (Exception e)
                                        {
                                            Tracer.Misc.Error(e, "An error occured while flushing credentials");
                                        }
                                    }
                                }

                                // Mark as used
                                used[i] = true;
                                found = true;

                                // A provider identical in every compared field is claimed but not
                                // counted as a change.
                                if (matchingProvider.ConfigURL == store.ConfigUrl
                                    && matchingProvider.FriendlyName == store.StoreName
                                    && matchingProvider.EnabledByAdmin == store.EnabledByAdmin
                                    && matchingProvider.EnabledUserOverride == store.EnabledUserOverride
                                    && matchingProvider.Description == store.Description)
                                {
                                    break;
                                }

                                matchingProvider.FriendlyName = store.StoreName;
                                matchingProvider.ConfigURL = store.ConfigUrl;
                                matchingProvider.EnabledUserOverride = store.EnabledUserOverride;
                                matchingProvider.EnabledByAdmin = store.EnabledByAdmin;
                                matchingProvider.Description = store.Description;

                                // Hmm did the enabled state of this provider really change or just the enabled by admin state. 
                                // Should be diff balance handled now...
                                hasChanged = true;

                                // Only administrator updates are written to the event log.
                                if (adminUpdate)
                                {
                                    Log.Write(
                                        EventLogEntryType.Information,
                                        CommonResource.LogMsgMSUpdateStoreAltered,
                                        matchingProvider.FriendlyName,
                                        matchingProvider.ID,
                                        matchingProvider.ConfigURL.ToString(),
                                        matchingProvider.EnabledByAdmin,
                                        matchingProvider.Description);
                                }

                                break; // Found
                            }
                        }
                    }

                    if (found == false)
                    {
                        // Add the provider to the list of changes so that it will be saved later
                        IProvider installedProvider;
                        // The re-added provider keeps the admin flag of the provider it replaces
                        // instead of taking adminUpdate.
                        if (clashFound == true)
                        {
                            // Configure as addmin enforcec provider even though it is a self serve provider
                            // This provider will now already be an admin enforced provider
                            installedProvider = Controller.AddNewProvider(store.StoreName, store.ConfigUrl, store.EnabledUserOverride, store.EnabledByAdmin, matchingProvider.ConfiguredByAdministator, store.Description);
                        }
                        else
                        {
                            installedProvider = Controller.AddNewProvider(store.StoreName, store.ConfigUrl, store.EnabledUserOverride, store.EnabledByAdmin, adminUpdate, store.Description);
                        }

                        // A null result means the store was rejected. Administrator updates log a
                        // warning, and user edits show a message box.
                        if (installedProvider != null)
                        {
                            hasChanged = true;
                            if (adminUpdate)
                            {
                                Log.Write(
                                    EventLogEntryType.Information,
                                    CommonResource.LogMsgMSUpdateStoreAdded,
                                    installedProvider.FriendlyName,
                                    installedProvider.ID,
                                    installedProvider.ConfigURL.ToString(),
                                    installedProvider.EnabledByAdmin,
                                    installedProvider.Description);
                            }
                        }
                        else
                        {
                            Tracer.Misc.Error(AMResource.InvalidStoreConfiguration, store.StoreName);
                            if (adminUpdate)
                            {
                                Log.Write(
                                    EventLogEntryType.Warning,
                                    CommonResource.LogMsgMSInvalidStoreConfig,
                                    store.StoreName,
                                    store.ConfigUrl,
                                    store.EnabledByAdmin,
                                    store.Description);
                            }
                            else
                            {
                                MessageBox.Show(
                                    string.Format(AMResource.InvalidStoreConfiguration, store.StoreName),
                                    CommonResource.MessageBoxTitle,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                            }
                        }
                    }
                }

                // Now check for the rest of removed stores in reverse
                for (int i = used.Length - 1; i >= 0; i--)
                {
                    // Every prior provider left unclaimed is deleted, and the deletion is logged
                    // for administrator updates.
                    if (used[i] == false)
                    {
                        Controller.DeleteProvider(priorProviders[i]);
                        hasChanged = true;
                        if (adminUpdate)
                        {
                            Log.Write(
                                    EventLogEntryType.Information,
                                    CommonResource.LogMsgMSUpdateStoreDeleted,
                                    priorProviders[i].FriendlyName,
                                    priorProviders[i].ID,
                                    priorProviders[i].ConfigURL.ToString(),
                                    priorProviders[i].EnabledByAdmin,
                                    priorProviders[i].Description);
                        }
                    }
                }

                return hasChanged;
            }
        }
    }
}
