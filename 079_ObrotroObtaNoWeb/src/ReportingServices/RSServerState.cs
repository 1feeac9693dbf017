using System;
using System.Collections;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	/// The state of the report server as the site sees it.
	/// </summary>
	public enum RSServerState
	{
		Unknown,
		NotInitialized,
		InvalidUrl,
		BadCredentials,
		IncompatibleVersion,
		NeedsReload,
		Spooling,
		SpoolingTimeOut,
		Ready
	}

	/// <summary>
	/// Thrown by <see cref="RSConfigurationManager"/> when a step fails and ThrowOnError is set.
	/// The additional data (such as the server state) is copied into <see cref="Exception.Data"/>.
	/// </summary>
	[Serializable]
	public class RSConfigurationException : Exception
	{
		/// <summary>
		/// The Data key under which the <see cref="RSServerState"/> is passed.
		/// </summary>
		public const string AdditionalData_ServerState = "ServerState";

		public RSConfigurationException(string message, IDictionary additionalData)
			: this(message, null, additionalData)
		{
		}

		public RSConfigurationException(string message, Exception innerException, IDictionary additionalData)
			: base(message, innerException)
		{
			if (additionalData != null)
			{
				foreach (DictionaryEntry entry in additionalData)
				{
					Data[entry.Key] = entry.Value;
				}
			}
		}
	}
}
