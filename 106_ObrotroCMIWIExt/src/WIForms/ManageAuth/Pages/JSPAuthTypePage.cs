/*
 * Property page that lets the user pick a credential format and open a domain/UPN settings dialog,
 * all backed by the shared configuration transaction. The constructor runs InitializeComponent
 * before PopulateFromData, so the controls exist before they are filled from the transaction. The
 * credential-format control is read, written and shown only when the configuration version is WI45
 * or later. Its DataChanged event goes to PageDataChanged, which refreshes the Settings button,
 * the link label and the description text before notifying the base page.
 */
using System;
using System.ComponentModel;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
	/// <summary>
	/// The JSP Authentication Type page. This page allows users to set 'Authentication' --> 'Auth Types' --> 'DomainPassThrough' &
	/// 'Explicit' Authentication Settings 
	/// </summary>
	public class JSPAuthTypePage : BasicPropertyPage
	{		
		#region Fields
		const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.JSPAUTHTYPEPAGE";

		ITransaction m_configTransaction;
		/// <summary>
		/// Created on the first Settings click and then reused, so it is added to the parent form's
		/// owned forms only once.
		/// </summary>
		System.Windows.Forms.Form m_UPNForm = null;

		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors
		/// <summary>
		/// The default constructor is needed for the code security analize tool
		/// to initialize the object
		/// </summary>
		public JSPAuthTypePage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// JSPAuthTypePage constructor
		/// </summary>
		/// <param name="categoryPage">the parent category string</param>
		/// <param name="configTransaction">Transaction Manager interface reference</param>
		public JSPAuthTypePage(CategoryPage categoryPage, ITransaction configTransaction)
			: base(categoryPage, c_PageID)
		{
			InitializeComponent();
			m_configTransaction = configTransaction;

			PopulateFromData();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Always true, so the Settings button is disabled exactly when the selected format is
		/// DomainUpn.
		/// </summary>
		bool IsNormalLoginType
		{
			get
			{
				return true;
			}
		}

		bool SupportCredentialFormat
		{
			get
			{
				return m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45);
			}
		}

		/// <summary>
		/// Below WI45 this returns Default and never reads the control, so the description falls
		/// back to the no-credential-format text.
		/// </summary>
		CredentialFormat SelectedCredentialFormat
		{
			get
			{
				if (!SupportCredentialFormat)
				{
					return CredentialFormat.Default;
				}
				return u_CredentialFormatCtrl.SelectedCredentialFormat;
			}
		}
		#endregion

		#region Methods
        /// <summary>
        /// Populate the editor from the passed in data
        /// </summary>
        void PopulateFromData()
        {
            if (SupportCredentialFormat)
            {
                u_CredentialFormatCtrl.PopulateFromData(m_configTransaction);
            }

            UpdateControlStates();
        }

		/// <summary>
		/// Update control states (enable/disable)
		/// </summary>
		private void UpdateControlStates()
		{
			// support credential format only for 4.5 or later
			u_CredentialFormatCtrl.Visible = SupportCredentialFormat;

			// only available for 4.5 or later PNA server
            if (SupportCredentialFormat && m_configTransaction.Configuration is IPNAConfiguration)
			{
				// Examples for a PNA configuration at 4.5 or later: DomainUpn disables the button
				// and shows the link; DomainAll enables the button and shows the link; Upn enables
				// the button and hides the link.
				u_SettingsButton.Enabled = !(IsNormalLoginType && SelectedCredentialFormat == CredentialFormat.DomainUpn);
				u_tLinkLabel.Visible = (SelectedCredentialFormat == CredentialFormat.DomainAll || SelectedCredentialFormat == CredentialFormat.DomainUpn);
			}
			else
			{
				// The button's Enabled state is not changed on this path.
				u_tLinkLabel.Visible = false;
			}

			// update the information text under the button for the settings
			UpdateSettingsDesc();
		}
        
		/// <summary>
		/// Update the information text under the Settings button
		/// </summary>
		private void UpdateSettingsDesc()
		{
			// The format selects a suffix for this key. For example, Upn gives
			// "$SettingsDesc_WindowsUPN", which is looked up under the "ManageAuth_" prefix;
			// Default and any unlisted value use the no-credential-format text.
			string szDescKey = "$SettingsDesc_";

			switch (SelectedCredentialFormat)
			{
				case CredentialFormat.DomainAll:
					szDescKey += "WindowsAll";
					break;
				case CredentialFormat.DomainUpn:
					szDescKey += "WindowsDomain";
					break;
				case CredentialFormat.Upn:
					szDescKey += "WindowsUPN";
					break;
				default:
					szDescKey += "WindowsNoCredentialFormat";
					break;
			}

			u_SettingsDesc.UText = Localizer.Load("ManageAuth_", szDescKey);
		}

		/// <summary>
		/// Is existing data valid for this page or needs to be overwritten?
		/// Note that Validation is done on the fly, so always return true.
		/// </summary>
		/// <returns></returns>
		protected override bool ValidateInput()
		{
			// Unlike the sibling pages, this does not call UpdateConfiguration.
			return true;
		}

		/// <summary>
		/// Update the configuration based on the changed data
		/// </summary>
		protected override void UpdateConfiguration()
		{
            if (SupportCredentialFormat)
            {
                u_CredentialFormatCtrl.UpdateConfiguration(m_configTransaction);
            }
        }
		#endregion

		#region Event handling methods
				
		internal delegate void LinkClickHandler();

		internal event LinkClickHandler OnLinkClick;

		/// <summary>
		/// Raises OnLinkClick; with no subscriber, a click does nothing.
		/// </summary>
		private void u_tLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (OnLinkClick != null)
			{
				OnLinkClick();
			}
		}

		private void u_SettingsButton_Click(object sender, EventArgs e)
		{
			// The chosen format is written to the transaction first, so the dialog works from the
			// current selection.
			UpdateConfiguration();

			if (m_UPNForm == null)
			{
				// Any configuration that is not IWIConfiguration is handled through the PNA
				// dialog.
				if (m_configTransaction.Configuration is IWIConfiguration)
				{
					m_UPNForm = new WIDomainUPNForm((ITransaction<IWIConfiguration>)m_configTransaction);
				}
				else
				{
                    m_UPNForm = new PNADomainUPNForm((IPNATransaction)m_configTransaction);
				}
                ParentForm.AddOwnedForm(m_UPNForm);
			}

			m_UPNForm.ShowDialog();
			// Runs after the modal dialog closes, whatever its result, so control states refresh
			// and the page is marked changed.
			PageDataChanged(sender, e);
		}

		protected override void PageDataChanged(object sender, EventArgs e)
		{
			UpdateControlStates();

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JSPAuthTypePage));
            this.u_SettingsPanel = new System.Windows.Forms.Panel();
            this.u_SettingsDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_SettingsButton = new System.Windows.Forms.Button();
            this.u_CredentialFormatCtrl = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.CredentialFormatCtrl();
            this.u_tLinkLabel = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.u_SettingsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_SettingsPanel
            // 
            this.u_SettingsPanel.Controls.Add(this.u_SettingsDesc);
            this.u_SettingsPanel.Controls.Add(this.u_SettingsButton);
            resources.ApplyResources(this.u_SettingsPanel, "u_SettingsPanel");
            this.u_SettingsPanel.Name = "u_SettingsPanel";
            // 
            // u_SettingsDesc
            // 
            this.u_SettingsDesc.AccessibleName = null;
            this.u_SettingsDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_SettingsDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_SettingsDesc, "u_SettingsDesc");
            this.u_SettingsDesc.MultiLine = true;
            this.u_SettingsDesc.Name = "u_SettingsDesc";
            this.u_SettingsDesc.TruncatedToolTipText = null;
            this.u_SettingsDesc.UnTruncatedToolTipText = null;
            // 
            // u_SettingsButton
            // 
            resources.ApplyResources(this.u_SettingsButton, "u_SettingsButton");
            this.u_SettingsButton.Name = "u_SettingsButton";
            this.u_SettingsButton.UseVisualStyleBackColor = true;
            this.u_SettingsButton.Click += new System.EventHandler(this.u_SettingsButton_Click);
            // 
            // u_CredentialFormatCtrl
            // 
            resources.ApplyResources(this.u_CredentialFormatCtrl, "u_CredentialFormatCtrl");
            this.u_CredentialFormatCtrl.Name = "u_CredentialFormatCtrl";
            this.u_CredentialFormatCtrl.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_tLinkLabel
            // 
            this.u_tLinkLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            resources.ApplyResources(this.u_tLinkLabel, "u_tLinkLabel");
            this.u_tLinkLabel.KeyHandlingMode = Obrotro.WinFormsControls.Forms.TLinkLabel.KeyHandling.Combined;
            this.u_tLinkLabel.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_tLinkLabel.Name = "u_tLinkLabel";
            this.u_tLinkLabel.ShowTruncatedTextToolTip = true;
            this.u_tLinkLabel.TabStop = true;
            this.u_tLinkLabel.ToolTip = null;
            this.u_tLinkLabel.TruncatedToolTipText = null;
            this.u_tLinkLabel.UnTruncatedToolTipText = null;
            this.u_tLinkLabel.UseCompatibleTextRendering = true;
            this.u_tLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_tLinkLabel_LinkClicked);
            // 
            // JSPAuthTypePage
            // 
            this.Controls.Add(this.u_tLinkLabel);
            this.Controls.Add(this.u_SettingsPanel);
            this.Controls.Add(this.u_CredentialFormatCtrl);
            this.Name = "JSPAuthTypePage";
            resources.ApplyResources(this, "$this");
            this.u_SettingsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
		}

        private System.Windows.Forms.Panel u_SettingsPanel;
        private TLabel u_SettingsDesc;
        private System.Windows.Forms.Button u_SettingsButton;
        private CredentialFormatCtrl u_CredentialFormatCtrl;
        private TLinkLabel u_tLinkLabel;
		#endregion
	}
}
