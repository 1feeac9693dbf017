/*
 * Describes the MCM group node type as a singleton. It reports itself as a collection whose
 * objects are MCMGroupCmo. Its private constructor appends ten MCM and general tasks to the
 * inherited Tasks collection, and callers reach the one instance through Instance.
 */
using System;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.MCMTasks;
using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.MCMSite
{
	public class MCMGroupCmoType : Obrotro.CMI.WIExt.Cmo.Group.GroupCmoType
	{
		public override bool IsCollection
		{
			get
			{
				return true;
			}
		}

		public override System.Type Type
		{
			get
			{
				return typeof (MCMGroupCmo);
			}
		}

		/// <summary>
		/// Appends the same ten tasks, in the same order, that MCMSiteCmoType registers for a
		/// single MCM site, so both types carry this task set in matching order.
		/// </summary>
		private MCMGroupCmoType()
		{
			Tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.SecureAccessView.Instance);
			Tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.SecureAccessViewLauncher.Instance);
			Tasks.Add(Obrotro.CMI.WIExt.Cmo.MCMTasks.MCMClientDeployTask.Instance);
			Tasks.Add(Obrotro.CMI.WIExt.Cmo.MCMTasks.MCMCustomAppearanceTask.Instance);
			Tasks.Add(Obrotro.CMI.WIExt.Cmo.MCMTasks.MCMErrorLogTask.Instance);
			Tasks.Add(Obrotro.CMI.WIExt.Cmo.MCMTasks.MCMManageFarmsTask.Instance);
			Tasks.Add(Obrotro.CMI.WIExt.Cmo.MCMTasks.MCMClientConnectionTask.Instance);
			Tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.ExportSiteConfTask.Instance);
			Tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.ImportSiteConfTask.InstanceOther);
			Tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.SecureAccessEditPropertiesTask.Instance);
		}

		internal static MCMGroupCmoType Instance
		{
			get
			{
				return s_instance;
			}
		}

		/// <summary>
		/// Built once during type initialization; with the constructor private, this is the only
		/// instance.
		/// </summary>
		private static MCMGroupCmoType s_instance = new MCMGroupCmoType();
	}
}
