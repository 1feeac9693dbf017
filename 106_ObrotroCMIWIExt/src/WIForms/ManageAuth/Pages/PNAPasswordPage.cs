using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.ConfigLibraryImpl;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
	/// <summary>
	/// The 'Change Password/Prompt Settings' page. This page allows users to 
	/// set 'Change Password' and 'Prompt Setting' (Password Setting) properties
	/// </summary>
	public class PNAPasswordPage : BasicPropertyPage
	{		
		#region Fields
		const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.PNAPASSWORDPAGE";		

		IPNATransaction m_configTransaction;

		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors
		/// <summary>
		/// The default constructor is needed for the code security analize tool
		/// to initialize the object
		/// </summary>
		public PNAPasswordPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// PNAPasswordPage constructor
		/// </summary>
		/// <param name="categoryPage">the parent category string</param>
		/// <param name="configTransaction">Transaction Manager interface reference</param>
		public PNAPasswordPage(CategoryPage categoryPage, IPNATransaction configTransaction) : base(categoryPage, c_PageID)
		{
			InitializeComponent();
			m_configTransaction = configTransaction;

			PopulateFromData();
		}
		#endregion
		#region Properties
		private AllowChangePassword AllowChangePassword
		{
			get
			{
				AllowChangePassword allowChangePassword = AllowChangePassword.Disabled;
				if (u_ChangePassword.Checked)
				{
					allowChangePassword = AllowChangePassword.Enabled;
				}

				return allowChangePassword;
			}
		}

		private ChangePasswordMethod ChangePasswordMethod
		{
			get
			{
				// Direct is the result when neither Proxy nor DirectWithFallback is checked, for
				// example when the stored method matched none of the three. DirectWithFallback is
				// tested last, so it wins if both were checked.
				ChangePasswordMethod changePasswordMethod = ChangePasswordMethod.Direct;
				if (u_Proxy.Checked)
				{
					changePasswordMethod = ChangePasswordMethod.Proxy;
				}
				if (u_DirectWithFallback.Checked)
				{
					changePasswordMethod = ChangePasswordMethod.DirectWithFallback;
				}

				return changePasswordMethod;
			}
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
			UpdateConfiguration();
			return true;
		}

		/// <summary>
		/// Update the configuration based on the changed data
		/// </summary>
		protected override void UpdateConfiguration()
		{
			// Written for every version, unlike the change-password group, which is only shown
			// from 4.6 on.
			m_configTransaction.ClientConfiguration.LogonConfig.Prompt.EnableSavePassword = u_PromptSettings.Checked;

			// The appropriate setting for the 'Change Password' options can be accessed regardless of Auth Type at this stage.
			m_configTransaction.ClientConfiguration.ChangePassword.AllowChangePassword = this.AllowChangePassword;
			m_configTransaction.ClientConfiguration.ChangePassword.ChangePasswordMethod = this.ChangePasswordMethod;
		}

		/// <summary>
		/// Populate the editor from the passed in data
		/// </summary>
        private void PopulateFromData()
		{
			// Each Checked assignment that changes a value raises PageDataChanged. That runs
			// UpdateControlStates, and possibly UpdateConfiguration, before the remaining controls
			// are loaded.
			u_PromptSettings.Checked = m_configTransaction.ClientConfiguration.LogonConfig.Prompt.EnableSavePassword;
			
			// Add this piece of code for version 4.6 or later
			if (m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI46))
			{
				u_ChangeGroup.Visible = true;
				// Note we should access the appropriate setting regardless of Auth Type.
				// The checkbox is loaded from, and UpdateConfiguration writes it to,
				// ClientConfiguration.ChangePassword.
				u_ChangePassword.Checked = (m_configTransaction.ClientConfiguration.ChangePassword.AllowChangePassword == AllowChangePassword.Enabled);
				ChangePasswordMethod cpMethod = m_configTransaction.ClientConfiguration.ChangePassword.ChangePasswordMethod;
				u_Direct.Checked = (cpMethod == ChangePasswordMethod.Direct);
				u_Proxy.Checked = (cpMethod == ChangePasswordMethod.Proxy);
				u_DirectWithFallback.Checked = (cpMethod == ChangePasswordMethod.DirectWithFallback);
			}
			else
			{
				u_ChangeGroup.Visible = false;
			}

			UpdateControlStates();
		}

        private void UpdateControlStates()
        {
            // Below 4.6 none of the enabled states are changed here.
            if (m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI46))
            {
                u_Direct.Enabled = u_ChangePassword.Checked;
                u_Proxy.Enabled = u_ChangePassword.Checked;
                u_DirectWithFallback.Enabled = u_ChangePassword.Checked;

                if (u_ChangePassword.Checked)
                {
                    // Here is a different with JSP. We need check if "SupportNovellDirectory" is checked. 
                    // If so, we can only choose Proxy option.
                    u_Direct.Enabled = !m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitNDS.Enabled;
					u_DirectWithFallback.Enabled = !m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitNDS.Enabled;

					// While ExplicitNDS is enabled, only Proxy stays selectable, so a checked
					// Direct or DirectWithFallback choice is switched to Proxy and written back.
					// Setting u_Proxy.Checked re-enters this method through PageDataChanged. On
					// re-entry Proxy is checked, so this condition is false and the recursion
					// stops.
					if ((u_Direct.Checked && !u_Direct.Enabled ) || (u_DirectWithFallback.Checked && !u_DirectWithFallback.Enabled))
					{
						u_Proxy.Checked = true;
						// Update configuration again
						UpdateConfiguration();
					}
                }
            }
        }
		#endregion
		#region Event handling methods

		/// <summary>
		/// Notes that data has changed. 
		/// </summary>
		protected override void PageDataChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();

			base.PageDataChanged(sender, e);
		}

		/// <summary>
		/// Initialize the window when the page is first entered.
		/// </summary>
		protected void EnteredPage(object sender, System.EventArgs e)
		{
			// Hooked to VisibleChanged, so it reloads from the transaction both when the page is
			// shown and when it is hidden.
			PopulateFromData();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNAPasswordPage));
            this.u_ChangePassword = new System.Windows.Forms.CheckBox();
            this.u_SaveGroup = new System.Windows.Forms.GroupBox();
            this.u_PromptSettings = new System.Windows.Forms.CheckBox();
            this.u_ChangeGroup = new System.Windows.Forms.GroupBox();
            this.u_Direct = new System.Windows.Forms.RadioButton();
            this.u_DirectWithFallback = new System.Windows.Forms.RadioButton();
            this.u_Proxy = new System.Windows.Forms.RadioButton();
            this.u_SaveGroup.SuspendLayout();
            this.u_ChangeGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_ChangePassword
            // 
            this.u_ChangePassword.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            resources.ApplyResources(this.u_ChangePassword, "u_ChangePassword");
            this.u_ChangePassword.Name = "u_ChangePassword";
            this.u_ChangePassword.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_SaveGroup
            // 
            this.u_SaveGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.u_SaveGroup.Controls.Add(this.u_PromptSettings);
            resources.ApplyResources(this.u_SaveGroup, "u_SaveGroup");
            this.u_SaveGroup.Name = "u_SaveGroup";
            this.u_SaveGroup.TabStop = false;
            // 
            // u_PromptSettings
            // 
            this.u_PromptSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            resources.ApplyResources(this.u_PromptSettings, "u_PromptSettings");
            this.u_PromptSettings.Name = "u_PromptSettings";
            this.u_PromptSettings.UseVisualStyleBackColor = true;
            this.u_PromptSettings.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ChangeGroup
            // 
            this.u_ChangeGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.u_ChangeGroup.Controls.Add(this.u_Direct);
            this.u_ChangeGroup.Controls.Add(this.u_DirectWithFallback);
            this.u_ChangeGroup.Controls.Add(this.u_Proxy);
            this.u_ChangeGroup.Controls.Add(this.u_ChangePassword);
            resources.ApplyResources(this.u_ChangeGroup, "u_ChangeGroup");
            this.u_ChangeGroup.Name = "u_ChangeGroup";
            this.u_ChangeGroup.TabStop = false;
            // 
            // u_Direct
            // 
            resources.ApplyResources(this.u_Direct, "u_Direct");
            this.u_Direct.Name = "u_Direct";
            this.u_Direct.UseVisualStyleBackColor = true;
            this.u_Direct.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_DirectWithFallback
            // 
            resources.ApplyResources(this.u_DirectWithFallback, "u_DirectWithFallback");
            this.u_DirectWithFallback.Name = "u_DirectWithFallback";
            this.u_DirectWithFallback.UseVisualStyleBackColor = true;
            this.u_DirectWithFallback.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_Proxy
            // 
            resources.ApplyResources(this.u_Proxy, "u_Proxy");
            this.u_Proxy.Name = "u_Proxy";
            this.u_Proxy.UseVisualStyleBackColor = true;
            this.u_Proxy.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // PNAPasswordPage
            // 
            this.Controls.Add(this.u_ChangeGroup);
            this.Controls.Add(this.u_SaveGroup);
            this.Name = "PNAPasswordPage";
            this.PagePriority = 10;
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.StandardTree;
            resources.ApplyResources(this, "$this");
            this.VisibleChanged += new System.EventHandler(this.EnteredPage);
            this.u_SaveGroup.ResumeLayout(false);
            this.u_ChangeGroup.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        private System.Windows.Forms.CheckBox u_ChangePassword;
        private System.Windows.Forms.GroupBox u_SaveGroup;
        private System.Windows.Forms.GroupBox u_ChangeGroup;
        private System.Windows.Forms.RadioButton u_Direct;
        private System.Windows.Forms.RadioButton u_Proxy;
        private System.Windows.Forms.CheckBox u_PromptSettings;
        private System.Windows.Forms.RadioButton u_DirectWithFallback;
		#endregion	
	}
}
