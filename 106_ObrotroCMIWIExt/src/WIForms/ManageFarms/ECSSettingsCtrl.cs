namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    #region Using Directives

    using System;
    using System.ComponentModel;
	using System.Windows.Forms;

    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.WinFormsControls.Forms;

    #endregion
	
	#region class ECSSettingsCtrl
	/// <summary>
	/// Control for editing the ECS URL of a farm.
	/// </summary>
	public class ECSSettingsCtrl : System.Windows.Forms.UserControl
    {
        #region Construction and Initialization
        public ECSSettingsCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            //
            // Filter only one < occurrence and replace it by 9000 if occur
            // This is available only in non data binding scenario
            //
            String url = u_ECSURL.Text;
            int trueUrlStartingIndex = url.LastIndexOf(":<");
            int trueUrlEndingIndex = url.LastIndexOf(">");
            int trueUrlLength = (trueUrlEndingIndex - trueUrlStartingIndex) + 1;
            if (trueUrlStartingIndex > 0 && trueUrlEndingIndex > 0 && trueUrlLength > 0)
            {
                url = url.Remove(trueUrlStartingIndex, trueUrlLength);
                url = url.Insert(trueUrlStartingIndex, ":9000");
                u_ECSURL.Text = url;
            }
            MaintainAccessibility();
		}

		/// <summary>
		/// Write-only. Setting the item loads its ECS URL into the text box at once.
		/// </summary>
		internal MCMFarmListViewItem FarmItem
		{
			set
			{
				m_FarmItem = value;
				PopulateFromData();
			}
		}

        /// <summary>
        /// Updates UI controls so that they have valid AccessibleName after the form language changes.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_ECSURL.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_serverLabel.Text);
        }

		private void PopulateFromData()
		{
			string url = m_FarmItem.ECSUrl;
			// A null or blank URL leaves the text box as it was.
			if (( url != null ) && (url.Trim().Length > 0))
			{
				u_ECSURL.Prefix = url;
			}
		}
        #endregion

        #region Input Validation

        /// <summary>
        /// Shows the warning itself, so callers only need to act on false.
        /// </summary>
        internal bool ValidateInput()
        {
            bool valid = Validator.IsValidBaseURL(u_ECSURL.FullURL);

            if (false == valid)
            {
                //Display the URL not valid warning message
                MessageBoxHelper.WarningBox("$MCM_EcsUrlNotValid");
            }

            return valid;
        }
        #endregion

        /// <summary>
        /// Update the configuration to reflect the data displayed.
        /// </summary>
        internal void UpdateConfiguration()
        {
            m_FarmItem.ECSUrl = u_ECSURL.FullURL;
        }

        /// <summary>
        /// get the full ECS URL.
        /// </summary>
        internal String ECSURL
        {
            get { return u_ECSURL.FullURL; }
        }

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
		#region Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ECSSettingsCtrl));
            this.u_serverLabel = new System.Windows.Forms.Label();
            this.u_ECSURL = new Obrotro.CMI.WIExt.Forms.Controls.URLTextBox();
            this.SuspendLayout();
            // 
            // u_serverLabel
            // 
            resources.ApplyResources(this.u_serverLabel, "u_serverLabel");
            this.u_serverLabel.Name = "u_serverLabel";
            // 
            // u_ECSURL
            // 
            resources.ApplyResources(this.u_ECSURL, "u_ECSURL");
            this.u_ECSURL.CtxAccessibilityName = null;
            this.u_ECSURL.FullURL = "";
            this.u_ECSURL.Name = "u_ECSURL";
            this.u_ECSURL.Prefix = "";
            this.u_ECSURL.UpdatePrefix += new Obrotro.CMI.WIExt.Forms.Controls.URLTextBox.PrefixChanged(this.u_ECSURL_UpdatePrefix);
            // 
            // ECSSettingsCtrl
            // 
            this.Controls.Add(this.u_ECSURL);
            this.Controls.Add(this.u_serverLabel);
            this.Name = "ECSSettingsCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}
		#endregion // Designer Generated Code
        #region Variables
        MCMFarmListViewItem m_FarmItem;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        private System.Windows.Forms.Label u_serverLabel;
        private Obrotro.CMI.WIExt.Forms.Controls.URLTextBox u_ECSURL;

        #endregion
        #region Events Fired To tell the inheriting UserControl to change it's enable state
        public delegate void URLChanged();

        public event URLChanged UpdateURL;

        /// <summary>
        /// Relays the text box's UpdatePrefix so the containing control can update its enabled
        /// state. Does nothing when there are no subscribers.
        /// </summary>
        private void u_ECSURL_UpdatePrefix()
        {
            if (null != UpdateURL)
            {
                UpdateURL();
            }
        }
        #endregion
	}
	#endregion
}
