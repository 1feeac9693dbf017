using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.Farm.AuditLog;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog
{
    partial class SQLAdvancedOptionsPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLAdvancedOptionsPage));
            this.u_sqlConnOptionsGroup = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.u_packetSizeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.u_TimeOutControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_connectionTimeoutLbl = new System.Windows.Forms.Label();
            this.u_connectionPoolingGroup = new System.Windows.Forms.GroupBox();
            this.u_enlistLbl = new System.Windows.Forms.Label();
            this.u_connectionResetLbl = new System.Windows.Forms.Label();
            this.u_connectionLifeTimeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_connectionLifeTimeLbl = new System.Windows.Forms.Label();
            this.u_maxPoolSizeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_maxPoolSizeLbl = new System.Windows.Forms.Label();
            this.u_minPoolSizeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_minPoolSizeLbl = new System.Windows.Forms.Label();
            this.u_PoolingCheckBox = new System.Windows.Forms.CheckBox();
            this.u_UseEncryptionComboBox = new YesNoComboBox();
            this.u_enlistComboBox = new YesNoComboBox();
            this.u_connectionResetComboBox = new YesNoComboBox();
            this.u_sqlConnOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_packetSizeControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_TimeOutControl)).BeginInit();
            this.u_connectionPoolingGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_connectionLifeTimeControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_maxPoolSizeControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_minPoolSizeControl)).BeginInit();
            this.SuspendLayout();
            //
            // u_sqlConnOptionsGroup
            //
            this.u_sqlConnOptionsGroup.Controls.Add(this.u_UseEncryptionComboBox);
            this.u_sqlConnOptionsGroup.Controls.Add(this.label1);
            this.u_sqlConnOptionsGroup.Controls.Add(this.u_packetSizeControl);
            this.u_sqlConnOptionsGroup.Controls.Add(this.label4);
            this.u_sqlConnOptionsGroup.Controls.Add(this.u_TimeOutControl);
            this.u_sqlConnOptionsGroup.Controls.Add(this.u_connectionTimeoutLbl);
            resources.ApplyResources(this.u_sqlConnOptionsGroup, "u_sqlConnOptionsGroup");
            this.u_sqlConnOptionsGroup.Name = "u_sqlConnOptionsGroup";
            this.u_sqlConnOptionsGroup.TabStop = false;
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // u_packetSizeControl
            //
            resources.ApplyResources(this.u_packetSizeControl, "u_packetSizeControl");
            this.u_packetSizeControl.CtxAccessibilityName = "";
            this.u_packetSizeControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.u_packetSizeControl.Name = "u_packetSizeControl";
            //
            // label4
            //
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            // u_TimeOutControl
            //
            resources.ApplyResources(this.u_TimeOutControl, "u_TimeOutControl");
            this.u_TimeOutControl.CtxAccessibilityName = "";
            this.u_TimeOutControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.u_TimeOutControl.Name = "u_TimeOutControl";
            //
            // u_connectionTimeoutLbl
            //
            resources.ApplyResources(this.u_connectionTimeoutLbl, "u_connectionTimeoutLbl");
            this.u_connectionTimeoutLbl.Name = "u_connectionTimeoutLbl";
            //
            // u_connectionPoolingGroup
            //
            this.u_connectionPoolingGroup.Controls.Add(this.u_enlistComboBox);
            this.u_connectionPoolingGroup.Controls.Add(this.u_enlistLbl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_connectionResetComboBox);
            this.u_connectionPoolingGroup.Controls.Add(this.u_connectionResetLbl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_connectionLifeTimeControl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_connectionLifeTimeLbl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_maxPoolSizeControl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_maxPoolSizeLbl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_minPoolSizeControl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_minPoolSizeLbl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_PoolingCheckBox);
            resources.ApplyResources(this.u_connectionPoolingGroup, "u_connectionPoolingGroup");
            this.u_connectionPoolingGroup.Name = "u_connectionPoolingGroup";
            this.u_connectionPoolingGroup.TabStop = false;
            //
            // u_enlistLbl
            //
            resources.ApplyResources(this.u_enlistLbl, "u_enlistLbl");
            this.u_enlistLbl.Name = "u_enlistLbl";
            //
            // u_connectionResetLbl
            //
            resources.ApplyResources(this.u_connectionResetLbl, "u_connectionResetLbl");
            this.u_connectionResetLbl.Name = "u_connectionResetLbl";
            //
            // u_connectionLifeTimeControl
            //
            resources.ApplyResources(this.u_connectionLifeTimeControl, "u_connectionLifeTimeControl");
            this.u_connectionLifeTimeControl.CtxAccessibilityName = "";
            this.u_connectionLifeTimeControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.u_connectionLifeTimeControl.Name = "u_connectionLifeTimeControl";
            //
            // u_connectionLifeTimeLbl
            //
            resources.ApplyResources(this.u_connectionLifeTimeLbl, "u_connectionLifeTimeLbl");
            this.u_connectionLifeTimeLbl.Name = "u_connectionLifeTimeLbl";
            //
            // u_maxPoolSizeControl
            //
            resources.ApplyResources(this.u_maxPoolSizeControl, "u_maxPoolSizeControl");
            this.u_maxPoolSizeControl.CtxAccessibilityName = "";
            this.u_maxPoolSizeControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.u_maxPoolSizeControl.Name = "u_maxPoolSizeControl";
            //
            // u_maxPoolSizeLbl
            //
            resources.ApplyResources(this.u_maxPoolSizeLbl, "u_maxPoolSizeLbl");
            this.u_maxPoolSizeLbl.Name = "u_maxPoolSizeLbl";
            //
            // u_minPoolSizeControl
            //
            resources.ApplyResources(this.u_minPoolSizeControl, "u_minPoolSizeControl");
            this.u_minPoolSizeControl.CtxAccessibilityName = "";
            this.u_minPoolSizeControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.u_minPoolSizeControl.Name = "u_minPoolSizeControl";
            //
            // u_minPoolSizeLbl
            //
            resources.ApplyResources(this.u_minPoolSizeLbl, "u_minPoolSizeLbl");
            this.u_minPoolSizeLbl.Name = "u_minPoolSizeLbl";
            //
            // u_PoolingCheckBox
            //
            this.u_PoolingCheckBox.Checked = true;
            this.u_PoolingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_PoolingCheckBox, "u_PoolingCheckBox");
            this.u_PoolingCheckBox.Name = "u_PoolingCheckBox";
            //
            // u_UseEncryptionComboBox
            //
            resources.ApplyResources(this.u_UseEncryptionComboBox, "u_UseEncryptionComboBox");
            this.u_UseEncryptionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_UseEncryptionComboBox.Items.AddRange(new object[] {
            resources.GetString("u_UseEncryptionComboBox.Items"),
            resources.GetString("u_UseEncryptionComboBox.Items1")});
            this.u_UseEncryptionComboBox.Name = "u_UseEncryptionComboBox";
            this.u_UseEncryptionComboBox.YesNo = false;
            //
            // u_enlistComboBox
            //
            resources.ApplyResources(this.u_enlistComboBox, "u_enlistComboBox");
            this.u_enlistComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_enlistComboBox.Items.AddRange(new object[] {
            resources.GetString("u_enlistComboBox.Items"),
            resources.GetString("u_enlistComboBox.Items1")});
            this.u_enlistComboBox.Name = "u_enlistComboBox";
            this.u_enlistComboBox.YesNo = false;
            //
            // u_connectionResetComboBox
            //
            resources.ApplyResources(this.u_connectionResetComboBox, "u_connectionResetComboBox");
            this.u_connectionResetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_connectionResetComboBox.Items.AddRange(new object[] {
            resources.GetString("u_connectionResetComboBox.Items"),
            resources.GetString("u_connectionResetComboBox.Items1")});
            this.u_connectionResetComboBox.Name = "u_connectionResetComboBox";
            this.u_connectionResetComboBox.YesNo = false;
            //
            // SQLAdvancedOptions
            //
            this.Controls.Add(this.u_sqlConnOptionsGroup);
            this.Controls.Add(this.u_connectionPoolingGroup);
            this.Name = "SQLAdvancedOptionsPage";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SQLAdvancedOptions_Load);
            this.u_sqlConnOptionsGroup.ResumeLayout(false);
            this.u_sqlConnOptionsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_packetSizeControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_TimeOutControl)).EndInit();
            this.u_connectionPoolingGroup.ResumeLayout(false);
            this.u_connectionPoolingGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_connectionLifeTimeControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_maxPoolSizeControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_minPoolSizeControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox u_sqlConnOptionsGroup;
        private IntegerUpDown u_packetSizeControl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label u_connectionTimeoutLbl;
        private System.Windows.Forms.GroupBox u_connectionPoolingGroup;
        private System.Windows.Forms.Label u_enlistLbl;
        private System.Windows.Forms.Label u_connectionResetLbl;
        private System.Windows.Forms.Label u_connectionLifeTimeLbl;
        private System.Windows.Forms.Label u_maxPoolSizeLbl;
        private System.Windows.Forms.Label u_minPoolSizeLbl;
        private IntegerUpDown u_TimeOutControl;
        private YesNoComboBox u_enlistComboBox;
        private YesNoComboBox u_connectionResetComboBox;
        private IntegerUpDown u_connectionLifeTimeControl;
        private IntegerUpDown u_maxPoolSizeControl;
        private IntegerUpDown u_minPoolSizeControl;
        private System.Windows.Forms.CheckBox u_PoolingCheckBox;
        private YesNoComboBox u_UseEncryptionComboBox;
        private System.Windows.Forms.Label label1;
    }
}
