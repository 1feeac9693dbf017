using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Forms.PerfmonMetric.AddWizardPages;
using Obrotro.CMI.DWExtension.Permissions;
using System;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring
{
	/// <summary>
	/// Runs the same add metric wizard as the monitoring profile task, but against the server
	/// default monitoring config. It needs the edit KC alert config privilege.
	/// </summary>
	public class AddPerfmonMetricTask : CmiBasicTask
	{
		private static AddPerfmonMetricTask s_instance;

        private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, 
			CpsVersion.Ohio, DWPermissions.MFPrivilegeEditKcAlertConfig, DWPermissions.None); 

		/// <summary>
		/// Initializes a new instance of the AddPerfmonMetricTask class.
		/// </summary>
		private AddPerfmonMetricTask() : base( MMCMenus.CONTEXT, false, 
			true, "$AddPerfmonMetricTaskName",
			"$AddMpPerfmonMetricDescription" )
		{
			SetMmcNewMenuName("$AddMpPerfmonMetricNewMenuName");
		}

		/// <summary>
		/// Gets the PLV permissions for this task
		/// </summary>
		public override IPLVPermissions Permissions
		{
			get { return plvPermissions; }
		}

		/// <summary>
		/// Performs the task - executes the task by launching the create new perfmon metric wizard
		/// </summary>
		/// <param name="context">should be an MMCFrameworkContext param object</param>
		/// <param name="extension">the DW CMI extension instance</param>
		/// <param name="theObjects">the list of farm metric cmos</param>
		/// <param name="path">the navigation path</param>
		/// <param name="framework">the CMI framework interface instance</param>
		/// <returns>The launched child task - always null in this case</returns>
		public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, ICmiFramework3 framework)
		{
			// The first selected object must be a ServerDefaultMonitoringConfigCmo. Any other type
			// throws InvalidCastException here.
			ServerDefaultMonitoringConfigCmo sdcCmo = (ServerDefaultMonitoringConfigCmo)theObjects[0];
			AddMetricWizard wizard = null;
			try
			{
                // The wizard takes the shared MonitoringProfileCmoBase type, so one wizard serves
                // both monitoring profiles and server defaults.
                wizard = new AddMetricWizard(framework, (MonitoringProfileCmoBase)sdcCmo, 
                    sdcCmo.FarmCmo, context);
			}
			catch (Exception) 
			{
				// If the wizard cannot be built, the task ends quietly with no message.
				return null;
			}

			if (wizard.ShowDialog() == DialogResult.OK)
			{
				// The metric is written only when the wizard ends with OK. Cancel changes nothing.
				wizard.WriteToMetricComObject(sdcCmo.SdkObject);
			}

			return null;
		}

		/// <summary>
		/// Singleton instance retrieval
		/// </summary>
		public static AddPerfmonMetricTask Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new AddPerfmonMetricTask ();
				}
				return s_instance;
			}
		}
	}
}
