using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using Obrotro.ObtaNo.Data;
using System.Net.Mail;
using Obrotro.ObtaNo.Utility;
using Obrotro.ObtaNo.Web.Properties;

using Obrotro.ObtaNo.BusinessLogic;

namespace Obrotro.ObtaNo.Web
{

    /// <summary>
    /// Class for sending ObtaNo-specific mails.
    /// </summary>
    public class MailHelper
    {
        /// <summary>
        /// Bit flags combined in the DRARORIA_ERR_FLAGS application value and tested with bitwise
        /// AND.
        /// </summary>
        private const int k_ZTERR_SENDCOMERRMAIL = 1;
        private const int k_ZTERR_ATTACHPAYLOAD = 2;
        private const int k_ZTERR_WRITEDBMSG = 4;
        private const int k_ZTERR_NEWINSTMAIL = 8;
        private const int k_ZTERR_SENDBADREADS = 16;
        private const int k_ZTERR_SENDAGENTERRMAIL = 32;
        private const int k_ZTERR_SENDSERVERERRMAIL = 64;

        private const char SERVER_NAME_SPLIT_CHARACTER = ';';
        private const char SERVER_NAME_NAME_VALUE_SPLIT_CHARACTER = '=';
        private const char BROWSER_LANGUAGE_SUBTYPE_SEPARATOR = '-';

        private const String APPLICATION_KEY_CONNECTION = "DRARORIA_CONNECTION";
        private const String APPLICATION_KEY_SERVER_LAST_RESORT = "DRARORIA_AUTOMATED_NAME";
        private const String APPLICATION_KEY_FULL_NAME = "PRODUCT_LONG_NAME";
        private const String APPLICATION_KEY_ERROR_FLAGS = "DRARORIA_ERR_FLAGS";

        private const String CONNECTION_KEY_DATA_SOURCE = "Data Source";

        private const String SPROC_GET_PARAMETERS_FOR_MESSAGE = "core_message_get_message_text_parameters";

        private const String ROW_KEY_PARAMETER_POSITION = "param_position";
        private const String ROW_KEY_PARAMETER_VALUE = "param_value";

        private const String SERVER_LOCAL = "(local)";
        private const String SERVER_DOT_LOCAL = ".";

        private const int MAIL_SEND_SUCCESS = 0;
        private const int MAIL_SEND_FAILED = 1;

        private DBUtility m_dbUtility = null;

        private DBHelper m_dbHelper = null;

        public MailHelper()
        {
        }

        /// <summary>
        /// Sends an error mail.
        /// </summary>
        /// <param name="instGuid">Device from which the data originates. Provided only for reference.</param>
        /// <param name="companyName">Name of the company where the device resides. Provided only for reference.</param>
        /// <param name="attachment">Attachment that is sent only if the error flags allow attaching the payload.</param>
        /// <param name="isClientError">True if the error originates from a client, false if from the server.</param>
        /// <param name="source">The DbMessageSource that should be used as the Source column value in the Messages table.</param>
        /// <param name="textId">DbText id that the message content should be taken from.</param>
        /// <param name="parameters">A variable-size list of strings to be used for string substitution.</param>
        /// <returns>The body of the sent mail, or null if no mail was sent.</returns>
        public string SendErrMailLocale(string instGuid, string companyName, string attachment, bool isClientError, string source, int textId, params object[] parameters)
        {
            return SendErrMailLocale(instGuid, EntityManager.Instance.GetCompany(companyName).CompID,
                attachment, isClientError, source, textId, parameters);
        }

