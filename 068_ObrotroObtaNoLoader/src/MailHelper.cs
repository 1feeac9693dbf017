/*
 * Sends mails for new devices, license grace-period and startup-license shortfalls, agent versions
 * and data-upload errors, and writes message rows through DBAddMessageLocale. Each send method
 * reads settings from an application-state collection and tests one bit of ZTECH_ERR_FLAGS before
 * mailing. It then passes a text id plus positional parameters to MailUtility.SendMailLocale. When
 * the caller passes DbMessageAction.Add, the same text id and parameters are stored as a message
 * row, so the row carries the mailed values. An exception inside a send method's try block is
 * caught and stored as a TYPE_ERROR message from source Email instead of reaching the caller.
 */
using System;
using System.Web;
using System.Web.Mail;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;

using RSshAppLib;

using Obrotro.ObtaNo.Utility;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Licensing;

namespace Obrotro.ObtaNo.Loader
{
    public class MailHelper
    {
        #region Constants

        private const int MAX_PARAM_COUNT   = 20;
        /// <summary>
        /// Each message parameter string is cut to this many characters before it is stored.
        /// </summary>
        private const int MAX_PARAM_LENGTH  = 4000;
        private const int MAX_TYPE_LENGTH   = 20;
        private const int MAX_SOURCE_LENGTH = 80; // DO NOT CHANGE!!! See comment in DBAddMessageLocale
        private const int MAX_TEXT_LENGTH   = 2048;
        /// <summary>
        /// Stored procedure that gives the GUID for an instance id; SendNewInstMail casts its
        /// return value to Guid.
        /// </summary>
        private const string SPROC_GET_INSTANCE_GUID = "core_inst_get_guid_from_id";

        #endregion

        #region Send New Instance Mail

        /// <summary>
        /// Send a new device mail and logs message entries in db if needed
        /// </summary>
        public MessageUtility.SendMailLocaleResult SendNewInstMail(IApplicationContents application, DBHelper dbHelp, 
            int instID, int dupeInstID, int deptID, int compID, string companyName, string deptName, string machineName,
            string ipAddr, string domain, string fqdn, DbMessageAction dbAction)
        {
            MessageUtility.SendMailLocaleResult result = null;
            // Declared outside the try so the catch block can log against the instance; if the
            // lookup has not finished, it still holds the default Guid.
            Guid instGuid = new Guid();
         
            try
            {
                string productName = application["PRODUCT_LONG_NAME"].ToString();
                string zteWebAddr = application["ZTECH_WEB_ADDR"].ToString();
                string zteLoc = application["ZTECH_LOC"].ToString();
                string zteTLoc = (application["SPECT_TOP_LOC"] != null) ? application["SPECT_TOP_LOC"].ToString() : string.Empty;
                string zteWebServerUrl = "http://";

                if (application["ZTECH_SUPPORT_SSL"] != null &&
                    Convert.ToBoolean(application["ZTECH_SUPPORT_SSL"]) == true)
                {
                    zteWebServerUrl = "https://";
                }
                // An empty address is replaced by a resource string so the mail still names a
                // server.
                if (string.IsNullOrEmpty(zteWebAddr))
                {
                    zteWebAddr = Properties.Resources.MailHelper_UnknownServer;
                }
                // The unboxing cast expects the procedure to return a Guid; any other value makes
                // the cast throw, and the catch below records the failure.
                instGuid = (Guid)(dbHelp.ExecuteReturnParam(SPROC_GET_INSTANCE_GUID,
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instID)));
              
                // Company id above 0 with duplicate id above 0 gives DuplicateInstanceMail_Company
                // (3). Company id above 0 alone gives NewInstanceMail_Company (1). Company id 0 or
                // below gives NewInstanceMail_NoCompany (2), whatever the duplicate id.
                int mailTextId;
                if (compID > 0)
                {
                    if (dupeInstID > 0)
                    {
                        mailTextId = (int)DbMessageTextIdNewDevice.DuplicateInstanceMail_Company;
                    }
                    else
                    {
                        mailTextId = (int)DbMessageTextIdNewDevice.NewInstanceMail_Company;
                    }
                }
                else
                {
                    mailTextId = (int)DbMessageTextIdNewDevice.NewInstanceMail_NoCompany;
                }

                // Bit 8 gates the mail; when it is clear, no mail is sent, no row is added and the
                // method returns null.
                int errFlags = Convert.ToInt32(application["ZTECH_ERR_FLAGS"]);

                //Send new device mail if configured
                if ((errFlags & 8) != 0)
                {
                    MailUtility mu = new MailUtility();

                    // The sixteen values after the text id are positional, and the DB call below
                    // repeats them in the same order so the stored message matches the mail.
                    result = mu.SendMailLocale(true, "", "New Device",
                        mailTextId, productName, machineName, domain,
                        productName, zteTLoc, machineName, domain, ipAddr, fqdn,
                        companyName, deptName, zteWebAddr, zteWebServerUrl + zteWebAddr + zteLoc, compID, deptID);

                    //Add new device message entry to DB if needed
                    if (dbAction == DbMessageAction.Add)
                    {
                        // Sixteen parameters stay under the twenty-parameter limit of
                        // DBAddMessageLocale, which would otherwise throw into the catch below.
                        DBAddMessageLocale(dbHelp, compID, instGuid,
                            "TYPE_NEW_DEVICE", "New Device",
                            mailTextId, productName, machineName, domain,
                            productName, zteTLoc, machineName, domain, ipAddr, fqdn,
                            companyName, deptName, zteWebAddr, zteWebServerUrl + zteWebAddr + zteLoc, compID, deptID);
                    }
                }
            }
            catch (Exception exc)
            {
                //Add New device mail error entry to DB
                DBAddMessageLocale(dbHelp, compID, instGuid,
                    "TYPE_ERROR", "Email",
                    (int)DbMessageTextIdEmail.NewInstanceMail_GeneralException, exc.Message);
            }
            // Null when the flag bit is clear or the failure came before SendMailLocale returned;
            // if only the row insert failed, the mail result is still returned.
            return result;
        }
        #endregion

