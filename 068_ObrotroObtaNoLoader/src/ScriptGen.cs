using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Loader.Properties;

namespace Obrotro.ObtaNo.Loader
{
	/// <summary>
	/// Builds the VBScript block that the agent's SScan runs after check-in. It reads the database
	/// and the ASP.NET Application state, so it only works inside an HTTP request.
	/// </summary>
	public class ScriptGen
	{
        public const string k_SDC_KEY_ID = "ID=";          // Customer's inst id; 1st required key
        public const string k_SDC_KEY_VERS = "Vers=";      // Agent version (4.3.ddcc); 2nd required key
        public const string k_SDC_KEY_REQ = "Req=";     // SDC request type; 3rd required key
		
		
        /// <summary>
        /// The leading apostrophe makes this, and k_CommentScript, a VBScript comment line in the
        /// generated script.
        /// </summary>
        private const string k_GenerationScript = "' Generated Script - Version 5.0 ";
        private const string k_CommentScript = "'**************************************** ";

        // If the client's last upload time is not usable, we'll just set it back to 3 days so we don't
        // end up pulling down a bunch of historical data that can be 10s of MBs big.
        private const int k_LIMIT_DATE_DAYS_BACK = -3;
        // Minimal version for agents that can process Remove2 action.
        private const string k_MinVersionForRemove2Script = "4.2.2850.0";
        private const string k_MinVersionForWorkerReload = "4.5.3210.0";

        /// <summary>
        /// Set by GetConfigScripts on each call, and read by the RemoveExisting2 builders later in
        /// that same call.
        /// </summary>
        private string _productName = String.Empty;

		public ScriptGen()
		{
		}

		/// <summary>
		/// Build the scripts that SScan running on the client will execute.
		/// </summary>
		/// <param name="instID">Instname ID</param>
		/// <param name="reqType">The request type from the agent</param>
		/// <param name="product">The agent product</param>
		/// <param name="version">Version of the agent</param>
		/// <param name="uploadURL">Relative URL the payload is sent to</param>
		/// <returns>The string containing all the vbscript that needs to be passed to Sscan</returns>
		public string GetScripts( int instID, int reqType, int product, string version, string uploadURL )
		{
			// Application values are read further down through HttpContext.Current, so a call
			// outside a request is refused here.
			HttpContext httpContext = HttpContext.Current;
			if( httpContext == null )
			{
                throw new HttpException(Resources.ScriptGen_WrongContext);
			}

			string uploadScript = string.Empty;
            string configScript = string.Empty;
            bool uploadScriptAvailable = false;
            bool configScriptAvailable = false;

            StringBuilder sb = new StringBuilder();

            sb.Append(GetScriptBeginTags());
            
            // Lets the timeout assignment and the product check run without a runtime error
            // aborting the script. The On Error Goto 0 appended below turns normal error handling
            // back on for everything after them.
            sb.Append(" On Error Resume Next \r\n");

            sb.Append(BuildScriptTimeout());
            sb.Append("Call ValidateAgentProduct ( " + product.ToString() + ") \r\n On Error Goto 0 \r\n\r\n");

            // Define routine calls that will setup the payload
            if ((reqType & (int)(SDCReqFlags.ConfigOnly)) == 0)
            {
                // reqType is passed by ref because the upload lookup may OR in
                // SDCReqFlags.NewInstance. This call must therefore come before
                // GenPayloadSetupScript and GenPayloadSendScript, which both write reqType into
                // the script.
                uploadScriptAvailable = GetUploadScripts(ref reqType, instID, version, out uploadScript);
            }

            // This tests reqType after the upload lookup may have changed it.
            if ((reqType & (int)(SDCReqFlags.UploadOnly)) == 0)
            {
                configScriptAvailable = GetConfigScripts(instID, version, out configScript);
            }

            // One or the other, or both must be available or else there is no point
            // to setup the payload
            if (uploadScriptAvailable || configScriptAvailable)
            {
                // Setup the payload
                GenPayloadSetupScript(sb, reqType, instID);
            } 


            // Both parts are appended even when flagged unavailable, because they then carry
            // WriteLog or LastExitCode lines. They always sit between the payload setup and the
            // payload send.
            sb.Append(uploadScript);
            sb.Append(configScript);

            // Define routine that will send the payload and close out
            // database connection
            if (uploadScriptAvailable || configScriptAvailable)
            {
                // Emitted under the same condition as the setup, so OpenDBConnection and
                // CloseDBConnection always come as a pair.
                GenPayloadSendScript(sb, reqType, uploadURL);
            }

			// End the tags
			sb.Append(GetScriptEndTags());

			return sb.ToString();
		}

