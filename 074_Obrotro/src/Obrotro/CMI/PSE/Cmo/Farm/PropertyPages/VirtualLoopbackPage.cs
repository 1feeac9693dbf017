/*
 * Lets the user choose which farm servers the virtual loopback setting covers, using a
 * multi-select server tree. CreateBindings sets the tree to server folders under the farm's root
 * server folder, preselects servers from the model's stored server IDs and then subscribes to
 * selection changes. Any selection change marks the page dirty. PostSyncValidate then replaces the
 * model's ID list with the IDs of the selected servers.
 */
namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Cmo.Server;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.CMI.PSE.Core.Classes.Binding;
    using Obrotro.CMI.PSE.Core.CommonUI;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using Obrotro.CMI.PSE.Interfaces;
    using Obrotro.CMI.PSE.Utils;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    [SuppressUTOnClass(UTTypes.VerifyAccessibles, "")]
    internal class VirtualLoopbackPage : ValidatingPageBase
    {
        private IContainer components;
        private Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers.ServerMultiSelectControl u_serverMultiSelectControl;

        public VirtualLoopbackPage() : base("PSE:VIP:Loopback")
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Adds one condition to the usual edit and licence checks: the farm must have a root
        /// server folder, because CreateBindings reads RootServerFolder.Node.
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            FarmPropertyModel model = (FarmPropertyModel) dataModel;
            if (!model.CanEditSettings)
            {
                return false;
            }
            if (model.Farm.RootServerFolder == null)
            {
                return false;
            }
            return LicensableFeature.VirtualIPAddress.IsSupportedOn((ISupportEditionChecks) dataModel);
        }

        protected override DataSourceBindings CreateBindings()
        {
            // Limits the tree's container nodes to server folders.
            CollectionOfICboType type = new CollectionOfICboType();
            type.Add(Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmoType.Instance);
            this.u_serverMultiSelectControl.ContainerCboTypes = type;
            FarmPropertyModel dataModel = (FarmPropertyModel) this.DataModel;
            FarmCmo farm = dataModel.Farm;
            ICmiFramework2 framework = farm.Extension.Framework;
            this.u_serverMultiSelectControl.Initialize(framework, LicensableFeature.VirtualIPAddress);
            CollectionOfCmoTreeNode nodes = new CollectionOfCmoTreeNode();
            nodes.Add(farm.RootServerFolder.Node);
            this.u_serverMultiSelectControl.RootNodes = nodes;
            CollectionOfCmoTreeNode selectedNodes = new CollectionOfCmoTreeNode();
            // Stored IDs that no longer match a server in farm.Servers are skipped. Once the page
            // is dirty and saved, those IDs are dropped from the model.
            foreach (long serverId in dataModel.VirtualLoopbackServerIds)
            {
                ServerCmo cmo = dataModel.Farm.Servers[serverId];
                if (cmo != null)
                {
                    selectedNodes.Add(cmo.Node);
                }
            }
            this.u_serverMultiSelectControl.SelectedNodes = selectedNodes;
            // Subscribing after SelectedNodes is assigned keeps the preselection from reaching
            // this handler and marking the page dirty.
            this.u_serverMultiSelectControl.SelectedNodesChanged += new EventHandler(this.u_serverMultiSelectControl_SelectedNodesChanged);
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(VirtualLoopbackPage));
            this.u_serverMultiSelectControl = new Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers.ServerMultiSelectControl();
            ((ISupportInitialize) this.errorProvider).BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this.u_serverMultiSelectControl, "u_serverMultiSelectControl");
            this.u_serverMultiSelectControl.MultiSelect = true;
            this.u_serverMultiSelectControl.Name = "u_serverMultiSelectControl";
            this.u_serverMultiSelectControl.ShowFlatCmoList = false;
            base.AutoScaleMode = AutoScaleMode.Inherit;
            base.Controls.Add(this.u_serverMultiSelectControl);
            base.Name = "VirtualLoopbackPage";
            manager.ApplyResources(this, "$this");
            ((ISupportInitialize) this.errorProvider).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Any change to the selection marks the page dirty. PostSyncValidate rebuilds the whole ID
        /// list, so it needs no details of the change.
        /// </summary>
        private void u_serverMultiSelectControl_SelectedNodesChanged(object sender, EventArgs e)
        {
            base.IsDirty = true;
        }

        /// <summary>
        /// Clears and refills VirtualLoopbackServerIds from the current selection. The cast expects
        /// every selected node to hold a ServerCmo.
        /// </summary>
        protected override bool PostSyncValidate()
        {
            if (base.IsDirty)
            {
                FarmPropertyModel dataModel = (FarmPropertyModel) this.DataModel;
                CollectionOfCmoTreeNode selectedNodes = this.u_serverMultiSelectControl.SelectedNodes;
                dataModel.VirtualLoopbackServerIds.Clear();
                foreach (CmoTreeNode node in selectedNodes)
                {
                    ServerCmo cmo = (ServerCmo) node.Cmo;
                    dataModel.VirtualLoopbackServerIds.Add(cmo.UID);
                }
            }
            return base.PostSyncValidate();
        }
    }
}
