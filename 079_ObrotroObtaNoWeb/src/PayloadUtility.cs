/*
 * Receives binary payloads that a client posts over HTTP, saves them as .zpd files in a configured
 * load folder, records transactional configuration results, and streams stored crash reports back
 * to a browser. Each upload entry point checks the User-Agent first and reads the request body
 * into an RSAM.PayloadClass through the private OpenPayload. It then pulls company and instance
 * identifiers from named payload vars and returns one of the 90x status strings. On failure it
 * sends a localized error mail, often with the payload saved and attached by SendErrPayloadLocale.
 * Crash downloads look up the report location in the database, require a Crash.xml entry, may
 * inject an XSL stylesheet instruction, and write a cab, dump or XML file to the current
 * HttpResponse. Application variables carry the queue-warning counters from one request to the
 * next.
 */
using System;
using System.Web;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Xml;
using System.Xml.Xsl;

using Obrotro.ObtaNo.Utility;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.BusinessLogic;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Licensing;
using Obrotro.ObtaNo.Alerts;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Several methods use HttpContext.Current or a passed HttpRequest, so they only work while an
    /// ASP.NET request is in progress.
    /// </summary>
    public class PayloadUtility
    {
        /// <summary>
        /// Bit values 2, 4 and 8. DownloadCrashReport compares the numeric crashType to them with a
        /// switch, so crashType must equal exactly one of them. The stored files_collected_flags
        /// value is only tested for being above zero, never bit by bit.
        /// </summary>
        private const int  k_CollectMiniDump    =   (1 << 1);
		private const int  k_CollectXMLReport   =   (1 << 2);
		private const int  k_CollectXMLFile     =   (1 << 3);

		/// <summary>
		/// Entry name of the XML report inside a crash payload. EnsureCrashReportInCAB,
		/// AddCrashProcessingInstruction and the download switch all look the entry up by this
		/// exact name.
		/// </summary>
		private const string k_CrashXML         =   "Crash.xml";

        /// <summary>
        /// IsAgentZAM compares the request's User-Agent to this whole string, case-sensitively.
        /// Every upload entry point rejects any other agent with k_PAYLOAD_STATUS_NOT_ZAM.
        /// </summary>
        private const string ALRARA_USER_AGENT          =   "Alrara ZAM";
        /// <summary>
        /// Data and config uploads carry the company under "Company". Crash payloads use "Co", and
        /// the crash download code reads that name back.
        /// </summary>
        private const string PAYLOAD_VAR_COMPANY            =   "Company";
        private const string PAYLOAD_VAR_COMPANY_CRASH      =   "Co";
        /// <summary>
        /// Numeric instance id of a data upload. It is converted with Convert.ToInt32 and becomes
        /// part of the saved file name Inst_&lt;id&gt;.zpd.
        /// </summary>
        private const string PAYLOAD_VAR_INSTID             =   "SInstID";
        /// <summary>
        /// Instance GUID var read by GetPayloadGuid and by PrimUpdateClientTransactions. Crash
        /// payloads use InstID instead.
        /// </summary>
        private const string PAYLOAD_VAR_INSTGUID           =   "SInstance";
        private const string PAYLOAD_VAR_INSTGUID_CRASH     =   "InstID";
        private const string PAYLOAD_VAR_ALERTID            =   "AlertID";
        /// <summary>
        /// Set on every accepted crash payload from SERVER_NAME, so the saved file records which
        /// web server received it.
        /// </summary>
        private const string PAYLOAD_VAR_CRASH_LOAD_PROCESSING_SERVER = "ProcessingServer";
        /// <summary>
        /// Payload var names containing this text are transaction results. For example "Trans;12;3"
        /// is split on ';' into config id 12 and sequence 3.
        /// </summary>
        private const string PAYLOAD_VAR_PREFIX             =   "Trans;";

        /// <summary>
        /// Status strings handed back through out parameters. Several of them (903, 905, 907, 908,
        /// 909) hold only the numeric code and a trailing space.
        /// </summary>
        public const string k_PAYLOAD_STATUS_OK                 =   "901 Payload Processed";
        public const string k_PAYLOAD_STATUS_HTML               =   "902 Payload w/ HTML";
        public const string k_PAYLOAD_STATUS_STATUS             =   "903 ";
        public const string k_PAYLOAD_STATUS_PAYLOAD            =   "904 Payload w/ Payload";
        public const string k_PAYLOAD_STATUS_REDIRECT           =   "905 ";
        public const string k_PAYLOAD_STATUS_NO_PAYLOAD         =   "906 No payload";
        public const string k_PAYLOAD_STATUS_INVALID_PAYLOAD    =   "907 ";
        public const string k_PAYLOAD_STATUS_NOT_ZAM            =   "908 ";
        public const string k_PAYLOAD_STATUS_BAD_PATH           =   "909 ";

        /// <summary>
        /// Page whose script shows {0} in a JavaScript alert box. SendAlert fills it with
        /// String.Format.
        /// </summary>
        private const string SEND_ALERT_HTML_TEMPLATE = "<html>\r\n    <script language=\"javascript\">\r\n\t\t\t    alert(\"{0}\")\r\n    </script>\r\n<body>\r\n</body>\r\n</html>\r\n";

        // Mail sources
        private const string k_Source   =   "Data Upload";
        /// <summary>
        /// Source names passed to the mail helper with each text id. The public OpenPayload also
        /// switches on these values to choose its mail text id.
        /// </summary>
        private const string k_Source2  =   "Fault Report Upload";
        private const string k_Source3  =   "Config Update";

        // Mail text ids
        private const int k_BadLoadPath                 =   16;
        /// <summary>
        /// Localized mail text ids. They are looked up together with a source, which is why the
        /// same number can appear under two different sources.
        /// </summary>
        private const int k_WarnOnQueueFiles            =   17;
        private const int k_CheckFileCountError         =   18;
        private const int k_PayloadError1               =   19;
        private const int k_PayloadError2               =   11;
        private const int k_ConfigPayloadOpenError      =   1;
        private const int k_ConfigPayloadGuidMissing    =   2;
        private const int k_ConfigPayloadError          =   3;
        private const int k_CrashBadLoadPath            =   3;
        private const int k_CrashCreateDirectory        =   4;
        private const int k_CrashPayloadOpenError       =   5;
        private const int k_CrashPayloadEmpty           =   6;
        private const int k_CrashGuidMissing            =   7;
        private const int k_CrashAlertIdMissing         =   8;
        private const int k_CrashSaveCrashReport        =   9;
        private const int k_CrashPayloadError           =   10;

        // Database message text ids
        private const int k_CrashViewerCrashMissingTextid   =   1;
        private const int k_GetCrashFileTypeOutTextid       =   2;
        private const int k_GetCrashCantFindOnDiskTextid    =   3;
        private const int k_GetCrashPathInvalidTextid       =   4;
        private const int k_GetCrashXMLErrorTextid          =   2;

        /// <summary>
        /// A single DBHelper per instance runs every stored-procedure call in this class.
        /// </summary>
        private DBHelper    _dbHelp             =   new DBHelper();
        /// <summary>
        /// Filled once in the constructor and passed as the first text parameter of every error
        /// mail.
        /// </summary>
        private string      _productName        =   String.Empty;

        public PayloadUtility()
        {
            // Read from application configuration, so the value depends on how the application has
            // been set up at the time of construction.
            _productName = AppUtility.GetApplicationString("PRODUCT_LONG_NAME");
        }

        #region Data Upload
        // Instance type variables for DBMessage
		private const string DBMESSAGE_WARNING = "Warning";
		private const string DBMESSAGE_ERROR   = "Error";

		private const string DBMESSAGE_SOURCE_CRASHVIEWER = "CrashViewer";

        /// <summary>
        /// Save the payload and start the daemon
        /// </summary>
        public bool SaveDataPayload(HttpRequest request, out string status)
        {
            // Stays null until a known company is found, so error mails sent before that carry no
            // company id.
            int? dbCompId   =   null;
            // Mail text ids local to this method, used with k_Source. They are separate from the
            // class-level constants with similar purposes.
            const int k_collectionProblem   =   1;
            const int k_loadFailure         =   3;
            const int k_badLoadPath         =   2;
            const int k_PayloadError        =   4;
            try
            {
                // Checked before touching the body, so requests from other agents are never read
                // or mailed about.
                if (!IsAgentZAM(request))
                {
                    status  =   PayloadUtility.k_PAYLOAD_STATUS_NOT_ZAM;
                    return false;
                }

                // Save the incoming data payload to temp space
				RSAM.PayloadClass payload = new RSAM.PayloadClass();
				// Set before opening. OpenPayload replaces it with Application["SPECT_TEMP_PATH"]
				// whenever that application value exists.
				payload.TempPath = AppUtility.GetApplicationString("SPECT_TEMP_PATH");
				// Throws on an empty body or an unreadable payload. The exception reaches the
				// outer catch, which mails k_PayloadError with the message.
				OpenPayload(request, payload);

                // Save IP record
				String ipAddr = request.ServerVariables["REMOTE_ADDR"];
				if (ipAddr == null)
					ipAddr = "0.0.0.0";
				// The sender address is stored in the payload itself, so the saved .zpd file
				// carries it to the loader.
				payload.Vars["IPAddress"].Value = ipAddr;

                // Get the company info of payload
                Company comp = null;
                // The company var is optional. An unknown company name leaves dbCompId null, and
                // processing continues.
                if (payload.Vars.HasVar(PAYLOAD_VAR_COMPANY))
                {
                    comp = EntityManager.Instance.GetCompany(payload.Vars[PAYLOAD_VAR_COMPANY].Value as string);
                    if (comp != null)
                    {
                        dbCompId = comp.CompID;
                    }
                }

                // We should not be here if payload has no instince guid
				if (!payload.Vars.HasVar(PAYLOAD_VAR_INSTID))
				{
                    // The payload is saved to a temp file and attached to the mail. GetPayloadGuid
                    // supplies the SInstance value, or a default Guid string when that var is
                    // absent.
                    SendErrPayloadLocale(GetPayloadGuid(payload), dbCompId, k_Source, k_collectionProblem, new object[] { _productName }, payload, false);
                    status  =   PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
                    return false;
                }

                // Save the payload to Load folder
				int instId = System.Convert.ToInt32(payload.Vars[PAYLOAD_VAR_INSTID].Value);

                // The same loader path is used by the crash upload (under a CrashLoad subfolder)
                // and by CheckPayloadFileCount.
                String loadLoc = AppUtility.GetApplicationString("SPECT_LOADER_PATH");
                if (String.IsNullOrEmpty(loadLoc))
				{
                    MailCore.SendErrMailLocale(GetPayloadGuid(payload), dbCompId, null, false, k_Source, k_badLoadPath, _productName);
                    status  =   PayloadUtility.k_PAYLOAD_STATUS_BAD_PATH;
                    return false;
                }

                // Mark the instance record start loaded
				_dbHelp.ExecuteNonQuery("core_inst_record_offline_start", DataUtility.MP("@instid", SqlDbType.Int, 0, instId));

                try
                {
                    // With loader path "Load" and instId 42 the file becomes Load\Inst_42.zpd.
                    // Every upload for one instance maps to the same name.
                    payload.SaveAs(loadLoc + "\\Inst_" + instId.ToString() + ".zpd");
                }
                catch (Exception ex)
                {
                    // Mail parameters are the product name, load path, instance id and exception
                    // text, in that order.
                    SendErrPayloadLocale(GetPayloadGuid(payload), dbCompId, k_Source, k_loadFailure, new object[] { _productName, loadLoc, instId.ToString(), ex.Message }, payload, false);

                    status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
                    // Clear the offline load status
                    _dbHelp.ExecuteNonQuery("core_inst_clear_offline_load", DataUtility.MP("@instID", SqlDbType.Int, 0, instId));
                    return false;
                }

                // It's all good
                status = PayloadUtility.k_PAYLOAD_STATUS_OK;
                return true;
            }
            catch(Exception ex)
            {
                // The GUID is passed as null because the payload may not have been opened when the
                // exception occurred.
                MailCore.SendErrMailLocale(null, dbCompId, null, false, k_Source, k_PayloadError, _productName, ex.Message);
                status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
            }

            return false;
        }
        #endregion

        #region Crash Upload
        /// <summary>
        /// Save Crash payload
        /// </summary>
        public bool SaveCrashPayload(HttpRequest request, out string status)
        {
            // Stays null until the InstID var is read, so mails for earlier failures go out
            // without an instance GUID.
            int? dbCompId = null;
            string guidStr = null;
            try
            {
                if (!IsAgentZAM(request))
                {
                    status = PayloadUtility.k_PAYLOAD_STATUS_NOT_ZAM;
                    return false;
                }

                // Crash payloads share the data loader root but are saved under its CrashLoad
                // subfolder.
                String crashLoc = AppUtility.GetApplicationString("SPECT_LOADER_PATH");
                if (String.IsNullOrEmpty(crashLoc))
                {
                    MailCore.SendErrMailLocale(guidStr, dbCompId, null, false, k_Source2,  k_CrashBadLoadPath, _productName);
                    status = PayloadUtility.k_PAYLOAD_STATUS_BAD_PATH;
                    return false;
                }

                // Make sure that the directory exists
                if (crashLoc.EndsWith("\\"))
                    crashLoc = crashLoc + "CrashLoad";
                else
                    crashLoc = crashLoc + "\\CrashLoad";

                // The folder is created on demand. A creation failure is mailed with the path and
                // error and returns BAD_PATH.
                try
                {
                    // Make sure there is a crash folder for crash reports
                    if (!Directory.Exists(crashLoc))
                        Directory.CreateDirectory(crashLoc);
                }
                catch (Exception ex)
                {
                    MailCore.SendErrMailLocale(guidStr, dbCompId, null, false, PayloadUtility.k_Source2, PayloadUtility.k_CrashCreateDirectory, _productName, crashLoc, ex.Message);
                    status = PayloadUtility.k_PAYLOAD_STATUS_BAD_PATH;
                    return false;
                }

                // Save the incoming data payload to temp space...temp space should be smart about attaching numbers on to name to make it unique
				RSAM.PayloadClass payload = new RSAM.PayloadClass();

                // Open failures are caught here with their own mail text
                // (k_CrashPayloadOpenError). In the data upload, the same failures reach the outer
                // catch instead.
                try
				{
					payload.TempPath = AppUtility.GetApplicationString("SPECT_TEMP_PATH");
					OpenPayload(request, payload);
				}
				catch (Exception ex)
				{
					MailCore.SendErrMailLocale(guidStr, dbCompId, null, false, k_Source2,  k_CrashPayloadOpenError, _productName, ex.Message);
					status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
					return false;
				}

                // Check that the payload is correctly formatted
                if (payload.Vars.Count == 0)
                {
                    SendErrPayloadLocale(guidStr, dbCompId, k_Source2, k_CrashPayloadEmpty, new object[] { _productName }, payload, false);
                    status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
                    return false;
                }

                if (payload.Vars.HasVar(PAYLOAD_VAR_COMPANY))
                {
                    Company comp = EntityManager.Instance.GetCompany(payload.Vars[PAYLOAD_VAR_COMPANY].Value as string);
                    if (comp != null)
                        dbCompId = comp.CompID;
                }

                // Add the ip address
                String ipAddr = request.ServerVariables["REMOTE_ADDR"];
                if (ipAddr == null)
                    ipAddr = "0.0.0.0";
                payload.Vars["IPAddress"].Value = ipAddr;
				payload.Vars[PAYLOAD_VAR_CRASH_LOAD_PROCESSING_SERVER].Value = request.ServerVariables["SERVER_NAME"];

				// We should not be here if payload has no instince guid
				if (!payload.Vars.HasVar(PAYLOAD_VAR_INSTGUID_CRASH))
				{
					// Missing InstID or AlertID is reported with isClientError true. Save failures
					// further down pass false.
					SendErrPayloadLocale(guidStr, dbCompId, k_Source2, k_CrashGuidMissing, new object[] { _productName }, payload, true);
					status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
					return false;
				}

                // The GUID text comes straight from the client and becomes part of the crash file
                // name.
                guidStr = payload.Vars[PAYLOAD_VAR_INSTGUID_CRASH].Value.ToString();

                if (!payload.Vars.HasVar(PAYLOAD_VAR_ALERTID))
                {
                    SendErrPayloadLocale(guidStr, dbCompId, k_Source2, k_CrashAlertIdMissing, new object[] { _productName }, payload, true);
                    status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
                    return false;
                }

                string alertId = payload.Vars[PAYLOAD_VAR_ALERTID].Value.ToString();


                try
                {
                    // With GUID "g" and alert id "7" the file is CrashLoad\Crash_g_7.zpd. Both
                    // parts come from the payload, so IsPathInFolder confirms the resolved path
                    // still lies inside crashLoc. A name that resolves elsewhere raises the
                    // IOException below, which is mailed and returns INVALID_PAYLOAD.
                    string crashFile = crashLoc + "\\Crash_" + guidStr + "_" + alertId + ".zpd";
                    if (!IsPathInFolder(crashLoc, crashFile))
                    {
                        throw new IOException("Crash report file name does not resolve to a file in the crash load folder.");
                    }
                    payload.SaveAs(crashFile);
                }
                catch (Exception ex)
                {
                    // Mail parameters are the product name, folder, GUID, alert id and exception
                    // text.
                    SendErrPayloadLocale(guidStr, dbCompId, k_Source2, k_CrashSaveCrashReport, new object[] { _productName, crashLoc, guidStr, alertId, ex.Message }, payload, false);
                    status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
                    return false;
                }

                // Good return
                status = PayloadUtility.k_PAYLOAD_STATUS_OK;
                return true;
            }
            catch (Exception ex)
            {
                // Catches anything not handled by the inner blocks, including errors while reading
                // vars.
                MailCore.SendErrMailLocale(guidStr, dbCompId, null, false, PayloadUtility.k_Source2,  PayloadUtility.k_CrashPayloadError, _productName, ex.Message);
                status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
            }

            return false;
        }

        /// <summary>
        /// Warns by mail when too many files are queued in the load folder
        /// </summary>
        public bool CheckPayloadFileCount(HttpRequest request)
        {
            // Never set in this method, so every mail from it goes out without a company.
            int? dbCompId = null;
            try
            {
                // Directory.GetFiles below lists only the top level of this folder, so files in
                // the CrashLoad subfolder are not counted.
                String crashLoc = AppUtility.GetApplicationString("SPECT_LOADER_PATH");
                if (String.IsNullOrEmpty(crashLoc))
                {
                    MailCore.SendErrMailLocale(null, dbCompId, null, false, k_Source, k_BadLoadPath, _productName);
                    return false;
                }

                // Get the AppVars
                int loadWarnCount = (int)AppUtility.GetApplicationVar("SPECT_WARN_ON_QUEUEFILES", 0);

                // 0 files ever doesnt make sense
                if (loadWarnCount == 0)
                    return true;

                // The count seen on the previous successful call. It is stored again at the end on
                // every pass, whether or not a warning was sent.
                int lastCount = (int)AppUtility.GetApplicationVar("SPECT_LAST_OFFLINE_LOADCOUNT", 0);

                // Get the current count
                int curCount = Directory.GetFiles(crashLoc).Length;

                // If it is above warn count ans there are more files in the folder give warning
                if (curCount > loadWarnCount && curCount > lastCount)
                {
                    // The stored timestamp is written in UTC below and compared with UtcNow. The
                    // old default lets the first warning go out.
                    DateTime lastWarnTS = (DateTime)AppUtility.GetApplicationVar("SPECT_LAST_OFFLINE_WARN", new DateTime(2006, 1, 1));

                    // Give warning only if there has been at least 30 minutes since the last emailer
                    TimeSpan diff = DateTime.UtcNow - lastWarnTS;
                    // Throttles mail to at most one warning per 30 minutes, however often the
                    // method is called.
                    if (diff.TotalMinutes > 30)
                    {
                        // Mail parameters are the product name, the current file count and a link
                        // built from ZTECH_LOC to the ops configuration page.
                        MailCore.SendErrMailLocale(null, dbCompId, String.Empty, false, k_Source, k_WarnOnQueueFiles, _productName, curCount, UrlUtility.MakeWebAddrRequestTop(AppUtility.GetApplicationString("ZTECH_LOC") + "/ops/config/sshconfig.aspx"));
                        AppUtility.SetApplicationVar("SPECT_LAST_OFFLINE_WARN", DateTime.UtcNow);
                    }
                }

                // Recording the current count means a later call warns again only if the queue
                // grows past this value.
                AppUtility.SetApplicationVar("SPECT_LAST_OFFLINE_LOADCOUNT", curCount);
                return true;
            }
			catch (Exception ex)
            {
                // Any failure, such as an unreadable folder, is mailed and the method returns
                // false.
                MailCore.SendErrMailLocale(null, dbCompId, null, false, k_Source2, k_CheckFileCountError, _productName, ex.Message);
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Returns the payload or null
        /// </summary>
        public object OpenPayload(HttpRequest request, out string status, string source)
        {
            // Always null here, so error mails from this method carry no company.
            int? dbCompId = null;

			try
			{
				// A request from any other agent gets NOT_ZAM and a null result, with no mail
				// sent.
				if (IsAgentZAM(request))
				{
					RSAM.PayloadClass payload = new RSAM.PayloadClass();
					// No TempPath is set beforehand, so the only temp path used is
					// Application["SPECT_TEMP_PATH"], applied inside the private OpenPayload when
					// present.
					OpenPayload(request, payload);

					status = PayloadUtility.k_PAYLOAD_STATUS_OK;
					return payload;
				}

				status = PayloadUtility.k_PAYLOAD_STATUS_NOT_ZAM;
			}
			catch (Exception ex)
			{
                int mailId = 0;

                // Chooses the mail text by source: k_Source gives k_PayloadError1, k_Source2 gives
                // k_PayloadError2, k_Source3 gives k_ConfigPayloadOpenError, and any other source
                // falls back to k_PayloadError1.
                switch (source)
                {
                    case k_Source:
                        mailId = k_PayloadError1;
                        break;
                    case k_Source2:
                        mailId = k_PayloadError2;
                        break;
                    case k_Source3:
                        mailId = k_ConfigPayloadOpenError;
                        break;
                    default:
                        mailId = k_PayloadError1;
                        break;
                }

                MailCore.SendErrMailLocale(null, dbCompId, null, false, source, mailId, _productName, ex.Message);
				status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
			}

			// Reached both for a rejected agent and after an exception. The caller tells the two
			// apart through status.
			return null;
        }

        /// <summary>
        /// Checks what the client has buffered offline locally vs what our database has. Sends back the payload
        /// data to tell the client what to give us on the next upload.
        /// </summary>
        public bool CheckForTransactionalUpdates(HttpRequest request, out string status)
        {
            // Set only when the company lookup below succeeds.
            int? dbCompid = null;

            try
            {
                if (!IsAgentZAM(request))
                {
                    status = PayloadUtility.k_PAYLOAD_STATUS_NOT_ZAM;
                    return false;
                }

                RSAM.PayloadClass payload  = new RSAM.PayloadClass();
                payload.TempPath = AppUtility.GetApplicationString("SPECT_TEMP_PATH");
                OpenPayload(request, payload);

                if (payload.Vars.HasVar(PAYLOAD_VAR_COMPANY))
                {
                    // When GetCompany returns null, reading CompID throws, and the empty catch
                    // leaves dbCompid null instead of failing the request.
                    try { dbCompid = EntityManager.Instance.GetCompany(payload.Vars[PAYLOAD_VAR_COMPANY].Value as string).CompID; }
                    catch (Exception) { }
                }

                // Check if it has guid
                if (payload.Vars.HasVar(PAYLOAD_VAR_INSTGUID))
                {
                    // Need to update any transactional records here
                    PrimUpdateClientTransactions(payload.Vars);
                    status = PayloadUtility.k_PAYLOAD_STATUS_OK;
                    return true;
                }

                status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
                // No instance GUID is available on this path, so the default Guid's string is
                // passed, along with the payload as an attachment.
                SendErrPayloadLocale(new Guid().ToString(), dbCompid, k_Source3, k_ConfigPayloadGuidMissing, new object[] { _productName }, payload, true);
            }
            catch (Exception ex)
            {
                // Any exception, including database errors from the transaction updates, ends here
                // with INVALID_PAYLOAD.
                MailCore.SendErrMailLocale(new Guid().ToString(), dbCompid, null, false, k_Source3,  k_ConfigPayloadError, _productName, ex.Message);
                status = PayloadUtility.k_PAYLOAD_STATUS_INVALID_PAYLOAD;
            }

            return false;
        }

        /// <param name="errorText">Sets an error to display</param>
        /// <param name="crashID">CrashID to retrieve</param>
        /// <param name="crashType">null for cab, 2 for dmp, 4 for xml</param>
        /// <summary>Grab the crash report off the disk and return it in *.cab format</summary>
        public void DownloadCrashReport(string crashID, string crashType, string resetXML, ref string errorText, String twoLetterCode)
        {
            // Stays empty when the database returns no row, which leads to the path-invalid
            // message further down.
            String reportLoc = String.Empty;
            // Only compared with zero below. A report with no collected-file flags cannot serve
            // individual files.
            int filesMask = 0;
            string instGuid = null;
            int? dbCompId = null;

            // Get the cab path from the database if there is one
            if (crashID.Length > 0)
            {
                // Convert.ToInt32 throws on a non-numeric crashID. Nothing in this method catches
                // that, so the exception reaches the caller.
                using (SqlDataReader rdr = _dbHelp.ExecuteReader("es_crash_get_crash_report_by_id",
                              DataUtility.MP("@CrashID", SqlDbType.Int, 0, Convert.ToInt32(crashID))))
                {
                    // When several rows come back, the values from the last row are kept.
                    while (rdr.Read())
                    {
                        reportLoc = rdr["report_location"].ToString();
                        filesMask = (int)rdr["files_collected_flags"];
                    }
                }

                if (reportLoc.Length > 0)
                {
                    // Download the report and send the file
                    if (File.Exists(reportLoc))
                    {
                        string charactersetName = "UTF-8";

                        // Sort out our temp directory
                        string tempPath = AppUtility.GetApplicationString("SPECT_TEMP_PATH");
                        // GetTempFileName creates a real file, which is deleted at once; only its
                        // name from the last backslash on is kept. For example "C:\T\tmp1A.tmp"
                        // becomes "\tmp1A.tmp", which is then appended to tempPath.
                        string tempName = Path.GetTempFileName();
                        File.Delete(tempName);
                        tempName = tempName.Substring(tempName.LastIndexOf("\\"));

                        // Open payload
                        RSAM.PayloadClass payload = new RSAM.PayloadClass();
                        payload.TempPath = tempPath;
                        // The temp path is set before opening so that extracted entries land in
                        // the configured folder.
                        payload.OpenFrom(reportLoc);

                        // Get the guid and companyID for generating the email
                        Company comp = null;
                        // Crash payloads keep the company under "Co" and the GUID under "InstID".
                        // Both are read only to tag the database messages.
                        if (payload.Vars.HasVar(PAYLOAD_VAR_COMPANY_CRASH))
                        {
                            comp = EntityManager.Instance.GetCompany(payload.Vars[PAYLOAD_VAR_COMPANY_CRASH].Value as string);
                            if (comp != null)
                            {
                                dbCompId = comp.CompID;
                            }
                        }

                        if (payload.Vars.HasVar(PAYLOAD_VAR_INSTGUID_CRASH))
                        {
                            instGuid = payload.Vars[PAYLOAD_VAR_INSTGUID_CRASH].Value as string;
                        }

                        // Make sure there is an XML in the crash report
                        if (EnsureCrashReportInCAB(ref payload, reportLoc))
                        {
                            string sendName = String.Empty;
                            string payloadFile = String.Empty;

                            // No file type = cab
                            if (crashType.Length == 0)
                            {
                                // The stylesheet URL is the services base URL plus the
                                // language-specific XSL name, so a browser opening the cab's XML
                                // can fetch it.
                                String url = UrlUtility.GetServicesUrl() + GetCrashTransformFile(twoLetterCode);
                                
                                // Rewrites Crash.xml inside the payload and saves the payload back
                                // to reportLoc, so the stored report keeps the instruction.
                                AddCrashProcessingInstruction(ref payload, reportLoc, url);
                                sendName = Path.GetFileName(reportLoc);
                                // Cuts at the first dot, so "Crash_g_7.zpd" is sent as
                                // "Crash_g_7.cab".
                                sendName = sendName.Substring(0, sendName.IndexOf(".")) + ".cab";
                                payloadFile = payload.Files.BreakOffCab(tempPath + tempName);
                                // SendFile's non-XML branch streams the cab and then deletes the
                                // temp file.
                                SendFile(payloadFile, sendName, tempPath, false, false, charactersetName, twoLetterCode);
                            }
                            // Specific files
                            else if (filesMask > 0)
                            {
                                bool transformFile; bool isXML;

                                // Fix our file name and ask the payload for this file
                                switch (Convert.ToInt32(crashType))
                                {
                                    // The dump is sent as a binary download.
                                    case k_CollectMiniDump:
                                        sendName = "Crash.dmp";
                                        payloadFile = "Crash.dmp";
                                        isXML = false;
										transformFile = false;
                                        break;
                                    // The XML report is transformed on the server with the
                                    // language stylesheet and sent as the result.
                                    case k_CollectXMLReport:
                                        sendName = k_CrashXML;
                                        payloadFile = k_CrashXML;
                                        isXML = true;
										transformFile = true;
                                        break;
                                    // The raw XML gets the stylesheet instruction written into the
                                    // stored report first. SendFile then removes a leading
                                    // processing instruction from the copy it sends.
                                    case k_CollectXMLFile:
                                        String url = UrlUtility.GetServicesUrl() + GetCrashTransformFile(twoLetterCode);
                                        AddCrashProcessingInstruction(ref payload, reportLoc, url);

                                        sendName = k_CrashXML;
                                        payloadFile = k_CrashXML;
                                        isXML = true;
                                        transformFile = false;
                                        break;
                                    // An unknown type number leaves payloadFile empty, which leads
                                    // to the unsupported-file-type message below.
                                    default:
                                        payloadFile = String.Empty;
                                        isXML = false;
                                        transformFile = false;
                                        break;
                                }

                                // Get the file out of the payload and ship it away!
                                if (payloadFile.Length > 0)
                                {
                                    // Path of the temp copy that SendFile streams and then
                                    // deletes.
                                    string sendLoc = tempPath + tempName;

                                    // Do a simple copy from the current payload onto the disk to send
                                    RSAM.File f = payload.Files[payloadFile];
                                    if (f != null)
									{

										// ObjectPath is where the entry sits on disk. The file is
										// copied, overwriting any existing file, so that SendFile
										// deletes only the copy.
										payloadFile = f.ObjectPath;
										File.Copy(payloadFile, sendLoc, true);
										SendFile(sendLoc, sendName, tempPath, isXML, transformFile, charactersetName, twoLetterCode);
									}
									else
									{
									    // Records which file was missing from which crash id
									    // before telling the user.
									    DbUtilities.DBAddMessageLocale(
											dbCompId, 
											GetInstGuid(instGuid),
											"TYPE_WARNING",
											"Crash Reporter",
											k_CrashViewerCrashMissingTextid,
											payloadFile,
											crashID);

										errorText = String.Format(Web.Properties.Web.PayloadUtility_CrashReportDoesntHaveFile, payloadFile);
									}
                                }
                                else
                                {
									DbUtilities.DBAddMessageLocale(
										dbCompId, 
										GetInstGuid(instGuid),
										"TYPE_WARNING",
										"Crash Reporter",
										k_GetCrashFileTypeOutTextid,
										crashType,
										crashID);

									// The unsupported type is echoed back in the error text shown
									// to the user.
									errorText = String.Format(Web.Properties.Web.PayloadUtility_CrashReportDoesntHaveFileType, crashType);
                                }
                            }
                        }
                        else
                        {
                            // Couldnt create an XML ourselves, send back some error since we cant show them this crash report
                            errorText = Web.Properties.Web.PayloadUtility_ErrorRetrievingCrashReport;
                        }

                        // Closed on every non-throwing path inside this branch, whether or not a
                        // file was sent.
                        payload.Close();
                    }
                    else
                    {
						DbUtilities.DBAddMessageLocale(
							dbCompId, 
							GetInstGuid(instGuid),
							"TYPE_WARNING",
							"Crash Reporter",
							k_GetCrashCantFindOnDiskTextid,
							reportLoc,
							crashID);

						errorText = Web.Properties.Web.PayloadUtility_CrashReportNotOnServer;

                        // Its not found but mark it for deletion from the database so we get some sort of stats and take it out of the database
                        _dbHelp.ExecuteNonQuery("es_crash_mark_report_for_deletion",
                         DataUtility.MP("@CrashID", SqlDbType.Int, 0, Convert.ToInt32(crashID)));
                    }
                }
                else
                {
					DbUtilities.DBAddMessageLocale(
						null,
						GetInstGuid(null),
						"TYPE_WARNING",
						"Crash Reporter",
						k_GetCrashPathInvalidTextid,
						crashID);
					
                    errorText = Web.Properties.Web.PayloadUtility_CrashReportNotOnServer;
                }
            }
            else
            {
                errorText = Web.Properties.Web.PayloadUtility_NoValidCrashReportFound;
            }

            // Send an alert for any erroring
            if (errorText.Length > 0)
            {
                SendAlert(errorText);
            }
        }

        /// <summary>
        /// Grab the crash file off the disk and return it in *.cab format
        /// </summary>
        public String GetCrashFilePath(String reportLocation, String twoLetterCode)
        {
            // Returned unchanged when the location is empty, missing, or holds no Crash.xml entry.
            String outputCabLoc = String.Empty;

            if (reportLocation.Length > 0 && File.Exists(reportLocation))
            {
                RSAM.PayloadClass payload = new RSAM.PayloadClass();
                payload.OpenFrom(reportLocation);

                // Make sure there is an XML in the crash report
                if (EnsureCrashReportInCAB(ref payload, reportLocation))
                {
                    // Uses the EDGE_CRASH_DETAIL_REMOTE_SITE base instead of the services URL that
                    // DownloadCrashReport uses.
                    String url = AppUtility.GetApplicationString("EDGE_CRASH_DETAIL_REMOTE_SITE") + GetCrashTransformFile(twoLetterCode);

                    AddCrashProcessingInstruction(ref payload, reportLocation, url);
                    // GetTempFileName leaves an empty .tmp file. BreakOffCab is given that path,
                    // and its output is renamed with ".tmp" replaced by ".cab", so "tmpAB.tmp"
                    // becomes "tmpAB.cab".
                    string tempFilesPath = Path.GetTempFileName();
                    string outputCab = payload.Files.BreakOffCab(tempFilesPath);
                    File.Move(outputCab, outputCab.Replace(".tmp", ".cab"));
                    outputCabLoc = outputCab.Replace(".tmp", ".cab");
                }

                payload.Close();
            }

            return outputCabLoc;
        }

        /// <summary>
        /// Maps a two-letter language code to a stylesheet file name. Codes other than de, es, fr
        /// and ja, including null, get crash.xsl. Callers treat the name as a URL suffix, while
        /// SendFile maps it to a server path.
        /// </summary>
        private string GetCrashTransformFile(string twoLetterCode)
        {
            string url = string.Empty;

            switch (twoLetterCode)
            {
                case "de":
                    url = "crash-de.xsl";
                    break;
                case "es":
                    url = "crash-es.xsl";
                    break;
                case "fr":
                    url = "crash-fr.xsl";
                    break;
                case "ja":
                    url = "crash-ja.xsl";
                    break;
                default:
                    url = "crash.xsl";
                    break;
            }

            return url;
        }

        /// <summary>
        /// Actually updates the offline payload load database
        /// </summary>
        private void PrimUpdateClientTransactions(RSAM.VarsCollection payloadVars)
        {
            // Holds each transaction var's value: empty means success, otherwise the text is
            // "error;result".
            string ResultVar = "";
            string ConfigVar = "";
            string[] configvars;
            string[] resultvars;

            // Throws if SInstance is absent. The only caller checks for it first.
            string InstGuid = payloadVars[PAYLOAD_VAR_INSTGUID].Value.ToString();

            foreach (RSAM.Var var in payloadVars)
            {
                // The prefix may appear anywhere in the name, not only at its start.
                if (var.Name.IndexOf(PAYLOAD_VAR_PREFIX) >= 0)
                {
                    ConfigVar = var.Name;
                    // Empty on success, otherwise error;result
                    ResultVar = var.Value.ToString();

                    // "Trans;12;3" gives ["Trans","12","3"]: index 1 is the config id and index 2
                    // the sequence.
                    configvars = ConfigVar.Split(new char[] { ';' });

                    // Vars whose id part is not numeric are skipped without any record or error.
                    if (ConvertUtility.IsNumeric(configvars[1].ToString()))
                    {
                        // An empty value records success for this config id and sequence.
                        if (String.IsNullOrEmpty(ResultVar))
                        {
                            _dbHelp.ExecuteNonQuery(
                                "core_config_inst_trans_success",
                                DataUtility.MP("@instguid", SqlDbType.UniqueIdentifier, 0, GetInstGuid(InstGuid)),
                                DataUtility.MP("@lconfigid",
                                SqlDbType.Int,
                                0,
                                Convert.ToInt32(configvars[1].ToString())),
                                DataUtility.MP("@lconfigseq",
                                SqlDbType.Int,
                                0,
                                Convert.ToInt32(configvars[2].ToString())));
                        }
                        else
                        {
                            // A value such as "5;Disk full" records error code 5 with result text
                            // "Disk full", sent as an NVarChar of length 50. The sequence is not
                            // passed on this path.
                            resultvars = ResultVar.Split(new char[] { ';' });
                            _dbHelp.ExecuteNonQuery(
                            "core_config_inst_trans_error",
                                DataUtility.MP("@instguid", SqlDbType.UniqueIdentifier, 0, GetInstGuid(InstGuid)),
                                DataUtility.MP("@lconfigid", SqlDbType.Int, 0,
                                Convert.ToInt32(configvars[1].ToString())),
                                DataUtility.MP("@lerror", SqlDbType.Int, 0,
                                Convert.ToInt32(resultvars[0])),
                                DataUtility.MP("@sresult",
                                SqlDbType.NVarChar,
                                50,
                                resultvars[1]));
                        }
                    }
                }
            }
        }

        /// <summary>
		/// Opens a payload from a Http Request. Will throw exceptions, so have to wrap calls with catches (of 
		/// type Exception).
		/// </summary>
		/// <param name="request">The http request whos input stream we want to read</param>
		/// <param name="payload">Payload object to read the data into</param>
		private void OpenPayload(HttpRequest request, RSAM.PayloadClass payload)
		{
			// Get the HttpContext and HttpRequest
			HttpContext httpContext = HttpContext.Current;
			// The whole body is read in one call into a single buffer.
			Stream inputStream = request.InputStream;
			long totalBytes = inputStream.Length;

			// An empty body raises an exception with localized text. Every caller depends on this
			// to reject empty posts.
			if (totalBytes == 0)
			{
				throw new Exception(Web.Properties.Web.PayloadUtility_EmptyPayload);
			}

			byte[] inputArray = new byte[totalBytes];
			inputStream.Read(inputArray, 0, (int)totalBytes);
			// The stream is closed after reading, so the body cannot be read again later in the
			// same request.
			inputStream.Close();

			// If we have a temp path in the config, set it in the payload
			if (httpContext.Application["SPECT_TEMP_PATH"] != null)
			{
				payload.TempPath = httpContext.Application["SPECT_TEMP_PATH"].ToString();
			}

			// Parses the buffered bytes into the payload's vars and files.
			payload.OpenFromBuffer(inputArray);
		}

        /// <summary>
        /// Streams a file back to the browser
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <param name="tempPath"></param>
        /// <param name="isXML"></param>
        /// <param name="bTransformFile">only WorkFlo support this</param>
        /// <param name="charSet"></param>
        private void SendFile(string filePath, string fileName, string tempPath, bool isXML, bool bTransformFile, string charSet, String twoLetterCode)
        {
            // Writes to the current response, so this must run during the request that asked for
            // the file.
            HttpContext httpContext = HttpContext.Current;
            HttpResponse response = httpContext.Response;

            // An empty path sends nothing and leaves the response untouched.
            if (filePath.Length > 0)
            {
                if (isXML)
                {
                    if (bTransformFile)
                    {
                        HttpRequest request = httpContext.Request;

                        response.Clear();
                        // Buffering is turned off so the file is streamed instead of held in
                        // memory.
                        response.Buffer = false;

                        // The two settings are enableDocumentFunction and enableScript: the XSLT
                        // document() function is off and script blocks are allowed.
                        XsltSettings xsltSettings = new XsltSettings(false, true);
                        XslCompiledTransform xslStyleSheet = new XslCompiledTransform();

                        string url = GetCrashTransformFile(twoLetterCode);
                        // The stylesheet name is resolved relative to the current request's path
                        // on the server.
                        xslStyleSheet.Load(request.MapPath(url),xsltSettings, new XmlUrlResolver());

                        // Transform
                        string tempFileName = Path.GetTempFileName(); File.Delete(tempFileName); tempFileName = tempFileName.Substring(tempFileName.LastIndexOf("\\"));
                        tempFileName = tempPath + tempFileName;
                        xslStyleSheet.Transform(filePath, tempFileName);

                        // Stream file back to browser
                        FileInfo info = new FileInfo(tempFileName);
                        long transformedLength = info.Length;
                        string trasnformedFileLength = transformedLength.ToString();
                        // No ContentType or Content-Disposition is set in this branch, so the
                        // transformed output goes out with the response defaults.
                        response.AppendHeader("Content-Length", trasnformedFileLength);
                        response.Flush();
                        response.WriteFile(tempFileName);

                        // Clean out temporary assets previously downloaded from payload
                        File.Delete(filePath);
                        File.Delete(tempFileName);
                    }
                    else
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, loading does not fetch external resources referenced
                        // by the XML.
                        doc.XmlResolver = null;
                        doc.Load(filePath);

                        // For a file written by AddCrashProcessingInstruction, child 0 is the XML
                        // declaration and child 1 is the stylesheet instruction. That instruction
                        // is dropped so the download holds only the report.
                        XmlNode node = doc.ChildNodes[1];
                        if (node.NodeType == XmlNodeType.ProcessingInstruction)
                        {
                            doc.RemoveChild(node);
                        }

                        // Saved before measuring, so Content-Length matches the edited file.
                        doc.Save(filePath);

                        FileInfo info = new FileInfo(filePath);
                        long transformedLength = info.Length;
                        string trasnformedFileLength = transformedLength.ToString();

                        // Transfer the XML file
                        response.Clear();
                        response.Buffer = false;
                        response.ContentType = "application/xml";
                        response.Charset = charSet;
                        response.AppendHeader("Content-Disposition", "attachment; filename=\"" + fileName + "\"");
                        response.AppendHeader("Content-Length", trasnformedFileLength);
                        response.Flush();
                        response.WriteFile(filePath);

                        // Clean out temporary assets previously downloaded from payload
                        File.Delete(filePath);
                    }
                }
                else
                {
                    // Non-XML files such as dumps and cabs are sent as a plain attachment.
                    FileInfo info = new FileInfo(filePath);
                    string transformedLength = info.Length.ToString();

                    // Transfer the file to the browser
                    response.Clear();
                    response.Buffer = false;
                    response.ContentType = "application/x-ms-download";
                    response.AppendHeader("Content-Disposition", "attachment; filename=\"" + fileName + "\"");
                    response.AppendHeader("Content-Length", transformedLength);
                    response.Flush();
                    response.WriteFile(filePath);

                    // Clean out temporary assets previously downloaded from payload
                    File.Delete(filePath);
                }
            }
        }

        /// <summary>Checks to see if there is an XML file in the payload before serving.</summary>
        private bool EnsureCrashReportInCAB(ref RSAM.PayloadClass payload, string location)
        {
            // Gathered only so that an error message can be tagged with the company and instance.
            int? dbCompId   =   null;
            string instGuid =   null;

            try
            {
                if (payload.Vars.HasVar(PAYLOAD_VAR_COMPANY_CRASH))
                {
                    Company comp = EntityManager.Instance.GetCompany(payload.Vars[PAYLOAD_VAR_COMPANY_CRASH].Value as string);
                    if (comp != null)
                    {
                        dbCompId = comp.CompID;
                    }
                }

                if (payload.Vars.HasVar(PAYLOAD_VAR_INSTGUID_CRASH))
                {
                    instGuid = payload.Vars[PAYLOAD_VAR_INSTGUID_CRASH].Value as string;
                }

                // Return whether it has one
                return payload.HasFile(k_CrashXML);
            }
            catch (Exception ex)
            {
				DbUtilities.DBAddMessageLocale(
					dbCompId, 
					GetInstGuid(instGuid),
					"TYPE_ERROR",
					"Crash Reporter",
					k_GetCrashXMLErrorTextid,
					location, 
					ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Updates the XML in the crash report to be GUI ready
        /// </summary>
        private void AddCrashProcessingInstruction(ref RSAM.PayloadClass payload, string location, string xslResourcePath)
        {
            // The instruction string includes the XML declaration, so it replaces the file's own
            // declaration.
            string processingInst = String.Empty;
            string fileLoc = String.Empty;
            string fileContents = String.Empty;

            // ObjectPath of this entry is the extracted file on disk, which is edited in place.
            RSAM.File fileToModify = payload.GetFile(k_CrashXML);

            processingInst = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><?xml-stylesheet type=\"text/xsl\" href=\"" + xslResourcePath + "\"?>";
            fileLoc = fileToModify.ObjectPath;
            fileContents = File.ReadAllText(fileLoc);

            // The rewrite is skipped only when IndexOf finds the exact instruction at a positive
            // index.
            if (fileContents.IndexOf(processingInst) <= 0)
            {
                // Remove the reference in the paylaod and add a new reference with the file path
                int crashdump = 0;
                // Everything before <CrashDump> is replaced by the instruction. "<?xml
                // version=\"1.0\"?><CrashDump>..." becomes the instruction followed by
                // "<CrashDump>...". If the tag is not found past position 0, the contents are
                // written back unchanged.
                crashdump = fileContents.IndexOf("<CrashDump>");
                if (crashdump > 0)
                {
                    fileContents = processingInst + fileContents.Substring(crashdump);
                }

                // Save it to temporary storage with the added processing instruction
                using (StreamWriter sw = File.CreateText(fileLoc))
                {
                    sw.WriteLine(fileContents);
                }
                

                // Dump the old XML
                payload.Files.Remove(k_CrashXML);

                // Add new XML
                payload.Save();
                payload.Close();
                payload.OpenFrom(location);
                // The edited file is added back as an attachment, and XSLApplied records that the
                // instruction was added.
                payload.Files.Add(k_CrashXML, fileLoc, RSAM.RSAMPayloadFileType.RSAM_FILETYPE_ATTACH, 0);
                payload.Vars["XSLApplied"].Value = "True";

                // Get our payload back in action again
                payload.Save();
                payload.Close();
                payload.OpenFrom(location);

                
                // The edited working file is deleted once the payload has been saved with it.
                File.Delete(fileLoc);
            }
        }
        #region private static methods
        /// <summary>
        /// A null User-Agent compares unequal, so requests without the header are rejected.
        /// </summary>
        private static bool IsAgentZAM(HttpRequest request)
        {
            return (string.Compare(request.UserAgent, PayloadUtility.ALRARA_USER_AGENT) == 0);
        }

        /// <summary>
        /// Both paths are made absolute. A separator is appended to the folder so that
        /// "CrashLoad2\x" does not match folder "CrashLoad". The comparison ignores case.
        /// </summary>
        private static bool IsPathInFolder(string folder, string path)
        {
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

		/// <summary>
		/// Saves the payload object model and sends an error email using SendErrMailLocale
		/// </summary>
		/// <param name="textId">Localization text id</param>
		/// <param name="parameters">Text to pass into source</param>
		/// <returns>Path to the temporary saved payload</returns>
        private String SendErrPayloadLocale(string instGuid, int? compId, string source, int textId, object[] parameters, RSAM.PayloadClass payload, bool isClientError)
		{
            // The temp file's extension is swapped for .zpd: "tmp1A.tmp" becomes "tmp1A.zpd". The
            // empty .tmp file is deleted, and the payload is saved to the new path as the mail
            // attachment.
            string tempFileName = System.IO.Path.GetTempFileName();
            string tempPaylodPath = tempFileName.Substring(0, tempFileName.IndexOf(".")) + ".zpd";
            File.Delete(tempFileName);
			payload.SaveAs(tempPaylodPath);

            // Returns whatever the mail helper returns, and passes the parameter array straight
            // through.
            return MailCore.SendErrMailLocale(instGuid, compId, tempPaylodPath, isClientError, source, textId, parameters);
		}
        #endregion

        #region private properties
        /// <summary>
        /// Creates the mail helper on first use and reuses it for the lifetime of this instance.
        /// </summary>
        private MailHelper MailCore
        {
            get 
            {
                if (this.m_mailCore == null)
                {
                    this.m_mailCore = new MailHelper(); ;
                }

                return this.m_mailCore;
            }
        }
        private MailHelper m_mailCore = null;
        /// <summary>
        /// Creates the database utility on first use. It is public, so callers share this
        /// instance's helper.
        /// </summary>
        public DBUtility DbUtilities
        {
            get 
            {
                if (this.m_dbUtility == null)
                {
                    this.m_dbUtility = new DBUtility();
                }
                return this.m_dbUtility; 
            }
        }
        private DBUtility m_dbUtility = null;
        #endregion
        #region private methods
        private void WriteDBMessageLocale(int? compId, Guid instGuid, string type, string messageSource, int textid)
        {
            DbUtilities.DBAddMessageLocale(compId, instGuid, type, messageSource, textid);
        }
        private void WriteDBMessageLocale(int? compId, Guid instGuid, string type, string messageSource, int textid, params object[] parameters)
        {
            DbUtilities.DBAddMessageLocale(compId, instGuid, type, messageSource, textid, parameters);
        }
        /// <summary>
        /// Writes straight into the current response, after anything already sent.
        /// </summary>
        private void SendAlert(String errorText)
        {
            HttpContext.Current.Response.Write(String.Format(SEND_ALERT_HTML_TEMPLATE, errorText));
        }
        /// <summary>
        /// A null or empty string gives the default Guid. Any other text is parsed, and new Guid
        /// throws FormatException when the text is not a GUID.
        /// </summary>
        private Guid GetInstGuid(string instGuid)
        {
            if (String.IsNullOrEmpty(instGuid))
                return new Guid();
            return new Guid(instGuid);
        }
        #endregion
        #region private static methods
        /// <summary>
        /// Reads SInstance, the data-upload var, not the crash InstID. Any exception while reading
        /// the var also yields the default Guid string.
        /// </summary>
        private static string GetPayloadGuid(RSAM.PayloadClass payload)
        {
            try
            {
                if (payload.Vars.HasVar(PayloadUtility.PAYLOAD_VAR_INSTGUID))
                {
                    return payload.Vars[PayloadUtility.PAYLOAD_VAR_INSTGUID].Value.ToString();
                }
                else
                {
                    return new Guid().ToString();
                }
            }
            catch
            {
                return new Guid().ToString();
            }
        }
        #endregion
    }
}
