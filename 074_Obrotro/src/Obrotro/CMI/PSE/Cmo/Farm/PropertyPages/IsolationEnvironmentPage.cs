/*
 * Farm property page for editing four isolation environment roots: the user file system and
 * registry roots, and the install file system and registry roots. CreateBindings binds each text
 * box to a matching FarmPropertyModel property. The two Browse buttons open a folder chooser over
 * the farm's remote file system and write the chosen path back into their box. The page appears
 * only when the model allows editing and the ApplicationIsolation feature is licensed on it.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    /// <summary>
    /// Allows users to specify environment roots for application isolation.
    /// </summary>
    public class IsolationEnvironmentPage : ValidatingPageBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox u_txtUserFile;
        private System.Windows.Forms.Label label2;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private System.Windows.Forms.Button u_btnBrowse;
        private System.Windows.Forms.TextBox u_txtUserRegistry;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button u_btnBrowse2;
        private System.Windows.Forms.TextBox u_txtInstallRegistry;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox u_txtInstallFiles;
        private System.Windows.Forms.Label label5;
        private Obrotro.WinFormsControls.Forms.TLabel label6;

        // Construct the page and its GUI widgets
        public IsolationEnvironmentPage()
            : base("PSE:FarmWide:IsolationEnvironment")
        {
            this.InitializeComponent();
        } // IsolationEnvironmentPage

        /// <summary>
        /// Determine whether this property page should add itself to the CMO's property sheet.
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            // A null model throws. Any other model must implement both IUseFarmSettings and
            // ISupportEditionChecks, or the casts below throw.
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            if (!((IUseFarmSettings)dataModel).CanEditSettings)
            {
                return false;
            }

            return LicensableFeature.ApplicationIsolation.IsSupportedOn((ISupportEditionChecks)dataModel);
        }

        /// <summary>
        /// Each binding name must match a FarmPropertyModel property, and each is bound to a text
        /// box's Text, so the roots are edited as plain strings.
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            var bindings = new DataSourceBindings(typeof(FarmPropertyModel));
            bindings.Add("AieUserFileSystemRoot", this.u_txtUserFile, "Text");
            bindings.Add("AieUserRegistryRoot", this.u_txtUserRegistry, "Text");
            bindings.Add("AieInstallFileSystemRoot", this.u_txtInstallFiles, "Text");
            bindings.Add("AieInstallRegistryRoot", this.u_txtInstallRegistry, "Text");
            return bindings;
        }

        ///////////////////////////////////////////////////////////////////////////////
        /// GUI Event handlers
        ///
        private void u_btnBrowse1_Click(object sender, EventArgs e)
        {
            this.Browse(this.u_txtUserFile, /*showNetworkButton*/true);
        } // u_btnBrowse1_Click

        private void u_btnBrowse2_Click(object sender, EventArgs e)
        {
            this.Browse(this.u_txtInstallFiles, /*showNetworkButton*/false);
        } // u_btnBrowse2_Click

        // Trigger the file chooser dialog, supplying it with the remote filesystem object
        private void Browse(TextBox path, bool showNetwork)
        {
            // The chooser starts at the box's current text appended to the file system's
            // PathToFirstServer, with a trailing backslash added only when one is missing. An
            // empty box starts the chooser at that prefix itself.
            var farmModel = (FarmPropertyModel)this.DataModel;
            var fileSystem = new ImaFileSystem(farmModel.Farm);
            string pathToBrowse = fileSystem.PathToFirstServer + path.Text;
            if (!pathToBrowse.EndsWith("\\"))
            {
                pathToBrowse += '\\';
            }

            var picker = new FileChooser(fileSystem);
            // Only folders are shown and can be selected, because each root is a directory.
            picker.AllowFolderSelection = true;
            picker.ShowFiles = false;
            if (picker.ShowDialog(this) == DialogResult.OK)
            {
                // On OK the box text is replaced with the chooser's path for the selection; on
                // cancel the text is left as it was.
                path.Text = picker.GetPath(picker.SelectedFile);
            }
        } // Browse

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two group boxes from resources and wires the browse buttons to their click
        /// handlers. Setup runs between SuspendLayout and ResumeLayout, so layout happens once at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IsolationEnvironmentPage));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.u_btnBrowse = new System.Windows.Forms.Button();
            this.u_txtUserRegistry = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.u_txtUserFile = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.u_btnBrowse2 = new System.Windows.Forms.Button();
            this.u_txtInstallRegistry = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.u_txtInstallFiles = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.u_btnBrowse);
            this.groupBox1.Controls.Add(this.u_txtUserRegistry);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.u_txtUserFile);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // u_btnBrowse
            //
            resources.ApplyResources(this.u_btnBrowse, "u_btnBrowse");
            this.u_btnBrowse.Name = "u_btnBrowse";
            this.u_btnBrowse.UseVisualStyleBackColor = true;
            this.u_btnBrowse.Click += new System.EventHandler(this.u_btnBrowse1_Click);
            //
            // u_txtUserRegistry
            //
            resources.ApplyResources(this.u_txtUserRegistry, "u_txtUserRegistry");
            this.u_txtUserRegistry.Name = "u_txtUserRegistry";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // u_txtUserFile
            //
            resources.ApplyResources(this.u_txtUserFile, "u_txtUserFile");
            this.u_txtUserFile.Name = "u_txtUserFile";
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // label1
            //
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            //
            // groupBox2
            //
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.u_btnBrowse2);
            this.groupBox2.Controls.Add(this.u_txtInstallRegistry);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.u_txtInstallFiles);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            //
            // u_btnBrowse2
            //
            resources.ApplyResources(this.u_btnBrowse2, "u_btnBrowse2");
            this.u_btnBrowse2.Name = "u_btnBrowse2";
            this.u_btnBrowse2.UseVisualStyleBackColor = true;
            this.u_btnBrowse2.Click += new System.EventHandler(this.u_btnBrowse2_Click);
            //
            // u_txtInstallRegistry
            //
            resources.ApplyResources(this.u_txtInstallRegistry, "u_txtInstallRegistry");
            this.u_txtInstallRegistry.Name = "u_txtInstallRegistry";
            //
            // label4
            //
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            // u_txtInstallFiles
            //
            resources.ApplyResources(this.u_txtInstallFiles, "u_txtInstallFiles");
            this.u_txtInstallFiles.Name = "u_txtInstallFiles";
            //
            // label5
            //
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            //
            // label6
            //
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.SystemColors.Control;
            this.label6.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label6.MultiLine = true;
            this.label6.Name = "label6";
            this.label6.TruncatedToolTipText = null;
            this.label6.UnTruncatedToolTipText = null;
            //
            // IsolationEnvironmentPage
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "IsolationEnvironmentPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
