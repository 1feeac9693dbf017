/*
 * Grants a store role to one account. Each record resolves a data provider, opens it, adds one
 * User entry holding the role and account, submits it and writes the resulting users to the
 * pipeline. The provider comes from the DataStore parameter or from two session variables.
 * BeginProcessing and EndProcessing bracket the run with a trace activity. A failed submit becomes
 * an error record carrying the first store error as its details. The provider is closed on both
 * the error and normal paths after it is opened.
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

	[Cmdlet(VerbsCommon.Add, CmdletNames.STORE_ROLE_ASSIGNMENT)]
	public class AddStoreRoleAssignmentCommand : PSCmdlet
	{
		private IDALProvider datastore = null;
		[Alias("ds")]
		[Parameter]
		public IDALProvider DataStore
		{
			get { return datastore; }
			set { datastore = value; }
		}

		private RoleType? role = null;
		/// <summary>
		/// Mandatory and bound from the pipeline both by value and by property name, so piped
		/// objects with a Role property set it. ProcessRecord relies on it having a value when it
		/// reads Role.Value.
		/// </summary>
		[Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
		[ValidateNotNullOrEmpty()]
		public RoleType? Role
		{
			get { return role; }
			set { role = value; }
		}

		private string account = null;
		/// <summary>
		/// Stored as both the member name and the full name of the new entry. The remove cmdlet
		/// later matches on the full name.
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
			TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddStoreRoleAssignment);
			base.BeginProcessing();
		}
		protected override void EndProcessing()
		{
			TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddStoreRoleAssignment);
			base.EndProcessing();
		}

		protected override void ProcessRecord()
		{
			TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
			// A provider built from the session variables is kept in DataStore, so later records
			// reuse it instead of reading the variables again.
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
			// Open connection to backend datastore
			try
			{
				// An open failure is traced and rethrown, so it is a terminating error rather than
				// an error record.
				DataStore.Open();
			}
			catch (Exception e)
			{
				TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, e, EventID.GeneralError);
				TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
				throw (e);
			}

			Users newUsers = new Users(DataStore);
			User newUser = new User();
			newUser.Role = Role.Value;
			newUser.MemberName = Account;
			newUser.FullName = Account;
			newUsers.AddNew(newUser);

			TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddStoreRoleAssignment2, Account);
			newUsers.SubmitChanges();
			if (newUsers.Errors.Count > 0)
			{
				// The exception carries no message. The store's first error message goes into
				// ErrorDetails, which is the text PowerShell shows for the record.
				ErrorRecord errorRecord = new ErrorRecord(new Exception(), Resources.UserRoleAssignmentFailure, ErrorCategory.InvalidOperation, "");
				errorRecord.ErrorDetails = new ErrorDetails(newUsers.Errors[0].Message);
				WriteError(errorRecord);
				TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddStoreRoleAssignment3, newUsers.Errors[0].Message);
				DataStore.Close();
				TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
				return;
			}

			List<DAL.User> items = null;
			// Writes whatever the collection enumerates after the submit. If it enumerates
			// nothing, the locally built user is written instead, so one or more objects are
			// written on every successful submit.
			var items1 = from n in newUsers
						 select n;
			if (items1 != null && items1.Count() > 0)
			{
				items = items1.ToList();
			}

			if (items != null)
			{
				TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddStoreRoleAssignment4, items.Count);
				TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddStoreRoleAssignment5);
				WriteObject(items, true);
			}
			else
			{
				items = new List<DAL.User>();
				items.Add(newUser);
				WriteObject(items, true);
			}
			// Closed after each record, so every pipeline record opens the provider again.
			DataStore.Close();
			TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
		}
	}
}
