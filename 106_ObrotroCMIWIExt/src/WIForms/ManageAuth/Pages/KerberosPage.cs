using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
	/// <summary>
	/// The "Kerberos" IWI page, a child of the "Authentication" category of WI.
	/// 
	/// <P>
	/// This class is responsible for the "ManageAuth"
	/// feature.  It will manage the "Kerberos" tab related to
	/// Authentication configuration.  It will supply the required GUI 
	/// components to the CMI, upon request to do so.
	/// </P>
	/// </summary>
	public class KerberosPage : BasicPropertyPage
	{		
		#region Fields
		const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.KERBEROSPAGE";

		ITransaction<IWIConfiguration> m_configTransaction;
        private CheckBox u_UseKerberos;

        private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors
		/// <summary>
		/// The default constructor is needed for the code security analize tool
		/// to initialize the object
		/// </summary>
		public KerberosPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// KerberosPage constructor
		/// </summary>
		/// <param name="categoryPage">the parent category string</param>
		/// <param name="configTransaction">Transaction Manager interface reference</param>
		public KerberosPage(CategoryPage categoryPage, ITransaction<IWIConfiguration> configTransaction) : base(categoryPage, c_PageID)
		{
			// InitializeComponent must come first because it creates u_UseKerberos, which
			// PopulateFromData sets.
			InitializeComponent();
			m_configTransaction = configTransaction;

			PopulateFromData();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Is existing data valid for this page or needs to be overwritten?
		/// Note that Validation is done on the fly, so always return true.
		/// </summary>
		/// <returns></returns>
		protected override bool ValidateInput()
		{
			// Validation is the point where the checkbox reaches the transaction, and it always
			// succeeds.
			UpdateConfiguration();
			return true;
		}

		protected override void UpdateConfiguration()
		{
			// Writes SingleSignOn.UseKerberos on the IWIConfiguration. This is a different flag
			// from the EnforceKerberos one on PNAKerberosPage.
			m_configTransaction.Configuration.AuthenticationConfiguration.SingleSignOn.UseKerberos = u_UseKerberos.Checked;
		}

		/// <summary>
		/// Populate the editor from the passed in data
		/// </summary>
		private void PopulateFromData()
		{
			// CheckedChanged is wired in InitializeComponent before this runs. Loading true
			// therefore raises PageDataChanged during construction, while loading false, the
			// checkbox default, raises nothing.
			u_UseKerberos.Checked = m_configTransaction.Configuration.AuthenticationConfiguration.SingleSignOn.UseKerberos;
		}
		#endregion

		#region Event handling methods
				
		/// <summary>
		/// Notes that data has changed. 
		/// </summary>
		protected override void PageDataChanged(object sender, EventArgs e)
		{
			base.PageDataChanged(sender, e);
		}
		#endregion
			
		#region Auto-generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KerberosPage));
            u_UseKerberos = new System.Windows.Forms.CheckBox();
            this.u_XenAppOnlyMsg = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_UseKerberos
            // 
            resources.ApplyResources(this.u_UseKerberos, "u_UseKerberos");
            this.u_UseKerberos.Name = "u_UseKerberos";
            this.u_UseKerberos.UseVisualStyleBackColor = true;
            this.u_UseKerberos.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_XenAppOnlyMsg
            // 
            this.u_XenAppOnlyMsg.AccessibleName = null;
            this.u_XenAppOnlyMsg.BackColor = System.Drawing.SystemColors.Control;
            this.u_XenAppOnlyMsg.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_XenAppOnlyMsg, "u_XenAppOnlyMsg");
            this.u_XenAppOnlyMsg.MultiLine = true;
            this.u_XenAppOnlyMsg.Name = "u_XenAppOnlyMsg";
            this.u_XenAppOnlyMsg.TruncatedToolTipText = null;
            this.u_XenAppOnlyMsg.UnTruncatedToolTipText = null;
            // 
            // KerberosPage
            // 
            this.Controls.Add(this.u_XenAppOnlyMsg);
            this.Controls.Add(this.u_UseKerberos);
            this.Name = "KerberosPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
		}

        private Obrotro.WinFormsControls.Forms.TLabel u_XenAppOnlyMsg;
		#endregion
	}
}
