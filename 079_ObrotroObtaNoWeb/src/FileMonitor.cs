using System;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Logs File Monitor errors and mails them to administrators. When mailing fails, the failure
    /// is logged under the Email source with message id 6 or 7.
    /// </summary>
    public class FileMonitor
    {
        #region MessageIds
        // 7:  [File Monitor] Failed to send the File Monitor email due to a missing resource 
        // 6:  [File Monitor] Failed to send the File Monitor email due to an error
        #endregion
        #region WSUS

        /// <summary>
        /// Attempts to get an error message using System.ComponentModel.Win32Exception.
        /// This will return the error message if a valid WIN32 error code is passed in.
        /// This manipulates the input string.
        /// </summary>
        /// <param name="errorText">Must be an integer value.</param>
        private static void GetSCODEMessageText(ref string errorText)
        {
            int errorCode = 0;
            try
            {
                // On a parse failure errorCode stays 0, and the text is still replaced with the
                // system message for code 0.
                int.TryParse(errorText, out errorCode);
                System.ComponentModel.Win32Exception win32Error = new System.ComponentModel.Win32Exception(errorCode);
                // Example: "5" becomes the system message text followed by ", [" plus the
                // localized label and "5]".
                errorText = win32Error.Message.ToString() + ", [" + Web_UI.FileMonitor_SystemErrorCode + errorCode + "]";
            }
            catch
            {
                // just return the error code at this point
            }

        }

        #endregion

        #region logging / email

        /// <summary>
        /// parameters must hold at least one element. The last one is treated as a possible error
        /// code and is overwritten in the caller's array.
        /// </summary>
        public static int? Record(int? compId, int textId, object[] parameters)
        {
            // zero is valid
            string sz_id = parameters[parameters.Length - 1].ToString();
            if (ConvertUtility.IsNumeric(sz_id))
            {
                // attempt to resolve it to WIN32 error message
                GetSCODEMessageText(ref sz_id);

                // need the text not the id in the log
                parameters[parameters.Length - 1] = sz_id;
            }

            DBUtility db = new DBUtility();

            return db.DBAddMessageLocale(compId, Guid.Empty, DbMessageType.Error, DbMessageSource.FileMonitor, textId, parameters);
        }

        public static void SendFileMonitorEmail(int? compId, string deviceName, int textId, object[] parameters)
        {
            // this will hold the to send the warning message - on failure to send email if we can
            int errsToSend = 0;
            object[] errMsgParms = null;

            try
            {
                // zero is valid
                string sz_id =  parameters[parameters.Length - 1].ToString();
                if (ConvertUtility.IsNumeric(sz_id))
                {
                    // attempt to resolve it to WIN32 error message
                    GetSCODEMessageText(ref sz_id);

                    // need the text not the id
                    parameters[parameters.Length - 1] = sz_id;
                }

                // get localized text template for message
                DBUtility db = new DBUtility();
                // The configured language must be at least two characters long. Only the leading
                // code is used, for example "en" from "en-US".
                string prefLang = AppUtility.GetApplicationString("DRARORIA_AUTOMATED_LANGUAGE").Substring(0, 2);
                string template = db.GetDbTextLocale(DbMessageSource.FileMonitor, textId, prefLang);

                // handle send errors messages in an exception block
                string msgBody = "";
                // If the placeholders don't match the parameters, the body stays empty. Mail is
                // still sent whenever a template was found.
                try { msgBody = string.Format(@template, parameters); }
                catch (FormatException) { }
                if (!string.IsNullOrEmpty(template))
                {
                    // pass product name, device, message body and messages page link
                    MailHelper mh = new MailHelper();
                    mh.SendAdminMailLocale (false, new string[0], DbMessageSource.FileMonitor, 0, true,
                        AppUtility.GetApplicationString("PRODUCT_LONG_NAME"),
                        deviceName,
                        msgBody,
                        UrlUtility.MakeSiteRequestTop("ops/maint/messages.aspx"));
                }
                else // send failure error
                {
                    // Message 7 means the text template was missing.
                    errsToSend = 7;
                    errMsgParms = new object[] { textId };
                }
            }
            catch (Exception ex)
            {
                // send failed
                errsToSend = 6;
                string exMsg = ex.Message;
                if (ex.InnerException != null)
                    exMsg += " " + ex.InnerException.Message;

                errMsgParms = new object[] { exMsg, textId };
            }
            finally
            {
                // Runs after both failure paths. It logs one Email-source error only when id 6 or
                // 7 was chosen; 0 means nothing to report.
                if (errsToSend > 0)
                {
                    DBUtility db = new DBUtility();
                    db.DBAddMessageLocale(compId, Guid.Empty, DbMessageType.Error, DbMessageSource.Email, errsToSend, errMsgParms);
                }
            }
        }

        #endregion
    }
}
