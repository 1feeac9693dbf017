using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Management;

using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.Group.Task;

namespace Obrotro.CMI.WIExt.Cmo.Group
{
	/// <summary>
	/// Summary description for GroupCmoType.
	/// </summary>
	public class GroupCmoType: ICboType
	{
		/// <summary>
		/// Constructor for the GroupCmoType.
		/// </summary>
		protected GroupCmoType()
		{
			// Only single selection tasks are available for 
			// Group CMO
			// To ensure that TaskPriority is set correctly default ones must be placed back on the list
			Tasks.Add(AddSitesToGroupTask.Instance);
			Tasks.Add(RemoveSitesFromGroupTask.Instance);
			Tasks.Add(UnGroupTask.Instance);
			Tasks.Add(ClientProxyTask.Instance);
			Tasks.Add(UpgradeConfTask.Instance);
			// The group uses the single-select instance of the delete task.
			Tasks.Add(DeleteSiteConfTask.InstanceOtherSingleSelect);
			Tasks.Add(GroupedApplyChangesURLTask.Instance);
		}
        
		#region ICboType Members

		/// <summary>
		/// The name to be displayed in the console
		/// </summary>
		public string Name 
		{ 
			get 
			{ 
				return "Site"; // Hide the group tier
			} 
		}

		/// <summary>
		/// The name to be displayed in the console (localised)
		/// </summary>
		public string LocalisedName 
		{ 
			get 
			{
				return Localizer.Load("CMO_", "$Group_TypeName");
			} 
		}

		/// <summary>
		/// Indicates, using the IsCollection optimisation, that
		/// a CBO (Ungrouped CMO) can have one or more instances.
		/// </summary>
		public virtual bool IsCollection { get { return true; } }

		/// <summary>
		/// Tasks (SnapIns.Tasks) that pertain to the type.
		/// </summary>
		public CollectionOfICmiTask Tasks
		{
			get { return m_tasks; }
		}

		// Singleton
		private static GroupCmoType s_Instance = new GroupCmoType();
		/// <summary>
		/// This instance initializer runs before the constructor body, so Tasks is non-null when
		/// the constructor adds to it.
		/// </summary>
		protected CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

		/// <summary>
		/// Type of the singleton instance of this type.
		/// </summary>
		public virtual System.Type Type
		{
			get
			{
				// s_Instance is always a GroupCmoType, so this returns GroupCmoType unless a
				// derived type overrides it.
				return s_Instance.GetType();
			}
		}

		#endregion
	}
}
