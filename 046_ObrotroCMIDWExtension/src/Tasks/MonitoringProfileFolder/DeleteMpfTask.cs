using Obrotro.CpsSdk;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.WinFormsControls.Forms;
using Res = Obrotro.CMI.DWExtension.Localisation.LocalisedString;
using Obrotro.CMI.DWExtension.Permissions;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder
{
	/// <summary>
	/// This class defines the Delete Monitoring Profile Folder right click task for the folder selection list view (primarily). 
	/// This class descends from the CmiBasicTask abstract class that is responsible of defining the basic
	/// properties of this right click task, such as :
	/// - ExpectedSelection = true means that this task may apply only if there is a selection of persistent objects.
	/// - RepeatOnEveryType = false means only the specified CMO type will have this task (not typed in derived class)
	/// - DwTaskId is a unique identifier of a task and is written into the MmcConsoleOptions.xml file
	/// - MenuName is the resource identifier of the right click task menu name.
	/// - TaskDescription is the resource identifier of the corresponding task description.
	/// </summary>
	public class DeleteMpfTask : CmiBasicTask
	{
		/// <summary>
		/// Created on first use of Instance.
		/// </summary>
		private static DeleteMpfTask s_instance;
		private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, CpsVersion.Ohio, DWPermissions.MFPrivilegeEditMonProfiles, DWPermissions.None);

		private DeleteMpfTask()
			: base(10, true, false, "$DeleteMpfTaskName", "$DeleteMpfTaskDescription")
		{ }

		/// <summary>
		/// Specifies what happens when this DWRightClickTask is activated
		/// </summary>
		/// <param name="context"> External data passed by the DataWizard </param>
		/// <param name="theObjects"> A CmoTypes.Config.MonitoringProfileFolderCmo. </param>
		/// <param name="framework"> The tree structure (folder hierarchy) in the left Mmc pane </param>
		/// <returns> The User Interface of this task </returns>
		public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, ICmiFramework3 framework)
		{
			MonitoringProfileFolderCollection allFolders = new MonitoringProfileFolderCollection();
			MonitoringProfileFolderCmo folderCmo;

			// Every selected folder must be empty. One folder with children stops the task before
			// anything is confirmed or deleted. Emptiness is judged from the console tree node's
			// children.
			foreach (ICmo item in theObjects)
			{
				folderCmo = item as MonitoringProfileFolderCmo;

				//Check that the folder is empty.
				if (folderCmo.CmoTreeNode.Children.Count > 0)
				{
					// The wording differs for a single folder and for a multiple selection.
					if (theObjects.Count == 1)
					{
						CtxMessageBox.Show(Res.Load("$PfCannotDeleteFolderHasContentsMessage"),
							Res.Load("$GlobalMessageDialogCaption"), CtxButton.OK, MessageBoxIcon.Warning);
					}
					else
					{
						CtxMessageBox.Show(Res.Load("$PfCannotMultiDeleteFolderHasContentsMessage"),
						Res.Load("$GlobalMessageDialogCaption"), CtxButton.OK, MessageBoxIcon.Warning);
					}
					return null;
				}
				allFolders.Add(folderCmo.SdkObject);
			}

			// One confirmation covers the whole selection and is asked only after all folders have
			// passed the check.
			CtxButton button = CtxMessageBox.Show(Res.Load("$PfConfirmDeleteMessage"), Res.Load("$GlobalMessageDialogCaption"), CtxButton.Yes | CtxButton.No, MessageBoxIcon.Question);

			if (button != CtxButton.Yes)
			{
				return null;
			}

			// All folders are deleted by one Delete call. The wait cursor is reset in finally,
			// even when Delete throws.
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				allFolders.Delete();
			}
			catch (System.Exception e)
			{
				// SDK errors are handed to the extension's handler, and the task returns null
				// either way.
				extension.SDKErrorHandler.HandleSdkException(e);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

			return null;
		}

		public override IPLVPermissions Permissions
		{
			get
			{
				return plvPermissions;
			}
		}

		/// <summary>
		/// A singleton instance of this class.
		/// </summary>
		public static DeleteMpfTask Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new DeleteMpfTask();
				}
				return s_instance;
			}
		}
	}
}