        #region Grace Period in Days

        /// <summary>
        /// Send grace period license violation mail and logs message entries in db if needed.
        /// </summary>
        public MessageUtility.SendMailLocaleResult SendGracePeriodLicenseMail(IApplicationContents application, DBHelper dbHelp, 
            int instID, string hostName, string ipAddress, string gracePeriod, string licenseType, DbMessageAction dbAction)
        {
            MessageUtility.SendMailLocaleResult result = null;

            try
            {
                string productName = application["PRODUCT_LONG_NAME"].ToString();
                int errFlags = Convert.ToInt32(application["ZTECH_ERR_FLAGS"]);

                // Bit 32 of ZTECH_ERR_FLAGS gates this mail; SendAgentVersionMail tests the same
                // bit.
                if ((errFlags & 32) != 0)
                {
                    MailUtility mu = new MailUtility();
                    // The grace-period value is read from XenAppLicenseManager.Instance at send
                    // time, and hostName fills two positions, as in the DB call below.
                    result = mu.SendMailLocale(true, "", "Licensing",
                        (int)DbMessageTextIdLicensing.GracePeriod_Violation, productName, hostName, hostName,
                        ipAddress, productName, hostName, ipAddress, XenAppLicenseManager.Instance.GracePeriod.ToString());

                    if (dbAction == DbMessageAction.Add)
                    {
                        // A null company id and Guid.Empty store the entry without tying it to a
                        // company or instance; it is a TYPE_WARNING, while the license-exceed
                        // entry is a TYPE_ERROR.
                        DBAddMessageLocale(dbHelp, null, Guid.Empty,
                            "TYPE_WARNING", "Licensing",
                        (int)DbMessageTextIdLicensing.GracePeriod_Violation, productName, hostName, hostName,
                        ipAddress, productName, hostName, ipAddress, XenAppLicenseManager.Instance.GracePeriod.ToString());
                    }

                }
            }
            catch (Exception exc)
            {
                DBAddMessageLocale(dbHelp, null, Guid.Empty,
                    "TYPE_ERROR", "Email",
                    (int)DbMessageTextIdEmail.GracePeriod_GeneralException, exc.Message);
            }
            return result;
        }
        #endregion

        #region Exceed License Violation