        public string SendErrMailLocale(string instGuid, int? compId, string attachment, bool isClientError, string source, int textId, params object[] parameters)
        {
            // The flags are already narrowed to this error's origin, so the test below means
            // mailing is enabled for a client or a server error as appropriate.
            int flags = GetFlags(isClientError);

            MessageUtility.SendMailLocaleResult result = null;

            if ((flags & k_ZTERR_WRITEDBMSG) != 0)
            {
                DBUtility dbUtility = new DBUtility();
                dbUtility.DBAddMessageLocale(compId, ConvertStringToGuidSafe(instGuid), DbMessageType.Error, source, textId, parameters);
            }

            if ((flags & (k_ZTERR_SENDSERVERERRMAIL | k_ZTERR_SENDAGENTERRMAIL)) != 0)
            {
                // The payload is attached only when the attach bit is set; otherwise an empty
                // string is passed in its place.
                string actual_attachment = ((flags & k_ZTERR_ATTACHPAYLOAD) == 0) ? string.Empty : attachment;

                MailUtility mu = new MailUtility();
                result = mu.SendMailLocale(false, new string[] { actual_attachment }, source, textId, parameters);
            }

            // Returns null when mailing is disabled for this origin, even if the message was
            // written to the database.
            return (result == null) ? null : result.Body;
        }

