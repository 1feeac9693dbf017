using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CpsSdk;

using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Res = Obrotro.CMI.DWExtension.Localisation.LocalisedString;
using Obrotro.CMI.DWExtension.Forms.Server;
using Obrotro.CMI.DWExtension.Forms.Common;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.WinFormsControls.Forms;


namespace Obrotro.CMI.DWExtension.Tasks.Server
{
	/// <summary>
	/// This class defines the Set Monitoring Config right click task for the Server selection list view (primarily). 
	/// This class descends from the CmiBasicTask abstract class that is responsible of defining the basic
	/// properties of this right click task, such as :
	/// - ExpectedSelection = true means that this task may apply only if there is a selection of persistent objects.
	/// - DwTaskId is a unique identifier of a task and is written into the MmcConsoleOptions.xml file
	/// - MenuName is the resource identifier of the right click task menu name.
	/// - TaskDescription is the resource identifier of the corresponding task description string.
	/// </summary>
	public class SetMonitoringConfigTask : CmiBasicTask
	{
		private static readonly SetMonitoringConfigTask s_instance = new SetMonitoringConfigTask();
		private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, CpsVersion.Ohio, DWPermissions.MFPrivilegeAssignMonProfile, DWPermissions.None);

		/// <summary>
		/// A singleton instance of this class.
		/// </summary>
		public static SetMonitoringConfigTask Instance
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

		public SetMonitoringConfigTask()
			: base(5060, true, true, "$SetMonitoringTaskName", "$SetMonitoringDescription")
		{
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
			try
			{
				Cmo serverCmo = null;
				CmoTypes.Farm.Cmo farmCmo = null;

				// All selected servers must belong to one farm. The first server's farm is kept,
				// and a server from any other farm stops the task with a message before the dialog
				// opens.
				foreach (ICmo item in theObjects)
				{
					serverCmo = item as Cmo;
					if (farmCmo == null)
					{
						farmCmo = serverCmo.FarmCmo;
					}
					else if (farmCmo != serverCmo.FarmCmo)
					{
						CtxMessageBox.Show(Res.Load("$NoMonConfigForServersInOtherFarmText"), Res.Load("$NoMonConfigForServersInOtherFarmCaption"), CtxButton.OK, MessageBoxIcon.Information);
						return null;
					}
				}

				using (SetMonitoringConfiguration setMonDlg = new SetMonitoringConfiguration(farmCmo, theObjects))
				{
					if (setMonDlg.ShowDialog() == DialogResult.OK)
					{
						/// Using a BackgroundWorker component to launch the actual SDK modification
						using (BackgroundWorker worker = new BackgroundWorker())
						{
							// LaunchTask never checks for cancellation, so none is offered.
							worker.WorkerSupportsCancellation = false;
							worker.DoWork +=
								delegate(object sender, DoWorkEventArgs e)
								{
									// The delegate reads the dialog's choices, so the worker has
									// to run inside the dialog's using block.
									Instance.LaunchTask(theObjects, worker, setMonDlg.UseServerDefaults, setMonDlg.SelectedMonitoringProfile, extension);
								};

							try
							{
								ProgressWorkerLauncher.LaunchProgressWorker(worker, null, Res.Load("$SetMonitoringProgress"), Res.Load("$SetMonitoringTaskName"), PopupHandlerFactory.CreateInstance(extension));
							}
							catch (Exception ex)
							{
								// Only an inner exception reaches the SDK error handler; an
								// exception without one is dropped here.
								if (ex.InnerException != null)
								{
									extension.SDKErrorHandler.HandleSdkException(ex.InnerException);
								}
							}



						}
					}
				}
			}
			catch (Exception e)
			{
				DwTrace.Exception(e);
			}

			return null;
		}
		private void LaunchTask(CollectionOfICmo theObjects, BackgroundWorker worker, bool useServerDefaults, MonitoringProfileCmo profileCmo, DWCmiExtension extension)
		{
			CollectionOfICmo failedObjects = new CollectionOfICmo();
			TypedKey<Obrotro.CpsSdk.MonitoringProfile> newConfigKey = null;
			ServerCollection serverCollection = new ServerCollection();

			foreach (ICmo item in theObjects)
			{
				Cmo serverCmo = item as Cmo;
				// The new key is picked once, from the first server. The farm default of that
				// server's farm fits every server because Activate allowed only one farm.
				// profileCmo must be set when useServerDefaults is false.
				if (newConfigKey == null)
				{
					if (useServerDefaults)
					{
						newConfigKey = (TypedKey<Obrotro.CpsSdk.MonitoringProfile>)serverCmo.FarmCmo.DiscoveredObjectsLookup.ServerDefaultConfigCmo.Key;
					}
					else
					{
						newConfigKey = (TypedKey<Obrotro.CpsSdk.MonitoringProfile>)profileCmo.Key;
					}
				}

				Obrotro.CpsSdk.Server sdkServer = serverCmo.SdkObject.Clone();
				// All servers are written by the single Save call below. An exception there leaves
				// DoWork and is met by one of the catches in Activate.
				serverCollection.Add(sdkServer);
				sdkServer.Monitoring.AssociatedMonitoringProfileTypedKey = newConfigKey;
			}

			serverCollection.Save();
		}
	}
}
