/*
 * Adds one or more named servers to the workflow store under one category, then writes the
 * matching stored servers back to the pipeline. BeginProcessing sets up the trace source and
 * starts an activity, and EndProcessing stops it. Each ProcessRecord call resolves a data
 * provider, opens it, queues one Server per name, submits them with one SubmitChanges call and
 * closes the provider. The provider comes from the DataStore parameter or, failing that, from two
 * session variables. The category comes from CategoryID, then the piped category object, then 0.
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

	[Cmdlet(VerbsCommon.Add, CmdletNames.SERVER)]
	public class AddServerCommand : PSCmdlet
	{
		private ServerCategory svCategory = null;
		/// <summary>
		/// Bound from the pipeline by value, so a piped category object sets the category when
		/// CategoryID is not passed.
		/// </summary>
		[Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
		[Alias("cat")]
		public ServerCategory SVCategory
		{
			get { return svCategory; }
			set { svCategory = value; }
		}

		/// <summary>
		/// When left null, ProcessRecord fills it from session state, so later pipeline records in
		/// the same call reuse that provider instead of reading the variables again.
		/// </summary>
		private IDALProvider datastore = null;
		[Alias("ds")]
		[Parameter]
		public IDALProvider DataStore
		{
			get { return datastore; }
			set { datastore = value; }
		}

		private string[] name = null;
		[Parameter(Mandatory=true)]
		[ValidateNotNullOrEmpty()]
		public string[] Name
		{
			get { return name; }
			set { name = value; }
		}

		private int? categoryID = null;
		[Parameter]
		[Alias("cid")]
		public int? CategoryID
		{
			get { return categoryID; }
			set { categoryID = value; }
		}

		protected override void BeginProcessing()
		{
			TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
			TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddServer);
			base.BeginProcessing();
		}
		protected override void EndProcessing()
		{
			TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddServer);
			base.EndProcessing();
		}

		protected override void ProcessRecord()
		{
			int? svrCatID = 0;
			TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);

			// if they do not exist, generate error and exit
			if (Name == null || Name.Length == 0)
			{
				ErrorRecord errorRecord = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOSERVERNAME_ADDSERVER, ErrorCategory.InvalidArgument, Name);
				TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_Error, Resources.ERR_PARAM_NOSERVERNAME_ADDSERVER, errorRecord.ToString());
				WriteError(errorRecord);
				TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
				return;
			}
			// Both session variables must be set; if either is missing the record ends with an
			// error record before any provider is built or opened.
			if (DataStore == null)
			{
				//Get default datastore name and datastore from state
				string sdbName = null;
				string sdataStore = null;
				sdbName = (string) SessionState.PSVariable.GetValue(Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties.Resources.DS_CONN_DBNAME);
				sdataStore = (string) SessionState.PSVariable.GetValue(Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties.Resources.DS_CONN_DATASTORE);

				// if they do not exist, generate error and exit
				if (sdbName == null || sdataStore == null)
				{
					ErrorRecord errorRecord = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_ADDSERVER, ErrorCategory.InvalidArgument, DataStore);
					TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_Error, Resources.ERR_PARAM_NODSCONNSTR_ADDSERVER, errorRecord.ToString());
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
				// A failure to open is traced and rethrown out of ProcessRecord, so it is a
				// terminating error rather than an error record.
				DataStore.Open();
			}
			catch (Exception e)
			{
				TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, e, EventID.GeneralError);
				TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
				throw(e);
			}

			// CategoryID wins, then the piped category's ID, then 0. For example, -CategoryID 5
			// with a piped category of ID 3 stores every name under category 5.
			svrCatID = 0;
			if (CategoryID.HasValue)
			{
				svrCatID = CategoryID;
			}
			else if (SVCategory != null)
			{
				svrCatID = SVCategory.ID;
			}

			TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddServer1, svrCatID);

			// All names go into one collection and one SubmitChanges call, so a failure is
			// reported once for the whole Name array.
			Servers servers = new Servers(DataStore);
			foreach (String svrName in Name)
			{
				Server newServer = new Server();
				newServer.Name = svrName;
				newServer.CategoryID = (int)svrCatID;
				servers.AddNew(newServer);
				TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddServer2, svrName);
			}
			servers.SubmitChanges();

			// A failed submit is traced and reported as an error record. The record then ends with
			// no output.
			if (servers.Errors.Count > 0)
			{
				// Only the first entry of Errors is traced and reported, and the provider is
				// closed before returning with no output.
				TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddServer3, servers.Errors[0].Message);
				WriteError(new ErrorRecord(new InvalidOperationException(servers.Errors[0].Message), "AddServerSubmitFailed", ErrorCategory.WriteError, Name));
				DataStore.Close();
				TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
				return;
			}

			// Keeps entries whose name appears in Name, using default case-sensitive string
			// equality, and whose category equals the one used for the insert. With no match,
			// items stays null.
			var items1 = from n in servers
						 where Name.Contains(n.Name) && n.CategoryID == (int)svrCatID
						 select n;
			List<Server> items = null;
			if (items1 != null && items1.Count() > 0)
			{
				items = items1.ToList();
				TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddServer4, items.Count);
			}

			TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.RS_Cmdlet_AddServer5);
			// Passing true enumerates the list, so each server is written as its own pipeline
			// object.
			WriteObject(items, true);
			// The provider is closed after every record, so the next pipeline record opens it
			// again.
			DataStore.Close();
			TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
		}
	}
}