        /// <summary>
        /// Send a license exceed violation mail and logs message entries in db if needed
        /// </summary>
        public MessageUtility.SendMailLocaleResult SendExceededStartupLicenseMail(IApplicationContents application, DBHelper dbHelp, 
            int requiredLicenses, int availableLicenses, string licenseType, DbMessageAction dbAction)
        {
            MessageUtility.SendMailLocaleResult result = null;

            try
            {
                string productName = application["PRODUCT_LONG_NAME"].ToString();
                string zteWebAddr;

                // Only a null setting falls back to the resource string here; an empty one is
                // passed through, whereas SendNewInstMail tests for empty.
                if (application["ZTECH_WEB_ADDR"] != null)
                {
                    zteWebAddr = application["ZTECH_WEB_ADDR"].ToString();
                }
                else
                {
                    zteWebAddr = Properties.Resources.MailHelper_UnknownServer;
                }

                int errFlags = Convert.ToInt32(application["ZTECH_ERR_FLAGS"]);
                const int mailTextId = (int)DbMessageTextIdLicensing.StartupLicenceMail;

                // Bit 64 gates this mail; SendUploadErrorEmailLocale tests the same bit.
                if ((errFlags & 64) != 0)
                {
                    MailUtility mu = new MailUtility();

                    result = mu.SendMailLocale(true, "", "Licensing",
                        mailTextId, productName, licenseType, zteWebAddr,
                        requiredLicenses.ToString(), availableLicenses.ToString());

                    if (dbAction == DbMessageAction.Add)
                    {
                        // Stored with the same five parameters as the mail, with both license
                        // counts converted to strings.
                        DBAddMessageLocale(dbHelp, null, Guid.Empty,
                            "TYPE_ERROR", "Licensing",
                            mailTextId, productName, licenseType, zteWebAddr,
                            requiredLicenses.ToString(), availableLicenses.ToString());
                    }

                }
            }
            catch (Exception exc)
            {
                DBAddMessageLocale(dbHelp, null, Guid.Empty,
                    "TYPE_ERROR", "Email",
                    (int)DbMessageTextIdEmail.StartupLicenceMail_GeneralException, exc.Message);
            }
            return result;
        }
        #endregion

        #region Agent Version

        /// <summary>
        /// Mails the agent version and remote address when bit 32 of ZTECH_ERR_FLAGS is set. Unlike
        /// the other senders, it takes HttpApplicationState, returns nothing and adds no message
        /// row on success.
        /// </summary>
        public void SendAgentVersionMail(HttpApplicationState application, DBHelper dbHelp, string remoteIP, string version)
        {
            try
            {
                string productName = application["PRODUCT_LONG_NAME"].ToString();
                
                string zteWebAddr;
                string zteTLoc = (application["SPECT_TOP_LOC"] != null) ? application["SPECT_TOP_LOC"].ToString() : string.Empty;
                if (application["ZTECH_WEB_ADDR"] != null)
                {
                    zteWebAddr = application["ZTECH_WEB_ADDR"].ToString();
                }
                else
                {
                    zteWebAddr = Properties.Resources.MailHelper_UnknownServer;
                }

                int errFlags = Convert.ToInt32(application["ZTECH_ERR_FLAGS"]);
                const int mailTextId = (int)DbMessageTextIdDataUpload.AgentVersion;

                if ((errFlags & 32) != 0)
                {
                    MailUtility mu = new MailUtility();
                    mu.SendMailLocale(true, "", "Data Upload",
                       mailTextId, productName, zteTLoc,
                      zteWebAddr, version, remoteIP);
                }
            }
            catch (Exception exc)
            {
                // Failures use the Email enum's AgentVersion_GeneralException (4), not the
                // DataUpload member of the same name (6).
                DBAddMessageLocale(dbHelp, null, Guid.Empty,
                    "TYPE_ERROR", "Email",
                    (int)DbMessageTextIdEmail.AgentVersion_GeneralException, exc.Message);

            }
        }
        #endregion

        #region Send Error Email

