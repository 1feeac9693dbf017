/*
 * Runs the Stop Alerts task on the selected servers. A dialog first asks for the new alerts state:
 * enabled, disabled, or snoozed for a chosen period. The change then runs per server on a
 * BackgroundWorker behind a progress popup. LaunchTask records one failure line per server that
 * could not be changed, and stops calling the SDK once a connection or audit-log failure has been
 * handled. It then sends one change notification for every server it visited. When the worker
 * completes with an error status, Activate shows the collected lines in an error box.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Obrotro.CpsSdk.Monitoring;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Forms.Common;
using Obrotro.CMI.DWExtension.Localisation;
using Res = Obrotro.CMI.DWExtension.Localisation.LocalisedString;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.DWExtension.Tasks.Server
{
	/// <summary>
	/// This class defines the Stop Alerts right click task for the Server selection list view (primarily). 
	/// </summary>
	public class StopAlertsTask : CmiBasicTask
	{
		private static readonly StopAlertsTask s_instance = new StopAlertsTask();
		/// <summary>
		/// Both privilege arguments are MFPrivilegeEditRMInfoSrv, and the version range is Ohio to
		/// Ohio.
		/// </summary>
		private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, CpsVersion.Ohio, DWPermissions.MFPrivilegeEditRMInfoSrv, DWPermissions.MFPrivilegeEditRMInfoSrv);

		/// <summary>
		/// A singleton instance of this class.
		/// </summary>
		public static StopAlertsTask Instance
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

		public StopAlertsTask()
			: base(5050, true, true, "$StopAlertsTaskName", "$StopAlertsTaskDescription")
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
			// The dialog's using block encloses the worker's, so AlertsState and
			// TimePeriodToDisableAlertsFor are still readable while DoWork runs.
			using (StopMetricAlertsConfigDialog dialog = new StopMetricAlertsConfigDialog(extension))
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					using (BackgroundWorker worker = new BackgroundWorker())
					{
						worker.WorkerSupportsCancellation = true;
						worker.DoWork +=
							delegate(object sender, DoWorkEventArgs e)
							{
								// The returned BackgroundWorkerResult goes into e.Result; Activate
								// reads it back by casting result.Result.
								e.Result = Instance.LaunchTask(theObjects, dialog.AlertsState, dialog.TimePeriodToDisableAlertsFor, worker);
							};

						LaunchProgressResult result = ProgressWorkerLauncher.LaunchProgressWorker(worker, null, Res.Load("$StoppingAlertsProgress"), Res.Load("$StopAlertsTaskName"), PopupHandlerFactory.CreateInstance(extension));

						// Only a Complete launch is inspected; any other completion status shows
						// nothing here.
						if (result.Status == LaunchCompletionStatus.Complete)
						{
							BackgroundWorkerResult asyncResult = result.Result as BackgroundWorkerResult;
							if (asyncResult.Status == AsyncStatus.error)
							{
								CtxMessageBox.Show(Res.Load("$ErrorStoppingAlerts"), Res.Load("$ErrorCaption"),
												CtxButton.OK, CtxButton.OK, MessageBoxIcon.Error, asyncResult.Result.ToString(), true, null);
							}
						}
					}
				}
			}

			return null;
		}
		private BackgroundWorkerResult LaunchTask(CollectionOfICmo theObjects, Obrotro.CpsSdk.Monitoring.AlertsState newAlertsState, TimeSpan periodToSnoozeAlerts, BackgroundWorker worker)
		{
			DateTime startTime = DateTime.UtcNow;
			StringBuilder backgroundTaskFailures = new StringBuilder();
			// Carried across loop iterations, so one server's handled failure affects every server
			// after it.
			SdkExceptionHandledState previousState = SdkExceptionHandledState.None;

			BackgroundWorkerResult taskResult = new BackgroundWorkerResult(AsyncStatus.ok);
			CollectionOfICmo updatedCmos = new CollectionOfICmo();
			//Set the new values
			foreach (ICmo item in theObjects)
			{
				Cmo serverCmo = item as Cmo;
				updatedCmos.Add(serverCmo);

				// The cancellation check comes after the Add, so the server where the loop stops
				// is still in the change notification.
				if (worker.CancellationPending)
				{
					taskResult = new BackgroundWorkerResult(AsyncStatus.error);
					break;
				}

				bool success = false;
				string taskFailureMessage = "";
				// Once a connection or audit-log failure is handled, later servers skip the SDK
				// call and keep success false. With three servers and a connection failure on the
				// second, the third is not attempted, and both get the connection message.
				if (!(previousState == SdkExceptionHandledState.ConnectionExceptionHandled) && !(previousState == SdkExceptionHandledState.AuditLogFailureHandled))
				{
					// A state other than these three leaves success false and the message empty,
					// so the server is listed as "Name : ".
					if (newAlertsState == AlertsState.Enabled)
					{
						success = serverCmo.Monitoring.EnableAlerts(out taskFailureMessage, out previousState);
					}
					else if (newAlertsState == AlertsState.Disabled)
					{
						success = serverCmo.Monitoring.DisableAlerts(out taskFailureMessage, out previousState);
					}
					else if (newAlertsState == AlertsState.Snoozed)
					{
						// TotalSeconds is truncated to int; a 90-minute period becomes 5400
						// seconds.
						success = serverCmo.Monitoring.SnoozeAlerts((int)periodToSnoozeAlerts.TotalSeconds, out taskFailureMessage, out previousState);
					}
				}

				if (!success)
				{
					if (previousState == SdkExceptionHandledState.AuditLogFailureHandled)
					{
						taskFailureMessage = Res.Load("$CommonErrorAuditLogFailure");
					}
					else if (previousState == SdkExceptionHandledState.ConnectionExceptionHandled)
					{
						taskFailureMessage = Res.Load("$CommonErrorConnectionFailure");
					}

					// One "Name : message" line is added per failed server.
					backgroundTaskFailures.AppendLine(serverCmo.Name + " : " + taskFailureMessage);
				}
				else
				{
					serverCmo.StateSpecificTasksChanged();
				}
			}

			// The first server's Extension sends the notification for the whole batch, and this
			// also runs after a cancellation.
			if (updatedCmos.Count > 0)
			{
				((Cmo)updatedCmos[0]).Extension.DiscoveryManager.NoteCmosChanged(updatedCmos, NotificationFlags.MonitoringParameters | NotificationFlags.Details);
			}

			// Failure lines replace the result only when not cancelled; a cancelled run keeps the
			// error status without text.
			if (!worker.CancellationPending && backgroundTaskFailures.Length > 0)
			{
				taskResult = new BackgroundWorkerResult(AsyncStatus.error, backgroundTaskFailures.ToString());
			}

			return taskResult;
		}
	}
}
