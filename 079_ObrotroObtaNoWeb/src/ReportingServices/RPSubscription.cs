using System;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	/// A subscription to a report on the report server.
	/// </summary>
	public class RPSubscription
	{
		private string _subscriptionID;
		private string _report;
		private string _description;
		private string _status;
		private DateTime _lastExecuted;
		private RPExtensionSettings _extensionSettings;

		public string SubscriptionID
		{
			get { return _subscriptionID; }
			set { _subscriptionID = value; }
		}

		/// <summary>
		/// The name of the report subscribed to.
		/// </summary>
		public string Report
		{
			get { return _report; }
			set { _report = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public string Status
		{
			get { return _status; }
			set { _status = value; }
		}

		public DateTime LastExecuted
		{
			get { return _lastExecuted; }
			set { _lastExecuted = value; }
		}

		/// <summary>
		/// The delivery extension and its settings.
		/// </summary>
		public RPExtensionSettings ExtensionSettings
		{
			get { return _extensionSettings; }
			set { _extensionSettings = value; }
		}
	}
}
