/*
 * A wizard page where the user picks where users are authenticated. The parent-taking constructor
 * fills the location combo, and each change of selection runs UpdateControlStates, which sets the
 * help text, the ADFS URL fields and which diagram panel is visible. On Next, PageValidate checks
 * the ADFS URLs, tells the wizard whether to include the Access Gateway SSO page, and stores a new
 * IAuthPoint on the shared NewSiteWizardInfo. The parameterless constructor leaves both wizard
 * fields null, and the page methods read them, so it needs the parent constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// New-Site wizard page which allows the user to specify where
    /// users are authenticated.
    /// </summary>
    [UITests.Support.UITestsIgnoreMember("u_locationCombo", UITests.Support.IgnoreCategory.AccessibleName)]
    public partial class AuthenticationPoint : CmiLib.CustomControls.PropertyEditor.PageBase
    {
        #region Members

        /// <summary>
        /// Shared wizard state; it supplies the suggested ADFS return URL and site path and
        /// receives the chosen AuthPoint.
        /// </summary>
        private NewSiteWizardInfo m_WizInfo;
        /// <summary>
        /// Owning wizard; used for version checks, the optional-page switch and the Finish button.
        /// </summary>
        private NewSiteWizard40  m_WizBase;

        #endregion

        public AuthenticationPoint()
        {
            InitializeComponent();            
            // Runs after InitializeComponent so the label texts it copies have already been loaded
            // from resources.
            MaintainAccessibility();
            LoadImages();
        }

        public AuthenticationPoint(NewSiteWizard40 parent)
        {
            InitializeComponent();           
            LoadImages();

            // Both fields must be set before SelectedIndex is assigned below, because that
            // assignment raises SelectedIndexChanged, and the handlers read m_WizBase.
            m_WizInfo = parent.NewSiteWizardInfo;
            m_WizBase = parent;

            u_locationCombo.Items.Clear();
            u_locationCombo.Items.Add(new ComboItem(ComboItem.ItemId.AtWebInterface, Localizer.Load("WIForms_", "$NewSite_AuthLocation_AtWebInterface"), 
                Localizer.Load("WIForms_", "$NewSite_AuthLocation_AtWebInterface_AssistiveText"), u_webInterfacePanel));
            // The ADFS item is added for every version; only the next three depend on the version
            // check.
            u_locationCombo.Items.Add(new ComboItem(ComboItem.ItemId.AtADFSAP, Localizer.Load("WIForms_", "$NewSite_AuthLocation_AtADFS-AP"), 
                Localizer.Load("WIForms_", "$NewSite_AuthLocation_AtADFS-AP_AssistiveText"), u_ADFSpanel));
 
            // If AG or 3Party or Authentication on the Web Server is supported, add these options to the combo
            if (m_WizBase.IsVersion50orLater())
            {
                 u_locationCombo.Items.Add(new ComboItem(ComboItem.ItemId.AtAccessGateway, Localizer.Load("WIForms_", "$NewSite_AuthLocation_AtAccessGateWay"), 
                     Localizer.Load("WIForms_", "$NewSite_AuthLocation_AtAccessGateWay_AssistiveText"), u_accessGatewayPanel));
                 u_locationCombo.Items.Add(new ComboItem(ComboItem.ItemId.At3rdParty, Localizer.Load("WIForms_", "$NewSite_AuthLocation_At3rdParty"), 
                     Localizer.Load("WIForms_", "$NewSite_AuthLocation_At3rdParty_AssistiveText"), u_3rdPartyPanel));
                 // The web-server choice reuses the web interface panel, and UpdateControlStates
                 // shows that panel for both ids.
                 u_locationCombo.Items.Add(new ComboItem(ComboItem.ItemId.AtWebServer, Localizer.Load("WIForms_", "$NewSite_AuthLocation_AtWebServer"), 
                     Localizer.Load("WIForms_", "$NewSite_AuthLocation_AtWebServer_AssistiveText"), u_webInterfacePanel));
            }
            
            // Index 0 is always the web interface item, the first one added. Setting it fires
            // UpdateControlStates, so the first diagram appears before the page is shown.
            u_locationCombo.SelectedIndex = 0;
            MaintainAccessibility();
       }

        #region PageBase methods

        public override void PageActivate(CmiInterface.EditorNavigation activationMode)
        {         
            // Each activation replaces the return URL text with the wizard's suggestion, so text
            // typed before going Back is not kept.
            u_returnURLtextBox.Text = m_WizInfo.SuggestedADFSReturnURL;
            UpdateControlStates();

        }
        private void MaintainAccessibility()
        {
            u_locationCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_locationLabel.Text);
            u_returnURLtextBox.AccessibleName = UIStringsHelper.TrimAccessibleName( u_returnURLlabel.Text );
            u_fedServiceURLtextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_fedServiceURLlabel.Text);
        }

        public override bool PageValidate(CmiInterface.EditorNavigation navigation)
        {
            bool isPageValid = true;

            // Any other navigation returns true without validating or writing the configuration.
            if (navigation == CmiInterface.EditorNavigation.Next)
            {
                isPageValid = ValidateInput();

                if (isPageValid)
                {
                    // Modify the wizard flow depending upon page selections
                    bool showAGPages = ((ComboItem)u_locationCombo.SelectedItem).Id == ComboItem.ItemId.AtAccessGateway;
                    // The Access Gateway SSO page is turned on only for the gateway choice; any
                    // other choice turns it off, even one made on an earlier pass.
                    m_WizBase.UpdateOptionalPage (NewSiteWizard40.PageKey.AccessGatewaySSO, showAGPages);

                    // Runs only after validation passes, so an invalid ADFS URL never reaches the
                    // wizard info.
                    UpdateConfiguration();
                }
            }
            return isPageValid;
        }

        #endregion

        #region Misc methods

        private bool ShowServiceUrl()
        {
            IMajorMinorVersion version = m_WizBase.GetSiteManagerVersion();
            // True only for the half-open range from WI45 to WI50. A 4.5 site gives true, while
            // 5.0 and later give false.
            return ((version.GreaterThanOrEqual(MajorMinorVersion.WI45)) &&
                    (version.LessThan(MajorMinorVersion.WI50)));
        }

        private bool ValidateInput()
        {
            bool good = true;

            // Only the ADFS choice has fields to check; every other choice is valid as it stands.
            if (((ComboItem)u_locationCombo.SelectedItem).Id == ComboItem.ItemId.AtADFSAP)
            {
                if (!Validator.IsValidBaseURL(u_returnURLtextBox.Text))
                {
                    good = false;
                    MessageBoxHelper.ErrorBox("$NewSite_ADFS_BadReturnURL");
                }
                if (ShowServiceUrl())
                {
                    // The good check means at most one error box appears: a bad return URL stops
                    // the service URL check.
                    if (good && !Validator.IsValidBaseURL(u_fedServiceURLtextBox.Text))
                    {
                        good = false;
                        MessageBoxHelper.ErrorBox("$NewSite_ADFS_BadServiceURL");
                    }
                }
            }
           
            return good;
        }

        private void UpdateControlStates()
        {            
            ComboItem item = u_locationCombo.SelectedItem as ComboItem;
            // The as-cast is used without a null check; the combo is always given a selection in
            // the constructor.
            u_assistiveTextLabel.Text = item.AssistiveText;
            
            //ADFS requirements
            u_returnURLlabel.Visible = item.Id == ComboItem.ItemId.AtADFSAP;
            u_returnURLtextBox.Visible = u_returnURLlabel.Visible;
            u_adfsNotSupportedWarning.Visible  = item.Id == ComboItem.ItemId.AtADFSAP;
            // The service URL row appears only when ADFS is chosen and the version is in the range
            // ShowServiceUrl accepts. This matches the check in ValidateInput.
            u_fedServiceURLlabel.Visible = u_returnURLlabel.Visible && ShowServiceUrl();
            u_fedServiceURLtextBox.Visible = u_fedServiceURLlabel.Visible;
            u_fedServiceExampleLabel.Visible = u_fedServiceURLlabel.Visible;

            //Keep diagram updated
            u_webInterfacePanel.Visible = item.Id == ComboItem.ItemId.AtWebInterface || item.Id == ComboItem.ItemId.AtWebServer; ;
            u_ADFSpanel.Visible = item.Id == ComboItem.ItemId.AtADFSAP;
            u_accessGatewayPanel.Visible = item.Id == ComboItem.ItemId.AtAccessGateway;
            u_3rdPartyPanel.Visible = item.Id == ComboItem.ItemId.At3rdParty;

            // Finish is enabled on every refresh, whichever location is chosen.
            m_WizBase.EnableButton (CmiInterface.EditorButton.Wizard_Finish, true );
        }

        private void UpdateConfiguration()
        {
            IAuthPoint authPoint = null;

            ComboItem.ItemId itemId = ((ComboItem)u_locationCombo.SelectedItem).Id;
            switch (itemId)
            {
                case ComboItem.ItemId.AtWebInterface:
                    authPoint = new AuthPointWI();
                    break;
                case ComboItem.ItemId.AtADFSAP:
                    // TrimEnd removes all trailing slashes, so "/sites/a//" is passed as
                    // "/sites/a". The service URL text is passed even when its row is hidden.
                    authPoint = new AuthPointADFS(u_returnURLtextBox.Text, u_fedServiceURLtextBox.Text, m_WizInfo.Path.TrimEnd('/') );
                    break;
                case ComboItem.ItemId.AtAccessGateway:                    
                    authPoint = new AuthPointAG45();                    
                    break;
                case ComboItem.ItemId.At3rdParty:
                    authPoint = new AuthPoint3rdParty();
                    break;
                case ComboItem.ItemId.AtWebServer:
                    authPoint = new AuthPointWebServer();
                    break;
                default:
                    // Not reached by the five current ids. If it were, the wizard info would get a
                    // null AuthPoint.
                    break;
            }
            m_WizInfo.AuthPoint = authPoint;
        }

        /// <summary>
        /// Sets every diagram image at runtime, replacing any image set in the designer, including
        /// pictureBox2's.
        /// </summary>
        private void LoadImages()
        {
            u_3rdPartyPicture.Image = IconLibrary.GetImage(IconLibrary.ImageID.AuthServer);
            u_accessGatewayPicture.Image = IconLibrary.GetImage(IconLibrary.ImageID.AuthAGServer);
            u_adfsAccPartPicture.Image = IconLibrary.GetImage(IconLibrary.ImageID.AuthServer);
            u_ADFSfedServPicture.Image = IconLibrary.GetImage(IconLibrary.ImageID.Server);
            u_webServerPicture.Image = IconLibrary.GetImage(IconLibrary.ImageID.AuthServer);
            u_WebServerPicture2.Image = IconLibrary.GetImage(IconLibrary.ImageID.WebServer);
            u_webServerPicture3.Image = IconLibrary.GetImage(IconLibrary.ImageID.WebServer);
            u_webServerPicture4.Image = IconLibrary.GetImage(IconLibrary.ImageID.WebServer);
            pictureBox2.Image = IconLibrary.GetImage(IconLibrary.ImageID.AuthPoint);
            u_arrowPicture.Image = IconLibrary.GetImage(IconLibrary.ImageID.ArrowEast);
            u_arrowPicture2.Image = IconLibrary.GetImage(IconLibrary.ImageID.ArrowEast);
            u_arrowPicture3.Image = IconLibrary.GetImage(IconLibrary.ImageID.ArrowEast);
            u_arrowPicture4.Image = IconLibrary.GetImage(IconLibrary.ImageID.ArrowSouthWest);
        }
        
		/// <summary>
        /// Combo box item specifying authentication point, its UI string, and
        /// the panel which should be shown
        /// </summary>
        public class ComboItem
        {
            #region members
            private ItemId m_id;
            private string m_comboText;
            private string m_assistiveText;
            private Panel m_panel;
            #endregion
            /// <summary>
            /// Items are matched by these ids, never by combo index. The enum order differs from
            /// the order the items are added.
            /// </summary>
            public enum ItemId { AtWebInterface, AtAccessGateway, AtADFSAP, At3rdParty, AtWebServer };

            public ComboItem(ItemId id, string comboText, string assistiveText, Panel panel)
            {
                m_id = id;
                m_comboText = comboText;
                m_assistiveText = assistiveText;
                m_panel = panel;
            }

            /// <summary>
            /// The combo box shows the return value of ToString for each item, so this is the
            /// visible label.
            /// </summary>
            public override string ToString()
            {
                return m_comboText;
            }

            public ItemId Id
            {
                get { return m_id; }
            }

            public string Text
            {
                get { return m_comboText; }
                
            }

            public string AssistiveText
            {
                get { return m_assistiveText; }                
            }

            public Panel GraphicsPanel
            {
                get { return m_panel; }
            }
        }

        #endregion

        /// <summary>
        /// Each change of selection refreshes the fields and the diagram; the configuration itself
        /// is written only in PageValidate.
        /// </summary>
        private void u_locationCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
        }
    }
}
