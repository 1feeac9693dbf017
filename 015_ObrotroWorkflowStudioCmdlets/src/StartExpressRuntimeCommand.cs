using System;
using System.Diagnostics;
using System.Management.Automation;
using System.ServiceModel;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Reflection;
using System.Globalization;
using System.Threading;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Cmdlets
{
	#region Start-ExpressRuntime

	/// <summary>
	/// Starts an Express Runtime
	/// </summary>
	[Cmdlet(VerbsLifecycle.Start, Nouns.ExpressRuntime)]
	public class StartExpressRuntimeCommand : PSCmdlet, IDisposable
	{
		#region Private Constants

		// Default maximum number of retries that we can attempt in order to return a value after calling 'Start-ExpressRuntime'
		private int maxRetries = 100;

		#endregion

		#region Properties

		// The name of the runtime instance
		private String instanceName;

		// Parameter marked with Mandatory = false; mind the Pipeline parameter
		[Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
		public String InstanceName
		{
			get { return this.instanceName; }
			set { this.instanceName = value; }
		}

		// What is the allowed number of retries
		[Parameter]
		public int MaxRetries
		{
			get { return this.maxRetries; }
			set { this.maxRetries = value; }
		}

		#endregion


		/// <summary>
		/// calls trace functions
		/// </summary>
		protected override void BeginProcessing()
		{
			TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);

			TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1549);

			base.BeginProcessing();
		}


		/// <summary>
		/// calls trace functions
		/// </summary>
		protected override void EndProcessing()
		{
			TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1549);
			base.EndProcessing();
		}

		/// <summary>
		/// This is where all activity occurs
		/// </summary>
		protected override void ProcessRecord()
		{
			TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

			// Quotes and trailing backslashes would break out of the quoted process argument
			if (this.InstanceName != null)
			{
				this.InstanceName = this.InstanceName.Replace("\"", String.Empty).TrimEnd('\\');
			}

			// If a name is not passed or is empty, assign a GUID
			if ((this.InstanceName == null) || (this.InstanceName.Length < 1))
			{
				// This runs after the quote and backslash stripping, so a name made only of those
				// characters also gets a GUID.
				this.InstanceName = Guid.NewGuid().ToString();
			}

			// Get the executing path, and strip the filename to determine the executable's location.
			TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11011, InstanceName);

			string tempDirectory = Assembly.GetExecutingAssembly().Location;
			// The +1 keeps the trailing separator. For example, C:\Tools\Cmd.dll becomes
			// C:\Tools\, so the executable name can be appended directly.
			tempDirectory = tempDirectory.Substring(0, tempDirectory.LastIndexOf(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) + 1);
		
			ProcessStartInfo procStartInfo = new ProcessStartInfo(tempDirectory + EnglishOnly.EXPRESSRT_FileName);

			TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11012, procStartInfo.FileName);
	
			// The instanceName field holds the sanitized value, because the property setter writes
			// to it.
			procStartInfo.Arguments = EnglishOnly.DOUBLEQUOTE_CHAR + instanceName + EnglishOnly.DOUBLEQUOTE_CHAR;
			procStartInfo.RedirectStandardOutput = false;
			procStartInfo.RedirectStandardError = false;
			// UseShellExecute must be false for stream redirection and for CreateNoWindow to take
			// effect.
			procStartInfo.UseShellExecute = false;
			procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			procStartInfo.ErrorDialog = false;
			procStartInfo.CreateNoWindow = true;

			Process proc = System.Diagnostics.Process.Start(procStartInfo);

			TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11013, null);
			GALRETIAWorkflowRuntime expressRuntime = new GALRETIAWorkflowRuntime();
			expressRuntime.ServerName = String.Empty;
			expressRuntime.ServiceName = this.InstanceName;
			expressRuntime.WindowsServiceId = -1;
			// The started process id is carried in ServiceUsername as an invariant-culture string.
			expressRuntime.ServiceUsername = proc.Id.ToString(CultureInfo.InvariantCulture);

			WCFChannelGenerator wcfClientChannelGenerator = new WCFChannelGenerator();

			IWCFWorkflowService channel = null;
			// Create the client object using a channel generator for a local runtime
			bool isRuntimeStarted = false;
			int retries = 0;
			// The loop body always runs at least once, even if MaxRetries is zero or negative.
			// Every attempt counts as a retry, and an unreachable endpoint waits 500 ms, so the
			// default of 100 retries sleeps at most about 50 seconds.
			do
			{
				TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11014, null);
				// A null server name requests a channel to the local runtime. A new channel is
				// created on every attempt.
				channel = wcfClientChannelGenerator.GetWorkflowServiceChannel(null, InstanceName);

				//	Calling specific functions to check that the runtime is running
				try
				{
					retries++;
					TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11015, null);
					channel.GetWorkflowRuntime();
					isRuntimeStarted = true;
				}
				catch (EndpointNotFoundException)
				{
					// If can't connect, retry
					Thread.Sleep(500);
				}
				catch (Exception e)
				{
					// Any failure other than an unreachable endpoint is traced and rethrown, which
					// ends the cmdlet without retrying.
					TraceHelper.TraceException(SourceNameConstants.CMDLETS, System.Diagnostics.TraceEventType.Error, e, 10301);
					throw e;
				}
			} while ((!isRuntimeStarted) && (retries < this.MaxRetries));

			((System.ServiceModel.Channels.IChannel)channel).Close();

			if (!isRuntimeStarted)
			{
				this.ThrowTerminatingError(new ErrorRecord(new TimeoutException("The runtime did not become reachable within the retry limit."), "ExpressRuntimeNotStarted", ErrorCategory.OperationTimeout, this.InstanceName));
			}

			// Stores the runtime in a session variable so later commands in the same session can
			// find it.
			base.SessionState.PSVariable.Set(EnglishOnly.PS_VARIABLE_EXPRESSRUNTIME, expressRuntime);

			this.WriteObject(expressRuntime);
			TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
		}

		private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
		{
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose the cmdlet.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion
	}

	#endregion
}
