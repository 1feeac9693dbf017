/*
 * Creates the new site when the page is shown, without blocking the UI, then reports the result.
 * PageActivate disables Cancel, Next and Accept and starts a background thread that runs DoWork.
 * DoWork asks the deployment manager to build the site from the shared wizard info, may register
 * the contacted configuration servers, and repopulates discovery. It then posts the outcome to
 * WorkDone on the UI thread. WorkDone re-enables Next, stores the site on the wizard info, and
 * shows success text, a missing-provider warning or a formatted error.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Discovery;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// Operation Page for New Local Site Wizard
    /// </summary>
    public class NewSiteWizPage5 : PageBase
    {
        /// <summary>
        /// Matches WorkDone's parameters so BeginInvoke can carry the worker thread's three results
        /// to the UI thread.
        /// </summary>
        private delegate void WorkDoneRoutine(
            LocalSiteManagerError error,
            string warnings,
            IConfigurableSite newSite);

        private WIExtension m_WIExt;
        private NewSiteWizardInfo m_WizInfo;
        private NewSiteWizard40 m_WizBase;
        private string m_ErrorFormatString;

        #region WinForms Controls

        private ActivityBar activityBar1;
        private CheckBox u_ConfigureNowCb;
        
        private FlowLayoutPanel u_flowLayoutPanel;
        private IconMessage u_missingProviderMessage;
        private IconMessage u_creationFailedMessage;
        private AssistiveText u_remoteSiteCreatedText;
        private AssistiveText u_localSiteCreatedText;
        private System.Windows.Forms.Label u_ProgressLabel;
        #endregion

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSiteWizPage5));
            this.activityBar1 = new Obrotro.WinFormsControls.Forms.ActivityBar();
            this.u_ProgressLabel = new System.Windows.Forms.Label();
            this.u_ConfigureNowCb = new System.Windows.Forms.CheckBox();
            this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_remoteSiteCreatedText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_localSiteCreatedText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_missingProviderMessage = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_creationFailedMessage = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // activityBar1
            // 
            resources.ApplyResources(this.activityBar1, "activityBar1");
            this.activityBar1.Name = "activityBar1";
            // 
            // u_ProgressLabel
            // 
            resources.ApplyResources(this.u_ProgressLabel, "u_ProgressLabel");
            this.u_ProgressLabel.Name = "u_ProgressLabel";
            // 
            // u_ConfigureNowCb
            // 
            this.u_ConfigureNowCb.Checked = true;
            this.u_ConfigureNowCb.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_ConfigureNowCb, "u_ConfigureNowCb");
            this.u_ConfigureNowCb.Name = "u_ConfigureNowCb";
            this.u_ConfigureNowCb.UseVisualStyleBackColor = true;
            this.u_ConfigureNowCb.CheckedChanged += new System.EventHandler(this.u_ConfigureNowCb_CheckedChanged);
            // 
            // u_flowLayoutPanel
            // 
            this.u_flowLayoutPanel.Controls.Add(this.u_ProgressLabel);
            this.u_flowLayoutPanel.Controls.Add(this.activityBar1);
            this.u_flowLayoutPanel.Controls.Add(this.u_remoteSiteCreatedText);
            this.u_flowLayoutPanel.Controls.Add(this.u_localSiteCreatedText);
            this.u_flowLayoutPanel.Controls.Add(this.u_missingProviderMessage);
            this.u_flowLayoutPanel.Controls.Add(this.u_creationFailedMessage);
            this.u_flowLayoutPanel.Controls.Add(this.u_ConfigureNowCb);
            resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
            this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
            // 
            // u_remoteSiteCreatedText
            // 
            resources.ApplyResources(this.u_remoteSiteCreatedText, "u_remoteSiteCreatedText");
            this.u_remoteSiteCreatedText.Name = "u_remoteSiteCreatedText";
            // 
            // u_localSiteCreatedText
            // 
            resources.ApplyResources(this.u_localSiteCreatedText, "u_localSiteCreatedText");
            this.u_localSiteCreatedText.Name = "u_localSiteCreatedText";
            // 
            // u_missingProviderMessage
            // 
            resources.ApplyResources(this.u_missingProviderMessage, "u_missingProviderMessage");
            this.u_missingProviderMessage.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Warning;
            this.u_missingProviderMessage.Name = "u_missingProviderMessage";
            // 
            // u_creationFailedMessage
            // 
            resources.ApplyResources(this.u_creationFailedMessage, "u_creationFailedMessage");
            this.u_creationFailedMessage.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Error;
            this.u_creationFailedMessage.Name = "u_creationFailedMessage";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_flowLayoutPanel);
            this.Name = "NewSiteWizPage5";
            this.u_flowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private NewSiteWizPage5()
        {
            this.InitializeComponent();         
        }

        /// <summary>
        /// Constructor to pass Wizard base
        /// </summary>
        public NewSiteWizPage5(NewSiteWizard40 parent, WIExtension ext)
        {
            InitializeComponent();
            m_WIExt = ext;
            m_WizInfo = parent.NewSiteWizardInfo;
            m_WizBase = parent;
            // Captures the designer text of the failure message before WorkDone overwrites
            // Message, so a failure is always formatted from this original template, with the
            // localized error description as argument 0.
            m_ErrorFormatString = this.u_creationFailedMessage.Message;
        }

        /// <summary>
        /// Page operations
        /// </summary>
        private void DoWork()
        {
            IConfigurationSource cfgsource = m_WizInfo.ConfigSource;
            System.Collections.Generic.List<string> contacted = m_WizInfo.ContactableServers;
            LocalSiteManagerError error = null;
            string warnings = null;
            IConfigurableSite newSite = null;
            try
            {
                // Warnings come back through an out parameter, so they stay null if CreateNewSite
                // throws.
                newSite = (IConfigurableSite)WIManagement.GetInstance().DeploymentManager.CreateNewSite(m_WizInfo, out warnings);
                
                DiscoveryConfiguration discoveryConfig = m_WIExt.WIDiscoveryController.DiscoveryConfiguration;
                // Configuration servers are added only when this persisted setting is on, the
                // source is remote and at least one server was contacted.
                if (discoveryConfig.PersistInfo.ContactConfigurationServers)
                {
                    // populate the contacted server list (if any)
                    if (cfgsource.Remote && contacted.Count > 0)
                    {        
                        discoveryConfig.AddConfigServer(contacted);
                    }
                }
                // If this throws after creation succeeded, newSite is already set and error stays
                // null, so WorkDone still reports success.
                m_WIExt.WIDiscoveryController.Repopulate();
            }
            catch (LocalSiteManagerException lsme)
            {
                error = lsme.Error;
            }
            catch (Exception)
            {
                // Other failures leave error null; WorkDone still runs and restores the buttons.
            }
            
            // Marshals to the UI thread, because WorkDone updates controls that must not be
            // touched from this worker thread.
            this.BeginInvoke(new WorkDoneRoutine(WorkDone), error, warnings, newSite);
        }

        /// <summary>
        /// page work complete
        /// </summary>
        private void WorkDone(
            LocalSiteManagerError error, 
            string warnings, 
            IConfigurableSite newSite)
        {
            activityBar1.Complete();
            m_WizBase.EnableButton(EditorButton.MoveNext, true);
            // Stored even when null, so later pages see that no site was created.
            m_WizInfo.ConfigurableSite = newSite;

            // Success needs both no error and a site. A general exception during creation leaves
            // both null and falls to the error branch with an empty description.
            if (error == null && newSite != null)
            {
                u_ProgressLabel.Text = Localizer.Load("WIForms_", "$NewSiteCreateComplete");
                // Without a provider, the configure-now checkbox stays hidden and the
                // missing-provider warning is shown instead.
                if (newSite.Provider != null)
                {
                    u_remoteSiteCreatedText.Visible = m_WizInfo.ConfigSource.Remote;
                    u_localSiteCreatedText.Visible = m_WizInfo.ConfigSource.Local;
                    this.u_ConfigureNowCb.Visible = true;
                    m_WizInfo.ConfigureNow = u_ConfigureNowCb.Checked;
                }
                else
                {
                    if (warnings != null)
                    {
                        this.u_missingProviderMessage.Message = Localizer.LocalizeLocalSiteMgrWarnings(warnings);
                    }
                    this.u_missingProviderMessage.Visible = true;
                }                
            }
            else
            {
                u_ProgressLabel.Text = Localizer.Load("WIForms_", "$NewSiteCreateError");
                string desc = string.Empty;
                if (error != null)
                {
                    desc = Localizer.Localize(error);
                }

                // desc is empty when creation failed with something other than
                // LocalSiteManagerException.
                this.u_creationFailedMessage.Message = string.Format(m_ErrorFormatString, desc);
                this.u_creationFailedMessage.Visible = true;
            }
        }

        #region PageBase

        public override void PageActivate(EditorNavigation activationMode)
        {
            u_ProgressLabel.Text = Localizer.Load("WIForms_", "$NewSiteCreateInProgress"); 
            // Cancel and Accept stay disabled after the work ends; WorkDone re-enables only Next.
            m_WizBase.EnableButton(EditorButton.Cancel, false);
            m_WizBase.EnableButton(EditorButton.MoveNext, false);
            m_WizBase.EnableButton(EditorButton.Accept, false);
            // Calls the handler directly to sync ConfigureNow and the finish button text with the
            // checkbox before the work starts.
            this.u_ConfigureNowCb_CheckedChanged(this, new EventArgs());
            Thread th = new Thread(new ThreadStart(DoWork));
            th.Name = "WIExt.NewSite";
            th.Start();
        }
        public override bool PageValidate(EditorNavigation navigation)
        {
            return true;
        }
        #endregion
        
        /// <summary>
        /// Checked means the wizard continues to configuration, so the button reads Next; unchecked
        /// makes it Finish.
        /// </summary>
        private void u_ConfigureNowCb_CheckedChanged(object sender, EventArgs e)
        {
            m_WizInfo.ConfigureNow = u_ConfigureNowCb.Checked;
            if (!m_WizInfo.ConfigureNow)
            {
                m_WizBase.SetFinishText(Localizer.Load("WIForms_NewSite_AcceptButton_", "$Finish"));
            }
            else
            {
                m_WizBase.SetFinishText(Localizer.Load("WIForms_NewSite_AcceptButton_", "$Next"));
                
            }
        }
    }
}
