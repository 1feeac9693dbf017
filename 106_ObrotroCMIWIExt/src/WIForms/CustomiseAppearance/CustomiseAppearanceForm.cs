/*
 * A modal dialog for customising a site's appearance, which opens three sub-dialogs (appearance,
 * layout, content) and shows a thumbnail preview of the result. All of them edit one shared
 * configuration transaction, which the two-argument constructor must supply, because every helper
 * property reads through it. On load, the form takes a checkpoint of that transaction. Each
 * sub-dialog that ends with OK refreshes the preview through UpdateControlStates. When the form
 * closes, the transaction is committed if the result is OK, or rolled back to the checkpoint for
 * any other result.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;
using Localizer = Obrotro.CMI.WIExt.Resources.Localizer;
using UITests.Support;


namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    /// <summary>
    /// This is the dialog that makes up the customized appearance dlg.  It simply hosts
    ///  the subpages and manages the thumbnail displays.
    /// </summary>
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class CustomiseAppearanceForm : BasicForm
    {
        #region "Local Controls"

        private Obrotro.WinFormsControls.Forms.TLabel u_companyLogo;
        private System.Windows.Forms.Label u_headerLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_vertBar;
        private System.Windows.Forms.Panel u_headerArea;
        private System.Windows.Forms.Panel u_thumbnailPanel;
        private System.Windows.Forms.GroupBox u_optionsBox;
        private System.Windows.Forms.Label u_appearanceDesc;
        private System.Windows.Forms.Button u_appearance;
        private System.Windows.Forms.Label u_contentDesc;
        private System.Windows.Forms.Button u_content;
        private System.Windows.Forms.GroupBox u_ThumbnailBox;
        private System.Windows.Forms.Label u_layoutDesc;
        private System.Windows.Forms.Button u_layout;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.FullLayoutThumbnail u_fullLayoutThumbnail;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CompactLayoutThumbnail u_compactLayoutThumbnail;
        private System.Windows.Forms.Label u_MCMLayoutDesc;
        private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_noteLabel;

        /// <summary>
        /// Component designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region "Members"

        /// <summary>
        /// Shared with every sub-form, and the source of the site type, site, branding and UI
        /// configuration read by the helper properties. It is null when only the parameterless
        /// constructor ran, so anything reading Type would then throw.
        /// </summary>
        private ITransaction m_configTransaction;
        /// <summary>
        /// The sub-forms are created on first use and then kept, so later clicks reuse the same
        /// instance rather than building a new one.
        /// </summary>
        private AppearanceForm m_appearanceForm;
        private LayoutForm m_layoutForm;
        private ContentForm m_contentForm;

        #endregion

        #region Constructors

        /// <summary>
        ///  Standard Constructor
        /// </summary>
        public CustomiseAppearanceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        ///  Standard Constructor
        /// </summary>
        public CustomiseAppearanceForm(string siteName, ITransaction configTransaction)
            : this()
        {
            // Combines the existing title with the site name.
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);
            m_configTransaction = configTransaction;
            // Stay in line with the site type.
            u_compactLayoutThumbnail.SiteType = Type;
            u_fullLayoutThumbnail.SiteType = Type;
            // Runs only after the transaction is stored, because MaintainAccessibility and
            // UpdateControlStates both read Type through it.
            MaintainAccessibility();
            UpdateControlStates();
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomiseAppearanceForm));
            this.u_headerArea = new System.Windows.Forms.Panel();
            this.u_headerLabel = new System.Windows.Forms.Label();
            this.u_companyLogo = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_vertBar = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_thumbnailPanel = new System.Windows.Forms.Panel();
            this.u_compactLayoutThumbnail = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CompactLayoutThumbnail();
            this.u_fullLayoutThumbnail = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.FullLayoutThumbnail();
            this.u_optionsBox = new System.Windows.Forms.GroupBox();
            this.u_layoutDesc = new System.Windows.Forms.Label();
            this.u_layout = new System.Windows.Forms.Button();
            this.u_contentDesc = new System.Windows.Forms.Label();
            this.u_appearanceDesc = new System.Windows.Forms.Label();
            this.u_content = new System.Windows.Forms.Button();
            this.u_appearance = new System.Windows.Forms.Button();
            this.u_MCMLayoutDesc = new System.Windows.Forms.Label();
            this.u_ThumbnailBox = new System.Windows.Forms.GroupBox();
            this.u_noteLabel = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_thumbnailPanel.SuspendLayout();
            this.u_optionsBox.SuspendLayout();
            this.u_ThumbnailBox.SuspendLayout();
            this.u_flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_headerArea
            // 
            resources.ApplyResources(this.u_headerArea, "u_headerArea");
            this.u_headerArea.Name = "u_headerArea";
            // 
            // u_headerLabel
            // 
            resources.ApplyResources(this.u_headerLabel, "u_headerLabel");
            this.u_headerLabel.Name = "u_headerLabel";
            // 
            // u_companyLogo
            // 
            this.u_companyLogo.AccessibleName = null;
            this.u_companyLogo.BackColor = System.Drawing.Color.White;
            this.u_companyLogo.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_companyLogo, "u_companyLogo");
            this.u_companyLogo.Name = "u_companyLogo";
            this.u_companyLogo.TruncatedToolTipText = null;
            this.u_companyLogo.UnTruncatedToolTipText = null;
            // 
            // u_vertBar
            // 
            this.u_vertBar.AccessibleName = null;
            this.u_vertBar.BackColor = System.Drawing.Color.Orange;
            this.u_vertBar.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_vertBar, "u_vertBar");
            this.u_vertBar.Name = "u_vertBar";
            this.u_vertBar.TruncatedToolTipText = null;
            this.u_vertBar.UnTruncatedToolTipText = null;
            // 
            // u_thumbnailPanel
            // 
            this.u_thumbnailPanel.Controls.Add(this.u_compactLayoutThumbnail);
            this.u_thumbnailPanel.Controls.Add(this.u_fullLayoutThumbnail);
            resources.ApplyResources(this.u_thumbnailPanel, "u_thumbnailPanel");
            this.u_thumbnailPanel.Name = "u_thumbnailPanel";
            // 
            // u_compactLayoutThumbnail
            // 
            this.u_compactLayoutThumbnail.BackColor = System.Drawing.SystemColors.Control;
            this.u_compactLayoutThumbnail.BrandingColor = System.Drawing.Color.DarkMagenta;
            this.u_compactLayoutThumbnail.DisplayFooter = true;
            this.u_compactLayoutThumbnail.DisplayHeader = true;
            this.u_compactLayoutThumbnail.DisplaySiteLogo = true;
            this.u_compactLayoutThumbnail.IconsColumn = 3;
            this.u_compactLayoutThumbnail.LeftBackColor = System.Drawing.Color.LightGray;
            this.u_compactLayoutThumbnail.LeftTextColor = System.Drawing.Color.Black;
            this.u_compactLayoutThumbnail.LeftTitleText = null;
            resources.ApplyResources(this.u_compactLayoutThumbnail, "u_compactLayoutThumbnail");
            this.u_compactLayoutThumbnail.Name = "u_compactLayoutThumbnail";
            this.u_compactLayoutThumbnail.SiteLogoImage = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.WISite;
            // 
            // u_fullLayoutThumbnail
            // 
            this.u_fullLayoutThumbnail.BackColor = System.Drawing.SystemColors.Control;
            this.u_fullLayoutThumbnail.BrandingColor = System.Drawing.Color.DarkMagenta;
            this.u_fullLayoutThumbnail.DisplayFooter = true;
            this.u_fullLayoutThumbnail.DisplayHeader = true;
            this.u_fullLayoutThumbnail.DisplaySiteLogo = true;
            this.u_fullLayoutThumbnail.IconsColumn = 3;
            this.u_fullLayoutThumbnail.LeftBackColor = System.Drawing.Color.LightGray;
            this.u_fullLayoutThumbnail.LeftTextColor = System.Drawing.Color.Black;
            this.u_fullLayoutThumbnail.LeftTitleText = null;
            resources.ApplyResources(this.u_fullLayoutThumbnail, "u_fullLayoutThumbnail");
            this.u_fullLayoutThumbnail.Name = "u_fullLayoutThumbnail";
            this.u_fullLayoutThumbnail.RightBackColor = System.Drawing.Color.LightGray;
            this.u_fullLayoutThumbnail.RightTextColor = System.Drawing.Color.Black;
            this.u_fullLayoutThumbnail.SiteLogoImage = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.WISite;
            // 
            // u_optionsBox
            // 
            this.u_optionsBox.Controls.Add(this.u_layoutDesc);
            this.u_optionsBox.Controls.Add(this.u_layout);
            this.u_optionsBox.Controls.Add(this.u_contentDesc);
            this.u_optionsBox.Controls.Add(this.u_appearanceDesc);
            this.u_optionsBox.Controls.Add(this.u_content);
            this.u_optionsBox.Controls.Add(this.u_appearance);
            this.u_optionsBox.Controls.Add(this.u_MCMLayoutDesc);
            resources.ApplyResources(this.u_optionsBox, "u_optionsBox");
            this.u_optionsBox.Name = "u_optionsBox";
            this.u_optionsBox.TabStop = false;
            // 
            // u_layoutDesc
            // 
            resources.ApplyResources(this.u_layoutDesc, "u_layoutDesc");
            this.u_layoutDesc.Name = "u_layoutDesc";
            // 
            // u_layout
            // 
            resources.ApplyResources(this.u_layout, "u_layout");
            this.u_layout.Name = "u_layout";
            this.u_layout.Click += new System.EventHandler(this.u_layout_Click);
            // 
            // u_contentDesc
            // 
            resources.ApplyResources(this.u_contentDesc, "u_contentDesc");
            this.u_contentDesc.Name = "u_contentDesc";
            // 
            // u_appearanceDesc
            // 
            resources.ApplyResources(this.u_appearanceDesc, "u_appearanceDesc");
            this.u_appearanceDesc.Name = "u_appearanceDesc";
            // 
            // u_content
            // 
            resources.ApplyResources(this.u_content, "u_content");
            this.u_content.Name = "u_content";
            this.u_content.Click += new System.EventHandler(this.u_content_Click);
            // 
            // u_appearance
            // 
            resources.ApplyResources(this.u_appearance, "u_appearance");
            this.u_appearance.Name = "u_appearance";
            this.u_appearance.Click += new System.EventHandler(this.u_appearance_Click);
            // 
            // u_MCMLayoutDesc
            // 
            resources.ApplyResources(this.u_MCMLayoutDesc, "u_MCMLayoutDesc");
            this.u_MCMLayoutDesc.Name = "u_MCMLayoutDesc";
            // 
            // u_ThumbnailBox
            // 
            resources.ApplyResources(this.u_ThumbnailBox, "u_ThumbnailBox");
            this.u_ThumbnailBox.Controls.Add(this.u_thumbnailPanel);
            this.u_ThumbnailBox.Controls.Add(this.u_noteLabel);
            this.u_ThumbnailBox.Name = "u_ThumbnailBox";
            this.u_ThumbnailBox.TabStop = false;
            // 
            // u_noteLabel
            // 
            resources.ApplyResources(this.u_noteLabel, "u_noteLabel");
            this.u_noteLabel.Name = "u_noteLabel";
            // 
            // u_flowLayoutPanel
            // 
            resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
            this.u_flowLayoutPanel.Controls.Add(this.u_ThumbnailBox);
            this.u_flowLayoutPanel.Controls.Add(this.u_optionsBox);
            this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
            // 
            // CustomiseAppearanceForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_flowLayoutPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.customizingUserExperience);
            this.Name = "CustomiseAppearanceForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
            this.u_thumbnailPanel.ResumeLayout(false);
            this.u_optionsBox.ResumeLayout(false);
            this.u_ThumbnailBox.ResumeLayout(false);
            this.u_flowLayoutPanel.ResumeLayout(false);
            this.u_flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        ///  Updates the accessible names of the option buttons.
        /// </summary>
        private void MaintainAccessibility()
        {
            // Each button's accessible name comes from its description label. The layout button
            // takes the MCM description on MCM sites, matching the label that
            // MCMUpdateControlStates makes visible there.
            u_appearance.AccessibleName = UIStringsHelper.TrimAccessibleName(u_appearanceDesc.Text);
            if(Type == SiteType.MCM)
            {
                u_layout.AccessibleName = UIStringsHelper.TrimAccessibleName(u_MCMLayoutDesc.Text);
            }
            else
            {
                u_layout.AccessibleName = UIStringsHelper.TrimAccessibleName(u_layoutDesc.Text);
            }
            u_content.AccessibleName = UIStringsHelper.TrimAccessibleName(u_contentDesc.Text);
        }

        /// <summary>
        ///  This updates the control states on this page (not the subpages).
        /// </summary>
        private void UpdateControlStates()
        {
            ThumbnailBase thumbnail = null;
            // Only one thumbnail is visible at a time: Compact shows the compact preview, and any
            // other layout value shows the full one.
            if(UIConfig.SiteLayout == LayoutType.Compact)
            {
                u_compactLayoutThumbnail.Visible = true;
                u_fullLayoutThumbnail.Visible = false;
                thumbnail = u_compactLayoutThumbnail;
            }
            else
            {
                u_compactLayoutThumbnail.Visible = false;
                u_fullLayoutThumbnail.Visible = true;
                thumbnail = u_fullLayoutThumbnail;
            }
            // A site type other than WI or MCM runs neither branch, so the thumbnail keeps its
            // earlier title, icon column count and logo.
            if(Type == SiteType.WI)
            {
                WIUpdateControlStates(thumbnail);
            }
            else if(Type == SiteType.MCM)
            {
                MCMUpdateControlStates(thumbnail);
            }
            // Branding is applied last, after the site-specific title, icons and logo have been
            // set.
            thumbnail.PopulateFromData(BrandingConfig);
        }

        /// <summary>
        ///  WI Updates the control states.
        /// </summary>
        private void WIUpdateControlStates(ThumbnailBase thumbnail)
        {
            // The note label is shown only when the configuration version is WI42 or later and the
            // authentication point is an IAuthPointAG; older versions always hide it.
            bool enabled = false;
            if(SiteConfig.Version.MajorMinor.GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI42))
            {
                IWIConfiguration config = (IWIConfiguration)SiteConfig;
                Obrotro.WI.Configuration.Authentication.IAuthenticationConfiguration41 authconfig = (Obrotro.WI.Configuration.Authentication.IAuthenticationConfiguration41) config.AuthenticationConfiguration;
                enabled = (authconfig.AuthPoint is Obrotro.WI.Configuration.Authentication.IAuthPointAG);
            }
            u_noteLabel.Visible = enabled;

            IWIUIConfiguration uiconfig = UIConfig as IWIUIConfiguration;
            thumbnail.LeftTitleText = Localizer.Load("WIForms_", "$CustomiseAppearance_Applications");
            // The preview's icon grid follows the configured number of application columns.
            thumbnail.IconsColumn = uiconfig.NumAppColumns;
            thumbnail.SiteLogoImage = Resources.IconLibrary.ImageID.WISite;
        }

        /// <summary>
        ///  MCM Updates the control states.
        /// </summary>
        private void MCMUpdateControlStates(ThumbnailBase thumbnail)
        {
            thumbnail.LeftTitleText = Localizer.Load("WIForms_", "$CustomiseAppearance_Login");
            // MCM sites swap which layout description label is visible.
            u_MCMLayoutDesc.Visible = true;
            u_layoutDesc.Visible = false;
            thumbnail.IconsColumn = 0; // Not supported.
            thumbnail.SiteLogoImage = Resources.IconLibrary.ImageID.MCMSite;
        }

        #region "Helper Properties"

        /// <summary>
        /// Read from the transaction on every access and not cached, so each use sees the
        /// transaction's current configuration.
        /// </summary>
        private IConfiguration SiteConfig
        {
            get 
            {
                return m_configTransaction.Configuration;
            }
        }
        /// <summary>
        /// Casts the configuration to the WI or MCM interface according to Type; any other site
        /// type yields null.
        /// </summary>
        private IBrandingConfiguration BrandingConfig
        {
            get 
            {
                IBrandingConfiguration bc = null;
                if(Type == SiteType.WI)
                {
                    bc = ((IWIConfiguration)SiteConfig).BrandingConfiguration;
                }
                else if(Type == SiteType.MCM)
                {
                    bc = ((IMCMConfiguration)SiteConfig).BrandingConfiguration;
                }
                return bc;
            }
        }
        /// <summary>
        /// Same per-type cast as BrandingConfig, returning null for a site type other than WI or
        /// MCM.
        /// </summary>
        private IUIConfiguration UIConfig
        {
            get 
            {
                IUIConfiguration uc = null;
                if(Type == SiteType.WI)
                {
                    uc = ((IWIConfiguration)SiteConfig).UIConfiguration;
                }
                else if(Type == SiteType.MCM)
                {
                    uc = ((IMCMConfiguration)SiteConfig).UIConfiguration;
                }
                return uc;
            }
        }

        /// <summary>
        /// Every site-type decision in this form reads this value; none of them stores a copy.
        /// </summary>
        private SiteType Type
        {
            get { return m_configTransaction.Configuration.Type; }
        }

        #endregion

        #region "Overridden Methods"

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            // The checkpoint is the point OnClosing rolls back to, so it discards every edit made
            // through the sub-dialogs when the form does not close with OK.
            m_configTransaction.CreateCheckpoint();
        }

        #endregion

        #region "Local Event Handlers"

        private void u_appearance_Click(object sender, System.EventArgs e)
        {
            // Created once with the shared transaction and registered as an owned form of this
            // dialog.
            if(m_appearanceForm == null)
            {
                m_appearanceForm = new AppearanceForm(m_configTransaction);
                AddOwnedForm(m_appearanceForm);
            }
            // Repopulated before each showing so the sub-form reflects the transaction's current
            // state, including changes made through the other sub-forms.
            m_appearanceForm.PopulateFromData();
            DialogResult result = m_appearanceForm.ShowDialog();
            // Only an OK result refreshes this form's preview; any other result leaves it
            // unchanged.
            if(result == DialogResult.OK)
            {
                UpdateControlStates();
            }
        }

        /// <summary>
        /// Follows the same create-once, repopulate, show-modal and refresh-on-OK sequence as
        /// u_appearance_Click, using the layout sub-form.
        /// </summary>
        private void u_layout_Click(object sender, EventArgs e)
        {
            if(m_layoutForm == null)
            {
                m_layoutForm = new LayoutForm(m_configTransaction);
                AddOwnedForm(m_layoutForm);
            }
            m_layoutForm.PopulateFromData();
            DialogResult result = m_layoutForm.ShowDialog();
            if(result == DialogResult.OK)
            {
                UpdateControlStates();
            }
        }

        /// <summary>
        /// Same sequence as the other two handlers, for the content sub-form.
        /// </summary>
        private void u_content_Click(object sender, System.EventArgs e)
        {
            if(m_contentForm == null)
            {
                m_contentForm = new ContentForm(m_configTransaction);
                AddOwnedForm(m_contentForm);
            }
            m_contentForm.PopulateFromData();
            DialogResult result = m_contentForm.ShowDialog();
            if(result == DialogResult.OK)
            {
                UpdateControlStates();
            }
        }
        #endregion

        protected override void OnClosing(CancelEventArgs e)
        {
            // The outcome is decided after the base handler has run. OK commits every edit made
            // through the sub-dialogs; any other result rolls back to the checkpoint taken in
            // OnLoad. A failed commit keeps the dialog open without rolling back.
            base.OnClosing(e);
            if(DialogResult == DialogResult.OK)
            {
                if(!m_configTransaction.Commit())
                {
                    // Setting Cancel stops the form from closing, and the return skips the
                    // rollback, so the edits stay pending in the transaction.
                    e.Cancel = true;
                    return;
                }
            }
            else // CANCEL, etc...
            {
                m_configTransaction.Rollback();
            }
        }
    }
}
