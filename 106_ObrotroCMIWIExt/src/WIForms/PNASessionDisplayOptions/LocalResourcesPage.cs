/*
 * Presents a session's key passthrough and special folder redirection settings as five check boxes
 * and writes them back when the page commits. The data constructor keeps the client session
 * settings and the overall configuration, then PopulateFromData copies values into the boxes and
 * decides which parts are shown. UpdateConfiguration reverses the copy and also derives the key
 * passthrough UseServerDefault flag from how many of the three key boxes are ticked. Every check
 * box change is routed through PageDataChanged to the base page.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.CMI.WIExt.WIForms.PNASessionDisplayOptions
{
    /// <summary>
    /// Page Name: PNA Session Options->Local Resources
    /// </summary>
    public class LocalResourcesPage : BasicPropertyPage
    {
        /// <summary>
        /// Builds the controls and the message text only; m_SessionConfig and m_Config stay unset
        /// and PopulateFromData is not called, so the data-reading methods depend on the other
        /// constructor.
        /// </summary>
        public LocalResourcesPage()
        {
            // This constructor is needed to support CMI localization
            // Please do not make this private
            this.InitializeComponent();
            u_iconMessage.Message = Localizer.Load("WIForms_", "$PNA_SettingsApplyToIcaOnly");
        }

        /// <summary>
        /// InitializeComponent has to run before PopulateFromData so the check boxes exist when
        /// they are filled; clientConfig is dereferenced at once, so it cannot be null.
        /// </summary>
        public LocalResourcesPage(Obrotro.WI.Configuration.IPNAClientConfiguration clientConfig, Obrotro.WI.Configuration.IPNAConfiguration config)
            : base(PAGE_ID)
        {
            InitializeComponent();
            m_SessionConfig = clientConfig.SessionConfig;
            m_Config = config;
            u_iconMessage.Message = Localizer.Load("WIForms_", "$PNA_SettingsApplyToIcaOnly");
            PopulateFromData();
        }


        /// <summary>
        /// Copies each check box straight into its matching setting, the reverse of
        /// PopulateFromData.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            // key passthrough
            m_SessionConfig.KeyPassthroughConfig.Local = u_KeyLocal.Checked;
            m_SessionConfig.KeyPassthroughConfig.Remote = u_KeyRemote.Checked;
            m_SessionConfig.KeyPassthroughConfig.FullScreenOnly = u_KeyFullscreen.Checked;
            // Only the three key passthrough boxes are counted; the two folder redirection boxes
            // have no effect on UseServerDefault.
            ArrayList checkBoxes = new ArrayList();
            checkBoxes.Add(u_KeyLocal);
            checkBoxes.Add(u_KeyRemote);
            checkBoxes.Add(u_KeyFullscreen);
            int numChecked = CountChecked(checkBoxes);
            // True exactly when none of the three boxes is ticked: with Local and Remote clear and
            // FullScreenOnly ticked the count is 1, so the flag is false.
            m_SessionConfig.KeyPassthroughConfig.UseServerDefault = (numChecked == 0);

            // special folder redirection
            m_SessionConfig.SpecialFolderRedirectionConfig.Customizable = u_AllowUserSpecialFolderRedirectionCustomize.Checked;
            m_SessionConfig.SpecialFolderRedirectionConfig.Enabled = u_ProvideSpecialFolderRedirectionToAll.Checked;
        }

        /// <summary>
        /// Accepts every combination of ticked boxes.
        /// </summary>
        protected override bool ValidateInput()
        {
            return true;
        }

        /// <summary>
        /// Creates the controls, applies layout and text from the page's resources, and wires all
        /// five check boxes' CheckedChanged to PageDataChanged inside a suspended layout.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalResourcesPage));
            this.u_iconMessage = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_WindowsKeyGroup = new System.Windows.Forms.GroupBox();
            this.u_KeyFullscreen = new System.Windows.Forms.CheckBox();
            this.u_KeyRemote = new System.Windows.Forms.CheckBox();
            this.u_KeyLocal = new System.Windows.Forms.CheckBox();
            this.u_SpecialFolderRedirectionGroup = new System.Windows.Forms.GroupBox();
            this.u_AssistiveText = new AssistiveText();
            this.u_AllowUserSpecialFolderRedirectionCustomize = new System.Windows.Forms.CheckBox();
            this.u_ProvideSpecialFolderRedirectionToAll = new System.Windows.Forms.CheckBox();
            this.u_WindowsKeyGroup.SuspendLayout();
            this.u_SpecialFolderRedirectionGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_iconMessage
            // 
            resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
            this.u_iconMessage.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_iconMessage.Name = "u_iconMessage";
            // 
            // u_WindowsKeyGroup
            // 
            resources.ApplyResources(this.u_WindowsKeyGroup, "u_WindowsKeyGroup");
            this.u_WindowsKeyGroup.Controls.Add(this.u_KeyFullscreen);
            this.u_WindowsKeyGroup.Controls.Add(this.u_KeyRemote);
            this.u_WindowsKeyGroup.Controls.Add(this.u_KeyLocal);
            this.u_WindowsKeyGroup.Name = "u_WindowsKeyGroup";
            this.u_WindowsKeyGroup.TabStop = false;
            // 
            // u_KeyFullscreen
            // 
            resources.ApplyResources(this.u_KeyFullscreen, "u_KeyFullscreen");
            this.u_KeyFullscreen.Name = "u_KeyFullscreen";
            this.u_KeyFullscreen.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_KeyRemote
            // 
            resources.ApplyResources(this.u_KeyRemote, "u_KeyRemote");
            this.u_KeyRemote.Name = "u_KeyRemote";
            this.u_KeyRemote.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_KeyLocal
            // 
            resources.ApplyResources(this.u_KeyLocal, "u_KeyLocal");
            this.u_KeyLocal.Name = "u_KeyLocal";
            this.u_KeyLocal.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_SpecialFolderRedirectionGroup
            // 
            resources.ApplyResources(this.u_SpecialFolderRedirectionGroup, "u_SpecialFolderRedirectionGroup");
            this.u_SpecialFolderRedirectionGroup.Controls.Add(this.u_AssistiveText);
            this.u_SpecialFolderRedirectionGroup.Controls.Add(this.u_AllowUserSpecialFolderRedirectionCustomize);
            this.u_SpecialFolderRedirectionGroup.Controls.Add(this.u_ProvideSpecialFolderRedirectionToAll);
            this.u_SpecialFolderRedirectionGroup.Name = "u_SpecialFolderRedirectionGroup";
            this.u_SpecialFolderRedirectionGroup.TabStop = false;
            // 
            // u_AssistiveText
            // 
            resources.ApplyResources(this.u_AssistiveText, "u_AssistiveText");
            this.u_AssistiveText.Name = "u_AssistiveText";
            // 
            // u_AllowUserSpecialFolderRedirectionCustomize
            // 
            resources.ApplyResources(this.u_AllowUserSpecialFolderRedirectionCustomize, "u_AllowUserSpecialFolderRedirectionCustomize");
            this.u_AllowUserSpecialFolderRedirectionCustomize.Name = "u_AllowUserSpecialFolderRedirectionCustomize";
            this.u_AllowUserSpecialFolderRedirectionCustomize.UseVisualStyleBackColor = true;
            this.u_AllowUserSpecialFolderRedirectionCustomize.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ProvideSpecialFolderRedirectionToAll
            // 
            resources.ApplyResources(this.u_ProvideSpecialFolderRedirectionToAll, "u_ProvideSpecialFolderRedirectionToAll");
            this.u_ProvideSpecialFolderRedirectionToAll.Name = "u_ProvideSpecialFolderRedirectionToAll";
            this.u_ProvideSpecialFolderRedirectionToAll.UseVisualStyleBackColor = true;
            this.u_ProvideSpecialFolderRedirectionToAll.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // LocalResourcesPage
            // 
            this.Controls.Add(this.u_SpecialFolderRedirectionGroup);
            this.Controls.Add(this.u_WindowsKeyGroup);
            this.Controls.Add(this.u_iconMessage);
            this.Name = "LocalResourcesPage";
            resources.ApplyResources(this, "$this");
            this.PagePriority = 20;
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.TabPage;
            this.u_WindowsKeyGroup.ResumeLayout(false);
            this.u_SpecialFolderRedirectionGroup.ResumeLayout(false);
            this.u_SpecialFolderRedirectionGroup.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Populates display with values based on current wizard configuration
        /// </summary>
        private void PopulateFromData()
        {
            // key passthrough
            ITransparentKeyPassthrough keyPassthrough = m_SessionConfig.KeyPassthroughConfig;
            // Assigning Checked raises CheckedChanged whenever the value differs, so filling the
            // page also passes through PageDataChanged.
            u_KeyLocal.Checked = keyPassthrough.Local;
            u_KeyRemote.Checked = keyPassthrough.Remote;
            u_KeyFullscreen.Checked = keyPassthrough.FullScreenOnly;

            // special folder redirection
            ISpecialFolderRedirection specialFolderRedirection = m_SessionConfig.SpecialFolderRedirectionConfig;
            u_AllowUserSpecialFolderRedirectionCustomize.Checked = specialFolderRedirection.Customizable;
            u_ProvideSpecialFolderRedirectionToAll.Checked = specialFolderRedirection.Enabled;
            // The group is shown only when the configuration's major/minor version is at least
            // WI50; when hidden, its boxes are still filled here and still written back by
            // UpdateConfiguration.
            u_SpecialFolderRedirectionGroup.Visible = m_Config.Version.MajorMinor.GreaterThanOrEqual(WI.ConfigLibraryImpl.MajorMinorVersion.WI50);

            // The informational message appears only when application streaming is enabled.
            u_iconMessage.Visible = m_Config.ApplicationDeployment.StreamingEnabled;
        }

        /// <summary>
        /// Gets the number of CheckBoxes that have been checked in a given list.
        /// </summary>
        /// <param name="checkboxes">List of CheckBoxes to scan</param>
        /// <returns>Number of boxes in the given list that have been checked.</returns>
        private int CountChecked(ArrayList checkboxes)
        {
            // Each element is cast to CheckBox by the foreach, so a non-CheckBox entry throws
            // InvalidCastException; an empty list returns 0.
            int numChecked = 0;
            foreach (CheckBox checkbox in checkboxes)
            {
                if (checkbox.Checked)
                {
                    numChecked++;
                }
            }
            return numChecked;
        }

        /// <summary>
        /// Only forwards to the base page's change handling.
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }

        /// <summary>
        /// Identifier passed to the base page by the data constructor.
        /// </summary>
        private const string PAGE_ID = "WIEXT:PNASESSIONDISPLAY:LOCALRESOURCESPAGE";
        /// <summary>
        /// Session settings read by PopulateFromData and written by UpdateConfiguration.
        /// </summary>
        private Obrotro.WI.Configuration.PNAClient.Session.ISession m_SessionConfig;
        /// <summary>
        /// Overall configuration, read only for the version check and the streaming flag.
        /// </summary>
        private Obrotro.WI.Configuration.IPNAConfiguration m_Config;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_iconMessage;
        private GroupBox u_WindowsKeyGroup;
        private CheckBox u_KeyFullscreen;
        private CheckBox u_KeyRemote;
        private CheckBox u_KeyLocal;
        private GroupBox u_SpecialFolderRedirectionGroup;
        private CheckBox u_AllowUserSpecialFolderRedirectionCustomize;
        private CheckBox u_ProvideSpecialFolderRedirectionToAll;
        private AssistiveText u_AssistiveText;
    }
}
