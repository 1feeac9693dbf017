/*
 * Lets the user pick servers and move them into a server folder. ExecuteTask opens a multi-select
 * server browser rooted at the farm's root server folder, hides the servers already in the folder,
 * and on OK moves the chosen servers in. The task runs on the UI thread and is not
 * multi-selectable; it uses the first selected item, cast to ServerFolderCmo.
 */
namespace Obrotro.CMI.PSE.Cmo.ServerFolder.Task
{
	using System;
	using System.Windows.Forms;

	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.PSE.BaseClasses;
	using Obrotro.CMI.PSE.Core.ServiceManager;
	using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
	using Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers;
	using Obrotro.CMI.PSE.Core.Classes;
	using Obrotro.CMI.PSE.Cmo.Server;


	public class AddServersTask : BasicTaskBase
	{
		private static AddServersTask s_instance;

		private AddServersTask() : 
				base(IsMultiSelectable.No, 
				IsACommonTask.No,
				PSESubsystem.COMMONPROPS, 
				"$MoveToFolderTaskName", 
				"$MoveToFolderTaskDesc",
				String.Empty)
		{
			InvokeOnUIThread = true;
			// Failure texts are looked up in the FOLDER subsystem, while the name and description
			// keys were given to the base with COMMONPROPS.
			LocalizerSubsystem = PSESubsystem.FOLDER;
			FailureErrorText = "$FailedAddServersText";
			FailureErrorTitle = "$FailedAddServersTitle";
		}


		public static AddServersTask Instance
		{
			get			
			{
				if (null == s_instance)
				{
					s_instance = new AddServersTask();
				}
				return s_instance;
			}
		}

	    /// <summary>
		/// Displays a dialog with the servers not yet in the folder and moves the selected ones into it.
		/// </summary>
		/// <param name="context">The activation context.</param>
		protected override void  ExecuteTask(ActivateContext context)
		{
		    ServerFolderCmo folderCmo = (ServerFolderCmo) context.Cmos[0];

			ServerMultiSelectDialog dlg = new ServerMultiSelectDialog();
			dlg.Selector.Initialize(context.Framework, EnterpriseFilterType.None, FilterSelectMode.UserSelectable);

			foreach (ServerCmo server in folderCmo.Servers)
			{
				// Servers already in the folder are skipped in the browser, so they cannot be
				// picked again.
				dlg.ServersToSkip.Add(server);
			}

			CollectionOfCmoTreeNode rootNodes = new CollectionOfCmoTreeNode();
			rootNodes.Add(folderCmo.Farm.RootServerFolder.Node);
			dlg.Selector.RootNodes = rootNodes;

			// Cancelling or closing the dialog leaves the folder unchanged.
			if (dlg.ShowDialog(context.CMIExtension.MainWindow) == DialogResult.OK)
			{
				folderCmo.MoveCmos(dlg.SelectedServers);
			}

		}
	}
}
