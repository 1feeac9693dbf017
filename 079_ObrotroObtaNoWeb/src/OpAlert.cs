using System;
using System.Web;
using System.Web.UI;
using System.Runtime.InteropServices;
using Obrotro.ObtaNo.Utility;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Alerts;
using Obrotro.ObtaNo.Licensing;
using Obrotro.ObtaNo.Web;

namespace Obrotro.ObtaNo.Web
{
	public class OpAlert
	{
		/// <summary>
		/// Record an agent op alert
		/// </summary>
		/// <param name="compId">Customer ID</param>
		/// <param name="instanceGuid">Agent's instance guid</param>
		/// <param name="textId">Alert message ID</param>
		public static int? Record(int? compId, Guid instanceGuid, int textId)
		{
			DBUtility dbu = new DBUtility();
			// Agent alerts are always stored as TYPE_ERROR under the "Agent" category.
			int? alertId = dbu.DBAddMessageLocale(compId, instanceGuid, "TYPE_ERROR", "Agent", textId);
			return alertId;
		}

		/// <summary>
		/// Send an agent operation alert email
		/// </summary>
		/// <param name="compId">Customer ID for linking alert DB record to email</param>
		/// <param name="deviceName">Device name to put email message text</param>
		/// <param name="textId">Alert message ID</param>
		public static void SendOpAlertEmail(int? compId, string deviceName, int textId)
		{
			int errorId = 0;
			object[] parms = null;
			if (String.IsNullOrEmpty(deviceName))
			{
				// The email still names a device when the caller passes no device name.
				deviceName = Properties.Web_UI.OpAlert_Unknown;
			}

			try
			{
				DBUtility dbu = new DBUtility();
				// This throws if the setting is shorter than two characters. The catch below
				// records that failure as error 6.
				string morLocale = AppUtility.GetApplicationString("ZTECH_AUTOMATED_LANGUAGE").Substring(0, 2);
				string alertText = dbu.GetDbTextLocale("Agent", textId, morLocale);
				// When there is no text for textId, no email is sent and error 7 is recorded with
				// textId.
				if (!String.IsNullOrEmpty(alertText))
				{
					MailHelper mh = new MailHelper();
					mh.SendAdminMailLocale(false, new string[] { }, "Agent", 268435456, true,
						AppUtility.GetApplicationString("PRODUCT_LONG_NAME"),
						deviceName,
						alertText,
						UrlUtility.MakeSiteRequestTop("ops/maint/messages.aspx"));
				}
				else
				{
					errorId = 7;
					parms = new object[] { textId };
				}
			}
			catch (Exception x)
			{
				errorId = 6;
				string status = x.Message;
				if (x.InnerException != null)
				{
					status += " " + x.InnerException.Message;
				}
				// The message and the inner message are joined with a space.
				parms = new object[] { status, textId };
			}
			finally
			{
				// The failure record uses an empty Guid because it belongs to no agent instance.
				// An exception thrown here is not caught and reaches the caller.
				if (errorId > 0)
				{
					DBUtility dbu = new DBUtility();
					dbu.DBAddMessageLocale(compId, new Guid(), "TYPE_ERROR", "Email", errorId, parms);
				}
			}
		}
	}
}