        private Guid ConvertStringToGuidSafe(string guidRepresentation)
        {
            // new Guid() is Guid.Empty. It is returned for null, empty or unparsable input.
            Guid retVal = new Guid();
            if (!string.IsNullOrEmpty(guidRepresentation))
            {
                try
                {
                    retVal = new Guid(guidRepresentation);
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        public int GetCompanyIdFromName(string name)
        {
            return EntityManager.Instance.GetCompany(name).CompID;
        }

        private static int GetFlags(bool isClientError)
        {
            // mask off the client or server flag
            int flags = (int)AppUtility.GetApplicationVar(APPLICATION_KEY_ERROR_FLAGS);

            if (isClientError)
                flags &= ~k_ZTERR_SENDSERVERERRMAIL;
            else
                flags &= ~k_ZTERR_SENDAGENTERRMAIL;

            return flags;
        }

        private int ErrorFlags
        {
            get { return Convert.ToInt32(this.ApplicationConfiguration[MailHelper.APPLICATION_KEY_ERROR_FLAGS]); }
        }

        private string ApplicationName
        {
            get { return this.ApplicationConfiguration[MailHelper.APPLICATION_KEY_FULL_NAME] as string; }
        }

        private System.Web.HttpApplicationState ApplicationConfiguration
        {
            get { return HttpContext.Current.Application; }
        }

        /// <summary>
        /// Retrieves the host name of the database server from the application configuration.
        /// </summary>
        private string ServerName
        {
            get
            {
                Dictionary<string, string> connectionMap = new Dictionary<string, string>();

                // read connection string from global.aspx application
                string connectionString = this.ApplicationConfiguration[MailHelper.APPLICATION_KEY_CONNECTION] as string;

                // parse connection string into pairs and load into dictionary
                string[] parameterList = connectionString.Split(SERVER_NAME_SPLIT_CHARACTER);
                foreach (string parameter in parameterList)
                {
                    string[] nameValue = parameter.Split(SERVER_NAME_NAME_VALUE_SPLIT_CHARACTER);
                    connectionMap.Add(nameValue[0].Trim(), nameValue[1]);
                }

                // extract data source value from dictionary and send it back to caller
                {
                    // The key must match "Data Source" exactly.
                    string dataSource = connectionMap[MailHelper.CONNECTION_KEY_DATA_SOURCE];
                    // A local alias is replaced with this machine's name, or with the configured
                    // name if the machine name is empty.
                    if (string.IsNullOrEmpty(dataSource) || (dataSource == MailHelper.SERVER_LOCAL) || (dataSource == MailHelper.SERVER_DOT_LOCAL))
                    {
                        dataSource = System.Environment.MachineName;
                        if (string.IsNullOrEmpty(dataSource))
                            dataSource = this.ApplicationConfiguration[MailHelper.APPLICATION_KEY_SERVER_LAST_RESORT] as string;
                    }

                    Console.WriteLine(string.Format(Web.Properties.Web.MailUtility_UnableToGetHostName, dataSource));


                    return dataSource;
                }
            }
        }

        private string ConnectionString
        {
            get { return this.ApplicationConfiguration[MailHelper.APPLICATION_KEY_FULL_NAME] as string; }
        }

        private DBUtility DbUtility
        {
            get
            {
                // instantiate object of first reference
                if (m_dbUtility == null)
                {
                    m_dbUtility = new DBUtility();
                }

                return m_dbUtility;
            }
        }

        public DBHelper DbConnection
        {
            get
            {
                if (null == m_dbHelper)
                {
                    // note: despite of the name, SqlHelper object is not DB connection
                    m_dbHelper = new DBHelper();
                }

                return m_dbHelper;
            }
        }

        public string PreferredBrowserLanguage
        {
            get
            {
                // Two-letter code of the current thread's UI culture, for example "de" for de-DE.
                return System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            }
        }

        public void SendMailAndRecordDbMessageLocale(
            string severity,
            int? compid,
            string instGuid,
            bool htmlBody,
            string source,
            int textId,
            object[] parameters,
            string attachment)
        {
            // record a db message
            DbUtility.DBAddMessageLocale(compid, ConvertStringToGuidSafe(instGuid), severity, source, textId, parameters);

            // resolve dbtext
            string bodyText = "";
            try
            {
                bodyText = DbUtility.GetDbTextLocale(source, textId, PreferredBrowserLanguage);
                // On a FormatException the unformatted template is kept. Other exceptions from the
                // lookup propagate.
                bodyText = string.Format(bodyText, parameters); // insert parameter values
            }
            catch (FormatException)
            {
                // keep the text without parameter values
            }

            // make sure there are two lines
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(bodyText, @"([^\r\n]*)[\r\n]+(.+)", System.Text.RegularExpressions.RegexOptions.Singleline);
            if (!match.Success)
            {
                throw new FormatException(string.Format(Web.Properties.Web.MailUtility_MailMessageTextHasOnlyOneLine, textId, bodyText));
            }
            string subject = match.Groups[1].Value;
            string body = match.Groups[2].Value;

            MailUtility mu = new MailUtility();
            mu.SendMail(subject, body, htmlBody, attachment);
        }

        public void SendAdminMailLocale(string severity, string instGuid, int? compid, string source, int textId, object[] parameters, bool isClientError)
        {
            int flags = GetFlags(isClientError);

            // In this overload the database message is recorded only when mailing is enabled for
            // the error's origin.
            if ((flags & (k_ZTERR_SENDSERVERERRMAIL | k_ZTERR_SENDAGENTERRMAIL)) != 0)
            {
                SendMailAndRecordDbMessageLocale(severity, compid, instGuid, false, source, textId, parameters, null);
            }
        }

        public void SendAdminMailLocale(bool htmlBody, string[] attachments, string source, int textId, bool isClientError, params object[] parameters)
        {
            if ((GetFlags(isClientError) & (k_ZTERR_SENDSERVERERRMAIL | k_ZTERR_SENDAGENTERRMAIL)) != 0)
            {
                MailUtility mu = new MailUtility();
                mu.SendMailLocale(htmlBody, attachments, source, textId, parameters);
            }
        }

        /// <summary>
        /// Example: "en-US" gives "en". A name without a dash throws FormatException.
        /// </summary>
        private string GeneralizedLanguage(string fullname)
        {
            string backoff = fullname;
            int PositionOfDash = backoff.IndexOf(BROWSER_LANGUAGE_SUBTYPE_SEPARATOR);
            if (PositionOfDash != -1)
            {
                backoff = backoff.Substring(0, PositionOfDash);
            }
            else
            {
                throw new System.FormatException(string.Format(Web.Properties.Web.MailUtility_CannotGeneralizeLanguageNoDash, fullname));
            }
            return backoff;
        }
    }
}
