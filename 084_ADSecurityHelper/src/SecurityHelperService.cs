/*
 * Answers access checks against an AzMan role store and keeps a local file copy of that store,
 * refreshed on a background thread, for those checks to use. Initialize reads appSettings under a
 * machine-wide named mutex and sets up the directory-store helper. It then opens an existing cache
 * file or builds one through RebuildLocalCacheFile. A rebuild runs a PowerShell script that copies
 * the store into a GUID-named temp file, sets the file's ACL, and swaps it into the final path
 * while holding both localLock and the mutex. AccessCheck prefers the local cache helper and falls
 * back to the directory store.
 */
using System;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.IO;
using System.ServiceModel;
using System.ComponentModel;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Services.Security;
using System.Management;
using System.Management.Automation.Runspaces;
using System.Configuration;
using System.Collections.ObjectModel;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Helpers;
using System.Collections.Generic;
using System.Globalization;

namespace ADSecurityHelper
{
    /// <summary>
    /// WCF service that store secured object informations in AD lightweight instances and return
    /// access control informations when needed
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public partial class SecurityHelperService : Obrotro.WorkflowStudio.Services.WorkflowContracts.ISecurityHelperService
    {
        /// <summary>
        /// Connection string of the source role store, read from appSettings with environment
        /// variables expanded; stays null when the setting is missing.
        /// </summary>
        string azmanConnectionString;
        string localCacheConnectionString;
        string localCacheFolder;
        /// <summary>
        /// Named mutex shared by every process that opens the same name; it guards the connection
        /// string, cache folder, cache delay and runspace, and the final cache file swap. It is
        /// always taken through MutexObj using blocks.
        /// </summary>
        Mutex mylock;
        /// <summary>
        /// Created on the first rebuild that reaches the copy step with the azman snap-in loaded,
        /// then reused by every later rebuild.
        /// </summary>
        Runspace myRunspace;
        /// <summary>
        /// Refresh interval in minutes; stays 0 (cache off) when the interval setting is absent or
        /// empty.
        /// </summary>
        int cacheDelay;
        int maxCacheLifetime;

        /// <summary>
        /// The single refresh loop; StartupCacheRefreshThread replaces it whenever the interval
        /// changes.
        /// </summary>
        Thread cacheRefreshThread;
        /// <summary>
        /// Helper bound to the configured source store; AccessCheck uses it only while
        /// localAzmanStore is null.
        /// </summary>
        WFSAzmanHelper ADAzmanStore;
        /// <summary>
        /// Helper bound to the local cache file; null until a cache file exists and initialises,
        /// and reset to null if that initialisation fails at startup.
        /// </summary>
        WFSAzmanHelper localAzmanStore;
        /// <summary>
        /// Format template, so the doubled braces become literal braces. {0} and {1} receive the
        /// escaped source and temp connection strings as parameter defaults inside single quotes.
        /// The filter creates the WFS application in the target and pipes operations, tasks, roles
        /// and scopes from source to target in that order.
        /// </summary>
        const string AZMAN_COPY_SCRIPT_SIMPLE = "filter Copy_Azman_Store{{\n" +
            "param([string]$conn1='{0}',[string]$conn2='{1}')\n" +
            "new-azmanapp -conn $conn2 -appName WFS\n" +
            "get-azmanoperation -conn $conn1 | new-azmanoperation -conn $conn2\n" +
            "get-azmantask -conn $conn1 | new-azmantask -conn $conn2\n" +
            "get-azmanrole -returnIAzRole -conn $conn1 | new-azmanrole -conn $conn2\n" +
            "get-azmanscope -conn $conn1 | new-azmanscope -conn $conn2\n" +
            "}}";
        const string AZMAN_COPY_SCRIPT_WITH_CREDS = "function Copy_Azman_Store\n{{\n" +
            "param([string]$conn1=\"{0}\",[string]$conn2=\"{1}\")\n" +
            "get-variable | out-file \"c:\\test1.txt\"\n" +
            "new-azmanapp -conn $conn2 -appName WFS\n" +
            "get-azmanoperation -conn $conn1 -cred $cred | new-azmanoperation -conn $conn2\n" +
            "get-azmantask -conn $conn1 -cred $cred| new-azmantask -conn $conn2 \n" +
            "get-azmanrole -returnIAzRole -conn $conn1 -cred $cred| new-azmanrole -conn $conn2 \n" +
            "get-azmanscope -conn $conn1 -cred $cred| new-azmanscope -conn $conn2 \n" +
            "}}\n";
        /// <summary>
        /// True only when the PublishRuntimes setting equals YES, ignoring case; a missing setting
        /// leaves it false.
        /// </summary>
        bool publishConnectionPoints;
        string connectionPointContainer;        
        /// <summary>
        /// Holds the ConnectionPointContainer appSetting; it stays null if reading that setting
        /// threw.
        /// </summary>
        public String ConnectionPointContainer { get { return connectionPointContainer; } set { connectionPointContainer = value; } }


        /// <summary>
        /// change the current security role store
        /// </summary>
        public string SecurityRoleStore
        {
            // Returns the field without taking the mutex.
            get { return azmanConnectionString; }
            set
            {
                try
                {
                    String oldConnectionString;
                    using (MutexObj tempLock = new MutexObj(mylock))
                    {
                        oldConnectionString = azmanConnectionString;
                        azmanConnectionString = value;

                        WindowsImpersonationContext imper = null;
                        try
                        {
                            // Runs the config write under the calling client's Windows identity.
                            // If there is no operation context or no Windows identity, the
                            // exception is traced as a warning and the save proceeds under the
                            // service's own account.
                            imper = OperationContext.Current.ServiceSecurityContext.WindowsIdentity.Impersonate();
                        }
                        catch (Exception exx) { TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Warning, exx, ResourceIdConstants.UNKNOWN_ERROR); }
                        // Remove then Add replaces any existing key. The in-memory field was
                        // already changed above, so it keeps the new value even if the save fails.
                        System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                        AppSettingsSection appSettings = (AppSettingsSection)config.GetSection("appSettings");
                        appSettings.Settings.Remove(EnglishOnly.AppConfig_AzmanRoleStoreName);
                        appSettings.Settings.Add(EnglishOnly.AppConfig_AzmanRoleStoreName, azmanConnectionString);
                        config.Save();
                        if (imper != null) imper.Undo();
                    }
                }
                catch (Exception e)
                {
                    // Failures are only traced, so the WCF caller sees no error from this setter.
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, e, ResourceIdConstants.FAILURE_CHANGING_ROLE_CONNECTION_STRING, value);
                }
            }
        }

        /// <summary>
        /// Intervall (in minutes) the local role cache if refreshed
        /// 0 speciefies to disable the local store
        /// </summary>
        public int SecurityRoleCacheInterval
        {
            // Reads under the mutex, so this getter can block while another process holds the
            // lock.
            get { int ret; using (MutexObj tempLock = new MutexObj(mylock)) { ret = cacheDelay; } return ret; }
            set
            {
                using (MutexObj tempLock = new MutexObj(mylock))
                {
                    cacheDelay = value;

                    WindowsImpersonationContext imper = null;
                    try
                    {
                        imper = OperationContext.Current.ServiceSecurityContext.WindowsIdentity.Impersonate();
                    }
                    catch (Exception exx) { TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Warning, exx, ResourceIdConstants.UNKNOWN_ERROR); }
                    System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    AppSettingsSection appSettings = (AppSettingsSection)config.GetSection("appSettings");

                    appSettings.Settings.Remove(EnglishOnly.AppSetting_AzmanLocalCacheInterval);
                    // Written with the current culture, and read back with the current culture by
                    // int.Parse in Initialize.
                    appSettings.Settings.Add(EnglishOnly.AppSetting_AzmanLocalCacheInterval, cacheDelay.ToString(CultureInfo.CurrentCulture));
                    config.Save();
                    if (imper != null) imper.Undo();
                }

                //rebuild local cache
                RebuildLocalCacheFile();

                using (MutexObj tempLock = new MutexObj(mylock))
                {                    
                    // Restarts the loop so the new interval takes effect. With 0, the old thread
                    // is stopped and no new one is started.
                    StartupCacheRefreshThread();

                }
            }
        }
        private bool UseCachedLocalStore()
        {
            // use cache mode
            // if we've been asked to use the cached config OR it's configured for use with the MSXML_Store.
            bool cachedLocalStore = azmanConnectionString == null || azmanConnectionString.StartsWith("msxml", StringComparison.OrdinalIgnoreCase);

            // The interval getter takes the mutex, so callers already holding mylock re-enter it
            // on the same thread.
            return !cachedLocalStore && SecurityRoleCacheInterval > 0;
        }

        /// <summary>
        /// static function that is called by the thread to refresh the local cache
        /// </summary>
        /// <param name="data"></param>
        public static void DoRefresh(Object data)
        {
            // Loops forever: rebuild, then sleep for the interval. For example, 15 minutes gives
            // 15*60*1000 = 900000 ms. A failed rebuild is traced and the loop continues. Only an
            // exception outside the inner try, such as the ThreadAbortException raised by
            // StartupCacheRefreshThread, ends the loop through the outer catch.
            try
            {
                SecurityHelperService service = (SecurityHelperService)data;
                while (true)
                {
                    try
                    {
                        service.RebuildLocalCacheFile();
                    }
                    catch (Exception exx) { TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, exx, ResourceIdConstants.ENUMERATION_ERROR); }
                    // The interval is re-read on every pass, so a changed value applies from the
                    // next sleep.
                    Thread.Sleep(service.SecurityRoleCacheInterval * 60 * 1000);
                }
            }
            catch (Exception exx) { TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, exx, ResourceIdConstants.ENUMERATION_ERROR); }
        }
        private void StartupCacheRefreshThread()
        {
            // Shutdown any existing thread, because they could have changed the cache refresh interval
            // or they could have enabled/disabled it.
            if (cacheRefreshThread != null)
            {
                // Stops the previous loop wherever it is, including in the middle of a rebuild.
                cacheRefreshThread.Abort();
                cacheRefreshThread = null;
            }

            if (UseCachedLocalStore())
            {
                // The instance is passed as the thread argument because DoRefresh is static.
                cacheRefreshThread = new Thread(DoRefresh);
                cacheRefreshThread.Start(this);
            }            
        }

        /// <summary>
        /// In-process monitor that serialises AccessCheck, the settings calls and the store swap in
        /// RebuildLocalCacheFile. It is always taken before mylock, never after it.
        /// </summary>
        object localLock = new object();
        /// <summary>
        /// WCF creates only one instance under InstanceContextMode.Single, so this runs once per
        /// service host.
        /// </summary>
        public SecurityHelperService()
        {
            Initialize();
        }

        /// <summary>
        /// Reads the configuration, connects to the role store and sets up the local role cache.
        /// </summary>
        protected void Initialize()
        {
            // Every failure is traced here, so the constructor never throws; a failure part way
            // through leaves the later fields unset.
            try
            {
                bool createdNew = false;
                // createdNew is true only in the process that first creates the named mutex, and
                // only that process changes its access control.
                mylock = new Mutex(false, "WCFSecurityXML", out createdNew);
                if (createdNew)
                {
                    MutexSecurity mySecurity = mylock.GetAccessControl();
                    MutexAccessRule rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
                    mySecurity.AddAccessRule(rule);
                    mylock.SetAccessControl(mySecurity);
                }
                
                ADAzmanStore = new WFSAzmanHelper();
                // All settings are read while holding the mutex, so a concurrent setter in another
                // process cannot interleave with these reads.
                using (MutexObj tempLock = new MutexObj(mylock))
                {
                    //read the connection strings
                    azmanConnectionString = ConfigurationManager.AppSettings.Get(EnglishOnly.AppConfig_AzmanRoleStoreName);


                    // #100008
                    if ((azmanConnectionString != null) && (azmanConnectionString.Length > 0))
                    {
                        // Expanded only when non-empty; an empty string is traced as missing, just
                        // like null.
                        azmanConnectionString = Helpers.ExpandEnvironmentVariables(azmanConnectionString);
                    }
                    else
                    {
                        TraceHelper.TraceError(SourceNameConstants.RUNTIME, ResourceIdConstants.COULD_NOT_FIND_ROLE_STORE_FROM_CONFIG, null);
                    }

                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, ResourceIdConstants.RUNTIME_USING_ROLE_STORE, azmanConnectionString);
                    // The helper is initialised with whatever was read, including null when the
                    // setting was absent.
                    ADAzmanStore.Initialize(azmanConnectionString);

                    //constants definitions
                    //File system for the cache
                    String tempCacheDelay = ConfigurationManager.AppSettings.Get(EnglishOnly.AppSetting_AzmanLocalCacheInterval);
                    localCacheFolder = ConfigurationManager.AppSettings.Get(EnglishOnly.AppSetting_AzmanLocalCacheFolder);

                    // #100008
                    localCacheFolder = Helpers.GetDefaultPath(localCacheFolder);

                    // If block added for #91195.  Runtime connections points are now optional feature.
                    String shouldPublishRuntimes = ConfigurationManager.AppSettings.Get(EnglishOnly.AppSetting_PublishRuntimes);

                    // A null setting counts as not YES, so publishing stays off.
                    if (shouldPublishRuntimes != null) if (shouldPublishRuntimes.Equals(EnglishOnly.YES, StringComparison.OrdinalIgnoreCase))
                        {
                            publishConnectionPoints = true;
                        }

                    // Any exception here is ignored, and connectionPointContainer keeps its prior
                    // value, which is null at startup.
                    try // Wrap in try-catch to handle the X64 case.  No entry was getting written during installation on X64 flavor of Winserver.
                    {
                        connectionPointContainer = ConfigurationManager.AppSettings.Get(EnglishOnly.AppSetting_ConnectionPointContainer);
                    }
                    catch (Exception) // Failed on x64, but we don't care because we're on x32 in the case we're protecting against
                    {
                    }

                    //remove trailing \ in cache folder name
                    if (localCacheFolder != null) if (localCacheFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase))
                            localCacheFolder = localCacheFolder.Substring(0, localCacheFolder.Length - 1);
                    //parse cache delay
                    if (tempCacheDelay != null && tempCacheDelay.Length > 0)
                    {
                        // For example, "15" becomes 15. Non-numeric text throws, and the outer
                        // catch then skips all cache and thread setup.
                        cacheDelay = int.Parse(tempCacheDelay, CultureInfo.CurrentCulture);
                    }
                }
                //search cache file name
                String cacheFileName = String.Format(CultureInfo.InvariantCulture,EnglishOnly.FORMAT_FinalFile, localCacheFolder);
                //if the file is already there then set up cache
                if (File.Exists(cacheFileName))
                {
                    // An existing cache file is reused as is, without a rebuild. If its helper
                    // fails to initialise, localAzmanStore returns to null and AccessCheck uses
                    // the directory store.
                    try
                    {
                        this.localCacheConnectionString = String.Format(CultureInfo.InvariantCulture,EnglishOnly.FORMAT_FinalConnectionString, localCacheFolder);
                        localAzmanStore = new WFSAzmanHelper();
                        localAzmanStore.Initialize(localCacheConnectionString);
                    }
                    catch (Exception exxx)
                    {
                        localAzmanStore = null;
                        TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, exxx, ResourceIdConstants.FAILURE_INITIALIZING_LOCAL_ROLE_CACHE);
                    }
                }
                else
                {
                    //if it hasn't get created yet
                    //get change the private members referring the local
                    //store to refer to the local cache
                    RebuildLocalCacheFile();
                }
                // The thread starts only for a positive interval, and StartupCacheRefreshThread
                // also requires a non-msxml store.
                if (SecurityRoleCacheInterval > 0)
                {
                    StartupCacheRefreshThread();
                }

            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, e, ResourceIdConstants.UNEXPECTED_ERROR_INITIALIZING_PREPEND_HELPER);
            }
        }

        /// <summary>
        /// Lists the workflow runtimes through the WFS snap-in and asks the directory store to
        /// ensure a scope named ServerName_ServiceName for each. For example, server SRV1 with
        /// service Flow gives scope "SRV1_Flow". A failure for one runtime is traced and the loop
        /// moves on to the next.
        /// </summary>
        public void VerifyThatScopesExist()
        {
            try
            {
                //get runspace with snap-in
                using (Runspace r = GetRunspaceWithWFSSnapinLoaded())
                {
                //create powershell pipeline to enumarate the workflow runtimes
                Pipeline psPipeline = r.CreatePipeline();
                Command psCommand = new Command(EnglishOnly.Cmdlet_GetWorkflowRuntime);
                psPipeline.Commands.Add(psCommand);
                Collection<PSObject> resultCollection = psPipeline.Invoke();
                if (resultCollection != null)
                {
                    foreach (PSObject psObject in resultCollection)
                    {
                        try
                        {
                            // Throws InvalidCastException for any result that is not a runtime
                            // object; the catch below traces it and the loop continues.
                            GALRETIAWorkflowRuntime runtime = (GALRETIAWorkflowRuntime)psObject.BaseObject;
                            String scopeName = runtime.ServerName + "_" + runtime.ServiceName;
                            if (ADAzmanStore != null) ADAzmanStore.VerifyThatScopeExists(scopeName);
                        }
                        catch (Exception es)
                        {
                            Trace.WriteLine(es);
                            TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Warning, es, ResourceIdConstants.WARNING_FAILED_TO_CHECK_FOR_ROLE_CACHE_REBUILD, azmanConnectionString);
                        }
                    }
                }
                }
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Warning, e, ResourceIdConstants.WARNING_FAILED_TO_CHECK_FOR_ROLE_CACHE_REBUILD, azmanConnectionString);
            }
        }

        /// <summary>
        /// Escapes a value so it can be placed inside a single-quoted powershell string
        /// </summary>
        private static string EscapeSingleQuoted(string value)
        {
            // Doubles every character that PowerShell treats as a single quote, including the
            // typographic forms, so the value stays one literal. For example, O'Neil becomes
            // O''Neil. Null comes back as null.
            if (value == null) return null;
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                escaped.Append(c);
                if (c == '\'' || c == '\u2018' || c == '\u2019' || c == '\u201A' || c == '\u201B')
                    escaped.Append(c);
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Replaces the current local role cache with an new version
        /// Must not be called within a mutex
        /// </summary>
        public void RebuildLocalCacheFile()
        {
            // Failures are traced and rethrown. DoRefresh and Initialize catch them, but the
            // interval setter and SetSecurityRoleSettings pass them to their callers.
            try
            {

                // publish the connection info for pick-up
                VerifyThatScopesExist();
                Thread rtsThread;
                // Publishing runs on a new thread started on every rebuild and is never waited
                // for.
                if (publishConnectionPoints)
                {
                    rtsThread = new Thread(new ParameterizedThreadStart(UpdateRuntimeConnectionPoints));
                    rtsThread.Start(this);
                }
                // Scope checks and publishing still happen when caching is off; only the file work
                // below is skipped.
                if (!UseCachedLocalStore())
                    return;

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, ResourceIdConstants.INFO_REBUILDING_AZMAN_CACHE_ROLE_STORE, localCacheFolder);
                
                String localCacheFolderCopy;
                String roleStoreConnectionStringCopy;

                // Copy the critical settings inside a mutex so we don't stomp on something someone else is depending on
                using (new MutexObj(mylock))
                {
                    // Copies taken under the mutex give the rest of the rebuild a consistent
                    // folder and store pair, even if a setter changes the fields meanwhile.
                    localCacheFolderCopy = localCacheFolder;
                    roleStoreConnectionStringCopy = azmanConnectionString;
                    if (myRunspace == null)
                    {
                        myRunspace = GetRunspaceWithSnapinLoaded();
                    }
                }
                // Outside the mutex, we create the cache folder and create the local Azman store

                if (!Directory.Exists(localCacheFolderCopy))
                {
                    Directory.CreateDirectory(localCacheFolderCopy);
                }
                // Copy of loacl folder was blanked.  Failed, but we don't care. The next call will correct it.
                if ((localCacheFolderCopy == null) || (localCacheFolderCopy.Length == 0))
                    return;


                // A fresh GUID gives each rebuild its own temp file, so rebuilds in several
                // processes at once never write the same file.
                Guid guid = Guid.NewGuid();
                //create connection to new cache file
                String tempCacheConnectionString = String.Format(CultureInfo.InvariantCulture,EnglishOnly.FORMAT_TempConnectionString, localCacheFolderCopy, guid.ToString());
                    
                //create connection string to contain the permission part
                String finalCacheConnectionString = String.Format(CultureInfo.InvariantCulture,EnglishOnly.FORMAT_FinalConnectionString, localCacheFolderCopy);

                //copy filename
                String tempCacheFile = String.Format(CultureInfo.InvariantCulture,EnglishOnly.FORMAT_TempFile, localCacheFolderCopy, guid.ToString());

                //final filename
                String finalCacheFile = String.Format(CultureInfo.InvariantCulture,EnglishOnly.FORMAT_FinalFile, localCacheFolderCopy);
                // Outside of the mutex, we perform our copy to a central place.
                // Copy to temp file in the event of two web apps starting up at the same time.
                //get myLocalCache to system 
                // standard powershell snap in does not work with localsystem, have to rebuild store with getter and setter
                String powershellCommandPlusArguments = String.Format(CultureInfo.InvariantCulture,AZMAN_COPY_SCRIPT_SIMPLE, EscapeSingleQuoted(roleStoreConnectionStringCopy), EscapeSingleQuoted(tempCacheConnectionString));
                // With isScript true, this text only defines the Copy_Azman_Store filter in the
                // runspace. The next command invokes the filter by name, and its conn1 and conn2
                // parameters override the defaults formatted into the script.
                Command copyCacheScriptCommand = new Command(powershellCommandPlusArguments, true);

                Pipeline pipeline = myRunspace.CreatePipeline();
                pipeline.Commands.Add(copyCacheScriptCommand);

                Command copyCacheCmd = new Command("Copy_Azman_Store", true);
                copyCacheCmd.Parameters.Add("conn1", roleStoreConnectionStringCopy);
                copyCacheCmd.Parameters.Add("conn2", tempCacheConnectionString);

                pipeline.Commands.Add(copyCacheCmd);
                try
                {
                    // A failed invocation is traced and returns early, leaving the current cache
                    // file and helper in place.
                    pipeline.Invoke();
                }
                catch (Exception e)
                {
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, e, ResourceIdConstants.UNABLE_TO_REBUILD_AZMAN_CACHE);
                    return;
                }
                // Grab errors and log them
                Collection<object> errors = pipeline.Error.ReadToEnd();
                // Every error record is traced, and any error at all stops the rebuild before the
                // swap, so a partial copy is never moved into the final path.
                foreach (Object psObject in errors)
                {
                    String errorString = psObject.ToString();
                    TraceHelper.TraceError(SourceNameConstants.RUNTIME, ResourceIdConstants.UNABLE_TO_REBUILD_AZMAN_CACHE, errorString);
                }
                if (errors.Count > 0)
                    return;

                // Grab output and log them
                Collection<PSObject> output = pipeline.Output.ReadToEnd();
                // Script output is traced only; it does not affect whether the swap happens.
                foreach (PSObject psObject in output)
                {
                    String outputString = psObject.BaseObject.ToString();
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, ResourceIdConstants.UNABLE_TO_REBUILD_AZMAN_CACHE, outputString);
                }

                
                // Copy the file over to our real cache location inside an ACL'd copy to ensure we can read the file
                try
                {
                    // Grants access to the account running this code and to LocalSystem. An ACL
                    // failure is traced, but the swap below still goes ahead.
                    List<IdentityReference> principles = new List<IdentityReference>();
                    IdentityReference temp = new NTAccount(Environment.UserDomainName, Environment.UserName);
                    principles.Add(temp);
                    principles.Add(new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null));
                    InstallHelpers.ReAclFile(tempCacheFile, principles);
                }
                catch (Exception e)
                {
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, e, ResourceIdConstants.COULD_NOT_ACL_INTERMEDIATE_AUTHORIZATION_STORE);
                }
                
                //Change the private props so the local store is used
                lock (localLock)
                using (new MutexObj(mylock))
                {
                    // Runs under both localLock and the mutex, so AccessCheck in this process and
                    // rebuilds in other processes cannot overlap the swap. File.Delete does not
                    // throw when the final file is absent, and Move then renames the temp file
                    // into place.
                    this.localCacheConnectionString = finalCacheConnectionString;
                    if (localAzmanStore == null)
                    {
                        localAzmanStore = new WFSAzmanHelper();
                    }
                    localAzmanStore.Initialize(localCacheConnectionString);
                    System.IO.File.Delete(finalCacheFile);
                    System.IO.File.Move(tempCacheFile, finalCacheFile);
                }



            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, e, ResourceIdConstants.COULD_NOT_ACL_INTERMEDIATE_AUTHORIZATION_STORE);
                // Rethrows after tracing so callers can tell that the rebuild failed.
                throw e;
            }
        }
        /// <summary>
        /// Loads the powershell snapin needed to access and change azman stores - legacy light stuff
        /// </summary>
        protected Runspace GetRunspaceWithSnapinLoaded()
        {
            // Opens a runspace and runs Add-PSSnapin for the azman snap-in; the caller owns the
            // runspace, which RebuildLocalCacheFile keeps in myRunspace.
            Runspace temp = RunspaceFactory.CreateRunspace();
            temp.Open();
            Pipeline psPipeline = temp.CreatePipeline();
            Command psCommand = new Command(EnglishOnly.Cmdlet_AddPsSnapin);
            psCommand.Parameters.Add(EnglishOnly.Param_Name, EnglishOnly.Snapin_Azman);
            psPipeline.Commands.Add(psCommand);
            psPipeline.Invoke();
            return temp;
        }
        /// <summary>
        /// Loads the workflow powershell snapin needed to enumerate the workflow runtimes
        /// </summary>
        public static Runspace GetRunspaceWithWFSSnapinLoaded()
        {
            // Same pattern with the WFS snap-in; static, and the caller disposes the runspace, as
            // VerifyThatScopesExist does with using.
            Runspace temp = RunspaceFactory.CreateRunspace();
            temp.Open();
            Pipeline psPipeline = temp.CreatePipeline();
            Command psCommand = new Command(EnglishOnly.Cmdlet_AddPsSnapin);
            psCommand.Parameters.Add(EnglishOnly.Param_Name, EnglishOnly.Snapin_WFS);
            psPipeline.Commands.Add(psCommand);
            psPipeline.Invoke();
            return temp;
        }

        /// <summary>
        /// Get current settings
        /// </summary>
        /// <returns></returns>
        public GALRETIASecurityRoleSettings GetSecurityRoleSettings()
        {
            // The store is read from the directory helper rather than from azmanConnectionString.
            // The interval getter takes the mutex inside localLock, which matches the lock order
            // used by the rebuild swap.
            GALRETIASecurityRoleSettings ret = new GALRETIASecurityRoleSettings();
            lock (localLock)
            {
                ret.SecurityRoleStore = ADAzmanStore.SecurityRoleStore;
                ret.SecurityLocalCacheInterval = SecurityRoleCacheInterval;
            }

            return ret;
        }

        /// <summary>
        /// Applies given settings
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public GALRETIASecurityRoleSettings SetSecurityRoleSettings(GALRETIASecurityRoleSettings settings)
        {
            // A null or empty store and negative numbers all mean "leave unchanged". For example,
            // an interval of -1 keeps the current value, while 0 turns the cache off.
            lock (localLock)
            {
                if ((settings.SecurityRoleStore != null) && (settings.SecurityRoleStore.Length > 0))
                {
                    ADAzmanStore.Initialize(settings.SecurityRoleStore);
                    // A store changed here is not written to appSettings, unlike one changed
                    // through the SecurityRoleStore property.
                    azmanConnectionString = settings.SecurityRoleStore;

                }

                if (settings.SecurityLocalCacheInterval >= 0)
                {
                    // The setter persists the interval, rebuilds and restarts the thread while
                    // localLock is held. Monitor re-entry lets the rebuild take localLock again on
                    // the same thread.
                    SecurityRoleCacheInterval = settings.SecurityLocalCacheInterval;

                }

                if (settings.MaxCacheLifetime >= 0)
                {
                    maxCacheLifetime = settings.MaxCacheLifetime;

                }
            }

            // RefreshNow forces one more rebuild outside localLock; its exceptions reach the
            // caller.
            if ((settings.Flags & GALRETIASecurityRoleSettings.GALRETIASecurityRoleSettingsFlags.RefreshNow) != 0)
            {
                RebuildLocalCacheFile();
            }

            // Returns the same object that was passed in.
            return settings;
        }

        /// <summary>
        /// reads the access stuff
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GALRETIAAccessCheckResponse AccessCheck(GALRETIAAccessCheckRequest request)
        {
            try
            {
                lock (localLock)
                {
                    // The initial value is always overwritten by one of the two branches below.
                    int errorCode = 5;
                    if (localAzmanStore != null)
                    {
                        // The local cache helper answers when it exists; otherwise the directory
                        // store is queried.
                        errorCode = localAzmanStore.AccessCheck
                            (request.windowsIdentity, request.opID, request.scope);
                    }
                    else
                    {
                        errorCode = ADAzmanStore.AccessCheck
                            (request.windowsIdentity, request.opID, request.scope);
                    }

                    GALRETIAAccessCheckResponse ret = new GALRETIAAccessCheckResponse();
                    // Only code 0 allows access. Any other code is turned into that Win32 error's
                    // system message; for example, 5 yields the access-denied text.
                    ret.Allowed = (errorCode == 0);
                    if (!ret.Allowed)
                    {
                        //if an error ocured access is denied
                        //and the error message is set
                        Win32Exception ex = new Win32Exception(errorCode);
                        ret.errorMsg = ex.Message;
                    }
                    return ret;
                }

            }
            catch (Exception e)
            {
                // Any exception, such as a null request or a null directory helper, produces a
                // denial carrying the exception message instead of a fault to the client.
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, e, ResourceIdConstants.ACCESS_DENIED);
                //otherwise just deny acces
                GALRETIAAccessCheckResponse ret = new GALRETIAAccessCheckResponse();
                ret.Allowed = false;
                ret.errorMsg = e.Message;
                return ret;
            }
        }
    }
}
