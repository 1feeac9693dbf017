using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
	/// <summary>
	/// The 'Smart Card' page. This page allows users to set 'Smartcard' Type
	/// </summary>
	public class RoamingPage : BasicPropertyPage
    {	
		#region Fields
		const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.ROAMINGPAGE";

		IPNATransaction m_configTransaction;

		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors
		/// <summary>
		/// The default constructor is needed for the code security analize tool
		/// to initialize the object
		/// </summary>
		public RoamingPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// RoamingPage constructor
		/// </summary>
		/// <param name="categoryPage">the parent category string</param>
		/// <param name="configTransaction">Transaction Manager interface reference</param>
		public RoamingPage(CategoryPage categoryPage, IPNATransaction configTransaction)
			: base(categoryPage, c_PageID)
		{
			// InitializeComponent must precede PopulateFromData because it creates
			// u_SmartcardSettings and subscribes to its DataChanged event.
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
			// Validation is where the control's values are committed, and it never fails.
			UpdateConfiguration();
			return true;
		}

		/// <summary>
		/// Update the configuration based on the changed data
		/// </summary>
		protected override void UpdateConfiguration()
        {
			 // The control writes its values into the client logon SmartcardPrompt object passed
			 // in. This page holds no smart card state of its own.
			 u_SmartcardSettings.UpdateConfiguration(m_configTransaction.ClientConfiguration.LogonConfig.SmartcardPrompt);
		}

		/// <summary>
		/// Populate the editor from the passed in data
		/// </summary>
		private void PopulateFromData()
        {
			 // Loaded only once, in the constructor, so the page does not reload from the
			 // transaction when it is shown again.
			 u_SmartcardSettings.PopulateFromData(m_configTransaction.ClientConfiguration.LogonConfig.SmartcardPrompt);
		}
		#endregion

		#region Event handling methods

		/// <summary>
		/// Notes that data has changed. 
		/// </summary>
		protected override void PageDataChanged(object sender, System.EventArgs e)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoamingPage));
            this.u_SmartcardSettings = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.PNASmartcardSettingsCtrl();
            this.u_PageDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_SmartcardSettings
            // 
            resources.ApplyResources(this.u_SmartcardSettings, "u_SmartcardSettings");
            this.u_SmartcardSettings.Name = "u_SmartcardSettings";
            this.u_SmartcardSettings.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_PageDesc
            // 
            this.u_PageDesc.AccessibleName = null;
            resources.ApplyResources(this.u_PageDesc, "u_PageDesc");
            this.u_PageDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_PageDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_PageDesc.MultiLine = true;
            this.u_PageDesc.Name = "u_PageDesc";
            this.u_PageDesc.TruncatedToolTipText = null;
            this.u_PageDesc.UnTruncatedToolTipText = null;
            // 
            // RoamingPage
            // 
            this.Controls.Add(this.u_PageDesc);
            this.Controls.Add(this.u_SmartcardSettings);
            this.Name = "RoamingPage";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.StandardTree;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}

		#endregion

        private PNASmartcardSettingsCtrl u_SmartcardSettings;
        private Obrotro.WinFormsControls.Forms.TLabel u_PageDesc;
    }
}