		/// <summary>
		/// Get the vbscript beginning tags for the XML manifest
		/// </summary>
		/// <returns></returns>
		public static string GetServiceBegin()
		{
			// Opens the XML manifest; GetServiceEnd closes the matching service element.
			StringBuilder sb = new StringBuilder();
			sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
			sb.Append("<service>\r\n");
			return sb.ToString();
		}
		/// <summary>
		/// Get the vbscript ending tags for the XML manifest
		/// </summary>
		/// <returns></returns>
		public static string GetServiceEnd()
		{
			return "</service>  ";
		}
		
		/// <summary>
		/// Build the script source references for the XML manifest script block
		/// </summary>
		/// <param name="scriptPath"></param>
		/// <returns></returns>
		public static string BuildScriptPaths( string [] scriptPath )
		{
			int i;
			StringBuilder sb = new StringBuilder();
			// Emits one script element per path, in array order; an empty array gives an empty
			// string.
			for( i=0; i<scriptPath.Length; i++ )
			{
				sb.Append( "<script language='vbscript' src=\"" + scriptPath[i] + "\"/>\r\n" );
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Build the script objects for the XML manifest script block
		/// </summary>
		/// <param name="clsid"></param>
		/// <returns></returns>
		public static string BuildObjects( string [][] clsid )
		{
			int i;
			StringBuilder sb = new StringBuilder();
			// Each inner array is read as [clsid, name], so it needs at least two elements.
			for( i=0; i<clsid.Length; i++ )
			{
        		sb.Append( "<Object CLSID='" + clsid[i][0] + "' name='" + clsid[i][1] + "'/>\r\n" );
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Build the script parameters for the XML object in the script
		/// </summary>
		/// <param name="param">Array of [name,value]</param>
		/// <returns></returns>
		public static string BuildParams( string [][] param )
		{
			int i;
			StringBuilder sb = new StringBuilder();
			// Each inner array is read as [name, value] and written as-is between the Param tags.
			for( i=0; i<param.Length; i++ )
			{
        		sb.Append( "<Param name=\"" + param[i][0] + "\">" + param[i][1] + "</Param>\r\n" );
			}
			return sb.ToString();
		}

        /// <summary>
        /// Writes one Value line per row. Each line uses the VBScript variable g_AlertConfigID,
        /// which the caller assigns on the line just before.
        /// </summary>
        private void GetAlertConfigValuesScript(StringBuilder sb, string version, string script, int alertconfigid, int alert_type)
        {
            DBHelper helper = new DBHelper();
 
            using (IDataReader sqldata = helper.ExecuteReader(
                    "core_agent_config_alert_values_for_alert",
                    DataUtility.MP("@alertconfigid", SqlDbType.Int, 0, alertconfigid),
                    DataUtility.MP("@alerttypeid", SqlDbType.Int, 0, alert_type),
                    DataUtility.MP("@agent_version", SqlDbType.NChar, 23, version)
                    )
                )
            {
                while (sqldata.Read())
                {
                    string key = (string)sqldata["key_name"];
                    string val = (string)sqldata["key_value"];
                    int flags = (int)sqldata["flags"];

                    sb.Append(script + "Value g_AlertConfigID, \"" + key + "\", \"" + val + "\", \"" + flags + "\"  \r\n");
                }
            }
        }


        private string GetAlertRemoveScript(String scriptPrefix, String version)
        {
            string strScript = String.Empty;

            // VersionCompare needs four numeric fields. For example, "4.2.2849.0" takes the older
            // RemoveExisting path and "4.2.2850.0" takes RemoveExisting2.
            if (VersionCompare(version, k_MinVersionForRemove2Script) >= 0)
            {
                strScript = scriptPrefix + "RemoveExisting2 \"" + _productName + "\"" + "\r\n";
            }
            else
            {
                // for Agent version less than 4.2.2850.0, workerid is not defined 
                // in Agent, so it uses config table id to remove the existing one.
                strScript = scriptPrefix + "RemoveExisting \"100\" \r\n";
            }
            return strScript;
        }

        private bool GetAlertConfigScript(Int32 config_type, Int32 config_seq, Boolean bDBIntegrity, StringBuilder sb, int instid, string version, string script)
        {
            // first build the config remove script segments.  The remove scripts are performed on any
            // entity that has updates.  When an entity has any configuration updates, it is removed completely
            // and then reinserted.  This is safer than trying to figure out which parts of the
            // entire updated configuration hierarchy have been removed.
            sb.Append("\r\n");

            // The remove line is written before any database lookup. It stays in the script even
            // when no alert rows come back, and it sits outside BeginTrans and CheckErrorCommit.
            sb.Append(GetAlertRemoveScript(script, version));

            DBHelper helper = new DBHelper();
            bool bConfigAvailable = false; 
           
            // Using stack, to save alert entry from database in reversed order before
            // the alerts are written into the script.
            System.Collections.Stack stackAlerts = new System.Collections.Stack();

            // All rows are buffered before any value is written. This closes the reader before
            // GetAlertConfigValuesScript opens its own reader for each alert, and popping the
            // stack writes the alerts in the reverse of the query order.
            using (IDataReader sqldata = helper.ExecuteReader(
                    "core_agent_config_alert_updates_for_inst",
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instid),
                    DataUtility.MP("@version", SqlDbType.NVarChar, 23, version)
                    )
                )
            {
                while (sqldata.Read())
                {
                    AlertConfig alert = new AlertConfig();
                    alert.AlertConfigID = (int)sqldata["alertconfigid"];
                    alert.AlertTypeID = (int)sqldata["alerttypeid"];
                    alert.RuleKeys = (string)sqldata["rule_keys"];
                    stackAlerts.Push(alert);
                }
            }

            // BeginTrans and CheckErrorCommit are only written when at least one alert row exists.
            // The return value reports exactly that.
            Int32 count = stackAlerts.Count;
            if (count > 0)
            {
                bConfigAvailable = true;
                // A C# bool is concatenated as "True" or "False", which VBScript reads as a
                // boolean literal.
                sb.Append("Call BeginTrans( " + config_type + ", " + config_seq + ", " + bDBIntegrity + " ) \r\n");

                while (count > 0)
                {
                    AlertConfig alert = (AlertConfig)stackAlerts.Pop();
                    // The script column names the VBScript function to call; its result becomes
                    // g_AlertConfigID for the Value lines that follow.
                    sb.Append("g_AlertConfigID = " + script + "( \"" + alert.AlertConfigID + "\", \"" + alert.AlertTypeID + "\", \"" + alert.RuleKeys + "\" ) \r\n");
                    // obtain the alert config values for this alert
                    GetAlertConfigValuesScript(sb, version, script, alert.AlertConfigID, alert.AlertTypeID);
                    // The count is re-read after each Pop, so the loop ends when the stack is
                    // empty.
                    count = stackAlerts.Count;
                }
                sb.Append("Call CheckErrorCommit( " + config_type + ", " + config_seq + ", " + bDBIntegrity + " ) \r\n");
            }
            return bConfigAvailable;
        }

        /// <summary>
        /// Writes one Trigger line per schedule row, with nine quoted fields in the order read
        /// below.
        /// </summary>
        private   void GetWorkerConfigTriggerScript(StringBuilder sb, string script, int workerid, int workerconfigid)
        {
            DBHelper helper = new DBHelper();
            using (IDataReader sqldata = helper.ExecuteReader("core_agent_config_worker_triggers",
                    DataUtility.MP("@workerid", SqlDbType.Int, 0, workerid),
                    DataUtility.MP("@workerconfigid", SqlDbType.Int, 0, workerconfigid)
                    )
                )
            {
                while (sqldata.Read())
                {
                    int triggerid = (int)sqldata["triggerid"];
                    int flags = (int)sqldata["flags"];
                    int start_hour = (int)sqldata["start_hour"];
                    int start_minute = (int)sqldata["start_minute"];
                    int retry = (int)sqldata["retry_interval"];
                    int window = (int)sqldata["window_size"];
                    int type = (int)sqldata["type"];
                    int repeat = (int)sqldata["repeat_interval"];

                    sb.Append(script + "Trigger \"" + workerid + "\", \"" + triggerid + "\", \"" + flags + "\", \"" + start_hour + "\", \"" + start_minute + "\", \"" + retry + "\", \"" + window + "\", \"" + type + "\", \"" + repeat + "\"  \r\n");
                }
            }
        }

        private void GetWorkerConfigConditionScript(StringBuilder sb, string script, int workerid, int workerconfigid)
        {
            DBHelper helper = new DBHelper();
            using (IDataReader sqldata = helper.ExecuteReader("core_agent_config_worker_conditions",
                    DataUtility.MP("@workerid", SqlDbType.Int, 0, workerid),
                    DataUtility.MP("@workerconfigid", SqlDbType.Int, 0, workerconfigid)
                    )
                )
            {
                while (sqldata.Read())
                {
                    string name = (string)sqldata["name"];
                    string val = (string)sqldata["value"];

                    // Writes one Condition line per row, keyed by workerid.
                    sb.Append(script + "Condition \"" + workerid + "\", \"" + name + "\", \"" + val + "\" \r\n");
                }
            }      
        }

        private string GetWorkerRemoveScript(String scriptPrefix, String version)
        {
            string strScript = String.Empty;

            // Older agents get RemoveExisting with no argument, unlike the alert variant, which
            // passes "100".
            if (VersionCompare(version, k_MinVersionForRemove2Script) >= 0)
            {
                strScript = scriptPrefix + "RemoveExisting2 \"" + _productName + "\"" + "\r\n";
            }
            else
            {
                strScript = scriptPrefix + "RemoveExisting \r\n";
            }
            return strScript;
        }

        private bool GetWorkerConfigScript(Int32 configType, Int32 configSeq, Boolean bDBIntegrity, StringBuilder sb, int instid, string version, string script)
        {
            // first build the config remove script segments.  The remove scripts are performed on any
            // entity that has updates.  When an entity has any configuration updates, it is removed completely
            // and then reinserted.  This is safer than trying to figure out which parts of the
            // entire updated configuration hierarchy have been removed.
            sb.Append("\r\n");
            bool bConfigAvailable = false;

            DBHelper helper = new DBHelper();

            System.Collections.Stack stackWorkerConfig = new System.Collections.Stack();
            // As with alerts, the remove line is written even when the worker query returns
            // nothing.
            sb.Append(GetWorkerRemoveScript(script, version));

            using (IDataReader sqldata = helper.ExecuteReader("core_agent_config_worker_updates_for_inst",
											 DataUtility.MP("@instid", SqlDbType.Int, 0, instid),
											 DataUtility.MP("@version", SqlDbType.NVarChar, 23, version) 
											 )
                )
            {
            	while(sqldata.Read())
                {
                    WorkerConfig worker = new WorkerConfig();
                   
                    worker.WorkerConfigID = (int)sqldata["workerconfigid"];
                    worker.WorkerID = (int)sqldata["workerid"];
                    worker.Name = (string)sqldata["name"];
                    worker.Description = (string)sqldata["description"];
                    worker.Flags = (int)sqldata["flags"];
                    worker.Enabled = (int)sqldata["enabled"];
                    worker.MinVersion  = (string)sqldata["agent_min_version"];
                    stackWorkerConfig.Push(worker);
                }
            }

            // Rows are stacked first, so the worker reader is closed before the per-worker
            // condition and trigger queries run. The workers are then written in reverse query
            // order.
            Int32 count= stackWorkerConfig.Count;
            if (count > 0)
            {
                bConfigAvailable = true;
                sb.Append("Call BeginTrans( " + configType + ", " + configSeq + ", " + bDBIntegrity + " ) \r\n");

                while (count > 0)
                {
                    WorkerConfig worker = (WorkerConfig)stackWorkerConfig.Pop();
                    // The script prefix itself is the routine being called, followed by six quoted
                    // worker fields.
                    sb.Append(script + " \"" + worker.WorkerID + "\", \"" + worker.Name + "\", \"" + worker.MinVersion + "\", \"" + worker.Description + "\", \"" + worker.Flags + "\", \"" + worker.Enabled + "\" \r\n");
                    // Each worker's conditions and then its triggers follow directly after its own
                    // worker line.
                    GetWorkerConfigConditionScript(sb, script, worker.WorkerID, worker.WorkerConfigID);
                    GetWorkerConfigTriggerScript(sb, script, worker.WorkerID, worker.WorkerConfigID);

                    count = stackWorkerConfig.Count;
                }
                sb.Append("Call CheckErrorCommit( " + configType + ", " + configSeq + ", " + bDBIntegrity + " ) \r\n");
            }
            return bConfigAvailable;
        }


        private string GetClientRemoveScript(String scriptPrefix, String version)
        {
            string strScript = String.Empty;

            if (VersionCompare(version, k_MinVersionForRemove2Script) >= 0)
            {
                strScript = scriptPrefix + "RemoveExisting2 \"" + _productName + "\"" + "\r\n";
            }
            else
            {
                // for Agent version less than 4.2.2850.0, not all config types are 
                // defined in Agent, so it has to call RemoveOverridden instead of 
                // RemoveExisting only to remove information that Agent can scan. 
                strScript = scriptPrefix + "RemoveOverridden \r\n";
            }
            return strScript;
        }

        private bool GetClientConfigScript(Int32 configType, Int32 configSeq, Boolean bDBIntegrity, StringBuilder sb, int instid, string version, string script)
        {
            // first build the config remove script segments.  The remove scripts are performed on any
            // entity that has updates.  When an entity has any configuration updates, it is removed completely
            // and then reinserted.  This is safer than trying to figure out which parts of the
            // entire updated configuration hierarchy have been removed.
            sb.Append("\r\n");

            DBHelper helper = new DBHelper();
            bool bConfigAvailable = false;
            using (IDataReader sqldata = helper.ExecuteReader("core_agent_config_client_updates_for_inst",
											 DataUtility.MP("@instid", SqlDbType.Int, 0, instid),
											 DataUtility.MP("@version", SqlDbType.NVarChar, 23, version)
											 )
                )
            {
            	while(sqldata.Read())
                {
                    // Runs once, on the first row only, so both the remove line and BeginTrans are
                    // written only when the client query returns data.
                    if (!bConfigAvailable)
                    {
                        // discriminate old agent
                        string[] agent = version.Split('.');
                        // Agents below 4.2 get no remove line at all. For example, "4.1.x.x" gets
                        // none, while "4.2.x.x" and "5.0.x.x" reach GetClientRemoveScript, which
                        // then picks by the full four-part version.
                        if (Convert.ToInt16(agent[0]) > 4 || (Convert.ToInt16(agent[0]) == 4 && Convert.ToInt16(agent[1]) >= 2))
                        {
                            sb.Append(this.GetClientRemoveScript(script, version));
                        }


                        // Only call BeginTrans when we actually encounter a configuration row. 
                        // This prevents us from calling BeginTrans and then calling a subsequent CheckErrorCommit
                        // because an empty configuration set was present
                        sb.Append("Call BeginTrans( " + configType + ", " + configSeq + ", " + bDBIntegrity + " ) \r\n");
                    }
                    bConfigAvailable = true;

                    Int32 productid = (int)sqldata["productid"];
                    string cat = (string)sqldata["category"];
                    string key = (string)sqldata["key"];
                    string val = (string)sqldata["value"];
                    sb.Append(script + " \"" + productid + "\", \"" + cat + "\", \"" + key + "\", \"" + val + "\" \r\n");
                }

                if (bConfigAvailable)
                {
                    // Paired with the BeginTrans written on the first row.
                    sb.Append("Call CheckErrorCommit( " + configType + ", " + configSeq + ", " + bDBIntegrity + " ) \r\n");
                }
            }
            return bConfigAvailable;
        }

        /// <summary>
        /// Lookup the configuration scripts based on the populated pending client rows in the DB
        /// Build the scripts to populate the update row the PENDING value to be valid.  
        /// </summary>
        /// <param name="instID">Instname ID</param>
        /// <param name="version">The version of the agent</param>
        /// <param name="configScript">output: the config script</param>
        /// <returns></returns>
        private bool GetConfigScripts(int instID, string version, out string configScript)
        {
            bool bConfigAvailable = false;
            StringBuilder sb = new StringBuilder();

            // Must be set before any Get...RemoveScript call below, because they embed it in
            // RemoveExisting2.
            _productName = HttpContext.Current.Application["PRODUCT_LONG_NAME"].ToString();

            

            try
            {
                // Lookup all the configurations for the clients in the request
                DBHelper helper = new DBHelper();
                // isManaged only chooses which log lines to write when no configuration changes
                // exist.
                bool isManaged = false;
                int agent_flags = 0;

                // Is the device managed
                isManaged = helper.ExecuteReturnParam("core_inst_is_managed",
                             (new[] { DataUtility.MP("@instid", SqlDbType.Int, 0, instID) })).ToString() == "1";

                Int32 configuration_flags = 0;
                // Get the updates for the client and config type

                using (IDataReader sqldata = helper.ExecuteReader("core_agent_config_updates_for_inst",
                                                                  DataUtility.MP("@instid", SqlDbType.Int, 0, instID),
                                                                  DataUtility.MP("@version", SqlDbType.NVarChar, 23, version)))
                {
                    while (sqldata.Read())
                    {
                        string script = sqldata["script"].ToString().Trim();
                        // Each row carries its own client_flags, so the DB integrity flag is
                        // worked out per config type.
                        agent_flags = (int)sqldata["client_flags"];
                        int configType = (int)sqldata["config_type"];
                        int configSeq = (int)sqldata["config_seq"];
                        // This is the db integrity flag 
                        bool bCheckDBFlag = (agent_flags & (int)(SAgentCfgClientFlags.ClientDBTrans)) != 0;

                        // Rows with any other config_type add nothing to the script.
                        switch (configType)
                        {
                            case (int)SAgentCfgConfigType.AgentConfig_Alerts:
                                this.GetAlertConfigScript(configType, configSeq, bCheckDBFlag, sb, instID, version, script);
                                sb.Append("g_oRSEnv.LogEvent SSCript.Arguments(0), \"Configuration\", \"Alert configuration has changed\"\r\n");
                                configuration_flags |= (Int32)ZQReReadSettings.ReReadAlertCfg;
                                break;
                            case (int)SAgentCfgConfigType.AgentConfig_Workers:                                
                                if (GetWorkerConfigScript(configType, configSeq, bCheckDBFlag, sb, instID, version, script))
                                {
                                    sb.Append("g_oRSEnv.LogEvent SSCript.Arguments(0), \"Configuration\", \"Worker schedule configuration has changed\"\r\n");
                                    // Agents older than 4.5.3210.0 still receive the worker
                                    // script, but the RELOAD_WORKER bit is left out of
                                    // ReloadConfiguration.
                                    if (VersionCompare(version, k_MinVersionForWorkerReload) >= 0)
                                    {
                                        configuration_flags |= (Int32)ZQReReadSettings.ReReadWorkers;
                                    }
                                }
                                break;
                            case (int)SAgentCfgConfigType.AgentConfig_Client:
                                if (GetClientConfigScript(configType, configSeq, bCheckDBFlag, sb, instID, version, script))
                                {
                                    sb.Append("g_oRSEnv.LogEvent SSCript.Arguments(0), \"Configuration\", \"Client configuration has changed\"\r\n");
                                    configuration_flags |= (Int32)ZQReReadSettings.ReReadRegistrySettings;
                                }
                                break;
                        }
                    }

                    // Add the script that will actually reload the configuration sets
                    if (configuration_flags != 0)
                    {
                        // One call carries every reload bit gathered above, so each configuration
                        // set is reloaded once after all the updates.
                        sb.AppendFormat("Call ReloadConfiguration({0})\r\n", configuration_flags);
                    }

                    // Add the ending scripts
                    if (sb.Length == 0)
                    {
                        if (isManaged)
                        {
                            sb.Append("SScript.WriteLog \"No configuration changes have occured\"\r\n");
                        }
                        else
                        {
                            sb.Append("SScript.WriteLog \"Device is unmanaged.  No configuration is available.\"\r\n");
                            sb.Append("g_oRSEnv.LogEvent SSCript.Arguments(0), \"Configuration\", \"Device is unmanaged.  Default configuration is in effect\"\r\n");
                        }

                    }
                    else
                    {
                        bConfigAvailable = true;
                    }
                }
            }
            catch (Exception e)
            {
                bConfigAvailable = false;
                // The partial script is dropped, so the agent only gets the error exit code and
                // the exception message.
                sb.Remove(0, sb.Length);
                sb.Append("SScript.LastExitCode = &H80040005\r\n");
                sb.Append("Call SScript.WriteLog (\"Error generating configuration scripts: " + e.Message + "\")");
            }

            // Added on every path, including the error path, whose WriteLog line has no line break
            // of its own.
            sb.Append("\r\n");
            configScript = sb.ToString();
            return bConfigAvailable;
        }

        /// <summary>
		/// Lookup the upload configuration in the DB.
		/// Build the upload scripts required to perform the upload
		/// </summary>
		/// <param name="reqType">The client request type</param>
		/// <param name="instID">Instname ID</param>
		/// <param name="version">The version of the agent</param>
		/// <param name="uploadScript">output: the scripts</param>
		/// <returns></returns>
        private bool GetUploadScripts(ref int reqType, int instID, string version, out string uploadScript)
		{
			StringBuilder sb = new StringBuilder();
            // Default program filter settings
            string filter_cpu = "1";
            string filter_mem = "3";
            string filter_active = "30";
            string endingScript = string.Empty;
            bool bFilterAvailable = false;
            bool bScriptAvailable = false;

            // The GetTZOffset call, and the FilterImage call below, are written first. They are
            // discarded again if no upload rows are found.
            try
			{
                // Lookup all the upload configurations for the passed in customer
                DBHelper helper = new DBHelper();

                // Include the server's timezone offset
                sb.Append("Call GetTZOffset()\r\n");

                // App image filter, must always be included, or else defaults to 
                // matching all images, which is no longer desired to be default
                using (IDataReader sqldata = helper.ExecuteReader("core_inst_get_app_upload_params",
                                                                   DataUtility.MP("@instid", SqlDbType.Int, 0, instID),
                                                                   DataUtility.MP("@req_type", SqlDbType.Int, 0, reqType),
                                                                   DataUtility.MP("@version", SqlDbType.NVarChar, 16, version)))
                {
                    // Only the first row is used. With no row at all, filtering stays off and the
                    // default filter values are never written.
                    if (sqldata.Read())
                    {
                        // A NULL allow_filter is treated as allowed
                        if (sqldata["allow_filter"] == DBNull.Value)
                        {
                            bFilterAvailable = true;
                        }
                        else if (Convert.ToInt32(sqldata["allow_filter"]) == 1)
                        {
                            bFilterAvailable = true;
                        }

                        // Any allow_filter value other than NULL or 1 turns filtering off.
                        if (bFilterAvailable)
                        {
                            // Use the filter settings from the DB
                            filter_cpu = sqldata["min_cpu"].ToString().Trim();
                            filter_mem = sqldata["min_mem"].ToString().Trim();
                            filter_active = sqldata["min_active"].ToString().Trim();

                            // Add the upload params script
                            sb.Append("Call FilterImage( " + filter_cpu + ", " + filter_mem + ", " + filter_active + "");

                            // Get the last update time for this DC, if non-zero use it, else pass an empty string
                            if (sqldata["last_update"] != DBNull.Value)
                            {
                                // Pass after the LastUpdate
                                sb.Append(", \"" + sqldata["last_update"].ToString().Trim() + "\" )\r\n");
                            }
                            else
                            {
                                // Write an empty string (i.e., pass no paraemters)
                                sb.Append(", \"\" )\r\n");
                            }
                        }
                    }

                    // endingScript is only written out when no upload rows are found. Otherwise
                    // this log line is dropped.
                    if (!bFilterAvailable)
                    {
                        endingScript += "SScript.WriteLog \"Not filtering image data\"\r\n";
                    }
                }

                // Attempt to lookup the uploads
                using (IDataReader sqldata = helper.ExecuteReader("core_inst_get_dc_records_for_instid",
                                                                    DataUtility.MP("@instid", SqlDbType.Int, 0, instID),
                                                                    DataUtility.MP("@req_type", SqlDbType.Int, 0, reqType),
                                                                    DataUtility.MP("@version", SqlDbType.NVarChar, 16, version)
                                                                    )
                    )
				{
					// Loop through and build the provders.
					while( sqldata.Read() )
					{
                        // Once there is an upload on this query, there is a script to run
                        bScriptAvailable = true;
						string dcname = sqldata["config_name"].ToString().Trim();
                        // DBNull.ToString() gives an empty string, so both a NULL and an empty
                        // hist_tstamp on the "Env" record mark the agent as a new instance.
                        if (dcname == "Env")
                        {
                            if (string.IsNullOrEmpty(sqldata["hist_tstamp"].ToString()))
                            {
                                reqType = reqType | Convert.ToInt32(SDCReqFlags.NewInstance);
                            }
                        }
						// Each row names its own routine in the script column, followed by the
						// data collector name and the instid.
						sb.Append( sqldata["script"].ToString().Trim() + " \"" + dcname + "\""); 
                        // Append the customer id as the sampleid
						sb.Append( ", \"" + sqldata["instid"].ToString().Trim() + "\"" ); 
						// Build the appropriate parameters depending on the config type
						switch( Convert.ToInt32( sqldata["config_type"].ToString() ) )
						{
							// Type 0 takes no further arguments, so the line is simply ended here.
							case 0:  // Configuration only updates
								sb.Append( "\r\n" );
								break;
							case 1:  // Configuration and all DC(s) from the query
								if( sqldata["last_update"] != DBNull.Value  )
								{
									sb.Append(", \"" + sqldata["last_update"].ToString().Trim() + "\"\r\n");
								}
								else
								{
                                    // Write an empty string (i.e., pass no paraemters)
									sb.Append(", \"\"\r\n");
								}
								break;
                            // For this type, last_update is passed as the history line count, and
                            // defaults to "0" when NULL.
                            case 2:  // Configuration and all DC(s) from the query that have history lines, or get no history
                                string histLines;
								
                                if( sqldata["last_update"] != DBNull.Value  )
                                {
                                    histLines = sqldata["last_update"].ToString().Trim();
                                }
								else
								{
									histLines = "0";
								}
								sb.Append(", \"" + histLines + "\"\r\n");
                                break;
							// The instid is written a second time here, in addition to the copy
							// written for every row above.
							case 3:  // Configuration and DC(s); limit to logs
								// Write out Instance id as first param
								sb.Append(", \"" + sqldata["instid"].ToString() + "\", ");
								if( sqldata["last_update"] != DBNull.Value  )
								{
									sb.Append("\"" + sqldata["last_update"].ToString().Trim() + "\"\r\n");
								}
								else
								{
									sb.Append("\"\"\r\n");
								}
								break;
							case 4:  // Configuration and upload pending spools
								int nDaysPickupLimit = 0;
								if( sqldata["last_update"] == DBNull.Value )
								{
                                    // client never uploaded
									if( sqldata["days_pickup_limit"] == DBNull.Value  )
									{
										nDaysPickupLimit = 0;
									}
									else
									{
										nDaysPickupLimit =  Convert.ToInt32( sqldata["days_pickup_limit"] );
									}
								}
								// A client that never uploaded gets the pickup limit's days ago, or
								// LIMIT_DATE_DAYS_BACK days ago without a positive pickup limit.
								if( sqldata["last_update"] == DBNull.Value )
								{
									// The server's current time minus those days, formatted with the
									// server's current culture.
									sb.Append(", \"" + DateTime.Now.AddDays( nDaysPickupLimit > 0 ? -nDaysPickupLimit : k_LIMIT_DATE_DAYS_BACK ).ToString() + "\"\r\n");
								}
								else
								{
									sb.Append(", \"" + sqldata[ "last_update" ].ToString().Trim() + "\"\r\n");
								}
								break;
						}
					}
				}
				// With no upload rows, everything built so far is cleared, including GetTZOffset
				// and FilterImage. Only the log lines are kept, and false is returned.
				if( bScriptAvailable == false  )
				{
                    // Nothing to upload, reset the scripts to remove filters and other garbage
					sb.Remove( 0, sb.Length );
                    endingScript += "SScript.WriteLog \"No upload scripts were created. This device has recently uploaded sucessfully or a payload is waiting to be uploaded. \"\r\n";
                    sb.Append(endingScript);
				}
				else // Uploades were found
				{
					// Add the last line returns
					sb.Append( "\r\n" );
				}
			}
			catch( Exception e )
			{
				// On any exception, the partial script is replaced by the error exit code and the
				// exception message.
				bScriptAvailable = false;
				sb.Remove( 0, sb.Length );
				sb.Append( "SScript.LastExitCode = &H80040005\r\n" );
				sb.Append( "Call SScript.WriteLog(\"Error generating upload scripts: " + e.Message + "\")\r\n" );
			}
            uploadScript = sb.ToString();

            return bScriptAvailable;
		}

        private static void GenPayloadSetupScript(StringBuilder sb, int reqType, int instID)
        {
            // These lines must come before the upload and config parts, which need the database
            // connection and payload opened here.
            sb.Append(k_GenerationScript);
            sb.Append("\r\n");
            sb.Append(k_CommentScript);
            sb.Append("\r\n");
            sb.Append("Call OpenDBConnection()");
            sb.Append("\r\n");
            // reqType may already carry the NewInstance bit added during the upload lookup.
            sb.Append("Call SetupPayload( " + reqType + ", " + instID + " )");
            sb.Append("\r\n");
        }

        private static void GenPayloadSendScript(StringBuilder sb, int reqType, string uploadURL)
        {
            bool useTLS = false;

            // The base comes from Application["SPECT_LOC"], joined with a single "/". For example,
            // base "A" and uploadURL "b" give "A/b".
            string fullUploadURL = BuildUploadURL(uploadURL);

            sb.Append(CloseDBConnection());
            sb.Append("\r\n");
            // useTLS is always false here, so the script always receives "False".
            sb.Append("Call SendPayload( \"" + fullUploadURL + "\", " + useTLS + ", " + Convert.ToInt32(reqType) + " )");
            sb.Append("\r\n");
        }

        private static string BuildUploadURL(string uploadURL)
        {
            return HttpContext.Current.Application["SPECT_LOC"].ToString() + "/" + uploadURL;

        }

        /// <summary>
        /// Return the vbscript begin tags
        /// </summary>
        /// <returns></returns>
        private static string GetScriptBeginTags()
        {
            // CDATA keeps characters such as < and & in the VBScript from being parsed as XML. The
            // generated script must not contain the sequence "]]>".
            return "<script language='vbscript'>\r\n<![CDATA[\r\n";
        }

        /// <summary>
        /// Return the vbscript end tags
        /// </summary>
        /// <returns></returns>
        private static string GetScriptEndTags()
        {
            return "\r\n]]>\r\n</script>\r\n";
        }


        private static string CloseDBConnection()
        {
            return "Call CloseDBConnection()";
        }

        private static string BuildScriptTimeout()
        {
            // The configured value is in seconds and the agent expects milliseconds. For example,
            // the default 120 is written as "SScript.Timeout = 120000".
            int timeout = 120; // default to 120 seconds
            if (HttpContext.Current.Application["ZTECH_AGENTWORKER_TIMEOUT"] != null)
            {
                timeout = Convert.ToInt32(HttpContext.Current.Application["ZTECH_AGENTWORKER_TIMEOUT"]);
            }

            return "SScript.Timeout = " + Convert.ToString(timeout * 1000) + "\r\n";

        }

        /// <summary>
        /// Returns 1 if version1 is greater than version2, 0 if equal, -1 if less
        /// </summary>
        /// <param name="version1"></param>
        /// <param name="version2"></param>
        private static int VersionCompare(string version1, string version2)
        {

            // Both strings must have at least four dot-separated fields, and each field must fit
            // in Int16 (at most 32767), or Convert throws.
            string[] version1tokens = version1.Split('.');
            string[] version2tokens = version2.Split('.');

            if ((Convert.ToInt16(version1tokens[0]) > Convert.ToInt16(version2tokens[0])))
                return 1;
            
            if ((Convert.ToInt16(version1tokens[0]) == Convert.ToInt16(version2tokens[0])))
            { 
                if ((Convert.ToInt16(version1tokens[1]) > Convert.ToInt16(version2tokens[1])))
                    return 1;
                if ((Convert.ToInt16(version1tokens[1]) == Convert.ToInt16(version2tokens[1])))
                {
                    if ((Convert.ToInt16(version1tokens[2]) > Convert.ToInt16(version2tokens[2])))
                        return 1;
                    if ((Convert.ToInt16(version1tokens[2]) == Convert.ToInt16(version2tokens[2])))
                    {
                        if ((Convert.ToInt16(version1tokens[3]) > Convert.ToInt16(version2tokens[3])))
                            return 1;
                        if ((Convert.ToInt16(version1tokens[3]) == Convert.ToInt16(version2tokens[3])))
                            return 0;

                        return (-1);
                    }

                    return (-1);
                }

                return (-1);
            }

            return (-1);
        }

	}
}
