using System;
using System.Management.Automation;
using System.ServiceModel;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Collections.Generic;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Cmdlets
{
	#region Deploy Workflow

	/// <summary>
	/// Deploys a workflow to a runtime
	/// </summary>
	[Cmdlet(VerbsCommunications.Send, Nouns.Workflow)]
	public class SendWorkflowCommand : Cmdlet, IDisposable
	{
		#region Properties

		// The runtime to which to deploy the workflow
		private GALRETIAWorkflowRuntime[] workflowRT;

		// The name of the workflow to deploy (could use the workflow as well to infer the name)
		private String name;

		// The assembly form of the workflow
		private byte[] workflowAssembly;

		// Alternatively, the location of a compiled XAML workflow
		private string filePath;

		// A file containing an assembly form of the workflow (either pre-compiled or obtained by compiling a XAML/XOML file encoded in memory by their contents or if pointed to by the 'sourceCodeFile' parameter)
		private string assemblyFile;

		// Alternatively, a file containing either a compiled workflow or uncompiled XAML.XOML.
		private string xamlFile;

		// An optional file containing role settings for this workflow
		private string rulesFile;

		// Optional password to the certificate used to decode the workflow assembly, in case it had been protected
		private string passwordCertificate;

	    #region Public Properties
		/// <summary>
		/// sets/gets property
		/// </summary>
		// Parameter marked with Mandatory = true
		[ValidateNotNullOrEmpty]
		[Alias("wfrt")]
		[Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true,  ValueFromPipelineByPropertyName = true)]
		public GALRETIAWorkflowRuntime[] WorkflowRuntime
		{
			get { return this.workflowRT; }
			set { this.workflowRT = value; }
		}

		/// <summary>
		/// sets/gets property
		/// </summary>
		// Parameter marked with Mandatory = true
		[Parameter(Position = 1, Mandatory = true)]
		public String Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// sets/gets property
		/// </summary>
		// Alias = the name of the parameter is shortened
		[Alias("asm")]
		[Parameter]
		public byte[] WorkflowAssembly
		{
			get { return this.workflowAssembly; }
			set { this.workflowAssembly = value; }
		}

		/// <summary>
		/// sets/gets property
		/// </summary>
		[Parameter]
		// Alias = the name of the parameter is shortened
		[Alias("file")]
		public string FilePath
		{
			get { return this.filePath; }
			set { this.filePath = value; }
		}

		/// <summary>
		/// sets/gets property
		/// </summary>
		// Alias = the name of the parameter is shortened
		[Alias("asmf")]
		[Parameter]
		public string AssemblyFile
		{
			get { return this.assemblyFile; }
			set { this.assemblyFile = value; }
		}

		/// <summary>
		/// sets/gets property
		/// </summary>
		// Alias = the name of the parameter is shortened
		[Alias("xaml")]
		[Parameter]
		public string XAMLFile
		{
			get { return this.xamlFile; }
			set { this.xamlFile = value; }
		}

		/// <summary>
		/// sets/gets property
		/// </summary>
		[Parameter]
		// Alias = the name of the parameter is shortened
		[Alias("rule")]
		public string RulesFile
		{
			get { return this.rulesFile; }
			set { this.rulesFile = value; }
		}

		/// <summary>
		/// sets/gets property
		/// </summary>
		// Alias = the name of the parameter is shortened
		[Alias("cert")]
		[Parameter]
		public string PasswordCertificate
		{
			get { return this.passwordCertificate; }
			set { this.passwordCertificate = value; }
		}

		#endregion
		#endregion
		/// <summary>
		/// sets trace listeners
		/// </summary>
		protected override void BeginProcessing()
		{
			// Activity 1531 must be stopped with the same id in EndProcessing.
			TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
			TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1531);
			base.BeginProcessing();
		}

		/// <summary>
		/// cleanup
		/// </summary>
		protected override void EndProcessing()
		{
			TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1531);
			base.EndProcessing();
		}

		/// <summary>
		/// This is where all action occurs
		/// </summary>
		protected override void ProcessRecord()
		{
			TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

			// Initialize variables
			byte[] wfRules = null; // By default, no associated rules
			byte[] wfXAML = null; // By default, no associated XAML / XOML

			// Reports a non-terminating error and returns, so later pipeline records are still
			// processed.
			if (this.WorkflowRuntime == null )
			{
				this.WriteError(new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_PARAM_NORUNTIME_DEPLOYWF, ErrorCategory.InvalidArgument, null));
				TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
				return;
			}
			// Error, if neither file nor assembly were passed as parameters
			if ((this.WorkflowAssembly == null) || (this.WorkflowAssembly.Length < 1))
			{
				// Any one of WorkflowAssembly, FilePath or AssemblyFile is enough to pass this
				// check. XAMLFile on its own is rejected.
				if ((this.FilePath == null) || (this.FilePath.Length < 1))
				{
					if ((this.AssemblyFile == null) || (this.AssemblyFile.Length < 1))
					{
						this.WriteError(new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_PARAM_WORKFLOW_DEPLOYWF, ErrorCategory.InvalidArgument, null));
						TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
						return;
					}
				}
			}

			//If a file name is passed for assembly
			if ((this.AssemblyFile != null) && (this.AssemblyFile.Length > 0))
			{
				// AssemblyFile takes precedence: its contents replace any bytes bound to
				// WorkflowAssembly before deployment.
				WorkflowAssembly = CommonCmdletFunctions.PutFileInArray(this.AssemblyFile);

			}
			// If a file name is passed for the source code (XAML or XOML)
			if ((this.XAMLFile != null) && (this.XAMLFile.Length > 0))
			{
				// The XAML and rules stay null unless a file is given, and are sent as null in
				// that case.
				wfXAML = CommonCmdletFunctions.PutFileInArray(this.XAMLFile);
			}
			// If a file name is passed for the AD Role Service rules
			if ((this.RulesFile != null) && (this.RulesFile.Length > 0))
			{
				wfRules = CommonCmdletFunctions.PutFileInArray(this.RulesFile);
			}

			String wfStrongName = Name;
			// Name is mandatory, so PowerShell binding has already rejected null and empty strings
			// before this call.
			int position = wfStrongName.IndexOf('.');
			if (position == -1)
			{
				// A name without a dot is repeated after EnglishOnly.DOT_CHAR, so "Approval"
				// becomes "Approval" + DOT_CHAR + "Approval". A name already containing a dot is
				// sent unchanged.
				wfStrongName += EnglishOnly.DOT_CHAR + wfStrongName;
			}

			WCFChannelGenerator wcfClientChannelGenerator = new WCFChannelGenerator();
			foreach (GALRETIAWorkflowRuntime tempWFRuntime in WorkflowRuntime)
			{
				IWCFWorkflowService serviceChannel = null;
				serviceChannel = wcfClientChannelGenerator.GetWorkflowServiceChannel(tempWFRuntime.ServerName, tempWFRuntime.ServiceName);
				if (serviceChannel != null)
				{
					// Each runtime gets its own channel and a one-element runtime list, so every
					// deploy call targets only the runtime that channel was opened for.
					List<GALRETIAWorkflowRuntime> runtimeList = new List<GALRETIAWorkflowRuntime>();
					runtimeList.Add(tempWFRuntime);
					// FilePath is handed over as a path and is not read here, unlike the assembly,
					// XAML and rules files.
					DeployWorkflowResponse response = CommonCmdletFunctions.DeployAWorkflow(serviceChannel, wfStrongName, runtimeList, this.FilePath, this.WorkflowAssembly, wfXAML, wfRules, this.passwordCertificate);
					// A null response writes nothing, but the channel is still closed.
					if (response != null )
					{
						this.WriteObject(response.WFDeployment, true);
					}
					((System.ServiceModel.Channels.IChannel)serviceChannel).Close();
				}
			}
			TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose the cmdlet.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		#endregion
	}

	#endregion
}
