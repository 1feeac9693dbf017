using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Routing.Server;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.View
{
	/// <summary>
	/// A User Control that exposes components to allow the user to view
	/// Secure Access settings for a Secure Gateway site.
	/// This is the main crux of the Secure Access view-pane.
	/// </summary>
	[UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    [UITests.Support.UITestsIgnoreMember("u_RoutesList", UITests.Support.IgnoreCategory.AccessibleName)]
    [UITests.Support.UITestsIgnoreMember("u_AddressTranslationsTable", UITests.Support.IgnoreCategory.AccessibleName)]
    public class SecureAccessPane : System.Windows.Forms.UserControl
        {
		#region Private properties
		/// <summary>
		/// Stays null when GetConfiguration throws. The pane then keeps its designer defaults.
		/// </summary>
		private IConfiguration m_Config;
		private IConfigurableCmo m_Site;
		private CmiInterface.ICmiFramework m_Framework;
		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel u_TopPanel;
		private Obrotro.CMI.WIExt.WIForms.SecureAccess.View.RoutePicture u_RoutePictureCtrl;

		/// <summary>
		/// A constructor so that this user-control can be created by the Cmi 
		/// env at runtime.  You should not rely on this constructor as it doesnt
		/// get the hosttree context.
		/// </summary>
		public SecureAccessPane()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// A constructor to create this user-control with appropriate host-tree
		/// contents.
		/// </summary>
		/// <param name="framework">The Cmi management framework. </param>
		/// <param name="site">The Cmo on which this control needs to display
		/// information on Secure Access.</param>
		public SecureAccessPane(CmiInterface.ICmiFramework2 framework, IConfigurableCmo site)
			: this()
		{
			m_Framework = framework;
			m_Site = site;

            // Any exception is swallowed here. In that case the pane neither populates nor
            // subscribes to site updates.
            try
            { 
			    m_Config = site.GetConfiguration(true);
            }
            catch
            {
            }

            if (m_Config != null)
            {
			    PopulateFromData();

			    // Subscribes only when a configuration was loaded. Every site update repopulates
			    // the picture from m_Config.
			    site.SiteUpdated += new System.EventHandler(this.site_SiteUpdated);
            }
        }

		/// <summary>
		/// Populate the user interface with the appropriate data from WI configuration.
		/// </summary>
		private void PopulateFromData()
		{
			// Reads from the configuration object held in m_Config; it is not fetched
			// again here.
			IConnectionRoutingPolicy policy = m_Config.DMZRoutingPolicy;

			// Set up the inuse rules and default routes to display
			System.Collections.IList inUseMethods;
			// Only inUseMethods is used here.
			EditClientAddressesLeaf.CreateClientRuleListViewItems(policy, out inUseMethods);

			ClientRuleListViewItem defaultRule = new ClientRuleListViewItem(policy.Default);
			// Assigned before the route values so that the edit link can open the properties task.
			u_RoutePictureCtrl.Framework = m_Framework;
			u_RoutePictureCtrl.AccessMethodsInUse = inUseMethods;
			u_RoutePictureCtrl.DefaultAccessMethod = defaultRule.Method;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureAccessPane));
			this.u_TopPanel = new System.Windows.Forms.Panel();
			this.u_RoutePictureCtrl = new Obrotro.CMI.WIExt.WIForms.SecureAccess.View.RoutePicture();
			this.u_TopPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_TopPanel
			// 
			this.u_TopPanel.Controls.Add(this.u_RoutePictureCtrl);
			resources.ApplyResources(this.u_TopPanel, "u_TopPanel");
			this.u_TopPanel.Name = "u_TopPanel";
			// 
			// u_RoutePictureCtrl
			// 
			resources.ApplyResources(this.u_RoutePictureCtrl, "u_RoutePictureCtrl");
			this.u_RoutePictureCtrl.BackColor = System.Drawing.SystemColors.Window;
			this.u_RoutePictureCtrl.Name = "u_RoutePictureCtrl";
			// 
			// SecureAccessPane
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.u_TopPanel);
			this.Name = "SecureAccessPane";
			resources.ApplyResources(this, "$this");
			this.u_TopPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Called when the site data is updated so as to repopulating UI components.
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="e"></param>
		private void site_SiteUpdated(object sender, EventArgs e)
		{
			try
			{
				m_Config = m_Site.GetConfiguration(true) ?? m_Config;
			}
			catch
			{
			}

			// now updated the appropriate page
			PopulateFromData();
		}
	}
}
