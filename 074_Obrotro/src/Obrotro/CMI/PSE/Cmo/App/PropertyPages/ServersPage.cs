/*
 * Concrete server-list page for an application's properties: it hands its designer-built list
 * view, count label and buttons to BaseServersPage and shows each server's name and relative
 * location in two columns. The page is included only when the model has a servers page and the
 * farm grants CanManageApplication. On each activation it adds or removes a warning icon and
 * label, adjusting the list height and footer position to match, before the base page rebuilds the
 * rows. The UI controller ties the remove button to the list's SelectedIndices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Xml.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.App.Task;
using Obrotro.CMI.PSE.Cmo.AppFolder.Task;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using Obrotro.MfcomClient;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    internal class ServersPage : BaseServersPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label serversLbl;
        private System.Windows.Forms.ColumnHeader nameHeader;
        private System.Windows.Forms.ColumnHeader relativeLocationHeader;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Button importFromFileButton;
        private Obrotro.WinFormsControls.Forms.TLabel countLbl;
        protected System.Windows.Forms.ListView serversListView;
        protected System.Windows.Forms.PictureBox u_icon;
        protected Obrotro.WinFormsControls.Forms.TLabel u_warningLbl;
        protected System.Windows.Forms.Panel u_footer;

        /// <summary>
        /// Page identifier passed to the base constructor.
        /// </summary>
        public static string Id
        {
            get { return "Servers"; }
        }

        public ServersPage() : base(Id)
        {
            this.InitializeComponent();

            this.u_icon.Image = ServiceManager.Services.ResIcon.GetCachedImage(IconId.Warning, IconType.Small, IconColorDepth.Depth16);

            // Must follow InitializeComponent, because Initialize attaches the sorter and
            // selection handler to serversListView.
            this.Initialize();
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            // A direct cast, so any data model other than AppDataModel throws
            // InvalidCastException.
            AppDataModel model = (AppDataModel)dataModel;
            return model.HasServersPage && model.Farm.HasPermission(AdminTask.CanManageApplication);
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            AddServers();
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            // The warning is added only when wanted and absent and removed only when unwanted and
            // present, so repeated activations never shift the layout twice; for example, a
            // 20-pixel label shortens the list by 20 and raises the footer by 20, and hiding it
            // reverses both.
            bool show = ShowIncompatibleServersWarning;
            bool warningIsVisible = Controls.Contains(this.u_icon);
            if (show && !warningIsVisible)
            {
                SuspendLayout();

                Controls.Add(u_icon);
                Controls.Add(u_warningLbl);
                serversListView.Height -= u_warningLbl.Height;
                u_footer.Location = new Point(u_footer.Location.X, u_footer.Location.Y - u_warningLbl.Height);

                ResumeLayout();
            }
            else if (!show)
            {
                if (warningIsVisible)
                {
                    SuspendLayout();

                    Controls.Remove(u_icon);
                    Controls.Remove(u_warningLbl);
                    serversListView.Height += u_warningLbl.Height;
                    u_footer.Location = new Point(u_footer.Location.X, u_footer.Location.Y + u_warningLbl.Height);

                    ResumeLayout();
                }
            }

            

            base.PageActivate(navigation);
        }

        protected override UIController CreateUIController()
        {
            UIController uiController = new UIController();
            uiController.Add(this.serversListView, "SelectedIndices", UIController.Delegates.ListViewToRemoveButton)
                        .Add(this.removeButton);
            return uiController;
        }

        protected override System.Windows.Forms.ListView ServerListView
        {
            get
            {
                return serversListView;
            }
        }
        protected override TLabel CountLbl
        {
            get
            {
                return countLbl;
            }
        }

        protected override void FocusAddButton()
        {
            this.addButton.Focus();
        }

        /// <summary>
        /// Builds a two-column row of server name and relative location.
        /// </summary>
        protected override ListViewItem CreateListViewItem(string serverName, string relativeLocation, string appLocation)
        {
            return new ListViewItem(new string[] { serverName,
                                                   relativeLocation });
        }
        
        private void removeButton_Click(object sender, EventArgs e)
        {
            RemoveSelectedServers();
        }

        private void importFromFileButton_Click(object sender, EventArgs args)
        {
            ImportFromFile();

            // After the import, every binding in the model has its working directory and command
            // line set to empty.
            foreach (AppServerBinding asb in AppDataModel.ServerBindings)
            {
                asb.WorkingDirectory = "";
                asb.CommandLine = "";
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServersPage));
            this.serversLbl = new System.Windows.Forms.Label();
            this.serversListView = new System.Windows.Forms.ListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.relativeLocationHeader = new System.Windows.Forms.ColumnHeader();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.importFromFileButton = new System.Windows.Forms.Button();
            this.u_icon = new System.Windows.Forms.PictureBox();
            this.u_warningLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_footer = new System.Windows.Forms.Panel();
            this.countLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).BeginInit();
            this.u_footer.SuspendLayout();
            this.SuspendLayout();
            // 
            // serversLbl
            // 
            resources.ApplyResources(this.serversLbl, "serversLbl");
            this.serversLbl.Name = "serversLbl";
            // 
            // serversListView
            // 
            resources.ApplyResources(this.serversListView, "serversListView");
            this.serversListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader,
            this.relativeLocationHeader});
            this.serversListView.FullRowSelect = true;
            this.serversListView.Name = "serversListView";
            this.serversListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.serversListView.UseCompatibleStateImageBehavior = false;
            this.serversListView.View = System.Windows.Forms.View.Details;
            // 
            // nameHeader
            // 
            resources.ApplyResources(this.nameHeader, "nameHeader");
            // 
            // relativeLocationHeader
            // 
            resources.ApplyResources(this.relativeLocationHeader, "relativeLocationHeader");
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            resources.ApplyResources(this.removeButton, "removeButton");
            this.removeButton.Name = "removeButton";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // importFromFileButton
            // 
            resources.ApplyResources(this.importFromFileButton, "importFromFileButton");
            this.importFromFileButton.Name = "importFromFileButton";
            this.importFromFileButton.UseVisualStyleBackColor = true;
            this.importFromFileButton.Click += new System.EventHandler(this.importFromFileButton_Click);
            // 
            // u_icon
            // 
            resources.ApplyResources(this.u_icon, "u_icon");
            this.u_icon.Name = "u_icon";
            this.u_icon.TabStop = false;
            // 
            // u_warningLbl
            // 
            this.u_warningLbl.AccessibleName = null;
            resources.ApplyResources(this.u_warningLbl, "u_warningLbl");
            this.u_warningLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_warningLbl.ImageIndex = 0;
            this.u_warningLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_warningLbl.MultiLine = true;
            this.u_warningLbl.Name = "u_warningLbl";
            this.u_warningLbl.TruncatedToolTipText = null;
            this.u_warningLbl.UnTruncatedToolTipText = null;
            // 
            // u_footer
            // 
            resources.ApplyResources(this.u_footer, "u_footer");
            this.u_footer.Controls.Add(this.countLbl);
            this.u_footer.Controls.Add(this.addButton);
            this.u_footer.Controls.Add(this.removeButton);
            this.u_footer.Controls.Add(this.importFromFileButton);
            this.u_footer.Name = "u_footer";
            // 
            // countLbl
            // 
            this.countLbl.AccessibleName = null;
            this.countLbl.BackColor = System.Drawing.SystemColors.Control;
            this.countLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.countLbl, "countLbl");
            this.countLbl.Name = "countLbl";
            this.countLbl.TruncatedToolTipText = null;
            this.countLbl.UnTruncatedToolTipText = null;
            // 
            // ServersPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_footer);
            this.Controls.Add(this.u_icon);
            this.Controls.Add(this.u_warningLbl);
            this.Controls.Add(this.serversListView);
            this.Controls.Add(this.serversLbl);
            resources.ApplyResources(this, "$this");
            this.Name = "ServersPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).EndInit();
            this.u_footer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
