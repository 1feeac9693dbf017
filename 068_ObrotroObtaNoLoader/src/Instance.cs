using System;
using System.Data.SqlClient;
using System.Data;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Globalization;
using System.Web;
using RSshAppLib;
using Obrotro.ObtaNo.Data;
using Microsoft.Win32;
using RSAM;
using Obrotro.ObtaNo.Licensing;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Loader.Properties;
using Obrotro.ObtaNo.Utility;
using System.Collections;
using System.Collections.Generic;
using LicenseType = Obrotro.ObtaNo.Licensing.License.LicenseType;

namespace Obrotro.ObtaNo.Loader
{
    /// <summary>
    /// Encapsulate from web layer all retrieve, update operations related to instance table
    /// </summary>
    public class Instance
    {
        #region Constant

        // Pass Environment to new process text
        private const Int32 k_PROCESS_OMIT_ENV = 1;
        /// <summary>
        /// Bit in a post-process row's flags. When it is set, PostProcessTable runs the procedure
        /// inside its own ReadCommitted transaction while holding a system mutex named after the
        /// procedure.
        /// </summary>
        private const Int32 k_PROCESS_USE_TRANS = 2;
        /// <summary>
        /// Bit in a post-process row's flags. When such a procedure fails, PostProcess stops its
        /// loop and throws at once. Without this bit the failure is only appended to the error
        /// text, and the later procedures still run.
        /// </summary>
        private const Int32 k_PROCESS_EXIT_ONERROR = 4;

        // Error codes from sproc calls
        private const Int32 k_INST_OLD_AGENT_VER = -2;

        // Request flag set by a new install from setup
        private const Int32 k_REQ_IS_XASETUP = 0x80000;

        // Application registry values
        private const String k_APP_LS_NAME = "LS_NAME";
        /// <summary>
        /// Keys read from the application contents by ConfirmLicenseServerValues; a missing key
        /// becomes an empty string.
        /// </summary>
        private const String k_APP_LS_PORT = "LS_PORT";
        /// <summary>
        /// Port put into _licenseServerPort by InitializeLicenseManager when that field is null.
        /// </summary>
        private const String k_LS_DEFAULT_PORT = "27000";
        /// <summary>
        /// Application key whose value is a subkey under HKEY_LOCAL_MACHINE, opened by GetDllPath
        /// to find the component install folder.
        /// </summary>
        private const String k_APP_REG_PATH = "APP_REG_PATH";
        /// <summary>
        /// Application key for a temp folder. It is passed to the license manager's Start and is
        /// the fallback load directory in GetLoadDir when SPECT_LOADER_PATH is absent.
        /// </summary>
        private const String k_APP_TEMP_PATH = "SPECT_TEMP_PATH";

        // License retry defaults
        private const Int32 k_CHECKOUT_RETRY_COUNT = 1;
        /// <summary>
        /// Defaults used when the CHECKOUT_RETRY_COUNT or MAX_CHECKOUT_FAILURES application values
        /// are missing, not numeric, or zero or less: one checkout retry, and ten failures before
        /// CheckoutExistingInstances stops trying further instances.
        /// </summary>
        private const Int32 k_MAX_CHECKOUT_FAILURES = 10;

        // Payload constants
        private const Int32 MAX_PARAM_COUNT = 20;  // number of max params allowed
        private const Int32 MAX_PARAM_LENGTH = 4000;  // length for each individual param
        private const Int32 MAX_TYPE_LENGTH = 20;  // Maximum lengths
        private const Int32 MAX_SOURCE_LENGTH = 80; // for
        private const Int32 MAX_TEXT_LENGTH = 2048; // message fields
        /// <summary>
        /// Registry value name that GetDllPath reads under the APP_REG_PATH subkey.
        /// </summary>
        private const string k_dllPathRegValName = "commonFilesInstallPath";
        /// <summary>
        /// Application key holding the Features bit set tested by the *Enabled helpers through
        /// CurrentFeatures.
        /// </summary>
        private const string FeaturesConfigKey = "FEATURES";

        // OS variables
        private enum Server2008Labels
        {
            /// <summary>
            /// The order of these members is the index into both osLabels arrays in
            /// ParseAndAddOSVersion, so each array must list its resource strings in exactly this
            /// order.
            /// </summary>
            WindowsHPCServer = 0,
            WindowsServer,
            WindowsServerCore,
            WindowsWebServer,
            WindowsWebServerCore,
            WindowsEssentialBusinessServer,
            WindowsSmallBusinessServer,
            WindowsStorageServer,
            WindowsHyperVServer,
        }
        private enum Server2008RegexGroups
        {
            /// <summary>
            /// Capture group numbers of the Server 2008 regex in ParseAndAddOSVersion: 0 is the
            /// whole match, 1 the optional type word, 2 the optional "Core", 3 the optional "R2",
            /// and 4 the trailing text. Changing the pattern's groups means changing these values
            /// to match.
            /// </summary>
            CompleteMatch = 0,
            Type,
            Modifier,
            R2Identifier,
            DescriptiveText
        }

        #endregion
        #region Member Variables

        /// <summary>
        /// DBHelper object
        /// </summary>
        private DBHelper _dbHelp = new DBHelper();
        /// <summary>
        /// The raw string is kept alongside the DBHelper because BulkLoad, DBConfig and both
        /// license managers are handed the string itself.
        /// </summary>
        private String _connectionString;
        /// <summary>
        /// Transaction shared between SetupInstance and the helpers it calls
        /// (SetInstanceAndMachine, ParseAndAddOSVersion, SetInstanceFromEnv, SetMachineFromEnv,
        /// UpdateDCHistory). PostProcessTable overwrites it, and sets it to null for procedures run
        /// without a transaction.
        /// </summary>
        private SqlTransaction _trans;
        /// <summary>
        /// Filled by ConfirmLicenseServerValues from the application contents. They are compared
        /// with the running manager's settings and passed to its Start.
        /// </summary>
        private String _licenseServerName = String.Empty;
        private String _licenseServerPort = String.Empty;
        /// <summary>
        /// Key-value settings source for connection string, timeouts, paths, license server and
        /// features. CurrentFeatures throws if it is null, and most other members index it
        /// directly.
        /// </summary>
        private IApplicationContents _application;

        #endregion

        #region Connection Properties

