/*
 * Lets the user choose which servers belong to a monitoring profile and writes the change back
 * through the CpsSdk. The constructor scopes a multi-select tree to the farm's top-level server
 * folder and sets a node filter. OnLoad reads the profile's current servers into
 * m_originalSelectedServers and preselects their nodes. On OK the selection is compared with that
 * baseline, and removals need a permission check and a confirmation. The changes are then saved on
 * a BackgroundWorker behind a progress dialog: removed servers get the farm's default config
 * profile and added servers get this profile.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CpsSdk = Obrotro.CpsSdk;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmoSelector;
using Obrotro.CMI.CmiLib.DiscoveryManager;

using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Forms.Common;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.WinFormsControls.Forms;
using GalretiaMessageBox = Obrotro.WinFormsControls.Forms.CtxMessageBox;
using GalretiaButton = Obrotro.WinFormsControls.Forms.CtxButton;

namespace Obrotro.CMI.DWExtension.Forms.MonitoringProfile
{
	public class AddRemoveServersDialog : Form
	{
		private System.Windows.Forms.Button u_okButton;
		private System.Windows.Forms.Button u_cancel;
		private CmoMultiSelectControl u_cmoSelector;

		private System.ComponentModel.Container components = null;
        private MonitoringProfileCmo m_profileCmo;
        /// <summary>
        /// Baseline captured in ReadServerData. IdentifyAddedAndRemovedServers compares the final
        /// selection against it, so it must be read before OK can be handled.
        /// </summary>
        private CollectionOfICmo m_originalSelectedServers;

		public AddRemoveServersDialog()
		{
			InitializeComponent();
		}

		public AddRemoveServersDialog(MonitoringProfileCmo profileCmo) : this()
		{
            m_profileCmo = profileCmo;
            u_cmoSelector.Framework = profileCmo.Extension.Framework;
			u_cmoSelector.AddFilter(new ExcludeCmoTreeNodeDelegate(FilterNonOhioServers));

            // When the farm has no top-level server folder, RootNodes is left unset and the
            // selector shows no tree.
            ICmo folderCmo = profileCmo.Extension.GetTopLevelServerFolderCmoForFarm(profileCmo.FarmCmo.Name);
            if (folderCmo == null)
                return;

			CmoTreeNode rootNode = CmoHelper.GetTreeNodeForTopLevelServerFolderCmo(folderCmo, profileCmo.Extension);
            u_cmoSelector.RootNodes = new CollectionOfCmoTreeNode(new CmoTreeNode[] { rootNode } );
		}

        /// <summary>
		/// Overridden:  OnLoad
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
            // Runs after base.OnLoad, so the selector already exists when the preselected nodes
            // are assigned.
            ReadServerData();
		}


        private void ReadServerData()
        {
            try
            {
			    Cursor.Current = Cursors.WaitCursor;
                                        
                try
                {
                    // If reading Servers fails, the SDK handler reports the error and the dialog
                    // closes without preselecting anything.
                    m_originalSelectedServers = m_profileCmo.Servers;
                }
                catch (Exception e)
                {
                    m_profileCmo.Extension.SDKErrorHandler.HandleSdkException(e);
                    this.Close();
                    return;
                }

                CollectionOfCmoTreeNode selectedNodes = new CollectionOfCmoTreeNode();
                foreach (Cmo server in m_originalSelectedServers)
                {
                    // One server may map to several tree nodes, so every node returned for it is
                    // added to the selection.
                    selectedNodes.AddRange(m_profileCmo.Extension.Framework.GetCmoTreeNodesForObject(server));
                }

                 u_cmoSelector.SelectedNodes = selectedNodes;
            }
            finally
            {
                // The wait cursor is restored in finally, so it is also reset on the early return
                // after a failed read.
                Cursor.Current = Cursors.Default;
            }
        }

		private bool FilterNonOhioServers(CmoTreeNode treeNode)
		{
            // Only an RM server at CpsServerVersion 5 or higher yields false. Every other node
            // yields true, including one whose GOID resolves to no Cmo.
            Cmo selectedServer = m_profileCmo.Extension.DiscoveryManager.GetCmoFromGoid(treeNode.Cmo.GlobalObjectIdentifier) as Cmo;
            if (selectedServer != null && selectedServer.IsRMServer && (int)selectedServer.CpsServerVersion >= 5)
            {
                return false;
            }
            else
            {
                return true;
            }
		}

		private void IdentifyAddedAndRemovedServers(CollectionOfICmo removedServers, CollectionOfICmo addedServers)
        {
            // Starts by treating every original server as removed, then strikes off each one that
            // is still selected. Example: original {A, B} and selected {B, C} start as removed {A,
            // B}; B matches and leaves removed {A}; C has no match, so added becomes {C}.
            removedServers.AddRange(m_originalSelectedServers);

            foreach (CmoTreeNode node in u_cmoSelector.SelectedNodes)
            {
                Cmo selectedServer = m_profileCmo.Extension.DiscoveryManager.GetCmoFromGoid(node.Cmo.GlobalObjectIdentifier) as Cmo;
                // Once every original server has been struck off, each remaining selected server
                // is counted as added without searching.
                if (removedServers.Count > 0)
                {
                    bool foundMatching = false;

                    for (int i = 0; i < removedServers.Count; i++)
                    {
                        // Servers are matched by reference, so they must be the same Cmo instances
                        // that DiscoveryManager hands out.
                        if (removedServers[i] == selectedServer)
                        {
                            // The decrement keeps i on the slot that the next item shifts into
                            // after RemoveAt.
                            removedServers.RemoveAt(i--);
                            foundMatching = true;
                        }
                    }

                    if (!foundMatching)
                    {
                        addedServers.Add(selectedServer);
                    }
                }
                else
                {
                    addedServers.Add(selectedServer);
                }
            }
        }

        private bool UsersWantToRemoveServers()
        {
            GalretiaButton returnVal = GalretiaMessageBox.Show(LocalisedString.Load("$RemoveServersNotificationMessage"),
                            LocalisedString.Load("$RemoveServersNotificationCaption"), 
                            GalretiaButton.YesNo, MessageBoxIcon.Question);
            if (returnVal != GalretiaButton.Yes) 
                return false;

            return true;

        }

        private void SaveData(CollectionOfICmo removedServers, CollectionOfICmo addedServers)
        {
            // The worker is disposed when the using block ends, which is after
            // LaunchProgressWorker returns.
            using (BackgroundWorker worker = new BackgroundWorker())
            {

				worker.WorkerSupportsCancellation = false;
				worker.DoWork += delegate(object sender, DoWorkEventArgs e)
				                 {
				                     SaveDataWorker(removedServers, addedServers, m_profileCmo, worker, m_profileCmo.Extension);
				                 };
				try
				{
					ProgressWorkerLauncher.LaunchProgressWorker(worker, null,
					                                            LocalisedString.Load("$AddRemoveServersProgress"),
					                                            LocalisedString.Load("$AddRemoveServersTaskName"),
					                                            PopupHandlerFactory.CreateInstance(this));
				}
				catch (Exception exception)
				{
					// Only the InnerException is passed to the SDK handler; an exception without
					// one is not reported here.
					if (exception.InnerException != null)
					{
						m_profileCmo.Extension.SDKErrorHandler.HandleSdkException(exception.InnerException);
					}
				}
			}
        }

        private void SaveDataWorker(CollectionOfICmo removedServers, CollectionOfICmo addedServers, MonitoringProfileCmo profileCmo, BackgroundWorker worker, DWCmiExtension extension)
        {
            // All clones go into one collection so that a single Save call writes both the
            // removals and the additions.
            CpsSdk.ServerCollection serversToModify = new CpsSdk.ServerCollection();

            // Defaults, Ohio's base config profile
            ServerDefaultMonitoringConfigCmo baseProfileCmo = profileCmo.FarmCmo.DiscoveredObjectsLookup.ServerDefaultConfigCmo;

            foreach (ICmo currentCmo in removedServers)
            {
                Cmo removedCmo = (Cmo) currentCmo;
                // The changes are made on a clone, so the Cmo's own SdkObject stays unchanged
                // until the save takes effect.
                CpsSdk.Server sdkServer = removedCmo.SdkObject.Clone();
                // A removed server is pointed at the farm's default config profile rather than
                // left without a profile.
                sdkServer.Monitoring.AssociatedMonitoringProfileTypedKey = (Obrotro.CpsSdk.TypedKey<Obrotro.CpsSdk.MonitoringProfile>)baseProfileCmo.Key;
                serversToModify.Add(sdkServer);
            }

            foreach (ICmo currentCmo in addedServers)
            {
                Cmo addedCmo = (Cmo) currentCmo;
                CpsSdk.Server sdkServer = addedCmo.SdkObject.Clone();
                sdkServer.Monitoring.AssociatedMonitoringProfileTypedKey = (Obrotro.CpsSdk.TypedKey<Obrotro.CpsSdk.MonitoringProfile>)m_profileCmo.Key;
                serversToModify.Add(sdkServer);
            }

            serversToModify.Save();
        }

        private void u_okButton_Click(object sender, System.EventArgs e)
        {
            CollectionOfICmo removedServers = new CollectionOfICmo();
            CollectionOfICmo addedServers = new CollectionOfICmo();

            IdentifyAddedAndRemovedServers(removedServers, addedServers);
            
            // Check to see if the user is planning to remove any servers
            if (removedServers.Count > 0)
            {
                // If so, make sure the user has permission to Remove servers from the 
                // RM Alert Manager Profile.  If they do, have them agree to the removal
                // of servers and continue with operation.  Otherwise, just have them
                // agree to the ADD of servers.
                if (HasPermissionToRemoveServers())
                {
                    if (!UsersWantToRemoveServers())
                    {
                        // The OK button's DialogResult is OK, so clearing it to None keeps the
                        // dialog open after the user declines.
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
                else
                {
                    // Without permission, the removals are dropped but any additions are still
                    // saved.
                    removedServers.Clear();
                }
            }

            // Nothing is saved when the selection matches the baseline.
            if ((removedServers.Count + addedServers.Count) > 0)
            {
                SaveData(removedServers, addedServers);
            }
        }

        private bool HasPermissionToRemoveServers()
        {
            // Permission is denied when the farm has no default config Cmo, or when PLVCheck
            // refuses edit rights in that Cmo's PLVContext. In either case a warning box is shown
            // before returning false.
            bool userCanManageProfile = true;

            // Check control of RM Alert Manager
            if (m_profileCmo.FarmCmo.DiscoveredObjectsLookup.ServerDefaultConfigCmo == null)
            {
                userCanManageProfile = false;
            }
            else
            {
                // The user must have the following permissions to be able to manage server profiles.
                // these privileges must be granted in the default privilege context (empty context).
                PLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Unknown, CpsVersion.Ohio, DWPermissions.MFPrivilegeViewKcAlertConfig, DWPermissions.MFPrivilegeEditKcAlertConfig);
                if (!PLVCheck.PermittedToEdit(plvPermissions, m_profileCmo.FarmCmo.DiscoveredObjectsLookup.ServerDefaultConfigCmo.PLVContext))
                    userCanManageProfile = false;
            }

            if (!userCanManageProfile)
            {
                GalretiaMessageBox.Show(LocalisedString.Load("$UnableToRemoveServersText"), LocalisedString.Load("$UnableToRemoveServersCaption"), GalretiaButton.OK, MessageBoxIcon.Exclamation);
            }

            return userCanManageProfile;
        }

        
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRemoveServersDialog));
			this.u_cmoSelector = new CmoMultiSelectControl();
			this.u_okButton = new System.Windows.Forms.Button();
			this.u_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// u_cmoSelector
			// 
			resources.ApplyResources(this.u_cmoSelector, "u_cmoSelector");
			this.u_cmoSelector.MultiSelect = true;
			this.u_cmoSelector.Name = "u_cmoSelector";
			this.u_cmoSelector.ShowFlatCmoList = false;
			// 
			// u_okButton
			// 
			resources.ApplyResources(this.u_okButton, "u_okButton");
			this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.u_okButton.Name = "u_okButton";
			this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
			// 
			// u_cancel
			// 
			resources.ApplyResources(this.u_cancel, "u_cancel");
			this.u_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_cancel.Name = "u_cancel";
			// 
			// AddRemoveServersDialog
			// 
			this.AcceptButton = this.u_okButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.u_cancel;
			this.Controls.Add(this.u_cancel);
			this.Controls.Add(this.u_okButton);
			this.Controls.Add(this.u_cmoSelector);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddRemoveServersDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.AddRemoveServersDialog_HelpRequested);
			this.ResumeLayout(false);

		}
		#endregion

		private void AddRemoveServersDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Each link in the chain is checked, because the parameterless constructor leaves
			// m_profileCmo null.
			if (m_profileCmo != null && m_profileCmo.Extension != null && m_profileCmo.Extension.Framework != null)
				m_profileCmo.Extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
		}
	}
}
