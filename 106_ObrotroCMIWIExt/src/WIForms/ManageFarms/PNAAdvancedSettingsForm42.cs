/*
 * Provides an advanced settings dialog for socket pooling, retry count, timeout and a content
 * redirection flag. The four-argument constructor stores the starting values and pushes them into
 * an AdvancedSettingsCommsPanel and the content redirection checkbox. The read-only properties
 * return the stored fields. Those fields are overwritten from the controls only when the dialog
 * closes with OK, so after any other close callers read back the values they passed in.
 */
using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.WI.Configuration.Routing.Server;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    /// <summary>
    /// Summary description for PNAAdvancedSettingsForm42.
    /// </summary>
    public class PNAAdvancedSettingsForm42 : BasicForm
    {
        #region Data Members
        /// <summary>
        /// Backs both the content redirection checkbox and the EnableContentRedirection property.
        /// </summary>
        private bool m_EnableFileTypeAssociation;
        private bool m_UseSocketPooling;
        private int m_RetryCount;
        private int m_TimeoutPeriod;
        /// <summary>
        /// UI Controls
        /// </summary>
        private AdvancedSettingsCommsPanel u_AdvancedSettingsCommsPanel;
        private System.Windows.Forms.CheckBox u_contentRedirectionCheckBox;
        private TLabel u_contentRedirectionLabel;
        private System.Windows.Forms.GroupBox u_contentRedirectionGroup;
        private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Leaves every field at its default of false or 0 and does not fill the controls.
        /// </summary>
        public PNAAdvancedSettingsForm42()
        {
            // This must be called first
            InitializeComponent();
        }

        /// <summary>
        /// Timeout comes before retry count in this parameter list, while the comms panel calls
        /// take retries before timeout.
        /// </summary>
        public PNAAdvancedSettingsForm42(
            bool enableFileTypeAssociation,
            bool useSocketPooling,
            int timeoutPeriod,
            int retryCount) : this()
        {
            m_EnableFileTypeAssociation = enableFileTypeAssociation;
            m_UseSocketPooling = useSocketPooling;
            m_RetryCount = retryCount;
            m_TimeoutPeriod = timeoutPeriod;

            // Must run after the fields are assigned, because it copies them into the controls.
            PopulateFromData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

		#region Properties

		/// <summary>
		/// Dilaog input - small timeout.
		/// </summary>
		public int TimeoutPeriod
		{
			// Holds the constructor value until an OK close replaces it with the comms panel's
			// value.
			get
			{
				return m_TimeoutPeriod;
			}
		}

		/// <summary>
		/// Dialog input - number of retries.
		/// </summary>
		public int RetryCount
		{
			get
			{
				return m_RetryCount;
			}
		}

		/// <summary>
		/// Dialog input - true if socket pooling is enabled.
		/// </summary>
		public bool UseSocketPooling
		{
			get
			{
				return m_UseSocketPooling;
			}
		}

        /// <summary>
        /// Dialog input - true if file type association is enabled.
        /// </summary>
        public bool EnableContentRedirection
        {
            get
            {
                // Returns the field linked to the content redirection checkbox.
                return m_EnableFileTypeAssociation;
            }
        }

		#endregion

		#region Windows Forms Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNAAdvancedSettingsForm42));
            this.u_AdvancedSettingsCommsPanel = new Obrotro.CMI.WIExt.WIForms.ManageFarms.AdvancedSettingsCommsPanel();
            this.u_contentRedirectionGroup = new System.Windows.Forms.GroupBox();
            this.u_contentRedirectionLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_contentRedirectionCheckBox = new System.Windows.Forms.CheckBox();
            this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_contentRedirectionGroup.SuspendLayout();
            this.u_flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_AdvancedSettingsCommsPanel
            // 
            resources.ApplyResources(this.u_AdvancedSettingsCommsPanel, "u_AdvancedSettingsCommsPanel");
            this.u_AdvancedSettingsCommsPanel.MinimumSize = new System.Drawing.Size(385, 0);
            this.u_AdvancedSettingsCommsPanel.Name = "u_AdvancedSettingsCommsPanel";
            // 
            // u_contentRedirectionGroup
            // 
            this.u_contentRedirectionGroup.Controls.Add(this.u_contentRedirectionLabel);
            this.u_contentRedirectionGroup.Controls.Add(this.u_contentRedirectionCheckBox);
            resources.ApplyResources(this.u_contentRedirectionGroup, "u_contentRedirectionGroup");
            this.u_contentRedirectionGroup.Name = "u_contentRedirectionGroup";
            this.u_contentRedirectionGroup.TabStop = false;
            // 
            // u_contentRedirectionLabel
            // 
            this.u_contentRedirectionLabel.AccessibleName = null;
            this.u_contentRedirectionLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_contentRedirectionLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_contentRedirectionLabel, "u_contentRedirectionLabel");
            this.u_contentRedirectionLabel.MultiLine = true;
            this.u_contentRedirectionLabel.Name = "u_contentRedirectionLabel";
            this.u_contentRedirectionLabel.TruncatedToolTipText = null;
            this.u_contentRedirectionLabel.UnTruncatedToolTipText = null;
            // 
            // u_contentRedirectionCheckBox
            // 
            resources.ApplyResources(this.u_contentRedirectionCheckBox, "u_contentRedirectionCheckBox");
            this.u_contentRedirectionCheckBox.Name = "u_contentRedirectionCheckBox";
            // 
            // u_flowLayoutPanel
            // 
            resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
            this.u_flowLayoutPanel.Controls.Add(this.u_contentRedirectionGroup);
            this.u_flowLayoutPanel.Controls.Add(this.u_AdvancedSettingsCommsPanel);
            this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
            // 
            // PNAAdvancedSettingsForm42
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_flowLayoutPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.advancedFarmSettings);
            this.Name = "PNAAdvancedSettingsForm42";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
            this.u_contentRedirectionGroup.ResumeLayout(false);
            this.u_flowLayoutPanel.ResumeLayout(false);
            this.u_flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        #region Helper Functions

        /// <summary>
        /// Populate form from passed values.
        /// </summary>
        private void PopulateFromData()
        {
            // populate comms panel
            u_AdvancedSettingsCommsPanel.PopulateFromData(m_UseSocketPooling, m_RetryCount, m_TimeoutPeriod);
            // populate file type association checkbox
            u_contentRedirectionCheckBox.Checked = m_EnableFileTypeAssociation;
        }

        /// <summary>
        /// Update internal member variables from the UI.
        /// This is done only when the validation succeeds.
        /// </summary>
        private void UpdateConfiguration()
        {
            // populate comms panel
            u_AdvancedSettingsCommsPanel.UpdateConfiguration(out m_UseSocketPooling, out m_RetryCount, out m_TimeoutPeriod);
            // populate file type association checkbox
            m_EnableFileTypeAssociation = u_contentRedirectionCheckBox.Checked;
        }
        #endregion

        #region Event Handling
		/// <summary>
		/// This method never sets e.Cancel. On OK it copies the comms panel values and the checkbox
		/// state into the fields; any other result leaves the fields as they were.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				UpdateConfiguration();
			}
			base.OnClosing(e);
		}
		#endregion
    }
}
