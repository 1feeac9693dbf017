/*
 * Modal dialog that edits one farm's ticketing settings: whether ICA tickets are used, the ICA
 * ticket lifetime and the RADE ticket lifetime, all in seconds. The constructor copies the
 * FarmListViewItem's values into saved fields and into the controls, while the public getters read
 * the live controls. Closing with OK copies the controls into the saved fields; any other close
 * writes the saved fields back into the controls. So the same instance can be shown again, and the
 * getters report only the last accepted values. m_Populated stops the disable-confirmation prompt
 * while code, not the user, changes the checkbox.
 */
namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.WinFormsControls;
    using Obrotro.WinFormsControls.Forms;

    #endregion

    #region class ConfigureTicketingForm
    /// <summary>
    /// Encapsulates configuration of authentication ticketing.
    /// </summary>
    public class ConfigureTicketingForm : BasicForm
    {

        public ConfigureTicketingForm()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Runs after InitializeComponent so that the label texts it copies have already been
            // loaded from resources.
            MaintainAccessibility();

            // Assign a warning icon to the warning image.
            u_warning.Image = new Bitmap(SystemIcons.Warning.ToBitmap(), 16, 16);
        }

        public ConfigureTicketingForm(FarmListViewItem farmItem)
            : this()
        {
            m_FarmItem = farmItem;

            // Limits each picker to 1 through Int32.MaxValue seconds, raising the designer's
            // minimum of 0, before PopulateFromData assigns the farm's stored durations.
            u_ttlValue.SmallestUnit = DurationPicker.Unit.Seconds;
            u_ttlValue.Minimum = 1;
            u_ttlValue.Maximum = Int32.MaxValue;

            u_RadeTtlValue.SmallestUnit = DurationPicker.Unit.Seconds;
            u_RadeTtlValue.Minimum = 1;
            u_RadeTtlValue.Maximum = Int32.MaxValue;

            // PopulateFromData may uncheck u_useTickets, which raises CheckedChanged. m_Populated
            // is still false at that point, so no confirmation box appears, and it becomes true
            // only after the controls hold the farm's data.
            PopulateFromData();
            UpdateControlStates();

            m_Populated = true;
        }

        /// <summary>
        /// Setters change only the saved value that a later non-OK close restores into the control.
        /// Until then, the getter keeps returning the control's value.
        /// </summary>
        public bool IcaTicketsEnabled
        {
            get { return (u_useTickets.Checked); }
            set { m_IcaTicketsEnabled = value; }
        }

        public int IcaTicketsDuration
        {
            get { return (u_ttlValue.Duration); }
            set { m_IcaTicketDuration = value; }
        }

        public int RadeTicketsDuration
        {
            get { return (u_RadeTtlValue.Duration); }
            set { m_RadeTicketDuration = value; }
        }
        /// <summary>
        /// Validates and updates the data depending on the DialogResult.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // ValidateInput returns true unconditionally, so OK always commits. A false result
                // would set e.Cancel and keep the dialog open with the edits intact.
                bool valid = ValidateInput();
                if (valid)
                {
                    m_IcaTicketDuration = IcaTicketsDuration;
                    m_IcaTicketsEnabled = IcaTicketsEnabled;
                    m_RadeTicketDuration = RadeTicketsDuration;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                // Revert to original data.
                u_ttlValue.Duration = m_IcaTicketDuration;
                // Clearing m_Populated while the checkbox is restored stops a restore to false
                // from asking the user to confirm disabling tickets. The previous value is put
                // back afterwards.
                bool populated = m_Populated;
                m_Populated = false;
                u_useTickets.Checked = m_IcaTicketsEnabled;
                m_Populated = populated;
                u_RadeTtlValue.Duration = m_RadeTicketDuration;
                UpdateControlStates();
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Initialize the form based on data in the service configuration.
        /// </summary>
        private void PopulateFromData()
        {
            Obrotro.WI.Configuration.IConfiguration config = m_FarmItem.m_Config;
            // From WI45 onward, ICA tickets cannot be turned off. The checkbox and warning are
            // hidden, and the checkbox keeps its designer default of checked, so IcaTicketsEnabled
            // returns true.
            if (config.Version.MajorMinor.GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI45))
            {
                m_IcaTicketsEnabled = true;
                u_useTickets.Visible = false;
                u_IcaTicketWarningPanel.Visible = false;
            }
            else
            {
                m_IcaTicketsEnabled = m_FarmItem.UseTickets;
                u_useTickets.Checked = m_IcaTicketsEnabled;
            }

            m_IcaTicketDuration = m_FarmItem.IcaTicketTTL;
            m_RadeTicketDuration = m_FarmItem.RadeTicketTTL;

            u_ttlValue.Duration = m_IcaTicketDuration;
            u_RadeTtlValue.Duration = m_RadeTicketDuration;

            bool radeEnabled = config.ApplicationDeployment.StreamingEnabled;
            bool icaEnabled = config.ApplicationDeployment.RemoteEnabled;

            // Panels for a disabled delivery type are hidden, but their values are still loaded
            // and returned by the getters.
            if (!icaEnabled)
            {
                u_useTickets.Visible = false;
                u_IcaTicketWarningPanel.Visible = false;
                u_IcaTicketPanel.Visible = false;
            }
            if (!radeEnabled)
            {
                u_RadeTicketPanel.Visible = false;
            }
        }

        /// <summary>
        /// Update control enable states.
        /// </summary>
        private void UpdateControlStates()
        {
            // Example: unchecking u_useTickets disables the ICA lifetime label and picker and
            // shows the warning icon and text. The RADE picker is unaffected.
            u_ttlLabel.Enabled = u_useTickets.Checked;
            u_ttlValue.Enabled = u_useTickets.Checked;
            u_warning.Visible = !u_useTickets.Checked;
            u_warningLabel.Visible = !u_useTickets.Checked;
        }

        /// <summary>
        /// Updates UI controls so that they have valid AccessibleName after the form language changes.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_ttlValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_ttlLabel.Text);
            u_RadeTtlValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_RadeLabel.Text);
        }

        /// <summary>
        /// Returns true if the input is valid.
        /// </summary>
        private bool ValidateInput()
        {
            return true;
        }

        private void u_useTickets_CheckedChanged(object sender, EventArgs e)
        {
            // Only a change to unchecked after population prompts. Any answer but Yes sets Checked
            // back to true, which re-enters this handler without a prompt.
            if ((false == u_useTickets.Checked) && m_Populated)
            {
                CtxButton result = MessageBoxHelper.YesNoBox("$ManageFarms_ConfirmDisableTicketing");
                u_useTickets.Checked = (result != CtxButton.Yes);
            }

            UpdateControlStates();
        }

        #region Clean up 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureTicketingForm));
            this.u_warningLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ttlValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.u_ttlLabel = new System.Windows.Forms.Label();
            this.u_useTickets = new System.Windows.Forms.CheckBox();
            this.u_warning = new System.Windows.Forms.PictureBox();
            this.u_RadeLabel = new System.Windows.Forms.Label();
            this.u_RadeTtlValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_IcaTicketPanel = new System.Windows.Forms.Panel();
            this.u_IcaTicketWarningPanel = new System.Windows.Forms.Panel();
            this.u_RadeTicketPanel = new System.Windows.Forms.Panel();
            this.u_bottomBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            ((System.ComponentModel.ISupportInitialize)(this.u_warning)).BeginInit();
            this.u_flowLayoutPanel.SuspendLayout();
            this.u_IcaTicketPanel.SuspendLayout();
            this.u_IcaTicketWarningPanel.SuspendLayout();
            this.u_RadeTicketPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_warningLabel
            // 
            this.u_warningLabel.AccessibleName = null;
            resources.ApplyResources(this.u_warningLabel, "u_warningLabel");
            this.u_warningLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_warningLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_warningLabel.MultiLine = true;
            this.u_warningLabel.Name = "u_warningLabel";
            this.u_warningLabel.TruncatedToolTipText = null;
            this.u_warningLabel.UnTruncatedToolTipText = null;
            // 
            // u_ttlValue
            // 
            this.u_ttlValue.CtxAccessibilityName = "";
            this.u_ttlValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_ttlValue.Duration = 0;
            resources.ApplyResources(this.u_ttlValue, "u_ttlValue");
            this.u_ttlValue.Maximum = 2147483647;
            this.u_ttlValue.Minimum = 0;
            this.u_ttlValue.Name = "u_ttlValue";
            this.u_ttlValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            // 
            // u_ttlLabel
            // 
            resources.ApplyResources(this.u_ttlLabel, "u_ttlLabel");
            this.u_ttlLabel.Name = "u_ttlLabel";
            // 
            // u_useTickets
            // 
            resources.ApplyResources(this.u_useTickets, "u_useTickets");
            this.u_useTickets.Checked = true;
            this.u_useTickets.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_useTickets.Name = "u_useTickets";
            this.u_useTickets.CheckedChanged += new System.EventHandler(this.u_useTickets_CheckedChanged);
            // 
            // u_warning
            // 
            resources.ApplyResources(this.u_warning, "u_warning");
            this.u_warning.Name = "u_warning";
            this.u_warning.TabStop = false;
            // 
            // u_RadeLabel
            // 
            resources.ApplyResources(this.u_RadeLabel, "u_RadeLabel");
            this.u_RadeLabel.Name = "u_RadeLabel";
            // 
            // u_RadeTtlValue
            // 
            this.u_RadeTtlValue.CtxAccessibilityName = "";
            this.u_RadeTtlValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_RadeTtlValue.Duration = 0;
            resources.ApplyResources(this.u_RadeTtlValue, "u_RadeTtlValue");
            this.u_RadeTtlValue.Maximum = 2147483647;
            this.u_RadeTtlValue.Minimum = 0;
            this.u_RadeTtlValue.Name = "u_RadeTtlValue";
            this.u_RadeTtlValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            // 
            // u_flowLayoutPanel
            // 
            resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
            this.u_flowLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.u_flowLayoutPanel.Controls.Add(this.u_useTickets);
            this.u_flowLayoutPanel.Controls.Add(this.u_IcaTicketPanel);
            this.u_flowLayoutPanel.Controls.Add(this.u_IcaTicketWarningPanel);
            this.u_flowLayoutPanel.Controls.Add(this.u_RadeTicketPanel);
            this.u_flowLayoutPanel.Controls.Add(this.u_bottomBar);
            this.u_flowLayoutPanel.MinimumSize = new System.Drawing.Size(302, 0);
            this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
            // 
            // u_IcaTicketPanel
            // 
            resources.ApplyResources(this.u_IcaTicketPanel, "u_IcaTicketPanel");
            this.u_IcaTicketPanel.Controls.Add(this.u_ttlLabel);
            this.u_IcaTicketPanel.Controls.Add(this.u_ttlValue);
            this.u_IcaTicketPanel.Name = "u_IcaTicketPanel";
            // 
            // u_IcaTicketWarningPanel
            // 
            this.u_IcaTicketWarningPanel.Controls.Add(this.u_warningLabel);
            this.u_IcaTicketWarningPanel.Controls.Add(this.u_warning);
            resources.ApplyResources(this.u_IcaTicketWarningPanel, "u_IcaTicketWarningPanel");
            this.u_IcaTicketWarningPanel.Name = "u_IcaTicketWarningPanel";
            // 
            // u_RadeTicketPanel
            // 
            resources.ApplyResources(this.u_RadeTicketPanel, "u_RadeTicketPanel");
            this.u_RadeTicketPanel.Controls.Add(this.u_RadeLabel);
            this.u_RadeTicketPanel.Controls.Add(this.u_RadeTtlValue);
            this.u_RadeTicketPanel.Name = "u_RadeTicketPanel";
            // 
            // u_bottomBar
            // 
            resources.ApplyResources(this.u_bottomBar, "u_bottomBar");
            this.u_bottomBar.Name = "u_bottomBar";
            this.u_bottomBar.TabStop = false;
            // 
            // ConfigureTicketingForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_flowLayoutPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.manageFarms);
            this.Name = "ConfigureTicketingForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.u_warning)).EndInit();
            this.u_flowLayoutPanel.ResumeLayout(false);
            this.u_flowLayoutPanel.PerformLayout();
            this.u_IcaTicketPanel.ResumeLayout(false);
            this.u_IcaTicketWarningPanel.ResumeLayout(false);
            this.u_RadeTicketPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private FarmListViewItem m_FarmItem;

        /// <summary>
        /// Is false during construction and during a non-OK close; while it is false, unchecking
        /// the box skips the confirmation.
        /// </summary>
        private bool m_Populated;
        private bool m_IcaTicketsEnabled;
        private int  m_IcaTicketDuration;
        private int  m_RadeTicketDuration;

        private Container components = null;
        private System.Windows.Forms.CheckBox u_useTickets;
        private System.Windows.Forms.Label u_RadeLabel;
        private System.Windows.Forms.Label u_ttlLabel;
        private System.Windows.Forms.PictureBox u_warning;
        private Obrotro.WinFormsControls.Forms.TLabel u_warningLabel;
        private DurationPicker u_ttlValue;
        private DurationPicker u_RadeTtlValue;
        private System.Windows.Forms.Panel u_IcaTicketPanel;
        private System.Windows.Forms.Panel u_IcaTicketWarningPanel;
        private System.Windows.Forms.Panel u_RadeTicketPanel;
        protected Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_bottomBar;
        private FlowLayoutPanel u_flowLayoutPanel;

        private const string CONTROL_REMOVED = "removed";
    }
    #endregion // class ConfigureTicketingForm
}