        /// <summary>
        /// Mails an upload message by caller-given text id and parameters, and can attach a copy of
        /// the payload file. It sends only when isError is true or bit 1 of ZTECH_DEBUG_FLAGS is
        /// set, and bit 64 of ZTECH_ERR_FLAGS is also set.
        /// </summary>
        public MessageUtility.SendMailLocaleResult SendUploadErrorEmailLocale(IApplicationContents application, DBHelper dbHelp, 
            int textId, object[] parameters, string path, bool isError)
        {
            MessageUtility.SendMailLocaleResult result = null;

            try
            {
                int debugMode = Convert.ToInt32(application["ZTECH_DEBUG_FLAGS"]);

                //Send email if error, or if original payload debug is on
                if (isError || (debugMode & 1) != 0)
                {
                    int errFlags = Convert.ToInt32(application["ZTECH_ERR_FLAGS"]);
                    if ((errFlags & 64) != 0)
                    {
                        // Stays empty unless a copy is made; the empty string is what
                        // SendMailLocale receives when nothing is attached.
                        string redirectPath = string.Empty;
                        string copyPath;

                        // A copy is attached only when the path is non-empty and bit 2 of
                        // ZTECH_ERR_FLAGS is set.
                        if (!string.IsNullOrEmpty(path) && (errFlags & 2) != 0)
                        {
                            // GetTempFileName creates an empty, uniquely named .tmp file. Its stem
                            // is reused with a .zpd extension, so tmp4F2.tmp becomes tmp4F2.zpd,
                            // and the .tmp is deleted. File.Copy throws if the .zpd name already
                            // exists.
                            copyPath = System.IO.Path.GetTempFileName();
                            redirectPath = copyPath.Substring(0, copyPath.LastIndexOf(".")) + ".zpd";
                            System.IO.File.Delete(copyPath);
                            System.IO.File.Copy(path, redirectPath);
                        }

                        MailUtility mu = new MailUtility();
                        result = mu.SendMailLocale(false, redirectPath, "Data Upload", textId, parameters);

                        // The copy exists only for the send, so it is deleted once SendMailLocale
                        // returns.
                        if (!String.IsNullOrEmpty(redirectPath))
                        {
                            System.IO.File.Delete(redirectPath);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                DBAddMessageLocale(dbHelp, null, Guid.Empty,
                    "TYPE_ERROR", "Email",
                    (int)DbMessageTextIdEmail.Loader_CannotSendUploadEmail, exc.Message);
            }
            return result;
        }
        #endregion

        #region Add Message DB

        /// <summary>
        /// Adds a message to the database using localized text.
        /// </summary>
        public int? DBAddMessageLocale(DBHelper dbHelp, int? compID, Guid inst, string type, string source, int textId, params object[] parameters)
        {
            // Both arrays have MAX_PARAM_COUNT + 1 slots, but only indexes 0 to 19 are sent. Slots
            // past parameters.Length stay null with length 0 and go to DataUtility.MP that way.
            object[] texts = new object[MAX_PARAM_COUNT + 1];
            int[] lengths = new int[MAX_PARAM_COUNT + 1];
            int sourceLength, typeLength;

            /*
               * TEMPORARY FIX until we add a field to message table to use for DB duplicate identification
               * DB is using type_source as a primary key for identifying whether message entry is duplicate
               * So, if we exceed maximum length we get an exception
               * If we truncate here, we have a problem because, we will be comparing only the first part of 
               * source and not entire source
               * NOTE: If you change the MAX_SOURCE_LENGTH here, you must change the current length of the type_source column
               * in the DB table core_message_t
               */

            sourceLength = (source.Length > MAX_SOURCE_LENGTH) ? MAX_SOURCE_LENGTH : source.Length;

            // Type and source are cut to their column limits, so a 95-character source keeps its
            // first 80 characters; a null type or source throws on Length.
            typeLength = (type.Length > MAX_TYPE_LENGTH) ? MAX_TYPE_LENGTH : type.Length;

            // More than twenty parameters throws IndexOutOfRangeException before any database
            // call; exactly twenty is allowed, and a null array throws on Length.
            if (parameters.Length > MAX_PARAM_COUNT)
            {
                System.IndexOutOfRangeException ex = new System.IndexOutOfRangeException(
                    string.Format(Properties.Resources.DbUtility_ExceedMaxMessageParams, MAX_PARAM_COUNT));
                throw ex;
            }

            //First handle varchar params
            for (int i = 0; i < parameters.Length; i++)
            {
                // A null parameter is stored as an empty string. Other values use ToString and are
                // cut to 4000 characters, and each declared parameter size is the resulting
                // length.
                string param = (parameters[i] != null) ? parameters[i].ToString() : "";
                if (param.Length > MAX_PARAM_LENGTH)
                {
                    param = param.Substring(0, MAX_PARAM_LENGTH);
                }
                texts[i] = param;
                lengths[i] = (texts[i] as String).Length;
            }

            // @param_count carries the caller's count, not 20. The return value is converted with
            // as int?, so any non-int result such as DBNull gives null rather than throwing.
            return dbHelp.ExecuteReturnParam("core_message_add_message_params",
                DataUtility.MP("@compid", SqlDbType.Int, 0, compID),
                DataUtility.MP("@inst_guid", SqlDbType.NVarChar, 50, inst.ToString()),
                DataUtility.MP("@type", SqlDbType.NVarChar, MAX_TYPE_LENGTH, type.Substring(0, typeLength)),
                DataUtility.MP("@source", SqlDbType.NVarChar, MAX_SOURCE_LENGTH, source.Substring(0, sourceLength)),
                DataUtility.MP("@textid", SqlDbType.Int, 0, textId),
                DataUtility.MP("@param_count", SqlDbType.Int, 0, parameters.Length),
                DataUtility.MP("@text_param_0", SqlDbType.NVarChar, lengths[0], texts[0]),
                DataUtility.MP("@text_param_1", SqlDbType.NVarChar, lengths[1], texts[1]),
                DataUtility.MP("@text_param_2", SqlDbType.NVarChar, lengths[2], texts[2]),
                DataUtility.MP("@text_param_3", SqlDbType.NVarChar, lengths[3], texts[3]),
                DataUtility.MP("@text_param_4", SqlDbType.NVarChar, lengths[4], texts[4]),
                DataUtility.MP("@text_param_5", SqlDbType.NVarChar, lengths[5], texts[5]),
                DataUtility.MP("@text_param_6", SqlDbType.NVarChar, lengths[6], texts[6]),
                DataUtility.MP("@text_param_7", SqlDbType.NVarChar, lengths[7], texts[7]),
                DataUtility.MP("@text_param_8", SqlDbType.NVarChar, lengths[8], texts[8]),
                DataUtility.MP("@text_param_9", SqlDbType.NVarChar, lengths[9], texts[9]),
                DataUtility.MP("@text_param_10", SqlDbType.NVarChar, lengths[10], texts[10]),
                DataUtility.MP("@text_param_11", SqlDbType.NVarChar, lengths[11], texts[11]),
                DataUtility.MP("@text_param_12", SqlDbType.NVarChar, lengths[12], texts[12]),
                DataUtility.MP("@text_param_13", SqlDbType.NVarChar, lengths[13], texts[13]),
                DataUtility.MP("@text_param_14", SqlDbType.NVarChar, lengths[14], texts[14]),
                DataUtility.MP("@text_param_15", SqlDbType.NVarChar, lengths[15], texts[15]),
                DataUtility.MP("@text_param_16", SqlDbType.NVarChar, lengths[16], texts[16]),
                DataUtility.MP("@text_param_17", SqlDbType.NVarChar, lengths[17], texts[17]),
                DataUtility.MP("@text_param_18", SqlDbType.NVarChar, lengths[18], texts[18]),
                DataUtility.MP("@text_param_19", SqlDbType.NVarChar, lengths[19], texts[19])) as int?;
        }
        #endregion

        #region CONST Definitions
        /// <summary>
        /// These values are the text ids that are mailed and stored, so changing one changes which
        /// text a caller gets.
        /// </summary>
        enum DbMessageTextIdNewDevice
        {
            NewInstanceMail_Company = 1,
            NewInstanceMail_NoCompany = 2,
            DuplicateInstanceMail_Company = 3
        }

        /// <summary>
        /// Members after the first count up from 1, so AgentVersion is 5 and
        /// Loader_PayloadErrorMailReport is 16; inserting a member shifts every later id.
        /// </summary>
        enum DbMessageTextIdDataUpload
        {
            SaveDataPayload_InvalidDataUploadPayload_MissingInstanceInfo = 1,
            SaveDataPayload_DataUploadFailure_BadSPECT_LOADER_PATH,
            SaveDataPayload_DataUploadFailure_BadErrorSavingPayload,
            SaveDataPayload_DataUploadFailure_GenericException,
            AgentVersion,
            AgentVersion_GeneralException,

            Loader_BulkLoadOnly,
            Loader_BulkLoadOnlyAndLicenseFailure,
            Loader_GenericException,
            Loader_FileErrorMailReport,
            Loader_PresentationServerSupportNotAvailable,
            Loader_EndpointSupportNotAvailable,
            Loader_ErrorLoadingPayloadGenericContinue,

            Sql_IncompatibleAgentVersion,

            Loader_LicenseErrorMailReport,
            Loader_PayloadErrorMailReport
        }

        /// <summary>
        /// Text ids for the failure rows written from the catch blocks; for example,
        /// Loader_CannotSendUploadEmail is 5 by counting up from 1.
        /// </summary>
        enum DbMessageTextIdEmail
        {
            NewInstanceMail_GeneralException = 1,
            GracePeriod_GeneralException,
            StartupLicenceMail_GeneralException,
            AgentVersion_GeneralException,
            Loader_CannotSendUploadEmail,
            OpAlertMail_GeneralException,
            OpAlertMail_UnknownOpAlertID
        }

        /// <summary>
        /// StartupLicenceMail is 2 by counting up from 1, and it is the text for both the
        /// license-exceed mail and its TYPE_ERROR row.
        /// </summary>
        enum DbMessageTextIdLicensing
        {
            GracePeriod_Violation = 1,
            StartupLicenceMail,
            Loader_LicenseAuditFailure
        }
        #endregion
    }
}
