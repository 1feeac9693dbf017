using Obrotro.CpsSdk;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Forms.MonitoringProfileFolder;
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder
{
	/// <summary>
	/// This class defines the New Monitoring Profile Folder right click task for the folder selection list view (primarily). 
	/// This class descends from the CmiBasicTask abstract class that is responsible of defining the basic
	/// properties of this right click task, such as :
	/// - DwTaskId is a unique identifier of a task and is written into the MmcConsoleOptions.xml file
	/// - MenuName is the resource identifier of the right click task menu name, useful if the New menu
	/// item changes depending on the object it is applied to.
	/// - MmcNewMenuName : The same menu name that is available in the Action -> New &lt;MmcNewMenuName&gt; menu.
	/// </summary>
	public class NewMpfTask : CmiBasicTask
	{
		private static NewMpfTask s_instance;
		private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, CpsVersion.Ohio, DWPermissions.MFPrivilegeEditMonProfiles, DWPermissions.None);

		private NewMpfTask()
			: base(0, false, true, "$NewMpfTaskName", "$NewMpfTaskDescription")
		{
			// Gives the task its entry in the Action > New menu.
			SetMmcNewMenuName("$MonitoringProfileFolderTitle");
		}

		public override IPLVPermissions Permissions
		{
			get
			{
				return plvPermissions;
			}
		}

		public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, ICmiFramework3 framework)
		{
			// Only the first selected object is used as the parent. If it is not a monitoring
			// profile folder, the form receives null.
			MonitoringProfileFolderCmo parentFolder = theObjects[0] as MonitoringProfileFolderCmo;
			NewFolderForm form = new NewFolderForm(parentFolder, extension);
			// The dialog result is not checked; the task returns null whatever the user chose.
			form.ShowDialog();

			return null;
		}

		/// <summary>
		/// A singleton instance of this class.
		/// </summary>
		public static NewMpfTask Instance
		{
			get
			{
				// Created on first use of Instance.
				if (s_instance == null)
				{
					s_instance = new NewMpfTask();
				}
				return s_instance;
			}
		}
	}
}
