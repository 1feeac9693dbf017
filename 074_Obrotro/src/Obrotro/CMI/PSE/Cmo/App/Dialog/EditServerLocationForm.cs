/*
 * Edits a server's command line and working directory, with two radio buttons choosing between the
 * default and custom values. A UI controller ties the six custom-entry controls to customRB, and
 * both properties return empty strings unless customRB is checked. The browse buttons open a file
 * chooser over an ImaFileSystem for the farm, starting inside the given server's folder, so they
 * need the farm/server constructor. OK verifies both fields through AppDataModel and keeps the
 * dialog open on failure.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser;
using Obrotro.CMI.PSE.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    /// <summary>
    /// EditServerLocationForm
    /// </summary>
    /// <remarks>
    /// <para>
    /// Dialog to edit the Server working directory and command line arguments.
    /// </para>
    /// </remarks>
    public partial class EditServerLocationForm : Form
    {
        public EditServerLocationForm()
        {

            // The controller is built and initialized after InitializeComponent, because it is
            // given the controls that call creates.
            InitializeComponent();
            CreateUIController();
            uiController.InitializeController();
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { browseButton });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { workingDirBrowse });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { customRB, defaultRB });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { okButton, cancelButton });
        }
 
        /// <summary>
        /// When only the parameterless constructor runs, farm and server stay null, and both browse
        /// handlers read them.
        /// </summary>
        public EditServerLocationForm(FarmCmo farm, string server) : this()
        {
            this.farm = farm;
            this.server = server;
        }

        /// <summary>
        /// The getter returns "" while the default option is chosen, whatever the box holds. The
        /// setter trims the value into the box and checks customRB for any non-empty value. Because
        /// that test uses the untrimmed value, "  " also selects custom while leaving the box
        /// empty. Null or "" leaves the radio choice unchanged.
        /// </summary>
        public string CommandLine
        {
            get
            {
                if (!customRB.Checked) { return ""; }
                return cmdLineTB.Text.Trim();
            }

            set
            {
                cmdLineTB.Text = value == null ? null : value.Trim();
                if (!string.IsNullOrEmpty(value))
                {
                    customRB.Checked = true;
                }
            }
        }

        public string WorkingDirectory
        {
            get
            {
                if (!customRB.Checked) { return ""; }
                return workingDirTB.Text.Trim();
            }

            set
            {
                workingDirTB.Text = value == null ? null : value.Trim();
                if (!string.IsNullOrEmpty(value))
                {
                    customRB.Checked = true;
                }
            }
        }

        private void CreateUIController()
        {
            uiController = new UIController();
            uiController.Add(customRB, EnableChildrenWhen.Checked)
                .Add(commandLineLbl)
                .Add(cmdLineTB)
                .Add(browseButton)
                .Add(workingDirLbl)
                .Add(workingDirTB)
                .Add(workingDirBrowse);
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            ImaFileSystem fileSys = new ImaFileSystem(farm);
            // Limit the view to the individual server's disk partition.  Don't let the administrator
            // stray onto something else potentially vital
            string path = fileSys.Root + server + @"\" + Services.File.GetExecutable(cmdLineTB.Text);
            FileChooser fileChooser = new FileChooser(fileSys);
            fileChooser.SelectedFile = path;
            if (fileChooser.ShowDialog(this) == DialogResult.OK)
            {
                cmdLineTB.Text = fileChooser.GetPath(fileChooser.SelectedFile);
            }
        }

        private void workingDirBrowse_Click(object sender, EventArgs e)
        {
            ImaFileSystem fileSys = new ImaFileSystem(farm);
            // Limit the view to the individual server's disk partition.  Don't let the administrator
            // stray onto something else potentially vital
            string path = fileSys.Root + server + @"\" +  workingDirTB.Text;
            // Ensures the start path ends in a backslash. For example, "temp" becomes Root +
            // server + "\temp\", while text already ending in a backslash is left as is.
            if (!path.EndsWith("\\")) {path += '\\';}
            FileChooser fileChooser = new FileChooser(fileSys);
            fileChooser.AllowFolderSelection = true;
            fileChooser.ShowFiles = false;
            fileChooser.SelectedFile = path;
            if (fileChooser.ShowDialog(this) == DialogResult.OK)
            {
                workingDirTB.Text = fileChooser.GetPath(fileChooser.SelectedFile);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Both checks use the raw box text even when the default option is selected. Because
            // okButton's DialogResult is OK, setting None on failure keeps the dialog open.
            if (!AppDataModel.VerifyCommandLine(this, cmdLineTB.Text))
            {
                cmdLineTB.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            string workingDirText = workingDirTB.Text;

            // VerifyWorkingDirectory can change the text through ref, and the resulting value is
            // written back to the box only on success.
            if (!AppDataModel.VerifyWorkingDirectory(this, ref workingDirText))
            {
                workingDirTB.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            else
            {
                workingDirTB.Text = workingDirText;
                DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(typeof(EditServerLocationForm));
            this.defaultRB = new System.Windows.Forms.RadioButton();
            this.customRB = new System.Windows.Forms.RadioButton();
            this.commandLineLbl = new System.Windows.Forms.Label();
            this.cmdLineTB = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.workingDirLbl = new System.Windows.Forms.Label();
            this.workingDirTB = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.workingDirBrowse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // defaultRB
            // 
            manager.ApplyResources(this.defaultRB, "defaultRB");
            this.defaultRB.Checked = true;
            this.defaultRB.Name = "defaultRB";
            this.defaultRB.TabStop = true;
            this.defaultRB.UseVisualStyleBackColor = true;
            // 
            // customRB
            // 
            manager.ApplyResources(this.customRB, "customRB");
            this.customRB.Name = "customRB";
            this.customRB.UseVisualStyleBackColor = true;
            // 
            // commandLineLbl
            // 
            manager.ApplyResources(this.commandLineLbl, "commandLineLbl");
            this.commandLineLbl.Name = "commandLineLbl";
            // 
            // cmdLineTB
            // 
            manager.ApplyResources(this.cmdLineTB, "cmdLineTB");
            this.cmdLineTB.Name = "cmdLineTB";
            // 
            // browseButton
            // 
            manager.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // workingDirLbl
            // 
            manager.ApplyResources(this.workingDirLbl, "workingDirLbl");
            this.workingDirLbl.Name = "workingDirLbl";
            // 
            // workingDirTB
            // 
            manager.ApplyResources(this.workingDirTB, "workingDirTB");
            this.workingDirTB.Name = "workingDirTB";
            // 
            // okButton
            // 
            manager.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            manager.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // workingDirBrowse
            // 
            manager.ApplyResources(this.workingDirBrowse, "workingDirBrowse");
            this.workingDirBrowse.Name = "workingDirBrowse";
            this.workingDirBrowse.UseVisualStyleBackColor = true;
            this.workingDirBrowse.Click += new System.EventHandler(this.workingDirBrowse_Click);
            // 
            // EditServerLocationForm
            // 
            this.AcceptButton = this.okButton;
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.workingDirBrowse);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.workingDirTB);
            this.Controls.Add(this.workingDirLbl);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.cmdLineTB);
            this.Controls.Add(this.commandLineLbl);
            this.Controls.Add(this.customRB);
            this.Controls.Add(this.defaultRB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditServerLocationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private IContainer components;
        private RadioButton defaultRB;
        private RadioButton customRB;
        private Label commandLineLbl;
        private TextBox cmdLineTB;
        private Button browseButton;
        private Label workingDirLbl;
        private TextBox workingDirTB;
        private Button okButton;
        private Button cancelButton;
        private Button workingDirBrowse;
        /// <summary>
        /// Ties the custom-entry controls to customRB. Built in CreateUIController.
        /// </summary>
        private UIController uiController;
        private string server;
        private FarmCmo farm;
    }
}
