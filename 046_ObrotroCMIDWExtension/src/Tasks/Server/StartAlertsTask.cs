using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Forms.Common;
using Obrotro.CMI.DWExtension.Localisation;
using Res = Obrotro.CMI.DWExtension.Localisation.LocalisedString;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.DWExtension.Tasks.Server
{
	/// <summary>
	/// This class defines the Launch Alerts right click task for the Server selection list view (primarily). 
	/// This class descends from the CmiBasicTask abstract class that is responsible of defining the basic
	/// properties of this right click task, such as :
	/// - ExpectedSelection = true means that this task may apply only if there is a selection of persistent objects.
	/// - DwTaskId is a unique identifier of a task and is written into the MmcConsoleOptions.xml file
	/// - MenuName is the resource identifier of the right click task menu name.
	/// - TaskDescription is the resource identifier of the corresponding task description string.
	/// </summary>
	public class StartAlertsTask : CmiBasicTask
	{
		private static readonly StartAlertsTask s_instance = new StartAlertsTask();
		private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, CpsVersion.Ohio, DWPermissions.MFPrivilegeEditRMInfoSrv, DWPermissions.MFPrivilegeEditRMInfoSrv);

		/// <summary>
		/// A singleton instance of this class.
		/// </summary>
		public static StartAlertsTask Instance
		{
			get
			{
				return s_instance;
			}
		}

		public override IPLVPermissions Permissions
		{
			get
			{
				return plvPermissions;
			}
		}

		public StartAlertsTask()
			: base(5050, true, true, "$StartAlertsTaskName", "$StartAlertsTaskDescription")
		{
			OpensInNewWindows = false;
		}

		/// <summary>
		/// Specifies what happens when this DWRightClickTask is activated
		/// </summary>
		/// <param name="context"> External data passed by the DataWizard </param>
		/// <param name="extension"> Specifies the context (DW + plugin setup) in which the object exists. </param>
		/// <param name="theObjects"> A selection of CmoTypes.Server.Cmos </param>
		/// <param name="framework"> The tree structure (folder hierarchy) in the left Mmc pane </param>
		/// <returns> The User Interface of this task that is built upon the CmiLib framework </returns>
		public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, ICmiFramework3 framework)
		{
			//Using a BackgroundWorker component to launch the actual SDK modification
			using (BackgroundWorker worker = new BackgroundWorker())
			{
				// LaunchTask checks for cancellation before each server.
				worker.WorkerSupportsCancellation = true;
				worker.DoWork +=
					delegate(object sender, DoWorkEventArgs e)
					{
						e.Result = Instance.LaunchTask(theObjects, worker);
					};

				LaunchProgressResult result = ProgressWorkerLauncher.LaunchProgressWorker(worker, null, Res.Load("$StartingAlertsProgress"), Res.Load("$StartAlertsTaskName"), PopupHandlerFactory.CreateInstance(extension));

				// Failures are only reported when the launcher itself finished normally. The text
				// shown lists one line per failed server.
				if (result.Status == LaunchCompletionStatus.Complete)
				{
					BackgroundWorkerResult asyncResult = result.Result as BackgroundWorkerResult;
					if (asyncResult.Status == AsyncStatus.error)
					{
						CtxMessageBox.Show(Res.Load("$ErrorStartingAlerts"), Res.Load("$ErrorCaption"),
										CtxButton.OK, CtxButton.OK, MessageBoxIcon.Error, asyncResult.Result.ToString(), true, null);
					}
				}
			}

			return null;
		}
		private BackgroundWorkerResult LaunchTask(CollectionOfICmo theObjects, BackgroundWorker worker)
		{
			StringBuilder backgroundTaskFailures = new StringBuilder();
			SdkExceptionHandledState previousState = SdkExceptionHandledState.None;

			BackgroundWorkerResult taskResult = new BackgroundWorkerResult(AsyncStatus.ok);
			CollectionOfICmo updatedCmos = new CollectionOfICmo();

			//Set the new values
			foreach (ICmo item in theObjects)
			{
				Cmo serverCmo = item as Cmo;
				// The server is noted as changed before the cancellation check, so the server in
				// hand when cancellation arrives is also included in the change notification.
				updatedCmos.Add(serverCmo);

				if (worker.CancellationPending)
				{
					taskResult = new BackgroundWorkerResult(AsyncStatus.error);
					break;
				}

				bool success = false;
				string taskFailureMessage = "";
				// previousState carries over between servers. After a connection or audit-log
				// failure, no more SDK calls are made and each remaining server fails with the
				// same common message. For example, with servers A, B and C and a connection
				// failure on A, the report holds three connection lines, and B and C are never
				// contacted.
				if (previousState != SdkExceptionHandledState.ConnectionExceptionHandled && previousState != SdkExceptionHandledState.AuditLogFailureHandled)
				{
					success = serverCmo.Monitoring.EnableAlerts(out taskFailureMessage, out previousState);
				}

				if (!success)
				{
					if (previousState == SdkExceptionHandledState.ConnectionExceptionHandled)
					{
						taskFailureMessage = Res.Load("$CommonErrorConnectionFailure");
					}
					else if (previousState == SdkExceptionHandledState.AuditLogFailureHandled)
					{
						taskFailureMessage = Res.Load("$CommonErrorAuditLogFailure");
					}

					backgroundTaskFailures.AppendLine(serverCmo.Name + " : " + taskFailureMessage);
					taskFailureMessage = "";
				}
				else
				{
					// Only servers whose alerts were enabled get their state-specific tasks
					// refreshed.
					serverCmo.StateSpecificTasksChanged();
				}

			}

			// One notification covers every server handled and is sent through the first server's
			// extension. An empty selection sends none.
			if (updatedCmos.Count > 0)
			{
				((Cmo)updatedCmos[0]).Extension.DiscoveryManager.NoteCmosChanged(updatedCmos, NotificationFlags.MonitoringParameters | NotificationFlags.Details);
			}

			// After cancellation the result stays an error without failure text, so collected
			// failures are not returned.
			if (!worker.CancellationPending && backgroundTaskFailures.Length > 0)
			{
				taskResult = new BackgroundWorkerResult(AsyncStatus.error, backgroundTaskFailures.ToString());
			}

			return taskResult;
		}
	}
}
