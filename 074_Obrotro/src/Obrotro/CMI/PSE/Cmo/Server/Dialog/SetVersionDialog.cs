/*
 * Shows a fixed-border modal dialog that asks the user to pick one of two version strings. The
 * constructor builds the controls, groups the OK and Cancel buttons, and fills the drop-down with
 * two VersionMapping items whose display text comes from the strings dictionary filled from
 * resources in InitializeComponent. After the dialog closes, the caller reads SelectedVersion to
 * get "3.0" or "4.0".
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog
{
    public class SetVersionDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TLabel instructionsLabel;
        private Label versionLbl;
        private ComboBox versionCombo;
        private Button okButton;
        private Button cancelButton;
        private TLabel instructionsLabel2;
        private TLabel instructionsLabel3;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary strings;

        public SetVersionDialog()
        {
            InitializeComponent();

            // OK and Cancel return their DialogResult values, set in InitializeComponent, so the
            // caller can tell a confirmed choice from a cancel.
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { okButton, cancelButton });

            versionCombo.Items.Clear();
            versionCombo.Items.Add(new VersionMapping("3.0", strings["HudsonVersion"]));
            versionCombo.Items.Add(new VersionMapping("4.0", strings["ColoradoVersion"]));
            // Index 1 makes "4.0" the default and gives SelectedVersion a selected item to read.
            versionCombo.SelectedIndex = 1;
        }

        public string SelectedVersion
        {
            // The cast holds because every item added to the combo is a VersionMapping; the list
            // shows the localized name while this returns the bare version string.
            get { return ((VersionMapping)versionCombo.SelectedItem).VersionString; }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetVersionDialog));
            this.instructionsLabel = new TLabel();
            this.versionLbl = new Label();
            this.versionCombo = new ComboBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.instructionsLabel2 = new TLabel();
            this.instructionsLabel3 = new TLabel();
            this.strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.SuspendLayout();
            // 
            // instructionsLabel
            // 
            this.instructionsLabel.AccessibleName = null;
            resources.ApplyResources(this.instructionsLabel, "instructionsLabel");
            this.instructionsLabel.BackColor = SystemColors.Control;
            this.instructionsLabel.LinkArea = new LinkArea(0, 0);
            this.instructionsLabel.MultiLine = true;
            this.instructionsLabel.Name = "instructionsLabel";
            this.instructionsLabel.TruncatedToolTipText = null;
            this.instructionsLabel.UnTruncatedToolTipText = null;
            // 
            // versionLbl
            // 
            resources.ApplyResources(this.versionLbl, "versionLbl");
            this.versionLbl.Name = "versionLbl";
            // 
            // versionCombo
            // 
            resources.ApplyResources(this.versionCombo, "versionCombo");
            this.versionCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.versionCombo.FormattingEnabled = true;
            this.versionCombo.Name = "versionCombo";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // instructionsLabel2
            // 
            this.instructionsLabel2.AccessibleName = null;
            resources.ApplyResources(this.instructionsLabel2, "instructionsLabel2");
            this.instructionsLabel2.BackColor = SystemColors.Control;
            this.instructionsLabel2.LinkArea = new LinkArea(0, 0);
            this.instructionsLabel2.MultiLine = true;
            this.instructionsLabel2.Name = "instructionsLabel2";
            this.instructionsLabel2.TruncatedToolTipText = null;
            this.instructionsLabel2.UnTruncatedToolTipText = null;
            // 
            // instructionsLabel3
            // 
            this.instructionsLabel3.AccessibleName = null;
            resources.ApplyResources(this.instructionsLabel3, "instructionsLabel3");
            this.instructionsLabel3.BackColor = SystemColors.Control;
            this.instructionsLabel3.LinkArea = new LinkArea(0, 0);
            this.instructionsLabel3.MultiLine = true;
            this.instructionsLabel3.Name = "instructionsLabel3";
            this.instructionsLabel3.TruncatedToolTipText = null;
            this.instructionsLabel3.UnTruncatedToolTipText = null;
            // 
            // strings
            // 
            this.strings["HudsonVersion"] = resources.GetString("HudsonVersion");
            this.strings["ColoradoVersion"] = resources.GetString("ColoradoVersion");
            // 
            // SetVersionDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.instructionsLabel3);
            this.Controls.Add(this.instructionsLabel2);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.versionCombo);
            this.Controls.Add(this.versionLbl);
            this.Controls.Add(this.instructionsLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetVersionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        private class VersionMapping
        {
            private string versionString;
            private string versionName;

            public VersionMapping(string versionString, string versionName)
            {
                this.versionString = versionString;
                this.versionName = versionName;
            }

            public string VersionString
            {
                get { return this.versionString; }
            }

            /// <summary>
            /// The combo box uses ToString for each item's displayed text.
            /// </summary>
            public override string ToString()
            {
                return this.versionName;
            }
        }
    }
}
