using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.PNAServerSettings {
	/// <summary>
	/// Summary description for SvrCommunicationsCtrl.
	/// </summary>
	public class SvrCommunicationsCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox u_ServerSettingsGroup;
		private Obrotro.CMI.WIExt.Forms.Controls.DurationPicker u_refreshValue;
		private System.Windows.Forms.CheckBox u_UseSSL;
		private System.Windows.Forms.CheckBox u_allowuserCheckbox;
		private System.Windows.Forms.CheckBox u_refreshCheckbox;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SvrCommunicationsCtrl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// The configuration stores the refresh period in hours and the picker works in seconds.
		/// The period is converted both ways.
		/// </summary>
		internal void PopulateFromData(IPNAClientConfiguration config)
		{
			bool useSSL = config.UseHTTPS;
			u_UseSSL.Checked  = useSSL;

			// Should we allow the user to configure where we refresh on every connect?
			bool userCanConfigure = config.ConfigSource.Source.Modifiable;
			u_allowuserCheckbox.Checked = userCanConfigure;

			bool refreshEnabled = config.ConfigSource.Refresh.Poll.Enabled;
			u_refreshCheckbox.Checked = refreshEnabled;
			int refreshPeriod = config.ConfigSource.Refresh.Poll.Period;

			// This replaces the designer minimum of 1, so the shortest refresh that can be set is
			// one hour.
			u_refreshValue.Minimum = 3600;
			u_refreshValue.Maximum = int.MaxValue;
			u_refreshValue.SmallestUnit = Forms.Controls.DurationPicker.Unit.Hours;
			try
			{
				// Hours to seconds: 24 becomes 86400. If the picker throws on the result, it shows
				// the one-hour minimum instead.
				u_refreshValue.Duration = refreshPeriod * 3600;
			}
			catch { u_refreshValue.Duration = u_refreshValue.Minimum; }
		}


		internal void UpdateConfiguration(IPNAClientConfiguration config)
		{
			// Update the "use https" setting
			bool useSSL = u_UseSSL.Checked;
			config.UseHTTPS = useSSL;

			// Update the config location control
			IRedirectableURL source = config.ConfigSource.Source;
			bool configurable = u_allowuserCheckbox.Checked;
			source.Modifiable = configurable;
			// ForceDefault is always stored as the opposite of Modifiable.
			source.ForceDefault = !configurable;

			// Update the refresh policies
			IRefreshPolicy refreshPolicy = config.ConfigSource.Refresh;
			bool refreshFreq = u_refreshCheckbox.Checked;
			config.ConfigSource.Refresh.Poll.Enabled = refreshFreq;
			// The user's own poll setting is always locked on save, whatever the checkboxes say.
			refreshPolicy.Poll.Modifiable = false;
			// Integer division truncates: 5400 seconds gives 1 hour. The picker's smallest unit is
			// hours, so values are normally whole.
			int refreshPeriod = u_refreshValue.Duration/3600;	// Converting seconds back to hours
			refreshPolicy.Poll.Period = refreshPeriod;
		}


		/// <summary>
		/// Updates the page's control states based on the value of the
		/// control checkboxes
		/// </summary>
		private void UpdateControlStates()
		{
			// The period can be edited only while periodic refresh is on.
			u_refreshValue.Enabled = u_refreshCheckbox.Checked;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SvrCommunicationsCtrl));
			this.u_ServerSettingsGroup = new System.Windows.Forms.GroupBox();
			this.u_refreshValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
			this.u_UseSSL = new System.Windows.Forms.CheckBox();
			this.u_allowuserCheckbox = new System.Windows.Forms.CheckBox();
			this.u_refreshCheckbox = new System.Windows.Forms.CheckBox();
			this.u_ServerSettingsGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_ServerSettingsGroup
			// 
			this.u_ServerSettingsGroup.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.u_refreshValue,
																							 this.u_UseSSL,
																							 this.u_allowuserCheckbox,
																							 this.u_refreshCheckbox});
			resources.ApplyResources(this.u_ServerSettingsGroup, "u_ServerSettingsGroup");
			this.u_ServerSettingsGroup.Name = "u_ServerSettingsGroup";
			this.u_ServerSettingsGroup.TabStop = false;
			// 
			// u_refreshValue
			// 
			this.u_refreshValue.CtxAccessibilityName = "";
			this.u_refreshValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Hours;
			this.u_refreshValue.Duration = 3600;
			resources.ApplyResources(this.u_refreshValue, "u_refreshValue");
			this.u_refreshValue.Maximum = 2147483647;
			this.u_refreshValue.Minimum = 1;
			this.u_refreshValue.Name = "u_refreshValue";
			this.u_refreshValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Hours;
			// 
			// u_UseSSL
			// 
			resources.ApplyResources(this.u_UseSSL, "u_UseSSL");
			this.u_UseSSL.Name = "u_UseSSL";
			// 
			// u_allowuserCheckbox
			// 
			resources.ApplyResources(this.u_allowuserCheckbox, "u_allowuserCheckbox");
			this.u_allowuserCheckbox.Name = "u_allowuserCheckbox";
			// 
			// u_refreshCheckbox
			// 
			this.u_refreshCheckbox.Checked = true;
			this.u_refreshCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.u_refreshCheckbox, "u_refreshCheckbox");
			this.u_refreshCheckbox.Name = "u_refreshCheckbox";
			this.u_refreshCheckbox.CheckedChanged += new System.EventHandler(this.u_refreshCheckbox_CheckedChanged);
			// 
			// SvrCommunicationsCtrl
			// 
			this.Controls.Add(this.u_ServerSettingsGroup);
			this.Name = "SvrCommunicationsCtrl";
			resources.ApplyResources(this, "$this");
			this.u_ServerSettingsGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// This method gets called when the refresh checkbox is hit
		/// </summary>
		private void u_refreshCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();
		}
	}
}