        /// <summary>
        /// Gets / sets the connection string for this instance
        /// </summary>
        public String ConnectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                _connectionString = value;
                // Pushing the string into the shared helper makes every later _dbHelp call,
                // including Connection, use this database.
                _dbHelp.ConnectionString = _connectionString;
            }
        }

        /// <summary>
        /// Gets / sets the IApplicationContents needed by the loader
        /// </summary>
        public IApplicationContents Application
        {
            get
            {
                return _application;
            }
            set
            {
                _application = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Handles the precreate instance db query and returns the instance id.
        /// </summary>
        public int PrecreateInstance(string instGUID, string remoteIP, string version)
        {
            // A null address is replaced with a resource text so that the @remote_ip parameter
            // always has a value.
            if (remoteIP == null)
            {
                remoteIP = Resources.Instance_UnknownIP;
            }

            DBHelper dbHelp = _dbHelp;
            string cmdText = "core_inst_precreate_instance";
            int instID;
            MailHelper mail;
            SqlParameter[] parameterArray = new SqlParameter[3];
            parameterArray[0] = DataUtility.MP("@guid", SqlDbType.NVarChar, 50, instGUID);
            parameterArray[1] = DataUtility.MP("@remote_ip", SqlDbType.NVarChar, 40, remoteIP);
            parameterArray[2] = DataUtility.MP("@version", SqlDbType.NVarChar, 20, version);

            // The procedure's return value becomes the instance id. The value k_INST_OLD_AGENT_VER
            // (-2) is still returned to the caller after the notification mail below.
            instID = (int)dbHelp.ExecuteReturnParam(cmdText, parameterArray);

            if (instID == k_INST_OLD_AGENT_VER)
            {
                //send notification message
                mail = new MailHelper();
                // Uses HttpContext.Current.Application rather than _application, so this path
                // needs a current HTTP request.
                mail.SendAgentVersionMail(HttpContext.Current.Application, _dbHelp,
                    remoteIP, version);
            }

            return instID;
        }

        /// <summary>
        /// Loads a payload by calling all appropriate procs.
        /// </summary>
        public void LoadPayload(string path, ref int instID)
        {
            // Declared outside the try so that the catch and finally blocks can see how far the
            // load got: whether the payload opened, what host name was read, and which errors were
            // gathered.
            Payload payload = null;
            Int32 loadCount = 0;
            List<LoaderFileError> loadErrors = null;
            Exception loaderException = null;
            Exception uncaughtException = null;
            string loadErrorsFlat = "";
            bool messageGenFailed = false;
            string hostName = string.Empty;
            string ipAddress = string.Empty;
            int agentType = 0;
            // Defaults to 30 seconds
            int uploadTimeout = 30;
            // Bit mask from the payload's ReqType variable. Only k_REQ_IS_XASETUP is tested here,
            // to mark a new install.
            int reqTypes;
            bool isNewInstance;
            string instGuid, version;

            try
            {
                // The connection string must come from the application contents before any
                // database work. Without it, an ArgumentNullException is thrown and handled by the
                // catch below like any other failure.
                if (_application["ZTECH_CONNECTION"] == null)
                {
                    throw new System.ArgumentNullException(Resources.Instance_NoConnectionString);
                }
                this.ConnectionString = _application["ZTECH_CONNECTION"].ToString();

                if (_application["ZTECH_UPLOAD_TIMEOUT"] != null)
                {
                    // Licensing depends on _dbHelp.CommandTimeout value
                    uploadTimeout = Convert.ToInt32(_application["ZTECH_UPLOAD_TIMEOUT"]);
                }
                // Set before licensing and bulk loading. The same uploadTimeout is also passed to
                // BulkLoad and to the license-audit load in CheckLicenseForXenApp.
                _dbHelp.CommandTimeout = uploadTimeout;

                // Opens the payload from the given path. Every exit path reaches the finally
                // block, which closes it.
                payload = new PayloadClass();
                payload.OpenFrom(path);

                // make sure it is a valid envelope
                if (!payload.Vars.HasVar("Env"))
                {
                    throw new System.ArgumentNullException(Resources.Instance_InvalidPayloadNoEnv);
                }

                // SInstID must be present, numeric and non-zero. A non-numeric value makes
                // Convert.ToInt32 throw a FormatException, which the catch reports. instID is a
                // ref parameter, so the caller sees the id even when the load later fails.
                if (!payload.Vars.HasVar("SInstID"))
                {
                    throw new System.ArgumentNullException(Resources.Instance_InvalidPayloadNoInstance);
                }
                instID = Convert.ToInt32(payload.Vars["SInstID"].Value.ToString());
                if (instID == 0)
                {
                    throw new System.ArgumentNullException(Resources.Instance_InvalidPayloadNoInstance);
                }

                // IPAddress and HostName are required. AgentType and ReqType are optional and
                // default to 0.
                if (payload.Vars.HasVar("IPAddress"))
                {
                    ipAddress = payload.Vars["IPAddress"].Value.ToString();
                }
                else
                {
                    throw new System.ArgumentNullException(Resources.Instance_InvalidPayloadIPAddress);
                }

                if (payload.Vars.HasVar("HostName"))
                {
                    hostName = payload.Vars["HostName"].Value.ToString();
                }
                else
                {
                    throw new System.Exception(Resources.Instance_InvalidPayloadNoHostName);
                }

                if (payload.Vars.HasVar("AgentType"))
                {
                    agentType = Convert.ToInt32(payload.Vars["AgentType"].Value);
                }

                // Example: a ReqType of "524289" is 0x80001. ANDed with 0x80000 it is non-zero, so
                // isNewInstance is true. An empty ReqType string counts as 0.
                reqTypes = 0;
                if (payload.Vars.HasVar("ReqType"))
                {
                    string reqTypesString = payload.Vars["ReqType"].Value.ToString();
                    reqTypes = string.IsNullOrEmpty(reqTypesString) ? 0 : Convert.ToInt32(reqTypesString);
                }
                isNewInstance = false;
                if ((reqTypes & k_REQ_IS_XASETUP) != 0)
                {
                    isNewInstance = true;
                }                

                // SInstance must be a non-empty GUID string. It is the license key for endpoint
                // checkout and is parsed again later by SetupInstance and
                // PrimUpdateClientTransactions.
                instGuid = payload.Vars["SInstance"].Value.ToString();
                if (string.IsNullOrEmpty(instGuid))
                {
                    throw new System.ArgumentNullException(Resources.Instance_InvalidPayloadNoGuid);
                }

                // Version and feature checks throw on rejection, so a rejected payload never
                // reaches licensing or loading.
                version = payload.Vars["ProductVersion"].Value.ToString();
                // Check for an old agent (we reject incoming payloads for these agents)
                CheckAgentVersion(instID, version);

                // Check if agent is supported (we reject incoming payloads for unsupported agents)
                CheckAgentSupportEnabled(agentType, ipAddress);

                // Licensing is chosen by agent type, and the first matching test wins:
                // Device.IsXenApp, then Device.IsVDA, and every other type is checked as an
                // endpoint. Each check throws to reject the payload.
                if (Device.IsXenApp(agentType))
                {
                    CheckLicenseForXenApp(instID, ipAddress, hostName, isNewInstance, payload, uploadTimeout);
                }
                else if (Device.IsVDA(agentType))
                {
                    CheckLicenseForXenDesktop(instID, ipAddress, hostName, isNewInstance, payload, uploadTimeout);
                }
                else
                {
                    CheckLicenseForEndpoint(instID, ipAddress, hostName, isNewInstance, instGuid);
                }

                // CanOfflineLoad throws rather than returning false, so data files are only loaded
                // while this instance holds the offline-load flag.
                if (CanOfflineLoad(instID))
                {
                    // Loading carries on past failing files. loadErrors lists each failing file,
                    // and loaderException holds a failure of the license-audit update that runs
                    // after the files.
                    loadCount = LoadDataFiles(instID, hostName, payload, uploadTimeout, ref loadErrors,
                        ref loaderException);
                    {
                        int errorCount = 0;
                        if (loadErrors != null) errorCount = loadErrors.Count;
                        // Identify which part(s) of the payload fails, send notification
                        int msgCounter = 0;
                        string errMsgSource = string.Empty;
                        // Picks the message id and source from the two failure kinds. Example: an
                        // audit failure plus 2 file errors gives 7 with "Data Upload"; 2 file
                        // errors alone give 6; an audit failure alone gives 3 with "Licensing";
                        // neither gives 0, and no message is added.
                        if ((loaderException != null) && (errorCount > 0))
                        {
                            msgCounter = 7;
                            errMsgSource = "Data Upload";
                        }
                        else if ((loaderException == null) && (errorCount > 0))
                        {
                            msgCounter = 6;
                            errMsgSource = "Data Upload";
                        }
                        else if ((loaderException != null) && (errorCount == 0))
                        {
                            msgCounter = 3;
                            errMsgSource = "Licensing";
                        }

                        if (msgCounter > 0)
                        {
                            object company = payload.Vars["Company"].Value;
                            // Host name is preferred in messages; without one, the text "Instance
                            // " plus the id is used instead, for example "Instance 42".
                            string instanceName = (string.IsNullOrEmpty(hostName)) ? "Instance " + instID.ToString() : hostName;

                            string[] errors = new string[errorCount];
                            for (int i = 0; i < errorCount; i++)
                            {
                                errors[i] = string.Format("{0} - '{1}'", loadErrors[i].FileName, loadErrors[i].LoaderException);
                            }
                            // Joins the per-file errors with the current UI culture's list
                            // separator plus a blank line. Example with en-US and two errors:
                            // "a.dat - 'x',\r\n\r\nb.dat - 'y'". The same text is reused by the
                            // finally block's mail and exception.
                            loadErrorsFlat = string.Join(string.Format("{0}\r\n\r\n", System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator), errors);

                            MailHelper mail = new MailHelper();
                            // The company name becomes an id, or null when it cannot be looked up.
                            // The instance string becomes a Guid, or Guid.Empty when it is not
                            // one, so that this call itself does not fail.
                            mail.DBAddMessageLocale(_dbHelp,
                                GetCompanyIdOrNullFromName(payload.Vars["Company"].Value.ToString()),
                                GetGuidOrNullFromString(payload.Vars["SInstance"].Value.ToString()),
                                "TYPE_WARNING",
                                errMsgSource,
                                msgCounter,
                                instanceName,
                                loadErrorsFlat,
                                loaderException == null ? "" : loaderException.Message);
                        }
                    }

                    // Don't call setup on failure
                    if (loadCount > 0)
                    {
                        // Do instance setup
                        SetupInstance(instID, payload);

                        // Munge and flip data
                        PostProcess(instID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached for any failure before or during setup and post-processing. The payload
                // may be null here if OpenFrom failed, hence the null checks before reading
                // Company and SInstance.
                string instanceName = (string.IsNullOrEmpty(hostName)) ? "Instance " + instID.ToString() : hostName;
                Nullable<Int32> company = null;
                // Defaults to Guid.Empty when the payload has no SInstance.
                Guid instanceGuid = new Guid();
                if (payload != null && payload.Vars.HasVar("Company"))
                {
                    company = GetCompanyIdOrNullFromName(payload.Vars["Company"].Value.ToString());
                }
                if (payload != null && payload.Vars.HasVar("SInstance"))
                {
                    instanceGuid = GetGuidOrNullFromString(payload.Vars["SInstance"].Value.ToString());
                }
                MailHelper mail = new MailHelper();
                // Records the uncaught failure as an error message with id 8, including the
                // exception's source and failing method name. The exception is not rethrown here;
                // the finally block decides what the caller sees.
                mail.DBAddMessageLocale(_dbHelp, company, instanceGuid,
                    "TYPE_ERROR", "Data Upload", 8,
                    instanceName, ex.Message, ex.Source, ex.TargetSite.Name);
                // Kept so that the finally block can choose the mail text and know that the load
                // failed.
                uncaughtException = ex;
            }
            finally
            {
                // Send error message
                string instanceName = (string.IsNullOrEmpty(hostName)) ? "Instance " + instID.ToString() : hostName;
                int msgId = 0;
                object[] msgArgs = null;
                if (payload != null)
                {
                    // Closed on every path, before any mail is sent or exception thrown.
                    payload.Close();
                }
                messageGenFailed = (loaderException != null || uncaughtException != null);
                // Runs for any recorded exception or any file error. File errors take priority (id
                // 9, with their count and the flattened list), then the audit failure (id 14),
                // then the uncaught exception (id 15).
                if (messageGenFailed || (loadErrors != null && loadErrors.Count > 0))
                {
                    if (loadErrors != null && loadErrors.Count > 0)
                    {
                        msgId = 9;
                        msgArgs = new object[] { instanceName, loadErrors == null ? 0 : loadErrors.Count, loadErrorsFlat };
                    }
                    else if (loaderException != null)
                    {
                        msgId = 14;
                        msgArgs = new object[] { instanceName, loaderException == null ? "-" : loaderException.Message };
                    }
                    else if (uncaughtException != null)
                    {
                        msgId = 15;
                        msgArgs = new object[] { instanceName, uncaughtException == null ? "-" : uncaughtException.Message, uncaughtException == null ? "" : uncaughtException.Source, uncaughtException == null ? "" : uncaughtException.TargetSite.Name };
                    }

                    MailHelper mail = new MailHelper();

                    // The result's Body becomes the exception text. When no result comes back, the
                    // flattened file-error list is used, which is empty when only exceptions
                    // occurred.
                    MessageUtility.SendMailLocaleResult result = mail.SendUploadErrorEmailLocale(Application, _dbHelp,
                        msgId, msgArgs, path, messageGenFailed);

                    // Releases the offline-load flag so that a failed upload does not block later
                    // uploads for this instance. It runs on every reported failure, including when
                    // CanOfflineLoad itself refused.
                    ClearOfflineLoad(instID);
                    
                    // Throwing from finally is the only way a failure leaves this method, because
                    // the catch block above does not rethrow. A load with no exceptions and no
                    // file errors returns normally.
                    throw new Exception(result != null ? result.Body : loadErrorsFlat);
                }
            }
        }

        /// <summary>
        /// Move the instance to a new department
        /// </summary>
        public int CheckForNewDept(string instGUID, int instID, int agentType, string version,
            string company, string deptName, int reqFlags)
        {
            // The transaction runs on the helper's connection. The finally block below closes and
            // disposes that connection whether or not the move succeeds.
            SqlConnection conn = _dbHelp.Connection;
            SqlTransaction trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);
            int compid = 0;

            try
            {
                // The department flag depends on agent type and version, and drives whether farm
                // folders are created before the move.
                DepartmentType deptFlag = GetDeptFlagsFromAgentType(agentType, version);
                compid = MoveInstanceToCompanyDept(trans, instGUID, instID, version, company, deptName, deptFlag, reqFlags);
                trans.Commit();
            }
            catch (Exception)
            {
                // Rolls back and rethrows the original exception. If the rollback itself raises a
                // SqlException while the connection is still set, a new exception naming only the
                // SqlException's type replaces it; otherwise that SqlException propagates.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    throw;
                }
                catch (SqlException rollbackEx)
                {
                    if (trans.Connection != null)
                    {
                        throw new Exception(string.Format(Resources.Instance_ErrorRollingBackTransaction, rollbackEx.GetType()));
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
            return compid;
        }

        /// <summary>
        /// Initialize the LM
        /// </summary>
        public void InitializeLicenseManager()
        {
            // Since we're restarting the LM, we need to reset this state to blinking red
            SetLPEStatus(EndpointLicenseManager.LPEStatus.InitializingBlinkingRed);
            // Clears the licensed status of every instance, so each one has to check out a license
            // again once the manager has been restarted.
            ClearLicensedStatus();

            // Throws when no license server name is configured. It also stops a running manager
            // whose server name or port differs from the current settings, so that the Start below
            // uses the new values.
            ConfirmLicenseServerValues();

            if (_licenseServerPort == null)
            {
                _licenseServerPort = k_LS_DEFAULT_PORT;
            }

            // Convert.ToString turns a missing key into an empty string rather than throwing.
            var tempPath = Convert.ToString(_application[k_APP_TEMP_PATH]);
            var appRegPath = Convert.ToString(_application[k_APP_REG_PATH]);

            // Builds two folder entries from the registry value. Example: "C:\Common" becomes
            // "C:\Common\;C:\Common\Server\Components\;".
            var sDllPath = GetDllPath(appRegPath) + ";" +
                string.Format(@"{0}Server\Components\", GetDllPath(appRegPath)) + ";";

            //Append existing environment PATH variable
            string envPath = Environment.GetEnvironmentVariable("PATH");

            // Add the path to the environment
            if (!envPath.Contains(sDllPath))
            {
                // Appends only when the combined text is not already in PATH, so repeated calls in
                // the same process do not keep growing it.
                Environment.SetEnvironmentVariable("PATH", envPath + ";" + sDllPath);
            }

            // Named system mutex shared with every other license operation in this class, so that
            // only one process or thread talks to the license manager at a time. Start is skipped
            // when the manager already runs.
            Mutex licensingMutex = new Mutex(false, "LicenseInstance");
            licensingMutex.WaitOne();
            try
            {
                if (EndpointLicenseManager.Instance.IsStarted == false)
                {
                    EndpointLicenseManager.Instance.Start(_licenseServerName, _licenseServerPort, tempPath,
                        _connectionString);
                }
            }
            catch (Exception e)
            {
                // A start failure is wrapped with a resource message prefix. The original
                // exception is kept as the inner exception.
                throw new Exception(Resources.Instance_ErrorStartingLM + ": " + e.Message, e);
            }
            finally
            {
                // After the mutex is released, the stored status reflects whether the manager
                // actually runs, both after a successful start and after a failed one.
                licensingMutex.ReleaseMutex();

                if (EndpointLicenseManager.Instance.IsStarted)
                {
                    SetLPEStatus(EndpointLicenseManager.LPEStatus.Started);
                }
                else
                {
                    SetLPEStatus(EndpointLicenseManager.LPEStatus.Stopped);
                }
            }
        }

        /// <summary>
        /// End the LM
        /// </summary>
        public void ReleaseLicenseManager()
        {
            // Stops the manager only if it is running, then clears every instance's licensed
            // status and stores Stopped even when nothing was running. Any failure is wrapped with
            // a resource message.
            try
            {
                if (EndpointLicenseManager.Instance.IsStarted)
                {
                    EndpointLicenseManager.Instance.Stop();
                }
                ClearLicensedStatus();

                // Set the status back to red. In enterprise the loader could be killed not marking the LPE as stopped when the license server is still in standby
                SetLPEStatus(EndpointLicenseManager.LPEStatus.Stopped);
            }
            catch (Exception e)
            {
                throw new Exception(Resources.Instance_ErrorStoppingLM, e);
            }
        }


        /// <summary>
        /// Releases the license of each instance that the database marks as pending delete, and
        /// returns how many were released.
        /// </summary>
        public int ReleaseDeletedInstanceLicenses()
        {
            int instanceLicensesReleased = 0;

            // Uses the same LicenseInstance mutex as the checkout paths, so a release never
            // overlaps a checkout.
            Mutex licensingMutex = new Mutex(false, "LicenseInstance");
            licensingMutex.WaitOne();
            try
            {
                using (IDataReader reader = _dbHelp.ExecuteReader("core_inst_get_pending_deletes"))
                {
                    while (reader.Read())
                    {
                        try
                        {
                            // The license is released before the database flag is cleared. If the
                            // release throws, the flag stays set and the row is picked up again on
                            // a later call. Any failure ends the loop, while the rows before it
                            // stay released and cleared.
                            EndpointLicenseManager.Instance.ReleaseLicense(reader["guid"].ToString());
                            instanceLicensesReleased++;

                            // clear db flag
                            _dbHelp.ExecuteNonQuery("core_inst_clear_pending_delete",
                                DataUtility.MP("@instid", SqlDbType.Int, 0, (int)reader["instid"])
                            );
                        }
                        catch (Exception err)
                        {
                            throw new Exception(Resources.Instance_ErrorReleasingLicense, err);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rewraps with the same message. The finally block releases the mutex on every
                // path.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                licensingMutex.ReleaseMutex();
            }

            return instanceLicensesReleased;
        }

        #endregion

        #region Setup Functions
        /// <summary>
        /// Updates the source variable with the parameter from a param lst.
        /// </summary>
        private void SetupInstance(int instID, Payload payload)
        {
            // Reads the company, department, version and request variables, then moves the
            // instance and writes the OS, instance and machine rows in one transaction. Any
            // failure cleans the stage tables, clears the sync flag and rethrows.
            try
            {
                String instGUID = payload.Vars["SInstance"].Value.ToString();
                if (String.IsNullOrEmpty(instGUID))
                {
                    throw new System.ArgumentNullException(Resources.Instance_InvalidPayloadNoInstance);
                }
                // Used when the payload has no ProductVersion. It must parse as a System.Version,
                // because GetDeptFlagsFromAgentType builds one from it.
                String version = "4.0.0.0000"; // default to lowest possible version
                // A missing DatabaseVersion gives 1, but a present and empty one gives 0.
                Int32 databaseVersion = 1; // default database version to 1 for possible backward compatibility
                if (payload.Vars.HasVar("ProductVersion"))
                {
                    version = payload.Vars[
                        "ProductVersion"].Value.ToString();
                }
                if (payload.Vars.HasVar("DatabaseVersion"))
                {
                    string reqTypesString = payload.Vars[
                        "DatabaseVersion"].Value.ToString();
                    databaseVersion = String.IsNullOrEmpty(reqTypesString) ? 0 : Convert.ToInt32(reqTypesString);
                }

                String deptName = string.Empty;
                String companyName = string.Empty;
                int reqTypes = 0;
                // default
                string remoteIP = "0.0.0.0";
                int agentType = 0;

                if (payload.Vars.HasVar("AgentType"))
                {
                    agentType = Convert.ToInt32(payload.Vars[
                        "AgentType"].Value);
                }
                // Computed before the transaction, because MoveInstanceToCompanyDept decides from
                // it whether to create farm departments.
                DepartmentType deptFlag = GetDeptFlagsFromAgentType(agentType, version);

                if (payload.Vars.HasVar("Department"))
                {
                    deptName = payload.Vars[
                        "Department"].Value.ToString();
                }

                if (payload.Vars.HasVar("Company"))
                {
                    companyName = payload.Vars[
                        "Company"].Value.ToString();
                }

                if (payload.Vars.HasVar("ReqType"))
                {
                    string reqTypesString = payload.Vars[
                        "ReqType"].Value.ToString();
                    reqTypes = String.IsNullOrEmpty(reqTypesString) ? 0 : Convert.ToInt32(reqTypesString);
                }

                if (payload.Vars.HasVar("IPAddress"))
                {
                    remoteIP = payload.Vars[
                        "IPAddress"].Value.ToString();
                }

                // The connection is closed and disposed in the finally block below, after commit
                // or rollback.
                SqlConnection myConn = _dbHelp.Connection;
                int dupeInstID;
                // System-wide mutex named "instance", held only while the transaction runs, so
                // that concurrent uploads do not move or write instance rows at the same time.
                Mutex instanceMutex = new Mutex(false, "instance");
                instanceMutex.WaitOne();
                try
                {
                    // Stored in the shared field because SetInstanceAndMachine and its helpers run
                    // their commands on _trans.
                    _trans = myConn.BeginTransaction(IsolationLevel.ReadCommitted);
                    MoveInstanceToCompanyDept(_trans, instGUID, instID, version, companyName, deptName, deptFlag, reqTypes);
                    // Returns a duplicate instance id, but only for setup requests; otherwise it
                    // is 0.
                    dupeInstID = SetInstanceAndMachine(instID, reqTypes, instGUID, version, databaseVersion, remoteIP);
                    _trans.Commit();
                }
                catch (Exception)
                {
                    instID = 0;
                    try
                    {
                        if (_trans != null)
                        {
                            _trans.Rollback();
                        }
                        throw;
                    }
                    catch (SqlException rollbackEx)
                    {
                        if (_trans.Connection != null)
                        {
                            throw new Exception(string.Format(Resources.Instance_ErrorRollingBackTransaction, rollbackEx.GetType()));
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                finally
                {
                    myConn.Close();
                    myConn.Dispose();
                    instanceMutex.ReleaseMutex();
                }

                // Runs after commit and outside the mutex. It reads back the committed instance
                // row and sends the new-instance mail, passing the duplicate id found above.
                if ((reqTypes & k_REQ_IS_XASETUP) != 0)
                {
                    // this is a new install (setup.exe in XA folder) (4.0 feature)
                    // and we need to check for dupe machine requirement
                    HandleNewInstance(instID, dupeInstID, companyName, remoteIP);
                }

                // Records the success or failure of configuration transactions named in the
                // payload variables, outside the transaction.
                PrimUpdateClientTransactions(instGUID, payload.Vars);
            }
            catch (Exception)
            {
                // Clean up stage tables
                CleanupStageTables(instID);

                // Remove the _SYNC flag
                FinishedSync(instID);

                throw;
            }
        }

        /// <summary>
        /// Loads data files from disk.
        /// </summary>
        /// <returns>Count of the number of files loaded.</returns>

        private Int32 LoadDataFiles(int instID, string hostName, Payload payload,
            Int32 timeout, ref List<LoaderFileError> loadErrors, ref Exception licenseFailureException)
        {
            // Stage tables are emptied first so that rows from an earlier attempt do not mix with
            // this load.
            string payloadFileName = "";
            string stageTableName = "";
            Int32 loadCount = 0;
            // was used before for error handling
            // but now we'll try as much as possible
            // to load ALL the data files and catch exceptions
            CleanupStageTables(instID);

            // Both ref outputs start as null. loadErrors is only created when the first file
            // fails, so callers must check it for null.
            loadErrors = null;
            licenseFailureException = null;

            // A single loader serves every file, using the raw connection string and the upload
            // timeout passed in.
            BulkLoad loader = new BulkLoad();
            loader.ConnectionString = _connectionString;
            loader.BulkCopyTimeout = timeout;
            string loaderPath = GetLoadDir();
            // Each returned row names a payload file and its stage table. A failure on one row is
            // recorded with that file name, and the loop continues with the next row.
            using (IDataReader r = _dbHelp.ExecuteReader("core_upload_get_bcp_info"))
            {
                while (r.Read())
                {
                    try
                    {
                        payloadFileName = r["payload_file_name"].ToString();
    
                        stageTableName = r["stage_table_name"].ToString();
                        
                        
                            // LoadFile's return values are summed. LoadPayload treats a total of 0
                            // as a failed load and skips setup and post-processing.
                            loadCount += loader.LoadFile(instID, payload, loaderPath, payloadFileName, stageTableName);
                    }
                    catch (Exception ex)
                    {
                        if (loadErrors == null)
                        {
                            loadErrors = new List<LoaderFileError>();
                        }
                        loadErrors.Add(new LoaderFileError(payloadFileName, ex));
                    }

                }
            }

            // Update license _breach column
            try
            {
                // Runs after all files even if some failed. Its failure is handed back through
                // licenseFailureException instead of being thrown.
                _dbHelp.ExecuteNonQuery("core_inst_update_license_audit",
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instID),
                    DataUtility.MP("@host_name", SqlDbType.NVarChar, 0, hostName));
            }
            catch (Exception ex)
            {
                licenseFailureException = ex;
            }

            // Returns the summed count. Errors reach the caller only through the two ref
            // parameters.
            return loadCount;
        }

        /// <summary>
        /// Performs post processing before setting _SYNC to 1. 
        /// </summary>

        private bool PostProcess(int instID)
        {
            bool success;
            StringBuilder sb = new StringBuilder();

            // Applies the upload timeout again, because ClearOfflineLoad may have switched the
            // shared helper to the ADO command timeout.
            if (_application["ZTECH_UPLOAD_TIMEOUT"] != null)
            {
                _dbHelp.CommandTimeout = Convert.ToInt32(_application["ZTECH_UPLOAD_TIMEOUT"]);
            }

            try
            {
                string procName = "";
                // Procedures run in the order returned by the database, each one receiving only
                // the instance id.
                using (IDataReader r = _dbHelp.ExecuteReader("core_upload_get_post_process_info"))
                {
                    while (r.Read())
                    {
                        procName = r["upload_sproc"].ToString();
                        int flags = (int)r["flags"];

                        /* 
                         * Let's not abort stored procs that use OUTPUT params because we
                         * had to include transaction code within the stored procedure
                         * in order to get output parameters to work. 
                         * 
                        */
                        success = PostProcessTable(instID, procName, flags, sb);
                        // A failure is already appended to sb by PostProcessTable. Only procedures
                        // with the exit-on-error bit stop the loop by throwing that text.
                        if (!success && ((flags & k_PROCESS_EXIT_ONERROR) != 0))
                        {
                            throw new System.Exception(sb.ToString());
                        }

                    }
                }
                // Reset the names on the machine and instance tables
                MungeInstance(instID, sb);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Clearing the sync flag and cleaning the stage tables run on every path. Their
                // own errors are appended to sb rather than thrown.
                success = FinishedSync(instID, sb);

                success = CleanupStageTables(instID, sb);
            }

            // Any collected text, from failed procedures, munge, sync or cleanup, becomes an
            // exception. So whenever this method returns, cleanup succeeded and the value is true.
            if (sb.Length > 0)
                throw new System.Exception(sb.ToString());

            return success;
        }

        /// <summary>
        /// Perform postprocessing one table at a time.
        /// </summary>

        private bool PostProcessTable(int instID, string procName, int flags, StringBuilder sb)
        {
            // Runs one post-process procedure, either inside a mutex-guarded transaction or
            // directly depending on its flags. A failed call is appended to sb and reported as
            // false instead of being thrown.
            bool callSuccess = false;

            /* Normal error flow is to create a transaction, update the _SYNC column in the DB,
             * call sprocs that do not work with transactions to perform processing, commit on
             * success, or rollback on error.  However, this gets complicated because we need
             * to use output parameters instead of integer ids, which do not work within a transaction
             * in .Net.  Therefore, the sproc calls themselves must begin and commit transactions
             * explicitly.  
             * 
             * Stored procedures that use a transaction will set the (k_PROCESS_USE_TRANS) flag.  All processing order is off of
             * the "flags" ordering, so we will know what uses a transaction and what doesn't, and
             * we'll call the logic accordingly.
             */

            SqlConnection conn = _dbHelp.Connection;

            // Inside the transaction branch, the mutex named after the procedure makes concurrent
            // uploads run that same procedure one at a time across processes.
            if ((flags & k_PROCESS_USE_TRANS) != 0)
            {
                Mutex mutex = new Mutex(false, procName);
                mutex.WaitOne();
                try
                {
                    // Stored in the shared field, which SetupInstance and other helpers also use.
                    // Only this branch's commit and rollback rely on it here.
                    _trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    string retMsgStatus = _dbHelp.ExecuteNonQuery(
                        _trans,
                        procName,
                        DataUtility.MP("@instid", SqlDbType.Int, 0, instID)).ToString();
                    _trans.Commit();
                    callSuccess = true;

                }
                catch (Exception ex)
                {

                    // Failing to clear _SYNC flag or committing
                    // transaction won't cause us to release the license
                    callSuccess = false;

                    // A failed call is rolled back and recorded in sb, but not thrown. Only a
                    // SqlException from the rollback itself escapes, as a wrapped exception or as
                    // itself when the connection is gone.
                    try
                    {
                        if (_trans != null)
                        {
                            _trans.Rollback();
                        }
                        sb.AppendFormat(Resources.Instance_ErrorCallingProc, procName, instID, ex.Message);
                    }
                    catch (SqlException rollbackEx)
                    {
                        if (_trans.Connection != null)
                        {
                            throw new Exception(string.Format(Resources.Instance_ErrorRollingBackTransaction, rollbackEx.GetType()));
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                finally
                {
                    // The mutex is released and the helper's connection closed on every path
                    // through the transaction branch.
                    mutex.ReleaseMutex();
                    conn.Close();
                    conn.Dispose();
                }
            }
            else
            {
                try
                {
                    // Cleared so the shared field does not keep pointing at an earlier, finished
                    // transaction.
                    _trans = null;
                    string retMsgStatus = _dbHelp.ExecuteNonQuery(
                            procName,
                            DataUtility.MP("@instid", SqlDbType.Int, 0, instID)).ToString();
                    callSuccess = true;
                }
                catch (Exception ex)
                {
                    callSuccess = false;
                    sb.AppendFormat(Resources.Instance_ErrorCallingProc, procName, instID, ex.Message);
                }
                finally
                {
                    conn.Close();
                    conn.Dispose();
                }

            }
            return callSuccess;
        }

        #endregion

        #region Versioning Methods

        /// <summary>
        /// Check to see if the agentInfo is too old for us to accept (which is V2.2 or earlier).
        /// </summary>
        private void CheckAgentVersion(Int32 instID, string version)
        {
            // Sends the current time as a UTC file time (100-nanosecond intervals since 1601)
            // together with the version. Any error raised by the procedure propagates to
            // LoadPayload's catch and rejects the payload.
            Int64 uploadFlags;
            DateTime processing_if_priorV6 = DateTime.Now;
            uploadFlags = processing_if_priorV6.ToFileTimeUtc();

            _dbHelp.ExecuteNonQuery("core_inst_check_agent_version",
                DataUtility.MP("@instid", SqlDbType.Int, 0, instID),
                DataUtility.MP("@version", SqlDbType.NChar, 19, version),
                DataUtility.MP("@uflags", SqlDbType.BigInt, 0, uploadFlags)
            );

        }

        private void CheckAgentSupportEnabled(int agentType, string ipAddress)
        {
            // Later checks overwrite earlier ones. An agent type that matches several Device tests
            // with disabled features gets the last id set: 10, 20 or 11.
            int errTextID = 0;
            // PS agents are enabled if either Basic or Advanced are enabled, so check for any PS enabled rather than basic.
            if (Device.IsXenApp(agentType) && !PSAgentsAnyEnabled())
            {
                errTextID = 10;
            }
            if (Device.IsVDA(agentType) && !XDAgentsEnabled())
            {
                errTextID = 20;
            }
            if (Device.IsEndpoint(agentType) || Device.IsTerminalServer(agentType))
            {
                if (!EndpointAgentsEnabled())
                {
                    errTextID = 11;
                }
            }

            // throw exception if payload should not be uploaded based on its agent type
            if (errTextID > 0)
            {
                // The message text comes from the database by source "Data Upload" and id, in the
                // current two-letter language. The agent's IP address fills placeholder {0}.
                throw new Exception(string.Format(GetUnformattedDbMessageTextLocale("Data Upload", errTextID), ipAddress));
            }
        }

        /// <summary>
        /// Determines that it's safe to perform modify the _Session tables.
        /// This can be thought of as a test-and-set operation in that we want 
        /// to block other agents data addition for fact session tables when we 
        /// perform our munging.
        /// </summary>

        private bool CanOfflineLoad(int instID)
        {
            // Only a return value of exactly 1 means this instance now holds the flag; any other
            // value throws with the instance id.
            int r = (int)_dbHelp.ExecuteReturnParam("core_inst_can_offline_load",
                DataUtility.MP("@instid", SqlDbType.Int, 0, instID)
            );

            if (r == 1)
                return true;

            throw new System.Exception(string.Format(Resources.Instance_ErrorOnDataUpload, instID.ToString()));
        }

        /// <summary>
        /// Clears the _load flag.  This allows us to always have a backout procedure so we can never get locked
        /// out of uploading data for each instance.
        /// </summary>

        private void ClearOfflineLoad(int instID)
        {
            // The ADO command timeout, when configured, replaces the upload timeout on the shared
            // helper and stays in force for its later calls.
            if (_application["ZTECH_ADOCMD_TIMEOUT"] != null)
            {
                _dbHelp.CommandTimeout = Convert.ToInt32(_application["ZTECH_ADOCMD_TIMEOUT"]);
            }

            _dbHelp.ExecuteNonQuery("core_inst_clear_offline_load",
                DataUtility.MP("@instID", SqlDbType.Int, 0, instID)
            );
        }

        /// <summary>
        /// Sees if the move is valid and throws exception if not
        /// </summary>
        private void ValidateMoveCoDept(SqlTransaction trans, string instGUID, int instID, string company,
            string deptList, DepartmentType deptFlag, int reqFlags)
        {
            // Overload for callers that only need the validation and discard the company and
            // department ids.
            Int32 compid = 0;
            Int32 deptid = 0;
            ValidateMoveCoDept(trans, instGUID, instID, company, deptList, deptFlag, reqFlags, out compid, out deptid);
        }

        /// <summary>
        /// Sees if the move is valid and throws exception if not
        /// </summary>
        private void ValidateMoveCoDept(SqlTransaction trans, string instGUID, int instID, string company,
            string deptList, DepartmentType deptFlag, int reqFlags,
            out Int32 compid, out Int32 deptid)
        {
            // Only the first result row is read. Null columns leave the ids at 0. The reader is
            // disposed before the ids are examined.
            compid = 0;
            deptid = 0;
            IDataReader reader = _dbHelp.ExecuteReader(trans, "core_inst_validate_move_co_dept",
                DataUtility.MP("@inst_guid", SqlDbType.NVarChar, 50, instGUID),
                DataUtility.MP("@instid", SqlDbType.Int, 0, instID),
                DataUtility.MP("@company", SqlDbType.NVarChar, 65, company),
                DataUtility.MP("@dept_list", SqlDbType.NVarChar, 1024, deptList),
                DataUtility.MP("@dept_flag", SqlDbType.Int, 0, Convert.ToInt32(deptFlag)),
                DataUtility.MP("@req_flags", SqlDbType.Int, 0, reqFlags)
            );

            try
            {
                if (reader.Read())
                {
                    if (reader["compid"] != DBNull.Value)
                    {
                        compid = Convert.ToInt32(reader["compid"]);
                    }
                    if (reader["deptid"] != DBNull.Value)
                    {
                        deptid = Convert.ToInt32(reader["deptid"]);
                    }
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
            }

            // A department id of 0 also zeroes the company id, so that MoveInstanceToCompanyDept
            // and CheckForNewDept return 0 in that case.
            if (deptid == 0)
            {
                // reset compid in case the dept/company is to be created on-demand as PENDING
                compid = 0;
            }
        }

        #endregion

        #region Misc utility methods
        /// <summary>
        /// Clears the _SYNC flag for the instID.  Doesn't throw an exception if there are problems doing this.
        /// </summary>

        private bool FinishedSync(int instID)
        {
            // Uses a throwaway buffer, so any error from clearing the flag is dropped and shows
            // only as a false return.
            StringBuilder sb = new StringBuilder();
            return FinishedSync(instID, sb);
        }

        /// <summary>
        /// Clears the sync flag. On failure the error is appended to sb on a new line and false is
        /// returned; nothing is thrown.
        /// </summary>
        private bool FinishedSync(int instID, StringBuilder sb)
        {
            bool success = false;

            // Clear the _SYNC flag, dont abort if we fail
            try
            {
                _dbHelp.ExecuteNonQuery("core_inst_finished_sync",
                     DataUtility.MP("@instid", SqlDbType.Int, 0, instID)
                 );
                success = true;
            }
            catch (Exception e)
            {
                sb.Append("\r\n" + e.Message);
            }

            return success;

        }

        /// <summary>
        /// Update the primary client transaction table with the transaction execution information.
        /// </summary>
        private void PrimUpdateClientTransactions(string instGUID, VarsCollection payloadVars)
        {
            String Value = "";
            String Name = "";
            string[] splitters;
            string[] valueParts;

            // Handles variables whose names contain "Trans;" and have a numeric second field.
            // Example: "Trans;12;3" with an empty value records success for id 12, sequence 3; the
            // value "5;Timeout" records error 5 with result "Timeout" for id 12.
            foreach (Var v in payloadVars)
            {
                if (v.Name.IndexOf("Trans;") >= 0)
                {
                    Name = v.Name;
                    Value = v.Value.ToString();

                    splitters = Name.Split(';');
                    // A name such as "Trans;abc" is skipped. A numeric id without a third field,
                    // or a non-empty value without a ';', throws an index error, which
                    // SetupInstance's catch handles.
                    if (ConvertUtility.IsNumeric(splitters[1].ToString()))
                    {
                        if (string.IsNullOrEmpty(Value))
                        {
                            _dbHelp.ExecuteNonQuery("core_config_inst_trans_success",
                                DataUtility.MP("@instguid", SqlDbType.UniqueIdentifier, 0, new Guid(instGUID)),
                                DataUtility.MP("@lconfigid", SqlDbType.Int, 0, Convert.ToInt32(splitters[1].ToString())),
                                DataUtility.MP("@lconfigseq", SqlDbType.Int, 0, Convert.ToInt32(splitters[2].ToString()))
                            );
                        }
                        else
                        {
                            valueParts = Value.Split(';');
                            _dbHelp.ExecuteNonQuery("core_config_inst_trans_error",
                                DataUtility.MP("@instguid", SqlDbType.UniqueIdentifier, 0, new Guid(instGUID)),
                                DataUtility.MP("@lconfigid", SqlDbType.Int, 0, Convert.ToInt32(splitters[1].ToString())),
                                DataUtility.MP("@lerror", SqlDbType.Int, 0, Convert.ToInt32(valueParts[0])),
                                DataUtility.MP("@sresult", SqlDbType.NVarChar, 50, valueParts[1])
                            );
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Sets the instance and machine records and checks for a duplicate instance on a new install.
        /// </summary>

        private int SetInstanceAndMachine(int instID, int reqFlags, string instGUID, String version,
            int databaseVersion, String remoteIP)
        {
            int dupeInstID = 0;
            // The OS row is written first because its id is stored on the instance row. Every call
            // here runs on the shared _trans.
            int osID = ParseAndAddOSVersion(instGUID);

            SetInstanceFromEnv(instGUID, version, databaseVersion, remoteIP, osID);
            SetMachineFromEnv(instID);

            if ((reqFlags & k_REQ_IS_XASETUP) != 0)
            {
                // Duplicate detection runs only for setup requests, inside the same transaction as
                // the instance and machine writes.
                dupeInstID = (int)_dbHelp.ExecuteReturnParam(_trans,
                                "core_inst_check_for_duplicate_inst",
                                DataUtility.MP("@instid", SqlDbType.Int, 0, instID)
                                );
            }
            // Insert the environment information into fact session for tracking purposes
            UpdateDCHistory(instID, "Env", "");

            // The id is 0 when no check ran. SetupInstance passes it on to the new-instance mail.
            return dupeInstID;
        }

        /// <summary>
        /// Set the instance table for this, based on env vars from sidecar file
        /// </summary>
        private void SetInstanceFromEnv(string GUID, string productVersion, int databaseVersion, string remoteIP, int OSID)
        {
            // Writes the instance row inside the shared transaction, so a failure here rolls back
            // the department move made earlier in SetupInstance.
            try
            {
                _dbHelp.ExecuteNonQuery(_trans, "core_inst_set_instance",
                    DataUtility.MP("@guid", SqlDbType.NChar, 50, GUID),
                    DataUtility.MP("@osid", SqlDbType.Int, 0, OSID),
                    DataUtility.MP("@product_version", SqlDbType.NChar, 19, productVersion),
                    DataUtility.MP("@database_version", SqlDbType.Int, 0, databaseVersion),
                    DataUtility.MP("@ip_address", SqlDbType.NVarChar, 40, remoteIP)
                );
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set the machine table for this, based on EE_ENV variable
        /// </summary>
        /// <param name="instID">to identify the instance to update</param>
        private void SetMachineFromEnv(int instID)
        {
            try
            {
                // Runs on the shared transaction; the procedure receives only the instance id.
                _dbHelp.ExecuteNonQuery(_trans, "core_inst_set_machine",
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instID)
                );
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        private void HandleNewInstance(int instID, int dupeInstID, string companyName, string ipAddr)
        {
            String machine = string.Empty;
            String domain = string.Empty;
            String fqdn = string.Empty;
            String deptName = string.Empty;
            int compid = 0;
            int deptid = 0;
            try
            {
                // Reads the committed instance row. If several rows come back, the last one's
                // values win, and null columns keep their empty or zero defaults.
                IDataReader rd = _dbHelp.ExecuteReader("core_inst_get_instance_by_id",
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instID));
                try
                {
                    while (rd.Read())
                    {
                        if (rd["machine_name"] != DBNull.Value)
                            machine = (string)rd["machine_name"];
                        if (rd["domain"] != DBNull.Value)
                            domain = (string)rd["domain"];
                        if (rd["fqdn"] != DBNull.Value)
                            fqdn = (string)rd["fqdn"];
                        if (rd["compid"] != DBNull.Value)
                            compid = (int)rd["compid"];
                        if (rd["dept_name"] != DBNull.Value)
                            deptName = (string)rd["dept_name"];
                        if (rd["deptid"] != DBNull.Value)
                            deptid = Convert.ToInt32(rd["deptid"]);
                    }
                }
                finally
                {
                    if (rd != null)
                        rd.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            MailHelper mailhelper = new MailHelper();
            // Sends the new-instance mail with the duplicate id, which is 0 when no duplicate was
            // found.
            mailhelper.SendNewInstMail(this._application, this._dbHelp, instID,
                dupeInstID, deptid, compid, companyName, deptName, machine, ipAddr, domain, fqdn, DbMessageAction.None);
        }

        private void HandleGracePeriodViolation(int instID, string remoteIP, string hostName, LicenseType licenseType)
        {
            // The grace period comes from the license manager's current setting and is sent as
            // text in the mail.
            string gracePeriod = XenAppLicenseManager.Instance.GracePeriod.ToString();
            MailHelper mailhelper = new MailHelper();
            mailhelper.SendGracePeriodLicenseMail(this._application, this._dbHelp, instID, hostName, remoteIP,
                gracePeriod, licenseType.ToString(), DbMessageAction.None);
        }

        private void HandleLicenseExceeded(string remoteIP, string hostName, LicenseType licenseType, string additionErrorText)
        {
            string errorMessage = string.Empty;

            // Wraps any extra text in brackets, for example "In_Violation" becomes "
            // [In_Violation]". The two resource formats take their arguments in different orders.
            // License types other than these two give an empty message.
            if (!string.IsNullOrEmpty(additionErrorText))
            {
                additionErrorText = " [" + additionErrorText + "]";
            }
            switch (licenseType)
            {
                case LicenseType.Endpoint:
                    errorMessage = string.Format(Resources.Instance_CantGetLicensePayloadIgnored,
                            hostName, remoteIP, additionErrorText);
                    break;
                case LicenseType.XenApp:
                    errorMessage = string.Format(Resources.Instance_CantGetLicenseAndAdditionalPayloadIssuesPayloadIgnored,
                            additionErrorText, hostName, remoteIP);
                    break;
            }

            // Always throws, so every caller's payload is rejected at this point.
            throw new Exception(errorMessage);
        }

        private void HandleLicensesNotAvailable(int requiredLicenses, int availableLicenses, LicenseType licenseType)
        {
            // Only the endpoint license type sends the shortage mail; other types do nothing.
            switch (licenseType)
            {
                case LicenseType.Endpoint:
                    MailHelper mailhelper = new MailHelper();
                    mailhelper.SendExceededStartupLicenseMail(this._application, this._dbHelp,
                        requiredLicenses, availableLicenses, licenseType.ToString(), DbMessageAction.None);
                    break;
            }
        }

        /// <summary>
        /// Update content of dc_history
        /// </summary>

        private void UpdateDCHistory(int instID, string configName, string lastUpdate)
        {
            try
            {
                // Records the environment config with an empty last-update text and a record count
                // of 1, inside the shared transaction.
                _dbHelp.ExecuteNonQuery(_trans, "core_inst_set_dc_history",
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instID),
                    DataUtility.MP("@config_name", SqlDbType.NVarChar, 50, configName),
                    DataUtility.MP("@last_update", SqlDbType.NVarChar, 24, lastUpdate),
                    DataUtility.MP("@rec_cnt", SqlDbType.Int, 0, 1)
                );

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update the os table with our version of this banana
        /// </summary>
        private Int32 ParseAndAddOSVersion(String instGUID)
        {
            String Caption = "";
            String Version = "";
            int langId = 0;
            String osShortName;
            String modifier = "";
            String spLevel = "";
            String version;
            int build = 0;
            int osId;
            IDataReader instReader;
            string[] words, verWords;
            try
            {
                // Reads the OS caption, build text and language id that the payload stored for
                // this GUID; the last row read wins.
                instReader = _dbHelp.ExecuteReader(_trans,
                    "core_inst_get_os_info",
                    DataUtility.MP("@inst_guid", SqlDbType.VarChar, 38, instGUID));

                try
                {
                    while (instReader.Read())
                    {
                        if (instReader["os"] != DBNull.Value)
                            Caption = (string)instReader["os"];
                        if (instReader["os_build_info"] != DBNull.Value)
                            Version = (string)instReader["os_build_info"];
                        if (instReader["langid"] != DBNull.Value)
                            langId = (int)instReader["langid"];
                    }
                }
                finally
                {
                    if (instReader != null)
                        instReader.Dispose();
                }

                //Here are samples of the os_version presented to use from the payload envelope:
                // reported from a Server2003 machine
                // Microsoft Windows Server 2003 Enterprise Edition Service Pack 1
                // Microsoft Windows Serve 2003 Enterprise Edition
                // Microsoft Windows Server 2003 Standard Edition ????
                // Reported from a Workstation XP Machine
                // Microsoft Windows XP Professional Service Pack 1
                // Microsoft Windows XP Professional

                // ReportedS from a Windows 2008 Core machine
                // Microsoft(R) Windows(R) Server 2008 Datacenter
                // Microsoft(R) Windows(R) CoreServerX86 Enterprise Edition (Windows Server 2008)
                // Microsoft(R) Windows(R) Web Server 2008
                // Microsoft(R) Windows(R) Essential Business Server 2008 Premium Edition (Windows Server 2008)


                words = Caption.Split(' ');
                verWords = Version.Split(' ');

                // Captions with three or more words are parsed by their third word. Example:
                // "Microsoft Windows XP Professional Service Pack 1" gives the short name "Windows
                // XP" and the modifier "Professional Service Pack 1".
                if (words.Length > 2)
                {
                    switch (words[2])
                    {
                        case "2000":
                        case "XP":
                        case "Vista":
                        case "7":
                            for (int j = 3; j < words.Length; j++) modifier += words[j] + " ";
                            modifier = modifier.Trim();
                            osShortName = words[1] + " " + words[2];
                            break;
                        default:
                            // Example: "Microsoft Windows Server 2003 Enterprise Edition" has
                            // "2003" as its fourth word, so the modifier is "Enterprise Edition"
                            // and the short name is the 2003 resource label.
                            if (words[3] == "2003")
                            {
                                for (int j = 4; j < words.Length; j++) modifier += words[j] + " ";
                                modifier = modifier.Trim();
                                osShortName = Resources.Instance_WindowsServer2003;
                            }
                            else
                            {
                                
                                // whether we have "2008" or "2008 R2" OS Short Name
                                // and whether we to call it "Server"/"Core"/"Web Server"/"Essential Business Server"/"Small Business Server"/"Storage Server"/"Hyper-V Server"
                                Match regexMatch;
                                // Example: "Microsoft Windows Web Server 2008 R2 Standard" gives
                                // type "Web", no "Core", "R2" present, and trailing text
                                // "Standard". That selects the R2 labels, the web server label and
                                // the modifier "Standard".
                                regexMatch = Regex.Match(Caption, @"Microsoft Windows\s+(Web|HPC|Essential Business|Small Business|Storage|Hyper[\-]V)?\s*Server\s+"
                                    + @"(Core)?\s*2008\s*(R2)?\s*(.*)");
                                if (regexMatch.Success)
                                {
                                    modifier = "";
                                    // initialize with invalid indexes
                                    string[] osLabels = null;

                                    // The R2 group picks which of the two label arrays is used;
                                    // both arrays are indexed by Server2008Labels.
                                    if (!regexMatch.Groups[(int)Server2008RegexGroups.R2Identifier].Success)
                                    {
                                        osLabels = new string[]
                                        {
                                            Resources.Instance_WindowsHPCServer2008,
                                            Resources.Instance_WindowsServer2008,
                                            Resources.Instance_WindowsServerCore2008,
                                            Resources.Instance_WindowsWebServer2008,
                                            Resources.Instance_WindowsWebServerCore2008,
                                            Resources.Instance_WindowsEssentialBusinessServer2008,
                                            Resources.Instance_WindowsSmallBusinessServer2008,
                                            Resources.Instance_WindowsStorageServer2008,
                                            Resources.Instance_WindowsHyperVServer2008
                                        };
                                    }
                                    else
                                    {
                                        osLabels = new string[]
                                        {
                                            Resources.Instance_WindowsHPCServer2008R2,
                                            Resources.Instance_WindowsServer2008R2,
                                            Resources.Instance_WindowsServerCore2008R2,
                                            Resources.Instance_WindowsWebServer2008R2,
                                            Resources.Instance_WindowsWebServerCore2008R2,
                                            Resources.Instance_WindowsEssentialBusinessServer2008R2,
                                            Resources.Instance_WindowsSmallBusinessServer2008R2,
                                            Resources.Instance_WindowsStorageServer2008R2,
                                            Resources.Instance_WindowsHyperVServer2008R2
                                        };
                                    }

                                    osShortName = osLabels[(int)Server2008Labels.WindowsServer];

                                    // Type plus "Core": "Web" gives the web server core label. Any
                                    // other type keeps the plain server label and appends the type
                                    // and "Core" to the modifier; for example, Storage gives
                                    // "Storage Core".
                                    if (regexMatch.Groups[(int)Server2008RegexGroups.Type].Success &&
                                        regexMatch.Groups[(int)Server2008RegexGroups.Modifier].Success)
                                    {
                                        // a server type together with Core: Web Server Core or another Core edition
                                        if (regexMatch.Groups[(int)Server2008RegexGroups.Type].Value == "Web")
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsWebServerCore];
                                        }
                                        else
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsServer];
                                            modifier += " " + regexMatch.Groups[(int)Server2008RegexGroups.Type].Value;
                                            modifier += " " + regexMatch.Groups[(int)Server2008RegexGroups.Modifier].Value;
                                        }
                                    }
                                    // A type without "Core" maps each known type word to its own
                                    // label. An unlisted word falls back to the plain server
                                    // label, with the word added to the modifier.
                                    if (regexMatch.Groups[(int)Server2008RegexGroups.Type].Success &&
                                        !regexMatch.Groups[(int)Server2008RegexGroups.Modifier].Success)
                                    {
                                        if (regexMatch.Groups[(int)Server2008RegexGroups.Type].Value == "Web")
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsWebServer];
                                        }
                                        else if (regexMatch.Groups[(int)Server2008RegexGroups.Type].Value == "HPC")
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsHPCServer];
                                        }
                                        else if (regexMatch.Groups[(int)Server2008RegexGroups.Type].Value == "Essential Business")
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsEssentialBusinessServer];
                                        }
                                        else if (regexMatch.Groups[(int)Server2008RegexGroups.Type].Value == "Small Business")
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsSmallBusinessServer];
                                        }
                                        else if (regexMatch.Groups[(int)Server2008RegexGroups.Type].Value == "Storage")
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsStorageServer];
                                        }
                                        else if (regexMatch.Groups[(int)Server2008RegexGroups.Type].Value == "Hyper-V")
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsHyperVServer];
                                        }
                                        else
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsServer];
                                            modifier += " " + regexMatch.Groups[(int)Server2008RegexGroups.Type].Value;
                                        }
                                    }
                                    if (!regexMatch.Groups[(int)Server2008RegexGroups.Type].Success &&
                                        regexMatch.Groups[(int)Server2008RegexGroups.Modifier].Success)
                                    {
                                        if (regexMatch.Groups[(int)Server2008RegexGroups.Modifier].Value == "Core")
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsServerCore];
                                        }
                                        else
                                        {
                                            osShortName = osLabels[(int)Server2008Labels.WindowsServer];
                                            modifier += " " + regexMatch.Groups[(int)Server2008RegexGroups.Modifier].Value;
                                        }
                                    }
                                    if ((!regexMatch.Groups[(int)Server2008RegexGroups.Type].Success) &&
                                        (!regexMatch.Groups[(int)Server2008RegexGroups.Modifier].Success))
                                    {
                                        osShortName = osLabels[(int)Server2008Labels.WindowsServer];
                                    }
                                    // The last group is (.*), which succeeds whenever the pattern
                                    // matches, so the empty check is what decides whether text is
                                    // appended.
                                    if (regexMatch.Groups[(int)Server2008RegexGroups.DescriptiveText].Success && 
                                        (!String.IsNullOrEmpty(regexMatch.Groups[(int)Server2008RegexGroups.DescriptiveText].Value)))
                                    {
                                        modifier += " " + regexMatch.Groups[(int)Server2008RegexGroups.DescriptiveText].Value;
                                    }
                                    modifier = modifier.Trim();
                                }
                                else
                                {
                                    // Captions that match no known form keep everything from the
                                    // third word on as the modifier, cut to 50 characters when
                                    // longer, under the unknown-version label.
                                    for (int j = 2; j < words.Length; j++) modifier += words[j] + " ";
                                    if (modifier.Length > 50)
                                        modifier = modifier.Substring(0, 50).Trim();

                                    osShortName = Resources.Instance_UnknownWindowsVersion;
                                }
                            }
                            break;
                    }

                    // The version is the build text's first word, and the build number is the
                    // first four characters of its third word. Example: "5.1 Build 2600.x" gives
                    // "5.1" and 2600. Shorter text throws and is rewrapped below as the unknown-OS
                    // error.
                    version = verWords[0];

                    build = Convert.ToInt32(verWords[2].Substring(0, 4));
                }
                else
                {
                    // A caption of one or two words is used as the short name unchanged. The
                    // version falls back to "0.0" and the build to 0 when the build text has fewer
                    // than three words.
                    osShortName = Caption;
                    modifier = "";

                    if (verWords.Length > 2)
                    {
                        version = verWords[0];
                        build = Convert.ToInt32(verWords[2].Substring(0, 4));
                    }
                    else
                    {
                        version = "0.0";
                        build = 0;
                    }
                }

                /* Write in contract: * in spec document
                 * With English payloads - we always assume the "Service Pack n" from the payload is exactly written:
                 *      "Service Pack 3" - in American English.
                 * With non-English payloads - we assume the operating system writes "Service pack n"  
                 *      "Service pack 3" - because the payload elements are parsed and recompiled into a unified
                 *      payload prior to delivery to the loader service.  See ConfigReader/EnvReader.
                 */

                string newRegexService_Pack_MultiLingual = "service[\\s]pack[\\s]";
                // Case-insensitive, so both "Service Pack " and "Service pack " match. Example:
                // "... (Service Pack 3)" leaves "3)", and the closing parenthesis is then removed
                // to give "3".
                Regex service_pack = new Regex(newRegexService_Pack_MultiLingual, RegexOptions.IgnoreCase);
                MatchCollection mc = service_pack.Matches(Version);
                if (mc.Count > 0)
                {
                    spLevel = Version.Substring(mc[0].Index + mc[0].Length).Trim();

                    if (spLevel.EndsWith(")"))
                        spLevel = spLevel.Substring(0, spLevel.Length - 1).Trim();
                }

                // The procedure returns the os id, which SetInstanceFromEnv stores on the instance
                // row.
                osId = (int)_dbHelp.ExecuteReturnParam(_trans,
                                        "core_inst_set_os_version",
                                        DataUtility.MP("@version", SqlDbType.NVarChar, 10, version),
                                        DataUtility.MP("@build", SqlDbType.Int, 0, build),
                                        DataUtility.MP("@short_name", SqlDbType.NVarChar, 50, osShortName),
                                        DataUtility.MP("@ptype", SqlDbType.NVarChar, 100, modifier),
                                        DataUtility.MP("@sp_level", SqlDbType.NVarChar, 10, spLevel),
                                        DataUtility.MP("@langid", SqlDbType.Int, 0, langId));

                return osId;
            }
            catch (Exception ex)
            {
                // Every parsing or database error becomes the unknown-OS error carrying the
                // original message, which makes SetupInstance roll back.
                throw new Exception(string.Format(Resources.Instance_ErrorUnknownOperatingSystem, ex.Message));
            }
        }

        /// <summary>
        /// Wrapper that turns a cleanup failure into text in sb and a false return, for
        /// PostProcess's finally block.
        /// </summary>
        private bool CleanupStageTables(int instID, StringBuilder sb)
        {
            bool callSuccess = false;
            try
            {
                CleanupStageTables(instID);
                callSuccess = true;
            }
            catch (Exception e)
            {
                sb.Append("\r\n" + e.Message);
            }
            return callSuccess;
        }

        private bool CleanupStageTables(int instID)
        {
            try
            {
                // Removes this instance's rows from the stage tables. It is called before loading,
                // after post-processing, and when setup fails.
                _dbHelp.ExecuteNonQuery("core_upload_cleanup_stage_tables",
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instID)
                );
            }
            catch (Exception e)
            {
                throw e;
            }

            return true;
        }

        /// <summary>
        /// Corrects all the necessary names on the machine and instance tables before finishing
        /// </summary>
        private bool MungeInstance(int instID, StringBuilder sb)
        {
            bool callSuccess = false;

            try
            {
                // Runs after all post-process procedures. A failure is collected in sb, and
                // PostProcess then throws it.
                _dbHelp.ExecuteNonQuery("prod_munge_instance",
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instID)
                );
                callSuccess = true;
            }
            catch (Exception e)
            {
                sb.Append("\r\n" + e.Message);
            }
            return callSuccess;
        }

        private int GetCompanyIdFromName(string companyName)
        {
            IDataReader reader = _dbHelp.ExecuteReader("core_comp_get_company_by_name",
                DataUtility.MP("@comp_name", SqlDbType.NVarChar, 65, companyName));
            int id;
            try
            {
                // The result of Read is not checked. With no matching company, reading compid
                // throws, and GetCompanyIdOrNullFromName turns that into null.
                reader.Read();
                id = (int)reader["compid"];
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
            }
            return id;
        }

        /// <summary>
        /// Gets the specified message text from the database.
        /// </summary>
        /// <param name="source">SOURCE_CONTROL, etc.</param>
        /// <param name="textID">a specific textid</param>
        private string GetUnformattedDbMessageTextLocale(string source, int textID)
        {
            // Looks up message text by source, text id and the two-letter language code from
            // DataUtility; the text arrives through the procedure's return parameter.
            SqlParameter[] sqlParams = new SqlParameter[]     
			{	// Input params
				DataUtility.MP("@source", SqlDbType.NVarChar, MAX_SOURCE_LENGTH, source),
				DataUtility.MP("@textid", SqlDbType.Int, 0, textID),
				DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)
			};

            // The "as" cast gives null when the returned value is not a string.
            String returnString = _dbHelp.ExecuteReturnParam("core_message_get_message_text_textid", sqlParams) as String;

            return returnString;
        }

        private string GetLoadDir()
        {
            // SPECT_LOADER_PATH is preferred, with the temp path as fallback. Trailing backslashes
            // are removed, so "D:\load\\" becomes "D:\load".
            string path;
            // Try new app variable settings and fallback on old ones.
            if (_application["SPECT_LOADER_PATH"] != null)
            {
                // This is the path the loader reads from
                path = _application["SPECT_LOADER_PATH"].ToString().Trim();
            }
            else
            {
                // Fallback on the old technique
                path = _application[k_APP_TEMP_PATH].ToString().Trim();
            }

            //remove any trailing backslashes from the path
            path = path.TrimEnd('\\');

            return path;
        }

        private static DepartmentType GetDeptFlagsFromAgentType(int agentType, string version)
        {
            DepartmentType deptType;
            // Throws for version strings that System.Version cannot parse, such as "5" or "abc";
            // both SetupInstance and CheckForNewDept then fail.
            Version agentVersion = new Version(version);
            Version xa60Version = new Version("5.0.0.0");
            Version xd70Version = new Version("5.2.0.0");

            if (Device.IsXenApp(agentType) && agentVersion.CompareTo(xa60Version) >= 0)
            {
                deptType = DepartmentType.XADevice;
            }
            else if (Device.IsVDA(agentType) && agentVersion.CompareTo(xd70Version) >= 0)
            {
                deptType = DepartmentType.XDDevice;
            }
            else
            {
                deptType = DepartmentType.Device;
            }

            return deptType;
        }

        private int MoveInstanceToCompanyDept(SqlTransaction trans, string instGUID, int instID,
            string version, string company, string deptName, DepartmentType deptFlag, int reqFlags)
        {
            // For farm department types, the department name is rewritten into the full folder
            // path created in the database. Otherwise it is passed through unchanged.
            deptName = CreateDepts(trans, company, deptName, deptFlag, version);
            Int32 compid = 0;
            Int32 deptid = 0;

            ValidateMoveCoDept(trans, instGUID, instID, company, deptName, deptFlag, reqFlags, out compid, out deptid);

            // Department properties are only changed when validation found an existing department
            // and the name is non-empty.
            if ((deptid != 0) && !string.IsNullOrEmpty(deptName))
            {
                ModifyDeptProperties(trans, deptid, deptFlag);
            }

            return compid;
        }

        private string CreateDepts(SqlTransaction trans,
            string company, string deptName, DepartmentType deptType, string version)
        {
            // Farm types create their folder chain first. All other types use the payload's
            // department name as it is.
            if (Department.IsXAFarmDept(deptType))
            {
                return CreateXADepts(trans, company, deptName, deptType);
            }
            if (Department.IsXDFarmDept(deptType))
            {
                return CreateXDDepts(trans, company, deptName, deptType);
            }
            return deptName;
        }

        /// <summary>
        /// Creates DEPT_ARG dept in the DB
        /// </summary>
        /// <param name="deptName">this is the farm name; i.e. the top-level folder that must be created to contain this XenApp server</param>
        /// <returns>the XenApp device name to be created in the AC database</returns>
        private string CreateXADepts(SqlTransaction trans, string company, string deptName, DepartmentType deptType)
        {
            if (Department.IsXAFarmDept(deptType))
            {
                // this is a XADevice.
                string farmDeptName = string.Empty;
                string folderDeptName = string.Empty;
                // Example: "\FarmA\Sales\East\" splits into the farm "FarmA" and the folder path
                // "Sales\East".
                GetFarmNameFromDeptName(deptName, ref farmDeptName, ref folderDeptName);

                // The farm name returned by the database, not the requested one, starts the path.
                // An empty farm name gives an empty path.
                string returnedFarm = CreateFarmDept(trans, company, farmDeptName, deptType);
                return BuildFullDeptPathString(returnedFarm, folderDeptName);
            }
            return deptName;
        }

        /// <summary>
        /// Creates DEPT_ARG dept in the DB
        /// </summary>
        /// <param name="deptName">this is the farm name; i.e. the top-level folder that must be created to contain this XenApp server</param>
        /// <returns>the XenApp device name to be created in the AC database</returns>
        private string CreateXDDepts(SqlTransaction trans, string company, string deptName, DepartmentType deptType)
        {
            if (Department.IsXDFarmDept(deptType))
            {
                // this is an XDDevice
                string farmDeptName = string.Empty;
                string folderDeptName = string.Empty;
                GetFarmNameFromDeptName(deptName, ref farmDeptName, ref folderDeptName);

                // The desktop-groups folder is created under the requested farm name. The full
                // path is built from the requested farm, the returned group name and the folders;
                // an empty group name gives an empty path.
                CreateFarmDept(trans, company, farmDeptName, deptType);
                string returnedDesktopGroup = CreateDesktopGroupsDept(trans, company, farmDeptName, deptType);

                return BuildFullDeptPathString(farmDeptName, returnedDesktopGroup, folderDeptName);
            }
            return deptName;
        }

        private static void GetFarmNameFromDeptName(string deptName, ref string farmDeptName, ref string folderDeptName)
        {
            // Outer backslashes are removed first, so the first segment is always the farm. The
            // remaining segments are rejoined with backslashes and appended to folderDeptName.
            deptName = deptName.Trim('\\');
            string[] depts = deptName.Split('\\');
            farmDeptName = depts[0];
            for (int i = 1; i < depts.Length; i++)
            {
                folderDeptName += depts[i];
                if (i + 1 < depts.Length)
                {
                    folderDeptName += "\\";
                }
            }
        }


        private string BuildFullDeptPathString(string farmName, string deptName)
        {
            // Example: "FarmA" and "Sales" give "FarmA\Sales"; "FarmA" and "" give "FarmA"; an
            // empty farm gives "" whatever the department.
            string fullDeptName = string.Empty;
            // build the fulldeptname of any sub-department folders
            // that we will return as the final argument in the payload
            if (!string.IsNullOrEmpty(farmName))
            {
                fullDeptName = farmName;
                if (!string.IsNullOrEmpty(deptName))
                {
                    fullDeptName += @"\" + deptName;
                }
            }
            return fullDeptName;
        }


        private string BuildFullDeptPathString(string farmName, string desktopGroupsDeptName, string deptName)
        {
            // Both the farm and the group are needed. Example: "FarmA", "Groups", "Sales" give
            // "FarmA\Groups\Sales"; an empty farm or group gives "".
            string fullDeptName = string.Empty;
            // build the fulldeptname of any sub-department folders
            // that we will return as the final argument in the payload
            if (!string.IsNullOrEmpty(farmName) && !string.IsNullOrEmpty(desktopGroupsDeptName))
            {
                fullDeptName = farmName + @"\" + desktopGroupsDeptName;
                if (!string.IsNullOrEmpty(deptName))
                {
                    fullDeptName += @"\" + deptName;
                }
            }
            return fullDeptName;
        }

        private string CreateFarmDept(SqlTransaction trans, string company, string farmName, DepartmentType deptType)
        {
            string returnedFarmName = string.Empty;
            // if this is a XA or XD device then ensure Farm is guaranteed to be there
            if (Department.IsXAFarmDept(deptType) || Department.IsXDFarmDept(deptType))
            {
                if (!string.IsNullOrEmpty(farmName))
                {
                    DepartmentType dt;
                    // The farm folder's flag is XAFarm for XA farm departments and XDSiteOrZone
                    // for XD farm departments.
                    if (Department.IsXAFarmDept(deptType))
                        dt = DepartmentType.XAFarm;
                    else
                        dt = DepartmentType.XDSiteOrZone;

                    // there is no need for an OUTPUT parameter since we're just going to print
                    // the value of the created device, so just get it back from a sproc that returns a
                    // one-row dataset

                    IDataReader mainFarmReader = _dbHelp.ExecuteReader(trans,
                        "core_dept_create_farm_dept",
                        DataUtility.MP("@company", SqlDbType.NVarChar, 65, company),
                        DataUtility.MP("@farm", SqlDbType.NVarChar, 255, farmName),
                        DataUtility.MP("@dept_flags", SqlDbType.Int, 0, System.Convert.ToInt32(dt))
                    );
                    try
                    {
                        // The name of the created or existing farm comes from the first result
                        // row; no row leaves it empty.
                        if (mainFarmReader.Read())
                        {
                            returnedFarmName = mainFarmReader["name"].ToString();
                        }
                    }
                    finally
                    {
                        if (mainFarmReader != null)
                            mainFarmReader.Dispose();
                    }
                }
            }
            return returnedFarmName;
        }

        private string CreateDesktopGroupsDept(SqlTransaction trans, string company, string parentName, DepartmentType deptType)
        {
            string returnedDesktopGroupName = string.Empty;
            // if this is an XD device then ensure the desktop groups folder is there
            if (Department.IsXDFarmDept(deptType))
            {
                if (!string.IsNullOrEmpty(parentName))
                {
                    // there is no need for an OUTPUT parameter since we're just going to print
                    // the value of the created device, so just get it back from a sproc that returns a
                    // one-row dataset
                    DepartmentType dt = DepartmentType.XDDesktopGroups;

                    // Creates or finds the desktop-groups folder under the given parent. Its name
                    // comes from the first result row, and is empty when no row is returned.
                    IDataReader mainFarmReader = _dbHelp.ExecuteReader(trans,
                        "core_dept_create_desktopgroups_dept",
                        DataUtility.MP("@company", SqlDbType.NVarChar, 65, company),
                        DataUtility.MP("@parent_dept", SqlDbType.NVarChar, 1024, parentName),
                        DataUtility.MP("@dept_flags", SqlDbType.Int, 0, System.Convert.ToInt32(dt))
                    );
                    try
                    {
                        if (mainFarmReader.Read())
                        {
                            returnedDesktopGroupName = mainFarmReader["name"].ToString();
                        }
                    }
                    finally
                    {
                        if (mainFarmReader != null)
                            mainFarmReader.Dispose();
                    }
                }
            }
            return returnedDesktopGroupName;
        }


        private void ModifyDeptProperties(SqlTransaction trans, int deptid, DepartmentType deptFlags)
        {
            // Only XD farm department types get the extra department flag; other types leave the
            // department unchanged.
            if (Department.IsXDFarmDept(deptFlags))
            {
                ModifyDeptFlagsForXDGroupName(trans, deptid);
            }
        }

        private void ModifyDeptFlagsForXDGroupName(SqlTransaction trans, int deptid)
        {
            // Using the enum like this is fine, since it's being added to the DB, not
            // being interpreted.
            int flags = Convert.ToInt32(DepartmentType.XDDesktopGroupName);

            _dbHelp.ExecuteNonQuery(trans,
                                "core_dept_modify_flag",
                                DataUtility.MP("@deptid", SqlDbType.Int, 0, deptid),
                                DataUtility.MP("@flags", SqlDbType.Int, 0, flags));
        }

        private Nullable<int> GetCompanyIdOrNullFromName(String name)
        {
            Nullable<int> rtn = null;
            try
            {
                // Any lookup failure, including a missing company, gives null instead of an
                // exception, because the result is only used for message records.
                rtn = new Nullable<int>(GetCompanyIdFromName(name));
            }
            catch (Exception)
            {
                // do nothing: these are on edge cases
                // and will not even be logged anyway
                // since rtn value outcome is null... 
            }
            return rtn;

        }

        private Guid GetGuidOrNullFromString(string stringGuid)
        {
            Guid rtn = new Guid();
            try
            {
                // A string that is not a valid GUID leaves Guid.Empty.
                rtn = new Guid(stringGuid);
            }
            catch (Exception)
            {
                // do nothing. Again, empty GUID does not get 'logged'
                // anyway and this is an 'edge case'.. 
                // so the end result of this data munge is a null anyway.
            }
            return rtn;
        }

        private void CheckLicenseForXenApp(int instID, string ipAddress, string hostName, bool isNewInstance, Payload payload, int uploadTimeout)
        {
            // The license manager is initialised on first use with this loader's connection
            // string.
            if (!XenAppLicenseManager.Instance.IsInitialized)
            {
                XenAppLicenseManager.Instance.Initialize(_connectionString, false);
            }
            string payloadLicenseBreachDates = string.Empty;
            if (payload.Vars.HasVar("LicenseBreachDates"))
            {
                payloadLicenseBreachDates = payload.Vars["LicenseBreachDates"].Value.ToString();
            }

            // Do license management only when there is payload match data
            // For initial setup.exe we have no XenApp farm info
            //  ratio verification will be done after XenApp plugin is turned on
            if (!string.IsNullOrEmpty(payloadLicenseBreachDates) && !isNewInstance)
            {
                long flags = (long)_dbHelp.ExecuteScalar(
                    "core_inst_get_instance_flags",
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instID)
                    );

                // Grace-period dates are removed according to the instance's flags. When nothing
                // is left, the grace-period mail is sent and the upload continues.
                payloadLicenseBreachDates = XenAppLicenseManager.Instance.RemoveGracePeriodDates(payloadLicenseBreachDates, flags);

                // if no grace period days included
                if (string.IsNullOrEmpty(payloadLicenseBreachDates))
                {
                    HandleGracePeriodViolation(instID, ipAddress, hostName, LicenseType.XenApp);
                    return;
                }

                // Only an In_Violation state rejects the payload; any other state lets the upload
                // continue.
                LicenseStateMonitor.LicenseState result = RegisterLicenseBreach(payloadLicenseBreachDates);

                // In the violation state, the payload's license audit file is loaded and audited
                // on its own before the payload is rejected.
                if (result == LicenseStateMonitor.LicenseState.In_Violation)
                {
                    string hostNameForAudit = string.Empty;
                    try
                    {
                        // Load the license audit file from the payload
                        string tableIDToUpload = "license_audit";
                        // The bcp info is filtered to the license_audit table. The first row's
                        // payload file name is the file that gets loaded.
                        DataTable payloadInfoTable = _dbHelp.ExecuteDataTable(
                            "core_upload_get_bcp_info",
                            DataUtility.MP("@tableid", SqlDbType.NVarChar, 65, tableIDToUpload));
                        DataRow info = payloadInfoTable.Rows[0];
                        hostNameForAudit = info["payload_file_name"].ToString();

                        string loaderPath = GetLoadDir();
                        BulkLoad loader = new BulkLoad();
                        loader.ConnectionString = _connectionString;
                        loader.BulkCopyTimeout = uploadTimeout;
                        loader.LoadFile(instID, payload, loaderPath, hostNameForAudit, tableIDToUpload);

                        _dbHelp.ExecuteNonQuery("core_inst_update_license_audit",
                            DataUtility.MP("@instid", SqlDbType.Int, 0, instID),
                            DataUtility.MP("@host_name", SqlDbType.NVarChar, 0, hostName));
                    }
                    catch
                    {
                        // If loading or auditing fails, a warning message (id 12) is recorded
                        // against the instance's GUID, looked up from its id.
                        Guid instanceGuidFromId = (Guid)_dbHelp.ExecuteReturnParam("core_inst_get_guid_from_id",
                            DataUtility.MP("@instid", SqlDbType.Int, 0, instID));

                        MailHelper mail2 = new MailHelper();
                        mail2.DBAddMessageLocale(_dbHelp, null, instanceGuidFromId,
                            "TYPE_WARNING",
                            "Data Upload",
                            12,
                            instID.ToString(), hostNameForAudit);
                    }
                    finally
                    {
                        // Clear the postload flag from license audit table and update exceed date
                        // this will reset the license state in memory for xenapp license manager
                        _dbHelp.ExecuteNonQuery("es_license_audit_post_license_audit",
                            DataUtility.MP("@instid", SqlDbType.Int, 0, instID));

                        HandleLicenseExceeded(ipAddress, hostName, LicenseType.XenApp,
                            XenAppLicenseManager.Instance.LicenseState.ToString());
                    }
                }
            }
        }

        private void CheckLicenseForXenDesktop(int instID, string ipAddress, string hostName, bool isNewInstance, Payload payload, int uploadTimeout)
        {
            string payloadLicenseBreachDates = string.Empty;
            if (payload.Vars.HasVar("VDALicenseBreachDates"))
            {
                payloadLicenseBreachDates = payload.Vars["VDALicenseBreachDates"].Value.ToString();
            }

            // Any non-empty VDALicenseBreachDates rejects the payload. Message 21 is formatted
            // with the host name as {0} and the IP address as {1}.
            if (!string.IsNullOrEmpty(payloadLicenseBreachDates))
            {
                int msgTextID = 21;
                string message = string.Format(GetUnformattedDbMessageTextLocale("Data Upload", msgTextID), hostName, ipAddress);

                throw new Exception(message);
            }
        }

        private void CheckLicenseForEndpoint(int instID, string ipAddress, string hostName, bool isNewInstance, string instGUID)
        {
            // Checkout happens for setup requests and for instances the manager does not list as
            // licensed. Already licensed instances pass without touching the mutex.
            if (isNewInstance || !EndpointLicenseManager.Instance.IsLicensed(instGUID))
            {
                Mutex licensingMutex = new Mutex(false, "LicenseInstance");
                licensingMutex.WaitOne();
                try
                {
                    bool checkResult = CheckoutLicense(instID, instGUID, global::Obrotro.ObtaNo.Licensing.License.LicenseType.Endpoint);

                    if (!checkResult)
                    {
                        // A failed checkout throws through HandleLicenseExceeded; the finally
                        // block still releases the mutex.
                        HandleLicenseExceeded(ipAddress, hostName, LicenseType.Endpoint, "");
                    }
                    else
                    {
                        // A successful checkout marks the instance as licensed in the database.
                        UpdateLicenseStatus(instID);
                    }
                }
                finally
                {
                    licensingMutex.ReleaseMutex();
                }
            }
        }

        private LicenseStateMonitor.LicenseState RegisterLicenseBreach(string breachDates)
        {
            LicenseStateMonitor.LicenseState result = XenAppLicenseManager.Instance.RegisterLicenseBreach(breachDates);
            return result;
        }

        private void SetLPEStatus(EndpointLicenseManager.LPEStatus Status)
        {
            // The status is stored as its integer value in text form, under section "Licensing"
            // and key "LPEStatus".
            DBConfig dbConfig = new DBConfig(_connectionString);
            int lStatus = (int)Status;
            dbConfig.SetValue("Licensing", "LPEStatus", lStatus.ToString());
        }

        private bool CheckoutLicense(Int32 instID, String instGUID, global::Obrotro.ObtaNo.Licensing.License.LicenseType licenseType)
        {
            bool checkoutResult = false;

            // CHECKOUT_RETRY_COUNT sets the retries. A missing, non-numeric, zero or negative
            // value falls back to 1.
            int checkoutRetry = 0;
            //Retrieve the LM value
            if (_application["CHECKOUT_RETRY_COUNT"] != null)
                Int32.TryParse(_application["CHECKOUT_RETRY_COUNT"].ToString(), out checkoutRetry);

            if (checkoutRetry <= 0)
                checkoutRetry = k_CHECKOUT_RETRY_COUNT;

            // Starts the manager if it is not running. Callers already hold the LicenseInstance
            // mutex; a Windows named mutex is re-entrant for its owning thread, so the nested wait
            // does not block. A start also clears every instance's licensed status.
            if (!EndpointLicenseManager.Instance.IsStarted)
            {
                // For some reason, it didn't start before, try now
                InitializeLicenseManager();
            }

            // Only the endpoint license type is checked out; any other type returns false.
            if (licenseType == global::Obrotro.ObtaNo.Licensing.License.LicenseType.Endpoint)
            {
                string guid = instGUID.ToString();
                checkoutResult = EndpointLicenseManager.Instance.CheckoutLicense(guid, checkoutRetry);
            }
            return checkoutResult;
        }

        private void UpdateLicenseStatus(Int32 InstID)
        {
            // Sets the instance's licensed flag to 1.
            _dbHelp.ExecuteNonQuery("core_inst_set_licensed_status",
                DataUtility.MP("@instid", SqlDbType.Int, 0, InstID),
                DataUtility.MP("@licensed", SqlDbType.Int, 0, 1)
            );
        }

        private void ConfirmLicenseServerValues()
        {
            // Look up the LS name and port
            _licenseServerName = (_application[k_APP_LS_NAME] == null) ? string.Empty : _application[k_APP_LS_NAME].ToString();
            _licenseServerPort = (_application[k_APP_LS_PORT] == null) ? string.Empty : _application[k_APP_LS_PORT].ToString();

            if (string.IsNullOrEmpty(_licenseServerName))
            {
                throw new System.Exception("License Server cannot start because the License Server Name is not configured.");
            }

            // Verify that _licenseServer values are the same; set are LM off so that it can be restarted
            if ((EndpointLicenseManager.Instance.LicenseServerName != _licenseServerName) ||
                (EndpointLicenseManager.Instance.LicenseServerPort != _licenseServerPort))
            {
                ReleaseLicenseManager();
            }
        }

        /// <summary>
        /// Checks out licenses for instances already in the database
        /// </summary>
        /// <returns>True if got licenses for ALL of them, false if licenses still in use and no attempts for checkout left</returns>
        public bool CheckoutExistingInstances(bool registerError)
        {
            // Re-checks out licenses for all active instances under the LicenseInstance mutex.
            // Successful ids are collected so that their licensed flags can be set after the mutex
            // is released.
            bool allCheckedOut = true;

            // Array (not dataset) is required to support deleting elements from the collection
            ArrayList checkedOutInstanceList = new ArrayList();

            Mutex licensingMutex = new Mutex(false, "LicenseInstance");
            licensingMutex.WaitOne();

            try
            {
                ConfirmLicenseServerValues();

                SetLPEStatus(EndpointLicenseManager.LPEStatus.InitializingBlinkingRed);

                // Clears every licensed flag first; only instances checked out again below get
                // marked as licensed.
                _dbHelp.ExecuteNonQuery("core_inst_clear_licensed_status");

                DataTable instTable = _dbHelp.ExecuteDataTable("core_inst_get_active_insts");

                Int32 instanceId;
                string instanceGuid;

                // MAX_CHECKOUT_FAILURES sets how many failures end the loop. A missing,
                // non-numeric, zero or negative value falls back to 10.
                int maxCheckoutFails = 0;
                if (_application["MAX_CHECKOUT_FAILURES"] != null)
                    Int32.TryParse(_application["MAX_CHECKOUT_FAILURES"].ToString(),
                                   out maxCheckoutFails);

                if (maxCheckoutFails <= 0)
                    maxCheckoutFails = k_MAX_CHECKOUT_FAILURES;

                int totalInstances = instTable.Rows.Count;
                int checkoutFailNumber = 0;
                foreach (DataRow row in instTable.Rows)
                {
                    instanceId = Convert.ToInt32(row["instid"]);
                    instanceGuid = row["guid"].ToString();
                    // allCheckedOut takes the result of each checkout in turn, so after the loop
                    // it holds the outcome of the last instance tried.
                    allCheckedOut = CheckoutLicense(instanceId, instanceGuid, global::Obrotro.ObtaNo.Licensing.License.LicenseType.Endpoint);

                    if (allCheckedOut == true)
                        checkedOutInstanceList.Add(instanceId);
                    else
                        checkoutFailNumber++;

                    // Example: with a limit of 10 and 50 instances whose first 10 fail, the loop
                    // stops there and the other 40 are not tried.
                    if (checkoutFailNumber == maxCheckoutFails)
                        break;
                }

                // Fewer successes than active instances gives the SolidRed status. With
                // registerError set, a shortage mail is sent and an empty exception is thrown,
                // which the catch wraps.
                if (totalInstances != checkedOutInstanceList.Count)
                {
                    SetLPEStatus(EndpointLicenseManager.LPEStatus.InitializingSolidRed);

                    if (registerError)
                    {
                        // This isn't a "licensing not available" condition, but it *is* a "licensing check" phase warning.
                        HandleLicensesNotAvailable(totalInstances, checkedOutInstanceList.Count, LicenseType.Endpoint);
                        throw new System.Exception();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the shortage above, stores SolidRed and rethrows wrapped
                // in a resource message.
                SetLPEStatus(EndpointLicenseManager.LPEStatus.InitializingSolidRed);
                throw new System.Exception(Resources.Instance_ErrorCheckingOutLicensesForExistingInstances, ex);
            }
            finally
            {
                // Instances checked out before a failure are still marked as licensed, after the
                // mutex has been released.
                licensingMutex.ReleaseMutex();

                foreach (Int32 instanceId in checkedOutInstanceList)
                {
                    UpdateLicenseStatus(instanceId);
                }
            }

            // The Started status is stored only when allCheckedOut is true.
            if (allCheckedOut)
            {
                SetLPEStatus(EndpointLicenseManager.LPEStatus.Started);
            }

            return allCheckedOut;
        }

        private void ClearLicensedStatus()
        {
            // Clears the licensed flag of every instance in the database.
            _dbHelp.ExecuteNonQuery("core_inst_clear_licensed_status");
        }

        private static String GetDllPath(string RegPath)
        {
            // Opens the subkey under HKEY_LOCAL_MACHINE. A missing value reads as an empty string,
            // which AppendSlash turns into "\".
            RegistryKey homeKey = Registry.LocalMachine.OpenSubKey(RegPath);
            return (AppendSlash(homeKey.GetValue(k_dllPathRegValName, string.Empty).ToString()));
        }

        private static String AppendSlash(string s)
        {
            // Example: "C:\Common" gives "C:\Common\", and "C:\Common\" is returned unchanged.
            if (!(s.EndsWith("\\")))
            {
                return s + "\\";
            }
            return s;
        }

        // Feature control functions

        private Features CurrentFeatures()
        {
            // The features are read from the application contents on every call, so changed flags
            // take effect at the next check.
            if (_application == null)
                throw new ArgumentException("RSshAppLib.IApplicationContents");

            return (Features)_application[FeaturesConfigKey];
        }

        private bool EndpointAgentsEnabled()
        {
            // Each test needs all bits of its feature flag to be set.
            return (CurrentFeatures() & Features.EndpointAgents) == Features.EndpointAgents;
        }

        private bool PSAgentsAdvancedEnabled()
        {
            return (CurrentFeatures() & Features.PSAgentsAdvanced) == Features.PSAgentsAdvanced;
        }

        private bool PSAgentsBasicEnabled()
        {
            return (CurrentFeatures() & Features.PSAgentsBasic) == Features.PSAgentsBasic;
        }

        private bool PSAgentsAnyEnabled()
        {
            // Agents matched by Device.IsXenApp count as enabled when either the basic or the
            // advanced flag is set.
            return ((PSAgentsBasicEnabled()) || (PSAgentsAdvancedEnabled()));
        }

        private bool XDAgentsEnabled()
        {
            return (CurrentFeatures() & Features.XDAgents) == Features.XDAgents;
        }

        #endregion
    }
}
