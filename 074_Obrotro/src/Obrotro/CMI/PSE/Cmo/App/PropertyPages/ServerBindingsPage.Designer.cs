using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    /// <summary>
    /// ServerBindingsPage Partial - holds Designer generated code.
    /// </summary>
    partial class ServerBindingsPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Standard Dispose.
        /// </summary>
        /// <param name="disposing">True if disposing; false otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated
        /// <summary>
        /// Designer generated method; required method for Designer support - do not modify.
        /// The contents of this method must be kept in sync with the Designer generated code.
        /// The contents of this method are not loc'd however any changes to it must be reviewed for accessibility/usability.
        /// </summary>
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerBindingsPage));
            this.serversLbl = new System.Windows.Forms.Label();
            this.serversListView = new System.Windows.Forms.ListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.relativeLocationHeader = new System.Windows.Forms.ColumnHeader();
            this.applicationLocationHeader = new System.Windows.Forms.ColumnHeader();
            this.addButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.importFromFileButton = new System.Windows.Forms.Button();
            this.countLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_icon = new System.Windows.Forms.PictureBox();
            this.u_warningLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_footer = new System.Windows.Forms.Panel();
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
            this.relativeLocationHeader,
            this.applicationLocationHeader});
            this.serversListView.FullRowSelect = true;
            this.serversListView.Name = "serversListView";
            this.serversListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.serversListView.UseCompatibleStateImageBehavior = false;
            this.serversListView.View = System.Windows.Forms.View.Details;
            this.serversListView.DoubleClick += new System.EventHandler(this.serversListView_DoubleClick);
            // 
            // nameHeader
            // 
            resources.ApplyResources(this.nameHeader, "nameHeader");
            // 
            // relativeLocationHeader
            // 
            resources.ApplyResources(this.relativeLocationHeader, "relativeLocationHeader");
            // 
            // applicationLocationHeader
            // 
            resources.ApplyResources(this.applicationLocationHeader, "applicationLocationHeader");
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // editButton
            // 
            resources.ApplyResources(this.editButton, "editButton");
            this.editButton.Name = "editButton";
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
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
            this.u_footer.Controls.Add(this.countLbl);
            this.u_footer.Controls.Add(this.addButton);
            this.u_footer.Controls.Add(this.editButton);
            this.u_footer.Controls.Add(this.importFromFileButton);
            this.u_footer.Controls.Add(this.removeButton);
            resources.ApplyResources(this.u_footer, "u_footer");
            this.u_footer.Name = "u_footer";
            // 
            // ServerBindingsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_footer);
            this.Controls.Add(this.u_icon);
            this.Controls.Add(this.u_warningLbl);
            this.Controls.Add(this.serversListView);
            this.Controls.Add(this.serversLbl);
            resources.ApplyResources(this, "$this");
            this.Name = "ServerBindingsPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).EndInit();
            this.u_footer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Servers label.
        /// </summary>
        private System.Windows.Forms.Label serversLbl;
        /// <summary>
        /// Column header used for Name.
        /// </summary>
        private System.Windows.Forms.ColumnHeader nameHeader;
        /// <summary>
        /// Column header used for Relative Location.
        /// </summary>
        private System.Windows.Forms.ColumnHeader relativeLocationHeader;
        /// <summary>
        /// Column header used for Application Location.
        /// </summary>
        private System.Windows.Forms.ColumnHeader applicationLocationHeader;
        /// <summary>
        /// Add button in the page.
        /// </summary>
        private System.Windows.Forms.Button addButton;
        /// <summary>
        /// Edit button in the page.
        /// </summary>
        private System.Windows.Forms.Button editButton;
        /// <summary>
        /// Remove button in the page.
        /// </summary>
        private System.Windows.Forms.Button removeButton;
        /// <summary>
        /// Import from file button in the page.
        /// </summary>
        private System.Windows.Forms.Button importFromFileButton;
        /// <summary>
        /// Count Label.
        /// </summary>
        private Obrotro.WinFormsControls.Forms.TLabel countLbl;
        protected System.Windows.Forms.ListView serversListView;
        /// <summary>
        /// Picture box to hold the warning icon.
        /// </summary>
        protected System.Windows.Forms.PictureBox u_icon;
        /// <summary>
        /// Warning message for incompatible servers.
        /// </summary>
        protected Obrotro.WinFormsControls.Forms.TLabel u_warningLbl;
        /// <summary>
        /// Contains Count Label and buttons.
        /// </summary>
        protected System.Windows.Forms.Panel u_footer;
    }
}
