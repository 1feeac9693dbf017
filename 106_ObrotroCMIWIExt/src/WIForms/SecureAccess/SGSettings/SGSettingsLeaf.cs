/*
 * Edits the gateway address, port and session reliability flag of a routing policy's gateway
 * route. Setting Configuration stores the policy and fills the fields from the route that
 * CreateSGRoute returns, and every field change raises DataChanged. ValidateInput checks the
 * fields against whether the policy has any gateway rule. UpdateConfiguration writes the fields
 * into the route from CreateSGRoute again, so both methods need Configuration set first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.SGSettings
{
	public class SGSettingsLeaf : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox u_SGPort;
		private System.Windows.Forms.TextBox u_SGAddress;
		private System.Windows.Forms.Label u_SGPortLabel;
		private System.Windows.Forms.Label u_SGAddressLabel;
		private System.Windows.Forms.CheckBox u_SessionReliablility;

		IConnectionRoutingPolicy m_Policy;

		public SGSettingsLeaf()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			MaintainAccessibility();
		}

		public IConnectionRoutingPolicy Configuration
		{
			set 
			{
				m_Policy = value;
				PopulateFromData(value.CreateSGRoute());
			}
		}

		#region Utility
		void MaintainAccessibility()
		{
			u_SGAddress.AccessibleName = UIStringsHelper.TrimAccessibleName(u_SGAddressLabel.Text);
			u_SGPort.AccessibleName = UIStringsHelper.TrimAccessibleName(u_SGPortLabel.Text);
		}

		void PopulateFromData(ISGConnectionRoute sgRoute)
		{
			u_SGAddress.Text = sgRoute.GatewayAddress;
			u_SGPort.Text = sgRoute.GatewayPort.ToString();
			u_SessionReliablility.Checked = sgRoute.EnableGatewaySessionReliablility;
		}

		/// <summary>
		/// The address and the policy must agree. An address without a gateway rule fails, a
		/// gateway rule without an address fails, and having neither passes with no further checks.
		/// Only when both are present does it go on to require a valid FQDN and then a valid port,
		/// stopping at the first failure. When silent is true, no warning boxes are shown.
		/// </summary>
		internal bool ValidateInput(bool silent)
		{
			bool retVal = true;
			bool policyConfigRequiresSGSettings = SecureClientAccessConfigHelpers.HasSGRule(m_Policy);

			string sgAddress = u_SGAddress.Text;
			bool address = !UIStringsHelper.IsTrimmedEmpty(sgAddress);

			// An address is given, but no SG route is configured
			if(address && !policyConfigRequiresSGSettings)
			{
				if(!silent)
				{
					MessageBoxHelper.WarningBox("$SecureAccess_NotConfiguredGatewayRoute");
				}
				retVal = false;
			}
			else if(!address)
			{
				// SG route is configured, but no address is given
				if(policyConfigRequiresSGSettings)
				{
					if(!silent)
					{
						MessageBoxHelper.WarningBox("$SecureAccess_NotConfiguredGatewaySettings");
					}
					retVal = false;
				}
				// Otherwise it's OK, by UI - nothing is to be specified anyway
			}

			if(retVal && address)
			{
				retVal = !UIStringsHelper.IsTrimmedEmpty(sgAddress) && Validator.IsValidFQDN(sgAddress);
				if(!retVal && !silent)
				{
					MessageBoxHelper.WarningBox("$SecureAccess_InvalidSGAddress");
				}
			}

			if(retVal && address)
			{
				// The parsed port is not used here; UpdateConfiguration parses it again.
				int result;
				retVal = Validator.IsValidPortNumber(u_SGPort.Text, out result);
				if(!retVal && !silent)
				{
					MessageBoxHelper.WarningBox("$SecureAccess_InvalidSGPort");
				}
			}

			return retVal;
		}

		internal void UpdateConfiguration()
		{
			ISGConnectionRoute sgRoute = m_Policy.CreateSGRoute();

			sgRoute.GatewayAddress = u_SGAddress.Text.Trim();
		
			int sgPort;
			// A port that does not parse leaves the route's port unchanged. This can happen when
			// the address is empty, since the port is not validated in that case.
			if(Validator.IsValidPortNumber(u_SGPort.Text, out sgPort))
			{
				sgRoute.GatewayPort = sgPort;
			}

			sgRoute.EnableGatewaySessionReliablility = u_SessionReliablility.Checked;
		}
		#endregion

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SGSettingsLeaf));
			this.u_SGPort = new System.Windows.Forms.TextBox();
			this.u_SGAddress = new System.Windows.Forms.TextBox();
			this.u_SGPortLabel = new System.Windows.Forms.Label();
			this.u_SGAddressLabel = new System.Windows.Forms.Label();
			this.u_SessionReliablility = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// u_SGPort
			// 
			resources.ApplyResources(this.u_SGPort, "u_SGPort");
			this.u_SGPort.Name = "u_SGPort";
			this.u_SGPort.TextChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_SGAddress
			// 
			resources.ApplyResources(this.u_SGAddress, "u_SGAddress");
			this.u_SGAddress.Name = "u_SGAddress";
			this.u_SGAddress.TextChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_SGPortLabel
			// 
			resources.ApplyResources(this.u_SGPortLabel, "u_SGPortLabel");
			this.u_SGPortLabel.Name = "u_SGPortLabel";
			// 
			// u_SGAddressLabel
			// 
			resources.ApplyResources(this.u_SGAddressLabel, "u_SGAddressLabel");
			this.u_SGAddressLabel.Name = "u_SGAddressLabel";
			// 
			// u_SessionReliablility
			// 
			resources.ApplyResources(this.u_SessionReliablility, "u_SessionReliablility");
			this.u_SessionReliablility.Name = "u_SessionReliablility";
			this.u_SessionReliablility.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// SGSettingsLeaf
			// 
			this.Controls.Add(this.u_SessionReliablility);
			this.Controls.Add(this.u_SGAddress);
			this.Controls.Add(this.u_SGAddressLabel);
			this.Controls.Add(this.u_SGPortLabel);
			this.Controls.Add(this.u_SGPort);
			this.Name = "SGSettingsLeaf";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		#region DataChanged Event
		[Description("Fires an event when a UI control value has changed by the user")]
		[Localizable(true)]
		[Category("Action")]
		public event EventHandler DataChanged;

		/// <summary>
		/// The sender passed on is the text box or check box that changed.
		/// </summary>
		void PageDataChanged(object sender, System.EventArgs e)
		{
			if(DataChanged != null)
				DataChanged(sender, e);
		}
		#endregion
	}
}
