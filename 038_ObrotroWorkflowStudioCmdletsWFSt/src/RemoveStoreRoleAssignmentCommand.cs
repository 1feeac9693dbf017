/*
 * Deletes the store role assignments that pair a given role with an account. Each record resolves
 * a data provider from the DataStore parameter or two session variables, opens it and loads every
 * user entry. It then marks the matching entries for deletion and submits the whole collection
 * once. Nothing is written to the pipeline on success. A failed query is only traced, while a
 * failed submit also becomes an error record.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Management.Automation;

	using System.Diagnostics;
	using Obrotro.WorkflowStudio.Helpers;

	using DAL;
	using Properties;

	[Cmdlet(VerbsCommon.Remove, CmdletNames.STORE_ROLE_ASSIGNMENT)]
	public class RemoveStoreRoleAssignmentCommand : PSCmdlet
	{
		private IDALProvider datastore = null;
		[Parameter]
		[Alias("ds")]
		public IDALProvider DataStore
		{
			get { return datastore; }
			set { datastore = value; }
		}

		private RoleType? role = null;
		[Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
		[ValidateNotNullOrEmpty()]
		public RoleType? Role
		{
			get { return role; }
			set { role = value; }
		}

		private string account = null;
		/// <summary>
		/// Compared case-insensitively with each entry's full name, which the add cmdlet sets from
		/// its account argument.
		/// </summary>
		[Parameter(Position = 2, Mandatory = true)]
		[ValidateNotNullOrEmpty()]
		public string Account
		{
			get { return account; }
			set { account = value; }
		}

		protected override void BeginProcessing()
		{
			TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
			TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_RemoveStoreRoleAssignment);
			base.BeginProcessing();
		}
		protected override void EndProcessing()
		{
			TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_RemoveStoreRoleAssignment);
			base.EndProcessing();
		}

		protected override void ProcessRecord()
		{
			TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
			// A provider built from the session variables is stored in DataStore and reused for
			// later pipeline records.
			if (DataStore == null)
			{
				//Get default datastore name and datastore from state
				string sdbName = null;
				string sdataStore = null;
				sdbName = (string)SessionState.PSVariable.GetValue(Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties.Resources.DS_CONN_DBNAME);
				sdataStore = (string)SessionState.PSVariable.GetValue(Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties.Resources.DS_CONN_DATASTORE);

				// if they do not exist, generate error and exit
				if (sdbName == null || sdataStore == null)
				{
					ErrorRecord errorRecord = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_GETSERVER, ErrorCategory.InvalidArgument, DataStore);
					TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_Error, Resources.ERR_PARAM_NODSCONNSTR_GETSERVER, errorRecord.ToString());
					WriteError(errorRecord);
					TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
					return;
				}

				//Get default datastore from name and dataStore, store it in members
				DataStore = CommonCmdletFunctions.GetProvider(sdbName, sdataStore);
			}
			//Open connection to backend datastore
			try
			{
				// Open failures are traced and rethrown, so they end the pipeline instead of
				// producing an error record.
				DataStore.Open();
			}
			catch (Exception e)
			{
				TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, e, EventID.GeneralError);
				TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
				throw (e);
			}

			Users users = new Users(DataStore);
			users.QueryAll();
			if (users.Errors.Count > 0)
			{
				TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_QueryStoreRoleAssignment, users.Errors[0].Message);
				DataStore.Close();
				TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
				return;
			}

			// Every entry with the same role and an ordinal case-insensitive full-name match is
			// marked, so duplicates are all removed. For example, Account "ops\ann" matches an
			// entry whose full name is "OPS\Ann". When nothing matches, the submit still runs and
			// no error is written unless the submit itself reports one.
			foreach (User user in users)
			{
				// Role will not be null
				if (user.Role == Role.Value && System.StringComparer.OrdinalIgnoreCase.Compare(user.FullName, Account) == 0)
				{
					user.MarkForDelete();
				}
			}

			// One SubmitChanges call covers all entries marked in the loop.
			users.SubmitChanges();

			if (users.Errors.Count > 0)
			{
				// The first store error becomes the exception message, and the record has no
				// target object.
				ErrorRecord errorRecord = new ErrorRecord(new Exception(users.Errors[0].Message), Resources.ERR_SPERROR, ErrorCategory.NotSpecified, null);
				WriteError(errorRecord);
				TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_RemoveStoreRoleAssignment3, users.Errors[0].Message);
				DataStore.Close();
				TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
				return;
			}

			TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_RemoveStoreRoleAssignment4, 1); // There is no way to find actual number returned by SP
			// Closed after each record, so the next pipeline record reopens the provider.
			DataStore.Close();
			TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
		}
	}
}
