using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Forms.PerfmonMetric.AddWizardPages;
using Obrotro.CMI.DWExtension.Permissions;
using System;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfile
{
	/// <summary>
	/// Context-menu task that adds a perfmon metric to a monitoring profile through the add metric
	/// wizard. It needs the edit monitoring profiles privilege.
	/// </summary>
	public class AddPerfmonMetricTask : CmiBasicTask
	{
		private static AddPerfmonMetricTask s_instance;

		private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, 
			CpsVersion.Ohio, 
			DWPermissions.MFPrivilegeEditMonProfiles, 
			DWPermissions.None); 

		/// <summary>
		/// Initializes a new instance of the AddPerfmonMetricTask class.
		/// </summary>
		private AddPerfmonMetricTask() : base( 
			MMCMenus.CONTEXT, 
			false, 
			true, "$AddPerfmonMetricTaskName",
			"$AddMpPerfmonMetricDescription" )
		{
			// Also lists the task under the MMC New menu with its own name.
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

		/// <summary>
		/// Performs the task - executes the task by launching the create new perfmon metric wizard
		/// </summary>
		/// <param name="context">should be an MMCFrameworkContext param object</param>
		/// <param name="extension">the DW CMI extension instance</param>
		/// <param name="theObjects">the list of server perfmon metric cmos</param>
		/// <param name="path">the navigation path</param>
		/// <param name="framework">the CMI framework interface instance</param>
		/// <returns>The launched child task - always null in this case</returns>
		public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, ICmiFramework3 framework)
		{
			// The first selected object must be a MonitoringProfileCmo. Any other type throws
			// InvalidCastException here.
			MonitoringProfileCmo profileCmo = (MonitoringProfileCmo)theObjects[0];
			AddMetricWizard wizard = null;
			// If the wizard cannot be built, the task ends quietly with no message.
			try
			{
				wizard = new AddMetricWizard (framework, profileCmo, profileCmo.FarmCmo, context);
			}
			catch (Exception) 
			{
				return null;
			}

			if (wizard.ShowDialog() == DialogResult.OK)
			{
				// The metric is written only when the wizard ends with OK. Cancel leaves the
				// profile's SDK object untouched.
				wizard.WriteToMetricComObject(profileCmo.SdkObject);
			}
			return null;
		}


	}
}
