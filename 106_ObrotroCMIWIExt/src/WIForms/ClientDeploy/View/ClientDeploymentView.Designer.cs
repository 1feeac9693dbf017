using static Obrotro.CMI.WIExt.Resources.IconLibrary;
using Obrotro.CMI.WIExt.WIForms.Controls;
using Obrotro.WinFormsControls.Forms;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.View
{
    partial class ClientDeploymentView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientDeploymentView));
            this.u_AppTypeBox = new System.Windows.Forms.GroupBox();
            this.u_AppTypesTable = new System.Windows.Forms.TableLayoutPanel();
            this.u_RemoteEnabledLabel = new System.Windows.Forms.Label();
            this.u_StreamingEnabledLabel = new System.Windows.Forms.Label();
            this.u_ArrowLeftIcon = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_UsersIcon = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_ArrowRightIcon = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_RadeServerIcon = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_RemoteServerIcon = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_ManageClientTypesLink = new TLinkLabel();
            this.u_ManageAppTypesLink = new TLinkLabel();
            this.u_MainLayoutTable = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.u_RClientsBox = new System.Windows.Forms.GroupBox();
            this.u_RemoteClientsTable = new System.Windows.Forms.TableLayoutPanel();
            this.u_LocalLabel = new System.Windows.Forms.Label();
            this.u_EmbeddedLabel = new System.Windows.Forms.Label();
            this.u_JavaLabel = new System.Windows.Forms.Label();
            this.u_RDPLabel = new System.Windows.Forms.Label();
            this.u_EmbedClientIcon = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_JavaClientIcon = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_RdpClientIcon = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_IcaClientIcon = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_SClientsBox = new System.Windows.Forms.GroupBox();
            this.u_RadeLayoutTable = new System.Windows.Forms.TableLayoutPanel();
            this.u_RadeLabel = new System.Windows.Forms.Label();
            this.u_RadeIcon = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.u_AppTypesTitle = new TLabel();
            this.u_ClientTypesTitle = new TLabel();
            this.u_clientDescriptionPicker = new ClientDescriptionPicker();
            this.u_AppTypeBox.SuspendLayout();
            this.u_AppTypesTable.SuspendLayout();
            this.u_MainLayoutTable.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.u_RClientsBox.SuspendLayout();
            this.u_RemoteClientsTable.SuspendLayout();
            this.u_SClientsBox.SuspendLayout();
            this.u_RadeLayoutTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_AppTypeBox
            // 
            resources.ApplyResources(this.u_AppTypeBox, "u_AppTypeBox");
            this.u_MainLayoutTable.SetColumnSpan(this.u_AppTypeBox, 2);
            this.u_AppTypeBox.Controls.Add(this.u_AppTypesTable);
            this.u_AppTypeBox.Name = "u_AppTypeBox";
            this.u_AppTypeBox.TabStop = false;
            // 
            // u_AppTypesTable
            // 
            resources.ApplyResources(this.u_AppTypesTable, "u_AppTypesTable");
            this.u_AppTypesTable.Controls.Add(this.u_RemoteEnabledLabel, 0, 0);
            this.u_AppTypesTable.Controls.Add(this.u_StreamingEnabledLabel, 4, 0);
            this.u_AppTypesTable.Controls.Add(this.u_ArrowLeftIcon, 1, 1);
            this.u_AppTypesTable.Controls.Add(this.u_UsersIcon, 2, 1);
            this.u_AppTypesTable.Controls.Add(this.u_ArrowRightIcon, 3, 1);
            this.u_AppTypesTable.Controls.Add(this.u_RadeServerIcon, 4, 1);
            this.u_AppTypesTable.Controls.Add(this.u_RemoteServerIcon, 0, 1);
            this.u_AppTypesTable.Name = "u_AppTypesTable";
            // 
            // u_RemoteEnabledLabel
            // 
            resources.ApplyResources(this.u_RemoteEnabledLabel, "u_RemoteEnabledLabel");
            this.u_RemoteEnabledLabel.Name = "u_RemoteEnabledLabel";
            // 
            // u_StreamingEnabledLabel
            // 
            resources.ApplyResources(this.u_StreamingEnabledLabel, "u_StreamingEnabledLabel");
            this.u_StreamingEnabledLabel.Name = "u_StreamingEnabledLabel";
            // 
            // u_ArrowLeftIcon
            // 
            resources.ApplyResources(this.u_ArrowLeftIcon, "u_ArrowLeftIcon");
            this.u_ArrowLeftIcon.BackColor = System.Drawing.Color.Transparent;
            this.u_ArrowLeftIcon.ImageID = ImageID.ClientDeployLeft;
            this.u_ArrowLeftIcon.ImageSize = IconSize.Size_NA;
            this.u_ArrowLeftIcon.Name = "u_ArrowLeftIcon";
            // 
            // u_UsersIcon
            // 
            resources.ApplyResources(this.u_UsersIcon, "u_UsersIcon");
            this.u_UsersIcon.BackColor = System.Drawing.Color.Transparent;
            this.u_UsersIcon.ImageID = ImageID.Users;
            this.u_UsersIcon.Name = "u_UsersIcon";
            // 
            // u_ArrowRightIcon
            // 
            resources.ApplyResources(this.u_ArrowRightIcon, "u_ArrowRightIcon");
            this.u_ArrowRightIcon.BackColor = System.Drawing.Color.Transparent;
            this.u_ArrowRightIcon.ImageID = ImageID.ClientDeployRight;
            this.u_ArrowRightIcon.ImageSize = IconSize.Size_NA;
            this.u_ArrowRightIcon.Name = "u_ArrowRightIcon";
            // 
            // u_RadeServerIcon
            // 
            resources.ApplyResources(this.u_RadeServerIcon, "u_RadeServerIcon");
            this.u_RadeServerIcon.BackColor = System.Drawing.Color.Transparent;
            this.u_RadeServerIcon.ImageID = ImageID.RadeFarm;
            this.u_RadeServerIcon.Name = "u_RadeServerIcon";
            // 
            // u_RemoteServerIcon
            // 
            resources.ApplyResources(this.u_RemoteServerIcon, "u_RemoteServerIcon");
            this.u_RemoteServerIcon.BackColor = System.Drawing.Color.Transparent;
            this.u_RemoteServerIcon.ImageID = ImageID.CPSFarm;
            this.u_RemoteServerIcon.Name = "u_RemoteServerIcon";
            // 
            // u_ManageClientTypesLink
            // 
            this.u_ManageClientTypesLink.AccessibleRole = AccessibleRole.Link;
            resources.ApplyResources(this.u_ManageClientTypesLink, "u_ManageClientTypesLink");
            this.flowLayoutPanel1.SetFlowBreak(this.u_ManageClientTypesLink, true);
            this.u_ManageClientTypesLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_ManageClientTypesLink.Name = "u_ManageClientTypesLink";
            this.u_ManageClientTypesLink.ShowTruncatedTextToolTip = true;
            this.u_ManageClientTypesLink.TabStop = true;
            this.u_ManageClientTypesLink.ToolTip = null;
            this.u_ManageClientTypesLink.TruncatedToolTipText = null;
            this.u_ManageClientTypesLink.UnTruncatedToolTipText = null;
            this.u_ManageClientTypesLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ManageClientTypesClick);
            // 
            // u_ManageAppTypesLink
            // 
            this.u_ManageAppTypesLink.AccessibleRole = AccessibleRole.Link;
            resources.ApplyResources(this.u_ManageAppTypesLink, "u_ManageAppTypesLink");
            this.u_MainLayoutTable.SetColumnSpan(this.u_ManageAppTypesLink, 2);
            this.u_ManageAppTypesLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_ManageAppTypesLink.Name = "u_ManageAppTypesLink";
            this.u_ManageAppTypesLink.ShowTruncatedTextToolTip = true;
            this.u_ManageAppTypesLink.TabStop = true;
            this.u_ManageAppTypesLink.ToolTip = null;
            this.u_ManageAppTypesLink.TruncatedToolTipText = null;
            this.u_ManageAppTypesLink.UnTruncatedToolTipText = null;
            this.u_ManageAppTypesLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ManageAppTypesClick);
            // 
            // u_MainLayoutTable
            // 
            resources.ApplyResources(this.u_MainLayoutTable, "u_MainLayoutTable");
            this.u_MainLayoutTable.BackColor = System.Drawing.Color.Transparent;
            this.u_MainLayoutTable.Controls.Add(this.flowLayoutPanel1, 0, 5);
            this.u_MainLayoutTable.Controls.Add(this.u_AppTypesTitle, 0, 0);
            this.u_MainLayoutTable.Controls.Add(this.u_ManageAppTypesLink, 0, 2);
            this.u_MainLayoutTable.Controls.Add(this.u_ClientTypesTitle, 0, 3);
            this.u_MainLayoutTable.Controls.Add(this.u_AppTypeBox, 0, 1);
            this.u_MainLayoutTable.Controls.Add(this.u_clientDescriptionPicker, 1, 5);
            this.u_MainLayoutTable.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.u_MainLayoutTable.Name = "u_MainLayoutTable";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.u_RClientsBox);
            this.flowLayoutPanel1.Controls.Add(this.u_SClientsBox);
            this.flowLayoutPanel1.Controls.Add(this.u_ManageClientTypesLink);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // u_RClientsBox
            // 
            resources.ApplyResources(this.u_RClientsBox, "u_RClientsBox");
            this.u_RClientsBox.Controls.Add(this.u_RemoteClientsTable);
            this.u_RClientsBox.Name = "u_RClientsBox";
            this.u_RClientsBox.TabStop = false;
            // 
            // u_RemoteClientsTable
            // 
            resources.ApplyResources(this.u_RemoteClientsTable, "u_RemoteClientsTable");
            this.u_RemoteClientsTable.Controls.Add(this.u_LocalLabel, 1, 0);
            this.u_RemoteClientsTable.Controls.Add(this.u_EmbeddedLabel, 1, 1);
            this.u_RemoteClientsTable.Controls.Add(this.u_JavaLabel, 1, 2);
            this.u_RemoteClientsTable.Controls.Add(this.u_RDPLabel, 1, 3);
            this.u_RemoteClientsTable.Controls.Add(this.u_EmbedClientIcon, 0, 1);
            this.u_RemoteClientsTable.Controls.Add(this.u_JavaClientIcon, 0, 2);
            this.u_RemoteClientsTable.Controls.Add(this.u_RdpClientIcon, 0, 3);
            this.u_RemoteClientsTable.Controls.Add(this.u_IcaClientIcon, 0, 0);
            this.u_RemoteClientsTable.Name = "u_RemoteClientsTable";
            // 
            // u_LocalLabel
            // 
            resources.ApplyResources(this.u_LocalLabel, "u_LocalLabel");
            this.u_LocalLabel.Name = "u_LocalLabel";
            // 
            // u_EmbeddedLabel
            // 
            resources.ApplyResources(this.u_EmbeddedLabel, "u_EmbeddedLabel");
            this.u_EmbeddedLabel.Name = "u_EmbeddedLabel";
            // 
            // u_JavaLabel
            // 
            resources.ApplyResources(this.u_JavaLabel, "u_JavaLabel");
            this.u_JavaLabel.Name = "u_JavaLabel";
            // 
            // u_RDPLabel
            // 
            resources.ApplyResources(this.u_RDPLabel, "u_RDPLabel");
            this.u_RDPLabel.Name = "u_RDPLabel";
            // 
            // u_EmbedClientIcon
            // 
            resources.ApplyResources(this.u_EmbedClientIcon, "u_EmbedClientIcon");
            this.u_EmbedClientIcon.BackColor = System.Drawing.Color.Transparent;
            this.u_EmbedClientIcon.ImageID = ImageID.EmbedClient;
            this.u_EmbedClientIcon.Name = "u_EmbedClientIcon";
            // 
            // u_JavaClientIcon
            // 
            resources.ApplyResources(this.u_JavaClientIcon, "u_JavaClientIcon");
            this.u_JavaClientIcon.BackColor = System.Drawing.Color.Transparent;
            this.u_JavaClientIcon.ImageID = ImageID.JicaClient;
            this.u_JavaClientIcon.Name = "u_JavaClientIcon";
            // 
            // u_RdpClientIcon
            // 
            resources.ApplyResources(this.u_RdpClientIcon, "u_RdpClientIcon");
            this.u_RdpClientIcon.BackColor = System.Drawing.Color.Transparent;
            this.u_RdpClientIcon.ImageID = ImageID.RdpClient;
            this.u_RdpClientIcon.Name = "u_RdpClientIcon";
            // 
            // u_IcaClientIcon
            // 
            resources.ApplyResources(this.u_IcaClientIcon, "u_IcaClientIcon");
            this.u_IcaClientIcon.BackColor = System.Drawing.Color.Transparent;
            this.u_IcaClientIcon.ImageID = ImageID.IcaClient;
            this.u_IcaClientIcon.Name = "u_IcaClientIcon";
            // 
            // u_SClientsBox
            // 
            resources.ApplyResources(this.u_SClientsBox, "u_SClientsBox");
            this.u_SClientsBox.Controls.Add(this.u_RadeLayoutTable);
            this.u_SClientsBox.Name = "u_SClientsBox";
            this.u_SClientsBox.TabStop = false;
            // 
            // u_RadeLayoutTable
            // 
            resources.ApplyResources(this.u_RadeLayoutTable, "u_RadeLayoutTable");
            this.u_RadeLayoutTable.Controls.Add(this.u_RadeLabel, 1, 0);
            this.u_RadeLayoutTable.Controls.Add(this.u_RadeIcon, 0, 0);
            this.u_RadeLayoutTable.Name = "u_RadeLayoutTable";
            // 
            // u_RadeLabel
            // 
            resources.ApplyResources(this.u_RadeLabel, "u_RadeLabel");
            this.u_RadeLabel.Name = "u_RadeLabel";
            // 
            // u_RadeIcon
            // 
            resources.ApplyResources(this.u_RadeIcon, "u_RadeIcon");
            this.u_RadeIcon.BackColor = System.Drawing.Color.Transparent;
            this.u_RadeIcon.ImageID = ImageID.RadeClient;
            this.u_RadeIcon.Name = "u_RadeIcon";
            // 
            // u_AppTypesTitle
            // 
            this.u_AppTypesTitle.AccessibleName = null;
            this.u_AppTypesTitle.BackColor = System.Drawing.SystemColors.Window;
            this.u_MainLayoutTable.SetColumnSpan(this.u_AppTypesTitle, 2);
            resources.ApplyResources(this.u_AppTypesTitle, "u_AppTypesTitle");
            this.u_AppTypesTitle.LinkArea = new LinkArea(0, 0);
            this.u_AppTypesTitle.Name = "u_AppTypesTitle";
            this.u_AppTypesTitle.TruncatedToolTipText = null;
            this.u_AppTypesTitle.UnTruncatedToolTipText = null;
            // 
            // u_ClientTypesTitle
            // 
            this.u_ClientTypesTitle.AccessibleName = null;
            resources.ApplyResources(this.u_ClientTypesTitle, "u_ClientTypesTitle");
            this.u_ClientTypesTitle.BackColor = System.Drawing.SystemColors.Window;
            this.u_MainLayoutTable.SetColumnSpan(this.u_ClientTypesTitle, 2);
            this.u_ClientTypesTitle.LinkArea = new LinkArea(0, 0);
            this.u_ClientTypesTitle.Name = "u_ClientTypesTitle";
            this.u_ClientTypesTitle.TruncatedToolTipText = null;
            this.u_ClientTypesTitle.UnTruncatedToolTipText = null;
            // 
            // u_clientDescriptionPicker
            // 
            resources.ApplyResources(this.u_clientDescriptionPicker, "u_clientDescriptionPicker");
            this.u_clientDescriptionPicker.Name = "u_clientDescriptionPicker";
            // 
            // ClientDeploymentView
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.u_MainLayoutTable);
            this.Name = "ClientDeploymentView";
            resources.ApplyResources(this, "$this");
            this.u_AppTypeBox.ResumeLayout(false);
            this.u_AppTypeBox.PerformLayout();
            this.u_AppTypesTable.ResumeLayout(false);
            this.u_AppTypesTable.PerformLayout();
            this.u_MainLayoutTable.ResumeLayout(false);
            this.u_MainLayoutTable.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.u_RClientsBox.ResumeLayout(false);
            this.u_RClientsBox.PerformLayout();
            this.u_RemoteClientsTable.ResumeLayout(false);
            this.u_RemoteClientsTable.PerformLayout();
            this.u_SClientsBox.ResumeLayout(false);
            this.u_SClientsBox.PerformLayout();
            this.u_RadeLayoutTable.ResumeLayout(false);
            this.u_RadeLayoutTable.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private TableLayoutPanel u_MainLayoutTable;
        private TLabel u_AppTypesTitle;
        private GroupBox u_AppTypeBox;
        private Label u_RemoteEnabledLabel;
        private Label u_StreamingEnabledLabel;
        private IconLibraryHolder u_RadeIcon;
        private IconLibraryHolder u_ArrowLeftIcon;
        private IconLibraryHolder u_UsersIcon;
        private IconLibraryHolder u_ArrowRightIcon;
        private IconLibraryHolder u_RadeServerIcon;
        private IconLibraryHolder u_RemoteServerIcon;
        private TLinkLabel u_ManageAppTypesLink;
        private IconLibraryHolder u_IcaClientIcon;
        private IconLibraryHolder u_RdpClientIcon;
        private Label u_RDPLabel;
        private Label u_JavaLabel;
        private Label u_EmbeddedLabel;
        private Label u_LocalLabel;
        private IconLibraryHolder u_EmbedClientIcon;
        private IconLibraryHolder u_JavaClientIcon;
        private TableLayoutPanel u_AppTypesTable;
        private GroupBox u_RClientsBox;
        private GroupBox u_SClientsBox;
        private FlowLayoutPanel flowLayoutPanel1;
        private TableLayoutPanel u_RemoteClientsTable;
        private TableLayoutPanel u_RadeLayoutTable;
        private TLabel u_ClientTypesTitle;
        private TLinkLabel u_ManageClientTypesLink;
        private Label u_RadeLabel;
        private ClientDescriptionPicker u_clientDescriptionPicker;
    }
}
