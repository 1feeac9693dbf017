using System;
using System.Resources;

using Obrotro.ObtaNo.Data;

using RSshAppLib;

namespace Obrotro.ObtaNo.Utility
{
	/// <summary>
	/// MessageHelper provides Utility methods for sending out multi-lingual
	/// Mail and Database messages. 
	/// The message strings are retrieved from the SQL Resource manager.
	/// </summary>
	public sealed class MessageHelper
	{ 
		#region Member Variables

	    private string _connectionString;
	    /// <summary>
	    /// Settings are read from this object; while it is null, every setting falls back to its
	    /// default.
	    /// </summary>
	    private IApplicationContents _application;
        private const string k_TwoLetterEnglish = "en";

		#endregion

		#region Methods

		public MessageHelper() {}

        public IApplicationContents Application
        {
            get { return _application; }
            set { _application = value; }
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

	    private string ErrorMailLanguage
        {
            // This falls back to English when the setting is absent or empty. A one-character
            // value throws ArgumentOutOfRangeException, which the callers below wrap.
            get { return GetApplicationString("ZTECH_AUTOMATED_LANGUAGE", k_TwoLetterEnglish).Substring(0,2); }
        }

        /// <summary>
        /// Sends the job success E mail.
        /// </summary>
        /// <param name="toAddress">To address.</param>
        /// <param name="fromAddress">From address.</param>
        /// <param name="source">The source.</param>
        /// <param name="textId">The text id.</param>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="productName">Name of the product.</param>
        public string SendJobSuccessMail(string toAddress, string fromAddress, string source, int textId,
            string jobName, string serverName, string productName)
        {
            string retval = string.Empty;
            try
            {
                // An empty toAddress sends nothing and returns an empty string, while a null one
                // throws. The mail itself goes to the recipient MailUtility reads from
                // configuration.
                if (toAddress.Length > 0)
                {
                    // Template placeholders {0} to {2} take jobName, serverName and productName in
                    // that order.
                    string[] sendMailLocaleParams = new string[] { jobName, serverName, productName };
                    MessageUtility.SendMailLocaleResult sendMailLocaleResult = MessageUtility.GetFormattedMessage(source, textId,
                         ErrorMailLanguage, _connectionString, sendMailLocaleParams);
                    MailUtility mailUtility = new MailUtility();
                    mailUtility.SendMail(sendMailLocaleResult.Subject, sendMailLocaleResult.Body);

                    // The message is formatted a second time in English, so the returned body is
                    // English whatever language was mailed. An English template must therefore
                    // exist for the same textId.
                    sendMailLocaleResult = MessageUtility.GetFormattedMessage(source, textId,
                         k_TwoLetterEnglish, _connectionString, sendMailLocaleParams);

                    retval = sendMailLocaleResult.Body;
                }
            }
            catch (Exception ex)
            {
                // Every failure is rethrown as a plain Exception with the same message, and the
                // original is kept as InnerException.
                throw new Exception(ex.Message,ex);
            }

            return retval;
        } // SendJobSuccessMail

        /// <summary>
        /// Sends the job err mail.
        /// </summary>
        /// <param name="toAddress">To address.</param>
        /// <param name="fromAddress">From address.</param>
        /// <param name="source">The source.</param>
        /// <param name="textId">The text id.</param>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="productName">Name of the product.</param>
        /// <param name="gotoStep">The goto step.</param>
        /// <param name="errNum">The err num.</param>
        /// <param name="errDesc">The err desc.</param>
         public string SendJobErrMail(string toAddress, string fromAddress, string source, int textId,
            string jobName, string serverName, string productName, string gotoStep, string errNum, string errDesc)
         {
             string retval = string.Empty;
             try
             {
                 if (toAddress.Length > 0)
                 {
                     // Placeholders {0} to {5} take jobName, serverName, productName, gotoStep,
                     // errNum and errDesc in that order.
                     string[] sendMailLocaleParams = new string[] { jobName, serverName, productName,
                                                    gotoStep, errNum, errDesc };
                     MessageUtility.SendMailLocaleResult sendMailLocaleResult = MessageUtility.GetFormattedMessage(source, textId,
                         ErrorMailLanguage, _connectionString, sendMailLocaleParams);
                     MailUtility mailUtility = new MailUtility();
                     mailUtility.SendMail(sendMailLocaleResult.Subject, sendMailLocaleResult.Body);

                     sendMailLocaleResult = MessageUtility.GetFormattedMessage(source, textId,
                         k_TwoLetterEnglish, _connectionString, sendMailLocaleParams);

                     retval = sendMailLocaleResult.Body;
                 }
             }
             catch (Exception ex)
             {
                 throw new Exception(ex.Message, ex);
             }
             return retval;
         }//SendJobErrMail

         /// <summary>
         /// Sends the error payload mail.
         /// </summary>
         /// <param name="toAddress">To address.</param>
         /// <param name="fromAddress">From address.</param>
         /// <param name="attachment">The attachment.</param>
         /// <param name="source">The source.</param>
         /// <param name="textId">The text id.</param>
         /// <param name="serverName">Name of the server.</param>
         /// <param name="error">The error.</param>
         /// <param name="HTTPEnv">The HTTP env.</param>
         /// <param name="qsInfo">The qs info.</param>
         public string SendPayloadErrMail(string toAddress, string fromAddress, string attachment,
             string source, int textId, string serverName, string error, string HTTPEnv, string qsInfo)
         {
             string retval = string.Empty;
             try
             {
                 if (toAddress.Length > 0)
                 {
                     // Placeholders {0} to {3} take serverName, error, HTTPEnv and qsInfo in that
                     // order.
                     string[] sendMailLocaleParams = new string[] { serverName, error, HTTPEnv, qsInfo };
                     MessageUtility.SendMailLocaleResult sendMailLocaleResult = MessageUtility.GetFormattedMessage(source,
                         textId, ErrorMailLanguage, _connectionString, sendMailLocaleParams);
                     MailUtility mailUtility = new MailUtility();
                     // A null or empty attachment sends the mail without a file.
                     mailUtility.SendMail(sendMailLocaleResult.Subject, sendMailLocaleResult.Body, false, attachment);

                     sendMailLocaleResult = MessageUtility.GetFormattedMessage(source,
                         textId, k_TwoLetterEnglish, _connectionString, sendMailLocaleParams);

                     retval = sendMailLocaleResult.Body;
                 }
             }
             catch (Exception ex)
             {
                 throw new Exception(ex.Message, ex);
             }
             return retval;
         }//SendPayloadErrMail

         #region Private Methods

         /// <summary>
         /// Gets the application string.
         /// </summary>
         /// <param name="varName">Name of the var.</param>
         /// <param name="defValue">The def value.</param>
         private string GetApplicationString(string varName, string defValue)
		{
			string sValue = "";

			try
			{
                // Any failure while reading, including a null entry whose ToString throws, is
                // swallowed and the default is used.
                if ((Application != null))
				{
					sValue = Application[varName].ToString();
                }
			}
			catch {}
			
			// An empty value is treated like a missing one.
			if ((sValue == null) || (sValue.Length == 0))
			{
				sValue = defValue;
			}
			
			return sValue;
		} // End method

		#endregion

		#endregion
	} // End class MessageHelper
} // End namespace
