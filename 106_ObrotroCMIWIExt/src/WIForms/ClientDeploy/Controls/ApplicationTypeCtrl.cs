/*
 * User control with three radio buttons that map to a configuration's remote and streaming flags.
 * PopulateFromData checks one button from the configuration, and RemoteEnabled and
 * StreamingEnabled read the selection back. UpdateConfiguration writes both flags plus a possibly
 * adjusted default application type.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using CButton = Obrotro.WinFormsControls.Forms.TLabel;
using Obrotro.WI.Configuration.Client;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls
{
	/// <summary>
	/// Summary description for ApplicationTypeCtrl.
	/// </summary>
	public class ApplicationTypeCtrl : System.Windows.Forms.UserControl
	{
		#region Window Variables
        	private System.Windows.Forms.RadioButton u_IcaAndRadeAppsRadio;
		private System.Windows.Forms.RadioButton u_RadeAppsRadio;
		private System.Windows.Forms.RadioButton u_IcaAppsRadio;
		private Obrotro.WinFormsControls.Forms.TLabel u_IcaAppsText;
		private Obrotro.WinFormsControls.Forms.TLabel u_RadeAppsText;
		private Obrotro.WinFormsControls.Forms.TLabel u_IcaAndRadeAppsText;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
    #region enum definitions

	/// <summary>
	/// App. type enum
	/// </summary>
	public enum Type 
    {
		Remote,
		Streaming
	};
	#endregion
    		public ApplicationTypeCtrl()
		{
            InitializeComponent();
		}

		/// <summary>
		/// Neither flag set falls through to the remote-only button, so saving afterwards turns
		/// RemoteEnabled on.
		/// </summary>
		public void PopulateFromData( IApplicationDeploymentConfiguration config )
		{
			if( config.RemoteEnabled && config.StreamingEnabled )
			{
				u_IcaAndRadeAppsRadio.Checked = true;
			}
			else if( config.StreamingEnabled )
			{
				u_RadeAppsRadio.Checked = true;
			}
			else
			{
				u_IcaAppsRadio.Checked = true;
			}

		}

		public void UpdateConfiguration(IApplicationDeploymentConfiguration config)
		{
			// The check below reads the old flags, so it must run before they are overwritten.
			// Example: if the old config had remote only and the user picks streaming or both, the
			// default becomes Streaming. If both were already enabled, the stored default is kept
			// whatever is picked.
			ApplicationType defaultAppType = config.DefaultAppType;

			if( !config.RemoteEnabled || !config.StreamingEnabled )
			{
				if( StreamingEnabled )
					defaultAppType = ApplicationType.Streaming;
			}

			config.RemoteEnabled = RemoteEnabled;
			config.StreamingEnabled = StreamingEnabled;
			config.DefaultAppType = defaultAppType;
		}

        /// <summary>
        /// The combined button counts toward both this and StreamingEnabled.
        /// </summary>
        public bool RemoteEnabled
		{
			get { return ( u_IcaAndRadeAppsRadio.Checked || u_IcaAppsRadio.Checked ); }
		}
		
		public bool StreamingEnabled
		{
			get { return ( u_IcaAndRadeAppsRadio.Checked || u_RadeAppsRadio.Checked ); }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationTypeCtrl));
            this.u_IcaAndRadeAppsRadio = new System.Windows.Forms.RadioButton();
            this.u_RadeAppsRadio = new System.Windows.Forms.RadioButton();
            this.u_IcaAppsRadio = new System.Windows.Forms.RadioButton();
            this.u_IcaAppsText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_RadeAppsText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_IcaAndRadeAppsText = new Obrotro.WinFormsControls.Forms.TLabel();
                this.SuspendLayout();
            // 
            // u_IcaAndRadeAppsRadio
            // 
            resources.ApplyResources(this.u_IcaAndRadeAppsRadio, "u_IcaAndRadeAppsRadio");
            this.u_IcaAndRadeAppsRadio.Name = "u_IcaAndRadeAppsRadio";
            // 
            // u_RadeAppsRadio
            // 
            resources.ApplyResources(this.u_RadeAppsRadio, "u_RadeAppsRadio");
            this.u_RadeAppsRadio.Name = "u_RadeAppsRadio";
            // 
            // u_IcaAppsRadio
            // 
            this.u_IcaAppsRadio.Checked = true;
            resources.ApplyResources(this.u_IcaAppsRadio, "u_IcaAppsRadio");
            this.u_IcaAppsRadio.Name = "u_IcaAppsRadio";
            this.u_IcaAppsRadio.TabStop = true;
            // 
            // u_IcaAppsText
            // 
            this.u_IcaAppsText.AccessibleName = null;
            resources.ApplyResources(this.u_IcaAppsText, "u_IcaAppsText");
            this.u_IcaAppsText.BackColor =  System.Drawing.SystemColors.Control;
            this.u_IcaAppsText.LinkArea =  new System.Windows.Forms.LinkArea(0, 0);
            this.u_IcaAppsText.MultiLine =  true;
            this.u_IcaAppsText.Name = "u_IcaAppsText";
            this.u_IcaAppsText.TruncatedToolTipText = null;
            this.u_IcaAppsText.UnTruncatedToolTipText = null;
            // 
            // u_RadeAppsText
            // 
            this.u_RadeAppsText.AccessibleName = null;
            resources.ApplyResources(this.u_RadeAppsText, "u_RadeAppsText");
            this.u_RadeAppsText.BackColor =  System.Drawing.SystemColors.Control;
            this.u_RadeAppsText.LinkArea =  new System.Windows.Forms.LinkArea(0, 0);
            this.u_RadeAppsText.MultiLine =  true;
            this.u_RadeAppsText.Name = "u_RadeAppsText";
            this.u_RadeAppsText.TruncatedToolTipText = null;
            this.u_RadeAppsText.UnTruncatedToolTipText = null;
            // 
            // u_IcaAndRadeAppsText
            // 
            this.u_IcaAndRadeAppsText.AccessibleName = null;
            resources.ApplyResources(this.u_IcaAndRadeAppsText, "u_IcaAndRadeAppsText");
            this.u_IcaAndRadeAppsText.BackColor =  System.Drawing.SystemColors.Control;
            this.u_IcaAndRadeAppsText.LinkArea =  new System.Windows.Forms.LinkArea(0, 0);
            this.u_IcaAndRadeAppsText.MultiLine =  true;
            this.u_IcaAndRadeAppsText.Name = "u_IcaAndRadeAppsText";
            this.u_IcaAndRadeAppsText.TruncatedToolTipText = null;
            this.u_IcaAndRadeAppsText.UnTruncatedToolTipText = null;
            //
            // ApplicationTypeCtrl
            //
            this.Controls.Add(this.u_IcaAndRadeAppsText);
            this.Controls.Add(this.u_RadeAppsText);
            this.Controls.Add(this.u_IcaAppsText);
            this.Controls.Add(this.u_IcaAndRadeAppsRadio);
            this.Controls.Add(this.u_RadeAppsRadio);
            this.Controls.Add(this.u_IcaAppsRadio);
            this.Name = "ApplicationTypeCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}
		#endregion
	}
}
