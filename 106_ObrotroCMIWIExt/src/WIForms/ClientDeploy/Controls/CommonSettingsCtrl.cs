/*
 * User control with a pair of radio buttons that turn legacy client support on or off in an
 * IRemoteClientDeploymentConfiguration. Only the enable button is read back, and changes to either
 * button are passed on through OnChange.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WinFormsControls.Forms;


using Obrotro.WI.Configuration.Client;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls
{
	/// <summary>
	/// This control provides enable/disable for legacy client support.
	/// </summary>
	public class CommonSettingsCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.RadioButton u_disableLegacy;
		private System.Windows.Forms.RadioButton u_enableLegacy;
		private Obrotro.WinFormsControls.Forms.AssistiveText u_legacyDesc;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Change Notification
		[Category("Action"),
		Description("Fired when the checkbox changes")]
		public event System.EventHandler OnChange;
		#endregion

		public CommonSettingsCtrl() : base()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

		#region Data I/O methods

		/// <summary>
		/// Sets both buttons explicitly; the designer starts with enable checked.
		/// </summary>
		internal void PopulateFromData(IRemoteClientDeploymentConfiguration config)
		{
			u_enableLegacy.Checked = config.LegacyClientSupportEnabled;
			u_disableLegacy.Checked = !config.LegacyClientSupportEnabled;
		}

		/// <summary>
		/// Only the enable button is read, so the flag is false whenever it is unchecked.
		/// </summary>
		internal void UpdateConfiguration(IRemoteClientDeploymentConfiguration config)
		{
			config.LegacyClientSupportEnabled = u_enableLegacy.Checked;
		}

		#endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonSettingsCtrl));
            this.u_disableLegacy = new System.Windows.Forms.RadioButton();
			this.u_enableLegacy = new System.Windows.Forms.RadioButton();
			this.u_legacyDesc = new Obrotro.WinFormsControls.Forms.AssistiveText();
			this.SuspendLayout();
			// 
			// u_disableLegacy
			// 
			resources.ApplyResources(this.u_disableLegacy, "u_disableLegacy");
			this.u_disableLegacy.Name = "u_disableLegacy";
			this.u_disableLegacy.TabStop = true;
			this.u_disableLegacy.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_enableLegacy
			// 
			this.u_enableLegacy.Checked = true;
			resources.ApplyResources(this.u_enableLegacy, "u_enableLegacy");
			this.u_enableLegacy.Name = "u_enableLegacy";
			this.u_enableLegacy.TabStop = true;
			this.u_enableLegacy.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_legacyDesc
			// 
			resources.ApplyResources(this.u_legacyDesc, "u_legacyDesc");
			this.u_legacyDesc.Name = "u_legacyDesc";
			// 
			// $this
			// 
			this.Controls.Add(this.u_legacyDesc);
            this.Controls.Add(this.u_disableLegacy);
            this.Controls.Add(this.u_enableLegacy);
            this.Name = "CommonSettingsCtrl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion
		private void MaintainAccessibility()
		{
		}


		/// <summary>
		/// Shared by both radio buttons and forwards the button itself as sender. Switching the
		/// choice changes both buttons, so OnChange can fire twice per switch.
		/// </summary>
		private void PageDataChanged(object sender, System.EventArgs e)
		{
			if( OnChange != null)
			{
				OnChange(sender, e);
			}
		}
	}
}
