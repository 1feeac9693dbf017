/*
 * User control with one checkbox for the auto-fallback-to-Java-client setting, plus a description
 * label. PopulateFromData and UpdateConfiguration move the value between the checkbox and an
 * IRemoteClientDeploymentConfiguration. Each change of the checkbox raises OnChange with this
 * control as sender.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;

using CButton = Obrotro.WinFormsControls.Forms.TLabel;
//import the config constants
using Obrotro.WI.Configuration.Client;
using IRemoteClientDeploymentConfiguration = Obrotro.WI.Configuration.Client.IRemoteClientDeploymentConfiguration;


namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls
{
	/// <summary>
	/// Summary description for CommonICACtrl.
	/// 
	/// This control provides enable/disable for Auto-Fallback to Java Client.
	/// This was introduced as an optional deploy page for CommonICA presentation
	/// support functionality
	/// </summary>
	public class CommonICACtrl : System.Windows.Forms.UserControl
	{	
		private System.Windows.Forms.CheckBox u_autoFallback;
		
		private Obrotro.WinFormsControls.Forms.TLabel u_autoFallbackDesc;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Change Notification
		[Category("Action"),
		Description("Fired when the checkbox changes")]
		public event System.EventHandler OnChange;
		#endregion

		public CommonICACtrl() : base()
		{
			InitializeComponent();
		}
		
		#region Properties/Methods
		/// <summary>
		/// Setting a different value raises CheckedChanged and thus OnChange, the same as a user
		/// click.
		/// </summary>
		public bool Checked
		{
			set 
			{
				u_autoFallback.Checked = value;
			}

			get
			{
				return u_autoFallback.Checked;
			}
		}
		#endregion

		/// <summary>
		/// Can raise OnChange when the loaded value differs from the current check state.
		/// </summary>
		internal void PopulateFromData(IRemoteClientDeploymentConfiguration config)
		{
			u_autoFallback.Checked = config.AutoFallBackToJavaClient;
		}

		internal void UpdateConfiguration(IRemoteClientDeploymentConfiguration config)
		{
			config.AutoFallBackToJavaClient = u_autoFallback.Checked;
		}

		/// <summary>
		/// Passes only the description label to the helper; the checkbox is not touched here.
		/// </summary>
		internal void UpdateEnabledState( bool enabled )
		{
			UIControlsHelper.UpdateEnabledState(u_autoFallbackDesc, enabled);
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
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(CommonICACtrl));

			this.u_autoFallbackDesc = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_autoFallback = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// u_autoFallbackDesc
			// 
			this.u_autoFallbackDesc.AccessibleName = null;
			this.u_autoFallbackDesc.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.u_autoFallbackDesc, "u_autoFallbackDesc");
			this.u_autoFallbackDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_autoFallbackDesc.MultiLine = true;
			this.u_autoFallbackDesc.Name = "u_autoFallbackDesc";
			this.u_autoFallbackDesc.TruncatedToolTipText = null;
			this.u_autoFallbackDesc.UnTruncatedToolTipText = null;
			// 
			// u_autoFallback
			// 
			resources.ApplyResources(this.u_autoFallback, "u_autoFallback");
			this.u_autoFallback.Name = "u_autoFallback";
			this.u_autoFallback.CheckedChanged += new System.EventHandler(this.u_autoFallback_CheckedChanged);
			// 
			// $this
			// 
			this.Controls.Add(this.u_autoFallbackDesc);
			this.Controls.Add(this.u_autoFallback);
			this.Name = "CommonICACtrl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// The sender passed on is this control rather than the inner checkbox.
        /// </summary>
        private void u_autoFallback_CheckedChanged(object sender, System.EventArgs e)
		{
			if( OnChange != null)
			{
				OnChange(this, e);
			}
		}
	}
}
