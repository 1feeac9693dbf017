namespace Obrotro.CMI.DWExtension.Forms
{
    partial class NewCustomMetricDataTaskDialog
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.DWExtension.Forms.NewCustomMetricDataTaskDialog));
            this.u_metricNameLabel = new System.Windows.Forms.Label();
            this.u_leftMetricLabel = new System.Windows.Forms.Label();
            this.u_rightMetricLabel = new System.Windows.Forms.Label();
            this.u_metricNameTextBox = new System.Windows.Forms.TextBox();
            this.u_leftMetricTextBox = new System.Windows.Forms.TextBox();
            this.u_displaySecondMetricCheckBox = new System.Windows.Forms.CheckBox();
            this.u_leftMetricBrowseButton = new System.Windows.Forms.Button();
            this.u_rightMetricTextBox = new System.Windows.Forms.TextBox();
            this.u_rightMetricBrowseButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_leftDisplayNameLabel = new System.Windows.Forms.Label();
            this.u_rightDisplayNameLabel = new System.Windows.Forms.Label();
            this.u_leftDisplayNameTextBox = new System.Windows.Forms.TextBox();
            this.u_rightDisplayNameTextBox = new System.Windows.Forms.TextBox();
            this.u_persistWarningLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_explanationLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_FirstMetricGroupBox = new System.Windows.Forms.GroupBox();
            this.u_SecondMetricGroupBox = new System.Windows.Forms.GroupBox();
            this.u_FirstMetricGroupBox.SuspendLayout();
            this.u_SecondMetricGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_metricNameLabel
            // 
            resources.ApplyResources(this.u_metricNameLabel, "u_metricNameLabel");
            this.u_metricNameLabel.Name = "u_metricNameLabel";
            // 
            // u_leftMetricLabel
            // 
            resources.ApplyResources(this.u_leftMetricLabel, "u_leftMetricLabel");
            this.u_leftMetricLabel.Name = "u_leftMetricLabel";
            // 
            // u_rightMetricLabel
            // 
            resources.ApplyResources(this.u_rightMetricLabel, "u_rightMetricLabel");
            this.u_rightMetricLabel.Name = "u_rightMetricLabel";
            // 
            // u_metricNameTextBox
            // 
            this.u_metricNameTextBox.CausesValidation = false;
            resources.ApplyResources(this.u_metricNameTextBox, "u_metricNameTextBox");
            this.u_metricNameTextBox.Name = "u_metricNameTextBox";
            // 
            // u_leftMetricTextBox
            // 
            this.u_leftMetricTextBox.CausesValidation = false;
            resources.ApplyResources(this.u_leftMetricTextBox, "u_leftMetricTextBox");
            this.u_leftMetricTextBox.Name = "u_leftMetricTextBox";
            this.u_leftMetricTextBox.ReadOnly = true;
            // 
            // u_displaySecondMetricCheckBox
            // 
            this.u_displaySecondMetricCheckBox.CausesValidation = false;
            resources.ApplyResources(this.u_displaySecondMetricCheckBox, "u_displaySecondMetricCheckBox");
            this.u_displaySecondMetricCheckBox.Name = "u_displaySecondMetricCheckBox";
            this.u_displaySecondMetricCheckBox.CheckedChanged += new System.EventHandler(this.displaySecondMetricCheckBox_CheckedChanged);
            // 
            // u_leftMetricBrowseButton
            // 
            resources.ApplyResources(this.u_leftMetricBrowseButton, "u_leftMetricBrowseButton");
            this.u_leftMetricBrowseButton.CausesValidation = false;
            this.u_leftMetricBrowseButton.Name = "u_leftMetricBrowseButton";
            this.u_leftMetricBrowseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // u_rightMetricTextBox
            // 
            this.u_rightMetricTextBox.CausesValidation = false;
            resources.ApplyResources(this.u_rightMetricTextBox, "u_rightMetricTextBox");
            this.u_rightMetricTextBox.Name = "u_rightMetricTextBox";
            this.u_rightMetricTextBox.ReadOnly = true;
            // 
            // u_rightMetricBrowseButton
            // 
            resources.ApplyResources(this.u_rightMetricBrowseButton, "u_rightMetricBrowseButton");
            this.u_rightMetricBrowseButton.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.u_rightMetricBrowseButton.CausesValidation = false;
            this.u_rightMetricBrowseButton.Name = "u_rightMetricBrowseButton";
            this.u_rightMetricBrowseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // u_cancelButton
            // 
            this.u_cancelButton.CausesValidation = false;
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // u_okButton
            // 
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // u_leftDisplayNameLabel
            // 
            resources.ApplyResources(this.u_leftDisplayNameLabel, "u_leftDisplayNameLabel");
            this.u_leftDisplayNameLabel.Name = "u_leftDisplayNameLabel";
            // 
            // u_rightDisplayNameLabel
            // 
            resources.ApplyResources(this.u_rightDisplayNameLabel, "u_rightDisplayNameLabel");
            this.u_rightDisplayNameLabel.Name = "u_rightDisplayNameLabel";
            // 
            // u_leftDisplayNameTextBox
            // 
            this.u_leftDisplayNameTextBox.CausesValidation = false;
            resources.ApplyResources(this.u_leftDisplayNameTextBox, "u_leftDisplayNameTextBox");
            this.u_leftDisplayNameTextBox.Name = "u_leftDisplayNameTextBox";
            // 
            // u_rightDisplayNameTextBox
            // 
            this.u_rightDisplayNameTextBox.CausesValidation = false;
            resources.ApplyResources(this.u_rightDisplayNameTextBox, "u_rightDisplayNameTextBox");
            this.u_rightDisplayNameTextBox.Name = "u_rightDisplayNameTextBox";
            // 
            // u_persistWarningLabel
            // 
            this.u_persistWarningLabel.AccessibleName = null;
            this.u_persistWarningLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_persistWarningLabel, "u_persistWarningLabel");
            this.u_persistWarningLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_persistWarningLabel.MultiLine = true;
            this.u_persistWarningLabel.Name = "u_persistWarningLabel";
            this.u_persistWarningLabel.TruncatedToolTipText = null;
            this.u_persistWarningLabel.UnTruncatedToolTipText = null;
            // 
            // u_explanationLabel
            // 
            this.u_explanationLabel.AccessibleName = null;
            resources.ApplyResources(this.u_explanationLabel, "u_explanationLabel");
            this.u_explanationLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_explanationLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_explanationLabel.MultiLine = true;
            this.u_explanationLabel.Name = "u_explanationLabel";
            this.u_explanationLabel.TruncatedToolTipText = null;
            this.u_explanationLabel.UnTruncatedToolTipText = null;
            // 
            // u_FirstMetricGroupBox
            // 
            this.u_FirstMetricGroupBox.Controls.Add(this.u_leftMetricTextBox);
            this.u_FirstMetricGroupBox.Controls.Add(this.u_leftMetricLabel);
            this.u_FirstMetricGroupBox.Controls.Add(this.u_leftDisplayNameTextBox);
            this.u_FirstMetricGroupBox.Controls.Add(this.u_leftMetricBrowseButton);
            this.u_FirstMetricGroupBox.Controls.Add(this.u_leftDisplayNameLabel);
            resources.ApplyResources(this.u_FirstMetricGroupBox, "u_FirstMetricGroupBox");
            this.u_FirstMetricGroupBox.Name = "u_FirstMetricGroupBox";
            this.u_FirstMetricGroupBox.TabStop = false;
            // 
            // u_SecondMetricGroupBox
            // 
            this.u_SecondMetricGroupBox.Controls.Add(this.u_rightMetricTextBox);
            this.u_SecondMetricGroupBox.Controls.Add(this.u_rightMetricLabel);
            this.u_SecondMetricGroupBox.Controls.Add(this.u_rightDisplayNameTextBox);
            this.u_SecondMetricGroupBox.Controls.Add(this.u_rightMetricBrowseButton);
            this.u_SecondMetricGroupBox.Controls.Add(this.u_rightDisplayNameLabel);
            resources.ApplyResources(this.u_SecondMetricGroupBox, "u_SecondMetricGroupBox");
            this.u_SecondMetricGroupBox.Name = "u_SecondMetricGroupBox";
            this.u_SecondMetricGroupBox.TabStop = false;
            // 
            // NewCustomMetricDataTaskDialog
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_SecondMetricGroupBox);
            this.Controls.Add(this.u_FirstMetricGroupBox);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_metricNameTextBox);
            this.Controls.Add(this.u_displaySecondMetricCheckBox);
            this.Controls.Add(this.u_metricNameLabel);
            this.Controls.Add(this.u_persistWarningLabel);
            this.Controls.Add(this.u_explanationLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewCustomMetricDataTaskDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.NewCustomMetricDataTaskDialog_HelpRequested);


            this.u_FirstMetricGroupBox.ResumeLayout(false);
            this.u_FirstMetricGroupBox.PerformLayout();
            this.u_SecondMetricGroupBox.ResumeLayout(false);
            this.u_SecondMetricGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
