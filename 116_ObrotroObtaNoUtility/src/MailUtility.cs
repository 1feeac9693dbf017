/*
 * Sends SMTP mail whose server, port, sender and default recipient come from application settings,
 * with fallback values when a setting is missing or empty. Every SendMail overload either takes a
 * MailMessage or builds one, and all of them end in SendEmailMessage. SendEmailMessage opens a new
 * SmtpClient from SmtpServer and SmtpPort, sends the message and then disposes it. Settings are
 * read again on every property access, so each call uses the current configuration. SendMailLocale
 * first turns a source and text id into a localized subject and body through
 * MessageUtility.GetFormattedMessage, then mails them to the error address.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using Obrotro.ObtaNo.Utility.Properties;

using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Configuration;

namespace Obrotro.ObtaNo.Utility
{
	/// <summary>
	/// Class provides mail utility functions for sending mail.
	/// </summary>
	public sealed class MailUtility
	{
        #region Constants

		public MailUtility()
		{
		}

		/// <summary>
		/// Each k_ZTERR_ value is a distinct single bit (1, 2, 4 up to 64), so several can be OR-ed
		/// into one int and tested with &amp;.
		/// </summary>
		public const int k_ZTERR_SENDCOMERRMAIL		= (1 << 0);
		public const int k_ZTERR_ATTACHPAYLOAD 		= (1 << 1);
		public const int k_ZTERR_WRITEDBMSG			= (1 << 2);
		public const int k_ZTERR_NEWINSTMAIL		= (1 << 3);
		public const int k_ZTERR_SENDBADREADS		= (1 << 4);
		public const int k_ZTERR_SENDAGENTERRMAIL 	= (1 << 5);
		public const int k_ZTERR_SENDSERVERERRMAIL 	= (1 << 6);

		/// <summary>
		/// The debug flags reuse bit positions 0 and 2, so k_ZTDEBUG_SENDMAIL equals
		/// k_ZTERR_SENDCOMERRMAIL and k_ZTDEBUG_WRITEDBMSG equals k_ZTERR_WRITEDBMSG; one int
		/// holding both sets cannot tell them apart.
		/// </summary>
		public const int k_ZTDEBUG_SENDMAIL = (1 << 0);

		public const int k_ZTDEBUG_WRITEDBMSG = (1 << 2);

        private const string k_TwoLetterEnglish = "en";

        #endregion

        #region Properties

		public string ObtaNoServerName {
			get {
				return GetApplicationString("ZTECH_WEB_ADDR", Resources.MailUtility_MissingESServerName);
			}
		}

		public string ErrorMailLanguage {
			get {
				// This uses the throwing overload, so a missing or empty ZTECH_AUTOMATED_LANGUAGE
				// raises MissingApplicationConfigurationKeyException. The value is cut to its
				// first two characters, e.g. "en-US" becomes "en", and a one-character value
				// throws ArgumentOutOfRangeException.
				return GetApplicationString("ZTECH_AUTOMATED_LANGUAGE").Substring(0,2);
			}
		}

		public string ErrorMailAddress {
			get {
				return GetApplicationString("ZTECH_WEBERROR_EMAIL", "#MSG-webadmin@company.example");
			}
		}

		public string SupportMailAddress {
			get {
				return GetApplicationString("ZTECH_SUPPORT_EMAIL", "#MSG-support@company.example");
			}
		}

		public string AutomatedMailAddress {
			get {
				return GetApplicationString("ZTECH_AUTOMATED_EMAIL", "#MSG-support@company.example");
			}
		}

       public string AutomatedMailName
       {
           get
           {
               return GetApplicationString("ZTECH_AUTOMATED_NAME", "ObtaNo Server");
           }
       }

		public string SmtpServer {
			get {
				return GetApplicationString("SMTP_SERVER_ADDR", "localhost");
			}
		}

		public int SmtpPort {
			get {
				// Parsed on every read; an unset key gives 25, while a non-numeric setting throws
				// FormatException.
				return Int32.Parse(GetApplicationString("SMTP_SERVER_PORT", "25"));
			}
		}

        #endregion

        #region Static Methods

		public static bool IsValidEmail(string address)
		{
			string trimAddress = address.Trim();
			Regex regexMail = new Regex(@"^(.)+\@([^\.][\s\S]*)\.([\w:]{2,})$");
			if (!regexMail.IsMatch(trimAddress))
			{
				return false;
			}
			return true;
		}
        #endregion

        #region Methods


        public void SendMail(MailMessage mail)
		{
			// SendEmailMessage disposes the message after sending, so the caller must not reuse
			// it.
			SendEmailMessage(mail);
		} // End method


		public void SendMail(string subject, string body)
		{
			SendMail(subject, body, false, string.Empty);
		} // End method

		public void SendMail(string subject, string body, bool htmlBody)
		{
			SendMail(subject, body, htmlBody, string.Empty);
		} // End method

		public void SendMail(string subject, string body, bool htmlBody, string attachment)
		{
			// Mail goes from AutomatedMailAddress to ErrorMailAddress; a null or empty attachment
			// path adds nothing, otherwise the file at that path is attached.
			MailMessage mail = new MailMessage(AutomatedMailAddress, ErrorMailAddress, subject, body);
			mail.IsBodyHtml = htmlBody;
			if (attachment != null && attachment.Length > 0)
				mail.Attachments.Add(new Attachment(attachment));
			SendEmailMessage(mail);
		} // End method

        public void SendMail(string subject, string body, bool htmlBody, string[] attachments)
        {
            MailMessage mail = new MailMessage(AutomatedMailAddress, ErrorMailAddress, subject, body);
            mail.IsBodyHtml = htmlBody;
            if (attachments != null && attachments.Length > 0)
            {
                // Null or empty entries are skipped one by one, so { "a.log", null } attaches only
                // a.log.
                foreach (string attachment in attachments)
                {
                    if (!string.IsNullOrEmpty(attachment))
                    {
                        mail.Attachments.Add(new Attachment(attachment));
                    }
                }
            }
            SendEmailMessage(mail);
        } // End method

		public void SendMail(string subject, string body, bool htmlBody, string attachment, string toAddress, string fromAddress)
		{
			// Only null selects the configured addresses here; an empty string is handed to
			// MailMessage as given, whereas the Uri overloads treat empty as missing too.
			if (toAddress == null)
				toAddress = ErrorMailAddress;
			if (fromAddress == null)
				fromAddress = AutomatedMailAddress;

			MailMessage mail = new MailMessage(fromAddress, toAddress, subject, body);
			mail.IsBodyHtml = htmlBody;
			if (!String.IsNullOrEmpty(attachment)) {
				mail.Attachments.Add(new Attachment(attachment));
			}
			
			SendEmailMessage(mail);
		} // End method
        public void SendMail(string subject, string body, bool htmlBody, string[] attachments, string toAddress, string fromAddress)
        {
            if (toAddress == null)
            {
                toAddress = ErrorMailAddress;
            }
            if (fromAddress == null)
            {
                fromAddress = AutomatedMailAddress;
            }

            MailMessage mail = new MailMessage(fromAddress, toAddress, subject, body);
            mail.IsBodyHtml = htmlBody;
            if (attachments != null && attachments.Length > 0)
            {
                foreach (string a in attachments)
                {
                    if (!String.IsNullOrEmpty(a))
                    {
                        mail.Attachments.Add(new Attachment(a));
                    }
                }
            }
            SendEmailMessage(mail);
        } // End method
        
        public void SendMail(string subject, Uri bodyUri)
		{
			SendMail(subject, bodyUri, null, null);
		} // End method

		public void SendMail(string subject, Uri bodyUri, string toAddress)
		{
			SendMail(subject, bodyUri, toAddress, null);
		} // End method

		/// <summary>
		/// The body is fetched from bodyUri and is always sent as HTML.
		/// </summary>
		public void SendMail(string subject, Uri bodyUri, string toAddress, string fromAddress)
		{
			if (String.IsNullOrEmpty(toAddress))
				toAddress = ErrorMailAddress;
			if (String.IsNullOrEmpty(fromAddress))
				fromAddress = AutomatedMailAddress;

			using (MailMessage mail = new MailMessage(fromAddress, toAddress)) {
				mail.Subject = subject;
				mail.Body = GetHtmlFromUri(bodyUri);
				mail.IsBodyHtml = true;
				SendEmailMessage(mail);
			}
		} // End method

		private string GetHtmlFromUri(Uri uri)
		{
			// Reads the whole response body as text with StreamReader's default UTF-8 decoding;
			// request or network failures propagate to the caller.
			WebRequest request = WebRequest.Create(uri);
			WebResponse response = request.GetResponse();
			using (Stream stream = response.GetResponseStream()) {
				using (StreamReader sr = new StreamReader(response.GetResponseStream())) {
					return sr.ReadToEnd();
				}
			}
		} // End method

		/// <summary>
		/// Uses the given server and port instead of the configured ones; an empty toAddress sends
		/// nothing, and a send failure is rethrown after the message is disposed.
		/// </summary>
		public static void TestMail(string smtpServer, int smtpServerPort, string toAddress, string fromAddress, string subject, string body)
		{
			if (toAddress.Length > 0)
			{
				MailMessage mail = new MailMessage(fromAddress, toAddress, subject,body);

				SmtpClient client = new SmtpClient(smtpServer, smtpServerPort);
				try {
					client.Send(mail);
				}
				catch (Exception e) {
					throw e;
				}
				finally {
					mail.Dispose();
				}
			}
		} // End method

		private void SendEmailMessage(MailMessage mail)
		{
			// A new SmtpClient is built for every message from the current settings, and the
			// finally block disposes the MailMessage whether or not sending succeeded.
			SmtpClient client = new SmtpClient(SmtpServer, SmtpPort);
				
			try {
				client.Send(mail);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				mail.Dispose();
			}
		} // End method

		public MessageUtility.SendMailLocaleResult SendMailLocale(
			bool htmlBody, string attachment, string source, int textId, params object[] parameters)
		{
			String connectionString = EsConfigurationManager.AppSettings.ConnectionString;
			// The template language comes from ErrorMailLanguage and the connection string from
			// configuration; the result is returned so the caller can reuse the exact subject and
			// body that were mailed.
			MessageUtility.SendMailLocaleResult result = MessageUtility.GetFormattedMessage(source, textId, ErrorMailLanguage, connectionString, parameters);
			SendMail(result.Subject, result.Body, htmlBody, attachment);
			return result;
		} // End method

        public MessageUtility.SendMailLocaleResult SendMailLocale(
            bool htmlBody, string[] attachments, string source, int textId, params object[] parameters)
        {
            String connectionString = EsConfigurationManager.AppSettings.ConnectionString;
            MessageUtility.SendMailLocaleResult result = MessageUtility.GetFormattedMessage(source, textId, ErrorMailLanguage, connectionString, parameters);
            SendMail(result.Subject, result.Body, htmlBody, attachments);
            return result;
        } // End method

        #endregion

        #region Private Methods

		/// <summary>
		/// Lookup for a required setting: a missing or empty value throws
		/// MissingApplicationConfigurationKeyException naming the key.
		/// </summary>
		private string GetApplicationString(string valueName)
		{
			string varName = EsConfigurationManager.AppSettings[valueName];
			if (String.IsNullOrEmpty(varName))
			{
				throw new MissingApplicationConfigurationKeyException(valueName);
			}
			return varName;
		} // End method

		private string GetApplicationString(string valueName, string defaultValue)
		{
			string varName = EsConfigurationManager.AppSettings[valueName];
			// An empty setting counts as missing and yields defaultValue.
			if (!String.IsNullOrEmpty(varName)) return varName;
			return defaultValue;
		} // End method
        #endregion		
	}
}
