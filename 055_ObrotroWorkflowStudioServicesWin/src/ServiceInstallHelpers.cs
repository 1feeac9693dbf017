/*
 * Keeps the Windows service registry entries and the stored local runtime group in step with the
 * runtime host instances installed on this machine. UpdateLocalRuntimeSettings loads the stored
 * local runtimes and matches each installed instance to them by service name. It creates records
 * for instances with no match, picks one runtime as the default and rewrites every ImagePath
 * through SetServiceImageInfo so that only the default carries the default parameter. It then
 * replaces the stored list. RemoveService deletes a service's registry key and its runtime record.
 * GetRuntimeDataStorageService builds the store from the appSettings of a given configuration and
 * chooses XML or SQL separately for runtime data and for configuration data.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;

using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Services.WWFServices;

namespace Obrotro.WorkflowStudio.Services.WindowsService
{
    /// <summary>
    /// Installation and administrative function for the runtime services.
    /// These are proceedureal functions are run on demand.
    /// </summary>
    internal class ServiceInstallHelpers
    {
        #region Private methods



        /// <summary>
        /// Rewrites the service's ImagePath value as: existing command, then the default parameter
        /// only when bDefault, then the quoted service name, then myIndex. For example,
        /// `"...\Host.exe" "Svc" 2` with myIndex 4 and bDefault true becomes `"...\Host.exe"
        /// &lt;Param_Default&gt; "Svc" 4`. It first strips any trailing instance id, service name
        /// and default parameter, so calling it again does not stack arguments.
        /// </summary>
        static void SetServiceImageInfo(string serviceName, int myIndex, bool bDefault)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            // The base key plus the service name gives a full key name, including the hive root,
            // as Registry.GetValue expects.
            string serviceKey = EnglishOnly.REG_SERVICESKEY;

            serviceKey += serviceName;

            // ImagePath: "%ProgramFiles%\\WorkflowStudio\\WorkflowStudioRuntimeHost.exe" “MyServiceName” N
            //            where N= 1, 2, 3 etc (the instance id)
            object imagePathRegKey = Registry.GetValue(serviceKey, EnglishOnly.REG_IMAGEPATH_KEY, "");

            // Registry.GetValue returns null when the key does not exist. A missing value returns
            // the "" default instead, and the length check below then skips the rewrite.
            if (imagePathRegKey == null)
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.ReadRegistryKeyFailed);
                return;
            }

            // we need to remove the trailing instance id from the end of ImagePathRegKey...
            string imagePathRegValue = imagePathRegKey.ToString();
            if (imagePathRegValue != null && imagePathRegValue.Length > 0)
            {
                // A result of -1 (no space) or 0 fails the test below, so a bare executable path
                // is left whole.
                int lastSpace = imagePathRegValue.Trim().LastIndexOf(' ');

                if (lastSpace > 0) // as long as wfstudio.exe exists
                {
                    string noValidInt = imagePathRegValue.Substring(lastSpace + 1);
                    int id = 0;
                    // Only a trailing token that parses as a non-negative integer is treated as
                    // the old instance id. Any other last token stays in the path.
                    if (Int32.TryParse(noValidInt, out id) && id >= 0)
                    {
                        imagePathRegValue = imagePathRegValue.Substring(0, lastSpace);
                    }

                }

                //remove the \"serviceName\", the serviceName and the default parameter
                imagePathRegValue = imagePathRegValue.Replace("\"" + serviceName + "\"", "");
                imagePathRegValue = imagePathRegValue.TrimEnd();
                // This also removes an unquoted trailing service name, so either the quoted form
                // or the bare form is cleared before the quoted form is added back.
                if (imagePathRegValue.EndsWith(" " + serviceName, StringComparison.Ordinal))
                    imagePathRegValue = imagePathRegValue.Substring(0, imagePathRegValue.Length - serviceName.Length);
                // Removes the default parameter wherever it appears with a leading space, so a
                // runtime that is no longer the default loses the tag.
                imagePathRegValue = imagePathRegValue.Replace(string.Format(CultureInfo.InvariantCulture, " {0}", EnglishOnly.Param_Default), "");

                imagePathRegValue = imagePathRegValue.TrimEnd();

                //add the default parameter
                if (bDefault == true)
                    imagePathRegValue = imagePathRegValue + " " + EnglishOnly.Param_Default;
                //add the serviceName
                imagePathRegValue = imagePathRegValue + " " + "\"" + serviceName + "\"";
                //add -instanceid
                imagePathRegValue = imagePathRegValue + " " + myIndex.ToString(CultureInfo.InvariantCulture);

                // The write happens only when a non-empty ImagePath was read. A missing value is
                // never created here.
                Registry.SetValue(serviceKey, EnglishOnly.REG_IMAGEPATH_KEY, imagePathRegValue);
            }
            
        }

        #endregion

        #region Public methods

        /// <summary>
        /// remove the runtime service from the registry and the runtime group
        /// </summary>
        public static void RemoveService(string serviceName, string appconfig)
        {
            string serviceKey = EnglishOnly.REG_SERVICESKEY;
            serviceKey += serviceName;

            // The services key is opened writable so that DeleteSubKeyTree is allowed.
            RegistryKey servicesKey = Registry.LocalMachine.OpenSubKey(EnglishOnly.REG_HKLM_SERVICES_SUBKEY, true);
            if (servicesKey != null)
            {
                // Any failure to delete, such as the subtree already being gone, is swallowed, so
                // the data store removal below still runs.
                try
                {
                    servicesKey.DeleteSubKeyTree(serviceName);
                }
                catch
                {
                }
            }

            //remove the runtime from the Group
            RuntimeDataStorageService dataStore = GetRuntimeDataStorageService(appconfig);
            // The record to remove is identified only by this machine's name and the service name.
            GALRETIAWorkflowRuntime runtimeToRemove = new GALRETIAWorkflowRuntime();
            runtimeToRemove.ServerName = Environment.MachineName;
            runtimeToRemove.ServiceName = serviceName;
            dataStore.RemoveRuntime(runtimeToRemove);
            
        }

        /// <summary>
        /// Create the data storage service from the settings of the given configuration file
        /// </summary>
        /// <param name="configfile"></param>
        protected static RuntimeDataStorageService GetRuntimeDataStorageService(string configfile)
        {

            // Opens the configuration for the given path, not the running process's own
            // configuration, so install tooling can read the host's settings.
            System.Configuration.Configuration cfg = ConfigurationManager.OpenExeConfiguration(configfile);
            AppSettingsSection myconfig = cfg.AppSettings;
            KeyValueConfigurationCollection myappcollection = myconfig.Settings;

            string storeType = myappcollection[EnglishOnly.AppSetting_RuntimeDataStoreFormat] != null ? myappcollection[EnglishOnly.AppSetting_RuntimeDataStoreFormat].Value : null;
            bool bUseXML = false;
            string storeLocation = "";

            // Any format other than the SQL value (compared case-insensitively), including a
            // missing setting, selects the XML store.
            if (storeType == null || String.Compare(storeType, EnglishOnly.AppSettingValue_SQL, System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                bUseXML = true;

                // Name of folder where the files XML files are to be stored.
                storeLocation = myappcollection[EnglishOnly.AppSetting_RuntimeDataStoreLocation] != null ? myappcollection[EnglishOnly.AppSetting_RuntimeDataStoreLocation].Value : null;
                // In XML mode, a missing or blank location falls back to a folder under
                // CommonApplicationData. Otherwise the value is resolved through GetDefaultPath.
                if (storeLocation == null || (storeLocation.Trim().Length == 0))
                {
                    storeLocation = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + EnglishOnly.STORE_FOLDER;
                }
                else
                {
                    storeLocation = Obrotro.WorkflowStudio.Helpers.Helpers.GetDefaultPath(storeLocation);
                }

            }
            else
            {
                bUseXML = false;
                // Name of connection string in configuartion file.
                storeLocation = myappcollection[EnglishOnly.AppSetting_RuntimeDataStoreLocation] != null ? myappcollection[EnglishOnly.AppSetting_RuntimeDataStoreLocation].Value : null;
                // In SQL mode, only a missing setting falls back to the default connection-string
                // name. An empty value is kept as is.
                if (storeLocation == null)
                {
                    storeLocation = EnglishOnly.CONNECTION_STRING;
                }
            }

            string configStoreType = myappcollection[EnglishOnly.AppSetting_ConfigurationDataStoreFormat] != null ? myappcollection[EnglishOnly.AppSetting_ConfigurationDataStoreFormat].Value : null;
            bool bConfigUseXML = false;
            string configStoreLocation = "";

            // Configuration data uses the same XML/SQL rules as runtime data, decided
            // independently, so one store can be XML while the other is SQL.
            if (configStoreType == null || String.Compare(configStoreType, EnglishOnly.AppSettingValue_SQL, System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                bConfigUseXML = true;

                // Name of folder where the files XML files are to be stored.
                configStoreLocation = myappcollection[EnglishOnly.AppSetting_ConfigurationDataStoreLocation] != null ? myappcollection[EnglishOnly.AppSetting_ConfigurationDataStoreLocation].Value : null;
                if (configStoreLocation == null || (configStoreLocation.Trim().Length == 0))
                {
                    configStoreLocation = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + EnglishOnly.CONFIGURATIONSTORE_FILENAME;
                }
                else
                {
                    configStoreLocation = Obrotro.WorkflowStudio.Helpers.Helpers.GetDefaultPath(configStoreLocation);
                }

            }
            else
            {
                bConfigUseXML = false;
                // Name of connection string in configuartion file.
                configStoreLocation = myappcollection[EnglishOnly.AppSetting_ConfigurationDataStoreLocation] != null ? myappcollection[EnglishOnly.AppSetting_ConfigurationDataStoreLocation].Value : null;
                if (configStoreLocation == null)
                {
                    configStoreLocation = EnglishOnly.CONNECTION_STRING;
                }
            }

            // The constructor takes "use SQL" flags, hence the negations. The configuration store
            // pair comes before the runtime store pair.
            RuntimeDataStorageService dataStorage = new RuntimeDataStorageService(!bConfigUseXML, configStoreLocation, !bUseXML, storeLocation);

            return dataStorage;
        }

        /// <summary>
        /// Returns the first runtime whose ServiceName equals serviceName with an ordinal,
        /// case-sensitive match. A null list, an empty list or no match gives null.
        /// </summary>
        public static GALRETIAWorkflowRuntime GetRuntimeFromList(List<GALRETIAWorkflowRuntime> list, string serviceName)
        {

            if (list == null)
                return null;

            if (list.Count == 0)
                return null;

            foreach (GALRETIAWorkflowRuntime runtime in list)
            {
                if (runtime.ServiceName == serviceName)
                {
                    return runtime;
                }
            }

            return null;
        }

        /// <summary>
        /// Update the runtime service instance information in database
        /// </summary>
        /// <param name="lst"></param>
        public static void UpdateLocalRuntimeSettings(List<InstanceInfo> lst, string appconfig)
        {
            if (lst == null)
                return;

            // Stored local runtimes that are absent from lst are not carried into newList, so the
            // final replace drops them.
            RuntimeDataStorageService dataStore = GetRuntimeDataStorageService(appconfig);

            GALRETIAWorkflowRuntime[] currentLocalRuntimes = dataStore.GetLocalRuntimes();
            // Matched entries are removed from this working copy so that no stored record is
            // claimed by two instances with the same name.
            List<GALRETIAWorkflowRuntime> copyLocalRuntimes = new List<GALRETIAWorkflowRuntime>();
            copyLocalRuntimes.AddRange(currentLocalRuntimes);
            List<GALRETIAWorkflowRuntime> newList = new List<GALRETIAWorkflowRuntime>();

            // nested loop to find existing match 
            foreach (InstanceInfo info in lst)
            {
                GALRETIAWorkflowRuntime runtime = GetRuntimeFromList(copyLocalRuntimes, info.serviceName);

                if (runtime == null)
                {
                    // for runtimes that didn't exist in local runtime group
                    runtime = new GALRETIAWorkflowRuntime();
                    runtime.ServerName = System.Environment.MachineName;
                    runtime.ServiceName = info.serviceName;
                    runtime.ServiceUsername = info.accountName;
                    runtime.WindowsServiceId = info.instance;
                    newList.Add(runtime);


                    // need put the new runtime to registry? Yes, for the runtime management tool "has to add order parameter"
                    try
                    {
                        // New runtimes first get an ImagePath without the default tag. The flag
                        // loop below rewrites every runtime again with its final default setting.
                        SetServiceImageInfo(info.serviceName, info.instance, false);
                    }
                    catch (Exception e)
                    {
                        TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, e, (int)EventLogIds.RUNTIME.UpdateServiceRegInfoFailed);
                    }
                    
                }
                else
                {
                    // existing
                    copyLocalRuntimes.Remove(runtime);
                    newList.Add(runtime);
                }
            }

            // select a runtime as the default one
            GALRETIAWorkflowRuntime defaultRuntime = null;
            // Selection: the first runtime already flagged ListenOnDefaultChannel wins
            // immediately, otherwise the one with the lowest WindowsServiceId. With ids 3, 1 and 2
            // and none flagged, the choice is 1. If the third runtime (id 2) is flagged, the loop
            // picks 1 and then breaks on 2.
            foreach (GALRETIAWorkflowRuntime runtime in newList)
            {
                if (defaultRuntime == null)
                    defaultRuntime = runtime;

                if ((runtime.RuntimeFlags & RuntimeFlags.ListenOnDefaultChannel) != 0)
                {
                    defaultRuntime = runtime;
                    break;
                }

                if (runtime.WindowsServiceId < defaultRuntime.WindowsServiceId)
                {
                    defaultRuntime = runtime;
                }
            }
      
            // update default runtime's flags
            if (defaultRuntime != null)
            {
                // Exactly one runtime ends up with ListenOnDefaultChannel. Its flags are set to
                // that value alone, and every other runtime's flags are cleared to 0.
                foreach (GALRETIAWorkflowRuntime runtime in newList)
                {
                    if (runtime == defaultRuntime)
                        runtime.RuntimeFlags = RuntimeFlags.ListenOnDefaultChannel;
                    else
                        runtime.RuntimeFlags = 0;

                    // A registry failure for one runtime is traced and the loop continues, so the
                    // stored list is still replaced.
                    try
                    {
                        // update the Reg about the default runtime, 
                        // delete the Default tag from the runtime which was marked "Default"
                        // add the Default to the default one
                        SetServiceImageInfo(runtime.ServiceName, runtime.WindowsServiceId, (0 == (int)(runtime.RuntimeFlags & RuntimeFlags.ListenOnDefaultChannel)) ? false : true);
                    }
                    catch (Exception e)
                    {
                        TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, e, (int)EventLogIds.RUNTIME.UpdateServiceRegInfoFailed);
                    }

                }

            }

            // If lst is empty, this stores an empty local runtime list.
            dataStore.ReplaceLocalRuntimes(newList.ToArray());
        }
        #endregion

    }
}
