using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// The class derives from PageBase (which is used to provide library for
    /// page wizard to collect all information related to Web Interface server)
    /// and provides all necessities to create a new Web Interface site.
    /// </summary>
    public class NewSiteWizPage1 : PageBase
    {
        /// <summary>
        /// Member variable which are initialized with setting provided in the wizard
        /// </summary>
        private NewSiteWizardInfo m_WizInfo;
        private System.Windows.Forms.RadioButton u_siteTypeWIRadio;
        private System.Windows.Forms.RadioButton u_siteTypeMCMRadio;
        private TLabel u_CPSLabel;
        private TLabel u_PNALabel;
        private TLabel u_CMLabel;
        private System.Windows.Forms.RadioButton u_siteTypePNARadio;

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSiteWizPage1));
            this.u_siteTypeWIRadio = new System.Windows.Forms.RadioButton();
            this.u_siteTypePNARadio = new System.Windows.Forms.RadioButton();
            this.u_siteTypeMCMRadio = new System.Windows.Forms.RadioButton();
            this.u_CPSLabel = new TLabel();
            this.u_PNALabel = new TLabel();
            this.u_CMLabel = new TLabel();
            this.SuspendLayout();
            // 
            // u_siteTypeWIRadio
            // 
            this.u_siteTypeWIRadio.Checked = true;
            resources.ApplyResources(this.u_siteTypeWIRadio, "u_siteTypeWIRadio");
            this.u_siteTypeWIRadio.Name = "u_siteTypeWIRadio";
            this.u_siteTypeWIRadio.TabStop = true;
            this.u_siteTypeWIRadio.CheckedChanged += new System.EventHandler(this.u_Radio_CheckedChanged);
            // 
            // u_siteTypePNARadio
            // 
            resources.ApplyResources(this.u_siteTypePNARadio, "u_siteTypePNARadio");
            this.u_siteTypePNARadio.Name = "u_siteTypePNARadio";
            this.u_siteTypePNARadio.CheckedChanged += new System.EventHandler(this.u_Radio_CheckedChanged);
            // 
            // u_siteTypeMCMRadio
            // 
            resources.ApplyResources(this.u_siteTypeMCMRadio, "u_siteTypeMCMRadio");
            this.u_siteTypeMCMRadio.Name = "u_siteTypeMCMRadio";
            this.u_siteTypeMCMRadio.CheckedChanged += new System.EventHandler(this.u_Radio_CheckedChanged);
            // 
            // u_CPSLabel
            // 
            this.u_CPSLabel.AccessibleName = null;
            this.u_CPSLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_CPSLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_CPSLabel, "u_CPSLabel");
            this.u_CPSLabel.MultiLine = true;
            this.u_CPSLabel.Name = "u_CPSLabel";
            this.u_CPSLabel.TruncatedToolTipText = null;
            this.u_CPSLabel.UnTruncatedToolTipText = null;
            // 
            // u_PNALabel
            // 
            this.u_PNALabel.AccessibleName = null;
            this.u_PNALabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_PNALabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_PNALabel, "u_PNALabel");
            this.u_PNALabel.MultiLine = true;
            this.u_PNALabel.Name = "u_PNALabel";
            this.u_PNALabel.TruncatedToolTipText = null;
            this.u_PNALabel.UnTruncatedToolTipText = null;
            // 
            // u_CMLabel
            // 
            this.u_CMLabel.AccessibleName = null;
            this.u_CMLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_CMLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_CMLabel, "u_CMLabel");
            this.u_CMLabel.MultiLine = true;
            this.u_CMLabel.Name = "u_CMLabel";
            this.u_CMLabel.TruncatedToolTipText = null;
            this.u_CMLabel.UnTruncatedToolTipText = null;
            // 
            // NewSiteWizPage1
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_CMLabel);
            this.Controls.Add(this.u_PNALabel);
            this.Controls.Add(this.u_CPSLabel);
            this.Controls.Add(this.u_siteTypeMCMRadio);
            this.Controls.Add(this.u_siteTypePNARadio);
            this.Controls.Add(this.u_siteTypeWIRadio);
            this.Name = "NewSiteWizPage1";
            this.PropertyPageDescription = null;
            this.PropertyPageTitle = null;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Class constructor which defines control design architecture
        /// </summary>
        public NewSiteWizPage1()
        {
            // Used by the designer. It leaves m_WizInfo null, so UpdateConfiguration would throw
            // on this instance.
            InitializeComponent();
        }

        /// <summary>
        /// Class constructor which takes parent as a parameter and
        /// passes to the control class
        /// </summary>
        /// <param name="parent">The parent form object</param>
        public NewSiteWizPage1(NewSiteWizard40 parent)
        {
            InitializeComponent();
            // Keeps the wizard's current info object. Later changes to the wizard's property do
            // not reach this page.
            m_WizInfo = parent.NewSiteWizardInfo;
            // The MyObrotro option is hidden on 5.0 or later. The WI radio starts checked, so the
            // choice is then WI or PNA.
            u_siteTypeMCMRadio.Visible = !parent.IsVersion50orLater();
            u_CMLabel.Visible = !parent.IsVersion50orLater();
        }

        /// <summary>
        /// This method gets called when the Next, Previous, Finish, Help
        /// or Cancel Buttons are clicked so that verify if the entry in the
        /// current page is correct or not
        /// </summary>
        /// <param name="navigation">EditorNavigation</param>
        /// <returns></returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            // Only Next writes the type. Back, Cancel and the others leave the info unchanged.
            switch (navigation)
            {
                case EditorNavigation.Next:
                    UpdateConfiguration();
                    // Null when the page is not hosted in a dialog.
                    if (HostDialog != null)
                    {
                        // The cast throws if the host is not a WizardBase.
                        WizardBase newSiteWizardHost = (WizardBase)HostDialog;
                        newSiteWizardHost.RequiresConfirmation = true;
                    }
                    break;
            }

            // This page never blocks navigation.
            return true;
        }

        /// <summary>
        /// Update Web Interface Site creation information
        /// </summary>
        private void UpdateConfiguration()
        {
            // The radios share a container, so at most one is checked. If none is, Type keeps its
            // earlier value.
            if (u_siteTypeWIRadio.Checked)
            {
                m_WizInfo.Type = SiteType.WebInterface;
            }
            else if (u_siteTypeMCMRadio.Checked)
            {
                m_WizInfo.Type = SiteType.MyObrotro;
            }
            else if (u_siteTypePNARadio.Checked)
            {
                m_WizInfo.Type = SiteType.PNAgent;                
            }
        }

        /// <summary>
        /// CheckedChanged fires for both the radio being cleared and the one being set, so this
        /// runs twice per switch. Setting the flag again has no extra effect.
        /// </summary>
        private void u_Radio_CheckedChanged(object sender, EventArgs e)
        {
            if (base.HostDialog != null)
            {
                WizardBase newSiteWizardHost = (WizardBase)HostDialog;                
                newSiteWizardHost.RequiresConfirmation = true;
            }
        }
    }
}
