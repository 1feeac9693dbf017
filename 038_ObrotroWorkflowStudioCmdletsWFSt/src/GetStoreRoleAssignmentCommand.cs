/*
 * Lists role assignments in the workflow store, optionally limited to given roles. Each record
 * resolves a data provider from the DataStore parameter or two session variables, opens it and
 * loads all users. It then hands the users and the role filter to
 * CommonCmdletFunctions.GetAssignments and writes the returned list item by item. BeginProcessing
 * and EndProcessing bracket the run with a trace activity.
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

	[Cmdlet(VerbsCommon.Get, CmdletNames.STORE_ROLE_ASSIGNMENT)]
	public class GetStoreRoleAssignmentCommand : PSCmdlet
	{
		private IDALProvider datastore = null;
		[Alias("ds")]
		[Parameter]
		public IDALProvider DataStore
		{
			get { return datastore; }
			set { datastore = value; }
		}

		/// <summary>
		/// Optional. Several roles may be given, and an empty array is treated the same as leaving
		/// it out.
		/// </summary>
		private RoleType[] role = null;
		[Parameter]
		public RoleType[] Role
		{
			get { return role; }
			set { role = value; }
		}

		protected override void BeginProcessing()
		{
			TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
			TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_GetStoreRoleAssignment);
			base.BeginProcessing();
		}
		protected override void EndProcessing()
		{
			TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_GetStoreRoleAssignment);
			base.EndProcessing();
		}

		protected override void ProcessRecord()
		{
			TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
			// An explicit DataStore wins. Otherwise both session variables must be set, and the
			// built provider is kept in DataStore for later records.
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
				// Open failures are traced and rethrown as a terminating error.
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
			// A failed query is only traced: no error record is written and nothing is output
			// before the provider is closed.
			if (users.Errors.Count > 0)
			{
				TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_QueryStoreRoleAssignment, users.Errors[0].Message);
				DataStore.Close();
				TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
				return;
			}

			// roles stays null when no filter is given. A non-empty array is copied into a list
			// for GetAssignments.
			List<RoleType> roles = null;
			if (Role != null && Role.Length > 0)
			{
				roles = new List<RoleType>(Role);
			}
			List<User> items = CommonCmdletFunctions.GetAssignments(DataStore, users, roles);

			TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_GetStoreRoleAssignment2);
			// Passing true writes each assignment as its own pipeline object rather than the list
			// as one object.
			WriteObject(items, true);
			// Closed after each record, so the next pipeline record opens it again.
			DataStore.Close();
			TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
		}
	}
}
