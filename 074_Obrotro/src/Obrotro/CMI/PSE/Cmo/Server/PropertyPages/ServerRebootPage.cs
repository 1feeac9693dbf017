/*
 * Property page for a server's scheduled reboot: an enable flag, a start date and time, and a
 * frequency in days, bound to RebootsEnabled, RebootTime and RebootFrequency on
 * ServerPropertyModel. The page is offered only when the server allows its reboot settings to be
 * edited. Two DateTimePickers show one value: the start-date picker carries the bound date-time,
 * while the time picker edits its hour, minute and second. UpdateTimes merges the two, and a flag
 * stops the ValueChanged events that its own writes raise from re-entering it. Before the page
 * syncs, a start time in the past is pushed forward by whole multiples of the frequency, and the
 * user is warned.
 */
#region Using directives

using System;
using System.Globalization;

using Obrotro.CpsSdk.Common;

using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Utils;

using WinFormControls = Obrotro.WinFormsControls.Forms;

#endregion

namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
    public class ServerRebootPage : ValidatingPageBase
    {
        #region Constructor and Initialisation

        public ServerRebootPage()
            : base("PSE:Reboot")
        {
            InitializeComponent();
            InitializeUIController();

            // The time picker shows only the current culture's short time pattern, so it displays
            // and edits just the time of day.
            u_rebootTimeFld.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            // A null model is rejected outright rather than treated as "not included".
            if (null == dataModel)
            {
                throw new ArgumentNullException("dataModel");
            }

            // The cast assumes the page is only used with ServerPropertyModel; any other model
            // type throws InvalidCastException.
            ServerPropertyModel serverPropertyModel = (ServerPropertyModel)dataModel;
            return serverPropertyModel.Server.CanEditRebootSettings;
        }

        private void InitializeUIController()
        {
            UIController uiController = new UIController();
            // The group box holding the date, time and frequency fields is enabled only while the
            // enable checkbox is checked.
            uiController.Add(u_enableRebootsChk, EnableChildrenWhen.Checked).Add(u_startDateGrp);
            uiController.InitializeController();
        }

        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings dataBindings = new DataSourceBindings(typeof(ServerPropertyModel));
            dataBindings.Add("RebootsEnabled", u_enableRebootsChk, "Checked");
            dataBindings.Add("RebootTime", u_rebootStartDateFld, "Value");
            // No property name is given here, unlike the two bindings above, so this control binds
            // through whatever default the DataSourceBindings overload uses.
            dataBindings.Add("RebootFrequency", u_frequencyDaysFld);
            return dataBindings;
        }

        /// <summary>
        /// Set while UpdateTimes writes to the pickers, because each write raises ValueChanged and
        /// would otherwise call UpdateTimes recursively.
        /// </summary>
        private bool m_ignoreTimeChangeEvents = false;
        /// <summary>
        /// False until the first call to UpdateTimes, which copies the start value into the time
        /// picker instead of merging.
        /// </summary>
        private bool m_initialised = false;

        private void UpdateTimes()
        {
            if (m_ignoreTimeChangeEvents)
            {
                return;
            }

            m_ignoreTimeChangeEvents = true;

            // On the first change, the time picker simply takes the start picker's whole value, so
            // both show the same time of day.
            if (!m_initialised)
            {
                m_initialised = true;
                this.u_rebootTimeFld.Value = this.u_rebootStartDateFld.Value;
            }
            else
            {
                // Takes the date from the start picker and the hour, minute and second from the
                // time picker; milliseconds are dropped. For example, a start of 09:00 with the
                // time picker at 22:30:15 gives 22:30:15 on the start picker's day.
                DateTime chosen = new DateTime(this.u_rebootStartDateFld.Value.Year, this.u_rebootStartDateFld.Value.Month,
                    this.u_rebootStartDateFld.Value.Day,
                    this.u_rebootTimeFld.Value.Hour, this.u_rebootTimeFld.Value.Minute, this.u_rebootTimeFld.Value.Second);

                // Both pickers receive the merged value, so the bound start field always holds the
                // time the user picked.
                this.u_rebootTimeFld.Value = chosen;
                this.u_rebootStartDateFld.Value = chosen;
            }

            // Re-enabled only after both writes, so the ValueChanged events raised above were
            // ignored.
            m_ignoreTimeChangeEvents = false;
        }

        #endregion

        #region Event Handlers

        private void u_rebootStartDateFld_ValueChanged(object sender, EventArgs e)
        {
            UpdateTimes();
        }

        private void u_rebootTimeFld_ValueChanged(object sender, EventArgs e)
        {
            UpdateTimes();
        }

        protected override bool PreSyncValidate()
        {
            if (this.u_enableRebootsChk.Checked)
            {
                // The full date and time from the bound start field is compared with the local
                // current time.
                DateTime rebootTime = this.u_rebootStartDateFld.Value;
                if (rebootTime < DateTime.Now)
                {
                    // CPUIM-1194: Advance start date by frequency until we get a new date that isn't in the past.
                    DateTime newTime = rebootTime;
                    // Clamped to at least one day so that the loop below always moves forward.
                    // Example: a start 3.5 days in the past with a frequency of 2 becomes 1.5 days
                    // in the past after one step, then 0.5 days ahead after two steps, where the
                    // loop stops.
                    double offset = Math.Max(1, (double)this.u_frequencyDaysFld.Value);
                    do
                    {
                        newTime = newTime.AddDays(offset);
                    } while (newTime < DateTime.Now);
                    // The message receives the old and new times in DateTime's default string form
                    // for the current culture.
                    string msg = ResString.Get(PSESubsystem.Administrator, "$RebootDateWarningMessage", rebootTime.ToString(), newTime.ToString());
                    string title = ResString.Get(PSESubsystem.Administrator, "$RebootDateWarningTitle");
                    Message.ShowWarning(this, msg, title);
                    // Update textbox UI to reflect correct start time.
                    this.u_rebootStartDateFld.Value = newTime;
                    this.u_rebootTimeFld.Value = newTime;
                }
            }

            // Base validation runs after the adjustment, so it sees the moved start time.
            return base.PreSyncValidate();
        }

        #endregion

        #region WinForms Designer Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the base class handles
            // everything else.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_frequencyDaysFld;
        private System.Windows.Forms.Label u_frequencyLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_rebootOptionsLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_introLbl;
        private System.Windows.Forms.GroupBox u_startDateGrp;
        private System.Windows.Forms.Label u_rebootStartDateLbl;
        private System.Windows.Forms.DateTimePicker u_rebootStartDateFld;
        private System.Windows.Forms.DateTimePicker u_rebootTimeFld;
        private System.Windows.Forms.Label u_rebootTimeLbl;
        private System.Windows.Forms.CheckBox u_enableRebootsChk;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerRebootPage));
            this.u_frequencyDaysFld = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_frequencyLbl = new System.Windows.Forms.Label();
            this.u_rebootOptionsLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_introLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_rebootTimeFld = new System.Windows.Forms.DateTimePicker();
            this.u_rebootTimeLbl = new System.Windows.Forms.Label();
            this.u_startDateGrp = new System.Windows.Forms.GroupBox();
            this.u_rebootStartDateFld = new System.Windows.Forms.DateTimePicker();
            this.u_rebootStartDateLbl = new System.Windows.Forms.Label();
            this.u_enableRebootsChk = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_frequencyDaysFld)).BeginInit();
            this.u_startDateGrp.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_frequencyDaysFld
            // 
            resources.ApplyResources(this.u_frequencyDaysFld, "u_frequencyDaysFld");
            this.u_frequencyDaysFld.Maximum = new decimal(new int[] {
            366,
            0,
            0,
            0});
            this.u_frequencyDaysFld.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_frequencyDaysFld.Name = "u_frequencyDaysFld";
            this.u_frequencyDaysFld.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // u_frequencyLbl
            // 
            resources.ApplyResources(this.u_frequencyLbl, "u_frequencyLbl");
            this.u_frequencyLbl.Name = "u_frequencyLbl";
            // 
            // u_rebootOptionsLbl
            // 
            this.u_rebootOptionsLbl.AccessibleName = null;
            resources.ApplyResources(this.u_rebootOptionsLbl, "u_rebootOptionsLbl");
            this.u_rebootOptionsLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_rebootOptionsLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_rebootOptionsLbl.MultiLine = true;
            this.u_rebootOptionsLbl.Name = "u_rebootOptionsLbl";
            this.u_rebootOptionsLbl.TruncatedToolTipText = null;
            this.u_rebootOptionsLbl.UnTruncatedToolTipText = null;
            // 
            // u_introLbl
            // 
            this.u_introLbl.AccessibleName = null;
            resources.ApplyResources(this.u_introLbl, "u_introLbl");
            this.u_introLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_introLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_introLbl.MultiLine = true;
            this.u_introLbl.Name = "u_introLbl";
            this.u_introLbl.TruncatedToolTipText = null;
            this.u_introLbl.UnTruncatedToolTipText = null;
            // 
            // u_rebootTimeFld
            // 
            resources.ApplyResources(this.u_rebootTimeFld, "u_rebootTimeFld");
            this.u_rebootTimeFld.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.u_rebootTimeFld.Name = "u_rebootTimeFld";
            this.u_rebootTimeFld.ShowUpDown = true;
            this.u_rebootTimeFld.ValueChanged += new System.EventHandler(this.u_rebootTimeFld_ValueChanged);
            // 
            // u_rebootTimeLbl
            // 
            resources.ApplyResources(this.u_rebootTimeLbl, "u_rebootTimeLbl");
            this.u_rebootTimeLbl.Name = "u_rebootTimeLbl";
            // 
            // u_startDateGrp
            // 
            resources.ApplyResources(this.u_startDateGrp, "u_startDateGrp");
            this.u_startDateGrp.Controls.Add(this.u_rebootTimeFld);
            this.u_startDateGrp.Controls.Add(this.u_frequencyDaysFld);
            this.u_startDateGrp.Controls.Add(this.u_rebootStartDateFld);
            this.u_startDateGrp.Controls.Add(this.u_rebootTimeLbl);
            this.u_startDateGrp.Controls.Add(this.u_rebootStartDateLbl);
            this.u_startDateGrp.Controls.Add(this.u_frequencyLbl);
            this.u_startDateGrp.Name = "u_startDateGrp";
            this.u_startDateGrp.TabStop = false;
            // 
            // u_rebootStartDateFld
            // 
            resources.ApplyResources(this.u_rebootStartDateFld, "u_rebootStartDateFld");
            this.u_rebootStartDateFld.Name = "u_rebootStartDateFld";
            this.u_rebootStartDateFld.ValueChanged += new System.EventHandler(this.u_rebootStartDateFld_ValueChanged);
            // 
            // u_rebootStartDateLbl
            // 
            resources.ApplyResources(this.u_rebootStartDateLbl, "u_rebootStartDateLbl");
            this.u_rebootStartDateLbl.Name = "u_rebootStartDateLbl";
            // 
            // u_enableRebootsChk
            // 
            resources.ApplyResources(this.u_enableRebootsChk, "u_enableRebootsChk");
            this.u_enableRebootsChk.Name = "u_enableRebootsChk";
            this.u_enableRebootsChk.UseVisualStyleBackColor = true;
            // 
            // ServerRebootPage
            // 
            this.Controls.Add(this.u_rebootOptionsLbl);
            this.Controls.Add(this.u_enableRebootsChk);
            this.Controls.Add(this.u_introLbl);
            this.Controls.Add(this.u_startDateGrp);
            this.Name = "ServerRebootPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_frequencyDaysFld)).EndInit();
            this.u_startDateGrp.ResumeLayout(false);
            this.u_startDateGrp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
