using System.Windows.Forms;
using System.ComponentModel;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
	/// <summary>
	/// Class to represent advanced settings form.
	/// </summary>
	public class AdvancedSettingsForm : BasicForm
	{
		#region private member variables
        /// <summary>
        /// These hold the values passed in until an OK close. If the dialog is cancelled, the
        /// getters return them unchanged.
        /// </summary>
        private bool m_UseSocketPooling;
        private int m_RetryCount;
		private int m_TimeoutPeriod;

        private AdvancedSettingsCommsPanel u_AdvancedSettingsCommsPanel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region constructor and destructor
		/// <summary>
		/// Constructor for AdvancedSettingsForm.
		/// </summary>
		public AdvancedSettingsForm()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Timeout comes before retry count here, while the panel takes retry count before timeout.
        /// </summary>
        public AdvancedSettingsForm(bool useSocketPooling, int timeoutPeriod,
            int retryCount) :
            this(useSocketPooling, timeoutPeriod, retryCount, true)
        {
        }

		/// <summary>
		/// Constructor for advanced settings form with parameters.
		/// </summary>
		/// <param name="timeoutPeriod">Timeout period</param>
		/// <param name="retryCount">Retry count</param>
		public AdvancedSettingsForm(bool useSocketPooling, int timeoutPeriod,
            int retryCount, bool showSocketPooling) : this()
        {
            m_UseSocketPooling = useSocketPooling;
            m_RetryCount = retryCount;
            m_TimeoutPeriod = timeoutPeriod;
            // showSocketPooling only hides the pooling group. The pooling value still passes
            // through the form unchanged unless edited.
            PopulateFromData(showSocketPooling);
        }
		#endregion

		#region public accessors
		/// <summary>
		/// Gets the TimeoutPeriod.
		/// </summary>
		public int TimeoutPeriod
		{
			get
			{
				return m_TimeoutPeriod;
			}
		}

		/// <summary>
		/// Gets the retry count.
		/// </summary>
		public int RetryCount
		{
			get
			{
				return m_RetryCount;
			}
		}

		public bool UseSocketPooling
		{
			get
			{
				return m_UseSocketPooling;
			}
		}
		#endregion

		#region private methods
		/// <summary>
		/// Dispose resources.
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

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSettingsForm));
            this.u_AdvancedSettingsCommsPanel = new AdvancedSettingsCommsPanel();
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
            // AdvancedSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AdvancedSettingsCommsPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.advancedFarmSettings);
            this.Name = "AdvancedSettingsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_AdvancedSettingsCommsPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		/// <summary>
		/// Populate the GUI with data.
		/// </summary>
        private void PopulateFromData(bool showSocketPooling)
		{
            // Arguments are passed in the panel's retry-then-timeout order.
            this.u_AdvancedSettingsCommsPanel.PopulateFromData(m_UseSocketPooling,
                m_RetryCount, m_TimeoutPeriod, showSocketPooling);
		}

		/// <summary>
		/// Update the configuration based on the user input.
		/// </summary>
		private void UpdateConfiguration()
		{
            u_AdvancedSettingsCommsPanel.UpdateConfiguration(out m_UseSocketPooling,
                out m_RetryCount, out m_TimeoutPeriod);
		}
		#endregion

        #region overrides
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only an OK close copies the panel values back. No validation runs here and the close
            // is never cancelled, so the panel's control bounds are the only limits.
            if (DialogResult == DialogResult.OK)
            {
                UpdateConfiguration();
            }
            base.OnClosing(e);
        }
        #endregion
    }
}
