/*
 * Abstract base for site type descriptors. It gives every site type the fixed name "Site" and a
 * task list pre-filled with tasks common to all sites. Derived types such as MCMSiteCmoType supply
 * the localized name, the collection flag and the object class.
 */
using System;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Cmo.Site.Task;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.LocalSiteTasks;
using Obrotro.CMI.WIExt.Cmo.Alert;

namespace Obrotro.CMI.WIExt.Cmo.Site
{
	public abstract class SiteCmoType : Obrotro.CMI.CmiInterface.ICboType
	{
		/// <summary>
		/// Owned by each descriptor instance and returned as-is by Tasks, so derived constructors
		/// add to this same collection in place.
		/// </summary>
		private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

		public string Name
		{
			get
			{
				return "Site";
			}
		}

		public abstract string LocalisedName
		{
			get;
		}

		public abstract bool IsCollection
		{
			get;
		}

		public abstract System.Type Type
		{
			get;
		}

		public Obrotro.CMI.CmiInterface.CollectionOfICmiTask Tasks
		{
			get
			{
				return m_tasks;
			}
		}

		/// <summary>
		/// Runs before any derived constructor body, so these eleven tasks come first in the list,
		/// ahead of anything a derived type appends.
		/// </summary>
		protected SiteCmoType()
		{
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.LocalSiteTasks.ManageConfigurationSourceTask.Instance);
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.LocalSiteTasks.ManageIISHostingTask.Instance);
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.LocalSiteTasks.RemoveTask.Instance);
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.LocalSiteTasks.RepairTask.Instance);
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.ClientProxyTask.Instance);
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.UpgradeConfTask.Instance);
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.DeleteSiteConfTask.InstanceOtherSingleSelect);
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.Site.Task.CreateNewGroupFromSitesTask.Instance);
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.Site.Task.AddSingleSiteToGroupTask.Instance);
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.Site.Task.ApplyChangesURLTask.Instance);
			m_tasks.Add(Obrotro.CMI.WIExt.Cmo.Alert.SpecifyInitialConfigurationTask.Instance);
		}
	}
}
