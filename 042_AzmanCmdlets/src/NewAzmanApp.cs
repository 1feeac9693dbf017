/*
 * Creates a named application in an authorization store and sets its description and version. The
 * connection string falls back to a session variable when blank. A supplied credential is logged
 * on as a new-credentials token, and the store work runs inside an Impersonator built from that
 * token. If opening the store raises FileNotFoundException, the store is created and submitted
 * first. Any failure is rethrown wrapped in InvalidOperationException.
 */
using System;
using System.Management.Automation;
using System.IO;
using System.Runtime.InteropServices;

using Obrotro.WorkflowStudio.Helpers;

using Microsoft.Interop.Security.AzRoles;

namespace AzmanCmdlets
{
	[Cmdlet("New", "AzmanApp")]
	public class NewAzmanApp : AzmanCmdletBase
	{
		#region Cmdlet Parameters

		string description;
		string version;

		[Parameter]
		public string Description
		{
			get	{ return description; }
			set	{ description = value; }
		}

		[Parameter]
		public string Version
		{
			get	{ return version; }
			set { version = value; }
		}
		#endregion

		//
		// PowerShell Cmdlet Records
		//

		protected override void BeginProcessing()
		{
		}

		protected override void ProcessRecord()
		{
			try
			{
				if (ConnectionString == null || ConnectionString.Trim().Length == 0)
				{
					// A missing variable makes Value throw NullReferenceException, and a
					// non-string value makes the cast throw; the outer catch wraps both.
					ConnectionString = (string)SessionState.PSVariable.Get(EnglishOnly.PS_Variable_AZMANConnStr).Value;
				}

				// Validate parameters...
				if (ConnectionString == null || ConnectionString.Trim().Length == 0)
				{
					throw new ArgumentException(Properties.Resources.ERR_PARAM_NOCONN_AZMANBASE, Properties.Resources.ERR_PARAM_NOCONN_TITLE);
				}

				if (Credential != null)
				{
					if (!Impersonator.LogonUser(Credential.GetNetworkCredential().UserName,
												Credential.GetNetworkCredential().Domain,
												Credential.GetNetworkCredential().Password,
												9 /* LOGON32_LOGON_NEW_CREDENTIALS */,
												0 /* LOGON32_PROVIDER_DEFAULT */,
												out hToken))
					{
						Marshal.GetLastWin32Error();
					}
				}

				// Now connect to store...

				using (var impersonator = new Impersonator(hToken))
				{
					bool bFileNFE = false;

					// Get an interface to the authorization store...
					try
					{
						store = new AzAuthorizationStoreClass();
						store.Initialize(0, ConnectionString, null);
					}
					catch (FileNotFoundException)
					{
						// Only a missing-file error leads to creating the store; any other
						// exception from Initialize goes straight to the outer catch.
						bFileNFE = true;
					}

					if (bFileNFE)
					{
						// Try creating...
						store = new AzAuthorizationStoreClass();
						store.Initialize(
							(int)AZ_AZSTORE_FLAGS.AZ_AZSTORE_FLAG_CREATE,
							ConnectionString, 
							null);

						// The new store is submitted before CreateApplication runs against it.
						store.Submit(0, null);
					}

					// Create the application...
					IAzApplication app = store.CreateApplication(ApplicationName, null);
					app.Description = description;
					app.Version = version;
					// Submit writes the application and both property values to the store.
					app.Submit(0, null);
				}
			}

			catch (Exception e)
			{
				// This also wraps the ArgumentException for a missing connection string, keeping
				// the original as the inner exception.
				throw new InvalidOperationException(
					string.Format(System.Globalization.CultureInfo.CurrentUICulture,
					AzmanCmdlets.Properties.Resources.ERR_FAILAPPCREATION_NEWAZAPP_FORMAT,
					e.Message), e);
			}
		}
	}
}
