/*
 * Singleton type descriptor for single MCM sites: it is not a collection, it stands for MCMSiteCmo
 * objects, and it takes its name from the localized "$MCMSite_TypeName" string. Its task list
 * combines the common site tasks added by SiteCmoType with the MCM-specific ones added here.
 */
using System;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.MCMTasks;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Cmo.Site.Task;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.LocalSiteTasks;

namespace Obrotro.CMI.WIExt.Cmo.MCMSite
{
	public class MCMSiteCmoType : Obrotro.CMI.WIExt.Cmo.Site.SiteCmoType
	{
		public override string LocalisedName
		{
			get
			{
				return Localizer.Load("CMO_", "$MCMSite_TypeName");
			}
		}

		public override bool IsCollection
		{
			get
			{
				return false;
			}
		}

		public override System.Type Type
		{
			get
			{
				return typeof (MCMSiteCmo);
			}
		}

		/// <summary>
		/// The SiteCmoType constructor runs first and adds its eleven tasks, so this body appends
		/// ten more, giving 21 tasks with the common ones first. The ten appended here match
		/// MCMGroupCmoType's list in content and order.
		/// </summary>
		private MCMSiteCmoType()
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

		internal static MCMSiteCmoType Instance
		{
			get
			{
				return s_instance;
			}
		}

		private static MCMSiteCmoType s_instance = new MCMSiteCmoType();
	}
}
