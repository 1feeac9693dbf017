/*
 * Edits the duplicate-entry suppression settings of a diagnostic logging configuration: whether
 * suppression is on, the duplicate interval and the entry limit. A DuplicateLogInterval of zero
 * means suppression is off. PopulateFromData turns that value into the check box and picker, and
 * UpdateConfiguration turns them back into it. UpdateControlStates disables the interval and limit
 * controls while the box is clear.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Obrotro.WinFormsControls;
using CmiLib = Obrotro.CMI.CmiLib;

using Obrotro.WI.Configuration.Logging;

using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.ErrorLog
{
    public class Logging : System.Windows.Forms.UserControl
    {
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_logLimitValue;
        private Obrotro.WinFormsControls.Forms.TLabel u_loggingDesc;
        private System.Windows.Forms.Label u_logLimitLabel;
        private System.Windows.Forms.Label u_logIntervalLabel;
        private System.Windows.Forms.CheckBox u_SuppressDuplicates;
        private Obrotro.WinFormsControls.Forms.TLabel u_LogLimitPostfix;
        private Obrotro.CMI.WIExt.Forms.Controls.DurationPicker u_logIntervalValue;
        private System.Windows.Forms.GroupBox u_loggingGroup;
        private System.ComponentModel.Container components;

        #region Initialize Component

        /// <summary>
        /// The designer bounds here (limit 1 to 9999, interval 0 to int maximum) are replaced in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(Logging));
            this.u_logLimitValue = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_loggingDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_logLimitLabel = new System.Windows.Forms.Label();
            this.u_logIntervalLabel = new System.Windows.Forms.Label();
            this.u_SuppressDuplicates = new System.Windows.Forms.CheckBox();
            this.u_LogLimitPostfix = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_loggingGroup = new System.Windows.Forms.GroupBox();
            this.u_logIntervalValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            ((System.ComponentModel.ISupportInitialize)(this.u_logLimitValue)).BeginInit();
            this.u_loggingGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_logLimitValue
            // 
            resources.ApplyResources(this.u_logLimitValue, "u_logLimitValue");
            this.u_logLimitValue.CtxAccessibilityName = "";
            this.u_logLimitValue.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.u_logLimitValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_logLimitValue.Name = "u_logLimitValue";
            this.u_logLimitValue.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // u_loggingDesc
            // 
            this.u_loggingDesc.AccessibleName = null;
            resources.ApplyResources(this.u_loggingDesc, "u_loggingDesc");
            this.u_loggingDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_loggingDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_loggingDesc.MultiLine = true;
            this.u_loggingDesc.Name = "u_loggingDesc";
            this.u_loggingDesc.TruncatedToolTipText = null;
            this.u_loggingDesc.UnTruncatedToolTipText = null;
            // 
            // u_logLimitLabel
            // 
            resources.ApplyResources(this.u_logLimitLabel, "u_logLimitLabel");
            this.u_logLimitLabel.Name = "u_logLimitLabel";
            // 
            // u_logIntervalLabel
            // 
            resources.ApplyResources(this.u_logIntervalLabel, "u_logIntervalLabel");
            this.u_logIntervalLabel.Name = "u_logIntervalLabel";
            // 
            // u_SuppressDuplicates
            // 
            resources.ApplyResources(this.u_SuppressDuplicates, "u_SuppressDuplicates");
            this.u_SuppressDuplicates.Name = "u_SuppressDuplicates";
            this.u_SuppressDuplicates.CheckedChanged += new System.EventHandler(this.u_SuppressDuplicates_CheckedChanged);
            // 
            // u_LogLimitPostfix
            // 
            this.u_LogLimitPostfix.AccessibleName = null;
            this.u_LogLimitPostfix.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_LogLimitPostfix, "u_LogLimitPostfix");
            this.u_LogLimitPostfix.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_LogLimitPostfix.Name = "u_LogLimitPostfix";
            this.u_LogLimitPostfix.TruncatedToolTipText = null;
            this.u_LogLimitPostfix.UnTruncatedToolTipText = null;
            // 
            // u_loggingGroup
            // 
            this.u_loggingGroup.Controls.Add(this.u_loggingDesc);
            this.u_loggingGroup.Controls.Add(this.u_logIntervalValue);
            this.u_loggingGroup.Controls.Add(this.u_logLimitValue);
            this.u_loggingGroup.Controls.Add(this.u_LogLimitPostfix);
            this.u_loggingGroup.Controls.Add(this.u_logLimitLabel);
            this.u_loggingGroup.Controls.Add(this.u_SuppressDuplicates);
            this.u_loggingGroup.Controls.Add(this.u_logIntervalLabel);
            resources.ApplyResources(this.u_loggingGroup, "u_loggingGroup");
            this.u_loggingGroup.Name = "u_loggingGroup";
            this.u_loggingGroup.TabStop = false;
            // 
            // u_logIntervalValue
            // 
            this.u_logIntervalValue.CtxAccessibilityName = "";
            this.u_logIntervalValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_logIntervalValue.Duration = 0;
            this.u_logIntervalValue.GreatestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Days;
            resources.ApplyResources(this.u_logIntervalValue, "u_logIntervalValue");
            this.u_logIntervalValue.Maximum = 2147483647;
            this.u_logIntervalValue.Minimum = 0;
            this.u_logIntervalValue.Name = "u_logIntervalValue";
            this.u_logIntervalValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            // 
            // Logging
            // 
            this.Controls.Add(this.u_loggingGroup);
            this.Name = "Logging";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.u_logLimitValue)).EndInit();
            this.u_loggingGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Initialize Component

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void MaintainAccessibility()
        {
            u_logIntervalValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_logIntervalLabel.Text);
            u_logLimitValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_logLimitLabel.Text);
        }

        /// <summary>
        /// Bounds are set after InitializeComponent so they override the designer values; the limit
        /// maximum becomes 100000 and the interval minimum 1.
        /// </summary>
        public Logging()
        {
            InitializeComponent();

            MaintainAccessibility();

            // Setup bounds of the interval and limit controls
            u_logIntervalValue.Minimum = 1;
            u_logIntervalValue.Maximum = 31449600; // about 1 year
            u_logLimitValue.Minimum = 1;
            u_logLimitValue.Maximum = 100000;
        }

        public void PopulateFromData(IDiagnosticLogging config)
        {
            // With suppression off the picker shows 60, so checking the box starts from a non-zero
            // interval; the limit is loaded in either case.
            if (config.DuplicateLogInterval == 0)
            {
                u_SuppressDuplicates.Checked = false;
                u_logIntervalValue.Duration = 60; 
            }
            else
            {
                u_SuppressDuplicates.Checked = true;
                u_logIntervalValue.Duration = config.DuplicateLogInterval;
            }
            u_logLimitValue.Value = config.DuplicateLogLimit;

            // Called directly because setting Checked raises the handler only when the value
            // actually changes.
            UpdateControlStates();
        }

        private void UpdateControlStates()
        {
            bool duplicateLoggingEnabled = u_SuppressDuplicates.Checked;

            // enable/disable the log interval and limit controls and labels
            u_logIntervalValue.Enabled = duplicateLoggingEnabled;
            u_logLimitValue.Enabled = duplicateLoggingEnabled;
            u_logIntervalLabel.Enabled = duplicateLoggingEnabled;
            u_logLimitLabel.Enabled = duplicateLoggingEnabled;

            // The postfix label goes through the helper instead of its Enabled property.
            UIControlsHelper.UpdateEnabledState(u_LogLimitPostfix, duplicateLoggingEnabled);
        }

        /// <summary>
        /// Always succeeds; the control bounds are the only range limits applied.
        /// </summary>
        public bool ValidateInput()
        {
            return true;
        }

        /// <summary>
        /// A cleared box stores 0 whatever the picker shows, and the limit is stored even while
        /// suppression is off.
        /// </summary>
        public void UpdateConfiguration(IDiagnosticLogging config)
        {
            if (u_SuppressDuplicates.Checked)
            {
                config.DuplicateLogInterval = u_logIntervalValue.Duration;
            }
            else
            {
                config.DuplicateLogInterval = 0;
            }

            config.DuplicateLogLimit = (int)u_logLimitValue.Value;
        }

        /// <summary>
        /// Pass-through accessors, used by ErrorLogForm's designer code to set its initial values
        /// of 10 and 60.
        /// </summary>
        public decimal LogLimit
        {
            get { return u_logLimitValue.Value; }
            set { u_logLimitValue.Value = value; }
        }

        public int LogInterval
        {
            get { return u_logIntervalValue.Duration; }
            set { u_logIntervalValue.Duration = value; }
        }

        private void u_SuppressDuplicates_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
    }
}
