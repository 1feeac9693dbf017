/*
 * Lets the user switch a site's configuration source between local storage and a list of remote
 * configuration services, then applies the change on a worker thread. The constructor loads the
 * current source into the radio buttons, the transport chooser and the service list, and then
 * shows the form modally. When the form closes with OK, OnClosing runs ValidateInput and then
 * ValidateFarm, which writes the user's choices into m_ConfigSource and asks for confirmation.
 * DisplayProgressDialog then starts DoWork on a new thread while a modal progress dialog runs.
 * DoWork backs up the site configuration with SerializedConfig, redeploys against the new source
 * and restores the backup, then posts WorkDone back to the UI thread to close the dialog and
 * report any error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.CMI.WIExt.WIForms.Controls;
using Obrotro.CMI.WIExt.Discovery;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;
using Obrotro.WI.Management;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Routing;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Management.Deployer;
using Obrotro.WI.Management.Provider;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks
{
    public class ManageConfigurationSourceForm : BasicForm
    {
        private WIExtension m_wiExt = null;
        /// <summary>
        /// Service names that ValidateFarm found reachable. It is set only on the remote path, and
        /// DoWork reads it only when the new source is remote.
        /// </summary>
        private List<string> m_ContactableServers;
        private IConfigurable m_Configurable;
        private Cmo.Site.SiteCmo m_SiteCmo;
        /// <summary>
        /// Modal dialog shown while DoWork runs. It is assigned before the worker thread starts, so
        /// WorkDone, which is posted back later, can close it.
        /// </summary>
        private ConfigSourceInProgress m_ProgressDialog;
        /// <summary>
        /// Source object read from the configurable in the constructor. ValidateFarm overwrites its
        /// fields with the user's choices, and DoWork passes it to ChangeConfigSource.
        /// </summary>
        internal IConfigurationSource m_ConfigSource;
        private Panel u_BodyPanel;
        private RadioButton u_localConfigRadio;
        private RadioButton u_configServiceRadio;
        private SeparatorBar u_SepBar;
        private XMLTransportChooser u_xmlTransportChooser;
        private ConfigServiceListView u_ConfigServiceListView;
        private delegate void WorkDoneRoutine(Exception e, string warnings);

        /// <summary>
        /// Builds the controls without loading a site, so every m_ field stays unset.
        /// </summary>
        private ManageConfigurationSourceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the site's current source into the controls, then blocks in ShowDialog until the
        /// form closes. Validation and the whole change therefore finish before the constructor
        /// returns.
        /// </summary>
        public ManageConfigurationSourceForm(Cmo.Site.SiteCmo siteCmo, WIExtension ext, ICmiFramework2 framework)
        {
            m_SiteCmo = siteCmo;
            m_Configurable = siteCmo.Configurable;
            m_wiExt = ext;
            this.InitializeComponent();
            this.FormTitle = UIStringsHelper.CreateWindowTitle(this.FormTitle, siteCmo.Name);

            m_ConfigSource = m_Configurable.ConfigurationSource;

            // For versions below MajorMinorVersion.WI45 the transport chooser is limited to HTTP.
            u_xmlTransportChooser.HttpOnly = !IsVersion45orLater();

            if (m_ConfigSource.Local)
            {
                this.u_localConfigRadio.Checked = true;
            }
            else
            {
                this.u_configServiceRadio.Checked = true;
                this.u_xmlTransportChooser.Port = m_ConfigSource.ServicePort;
                this.u_xmlTransportChooser.TransportType = m_ConfigSource.TransportType;

                // The relay port is loaded only for SSL transport; otherwise the chooser keeps the
                // 443 default from InitializeComponent.
                if (m_ConfigSource.TransportType == XMLServiceTransport.SSL)
                {
                    this.u_xmlTransportChooser.SSLRelayPort = m_ConfigSource.SSLRelayPort;
                }        
                
                foreach (string service in m_ConfigSource.Services)
                {
                    // Names are uppercased on load, matching the uppercasing ValidateFarm applies
                    // when it writes the list back.
                    ListViewItem item = new ListViewItem(service.ToUpper());
                    this.u_ConfigServiceListView.ManagedList.Items.Add(item);
                }
            }

            Obrotro.CMI.WIExt.Forms.Controls.HelpExtender<HelpTopic>.RegisterActiveForm(this, framework);

            // Runs after a radio button is checked, so the list and the transport chooser start
            // enabled only for the config service option.
            this.UpdateControlStates();

            this.ShowDialog();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageConfigurationSourceForm));
            this.u_BodyPanel = new Panel();
            this.u_xmlTransportChooser = new XMLTransportChooser();
            this.u_SepBar = new SeparatorBar();
            this.u_localConfigRadio = new RadioButton();
            this.u_configServiceRadio = new RadioButton();
            this.u_ConfigServiceListView = new ConfigServiceListView();
            this.u_BodyPanel.SuspendLayout();
            this.SuspendLayout();

            // u_bottomPanel
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");

            // u_BodyPanel
            this.u_BodyPanel.Controls.Add(this.u_xmlTransportChooser);
            this.u_BodyPanel.Controls.Add(this.u_SepBar);
            this.u_BodyPanel.Controls.Add(this.u_localConfigRadio);
            this.u_BodyPanel.Controls.Add(this.u_configServiceRadio);
            this.u_BodyPanel.Controls.Add(this.u_ConfigServiceListView);
            resources.ApplyResources(this.u_BodyPanel, "u_BodyPanel");
            this.u_BodyPanel.Name = "u_BodyPanel";

            // u_xmlTransportChooser
            resources.ApplyResources(this.u_xmlTransportChooser, "u_xmlTransportChooser");
            this.u_xmlTransportChooser.Name = "u_xmlTransportChooser";
            this.u_xmlTransportChooser.Port = 80;
            this.u_xmlTransportChooser.SSLRelayPort = 443;
            this.u_xmlTransportChooser.TransportType = XMLServiceTransport.HTTP;
            this.u_xmlTransportChooser.UseAlternatePortName = true;

            // u_SepBar
            resources.ApplyResources(this.u_SepBar, "u_SepBar");
            this.u_SepBar.Name = "u_SepBar";
            this.u_SepBar.TabStop = false;

            // u_localConfigRadio
            resources.ApplyResources(this.u_localConfigRadio, "u_localConfigRadio");
            this.u_localConfigRadio.Name = "u_localConfigRadio";
            this.u_localConfigRadio.CheckedChanged += new EventHandler(this.u_localConfigRadio_CheckedChanged);

            // u_configServiceRadio
            this.u_configServiceRadio.Checked = true;
            resources.ApplyResources(this.u_configServiceRadio, "u_configServiceRadio");
            this.u_configServiceRadio.Name = "u_configServiceRadio";
            this.u_configServiceRadio.TabStop = true;
            this.u_configServiceRadio.CheckedChanged += new EventHandler(this.u_configServiceRadio_CheckedChanged);

            // u_ConfigServiceListView
            resources.ApplyResources(this.u_ConfigServiceListView, "u_ConfigServiceListView");
            this.u_ConfigServiceListView.Name = "u_ConfigServiceListView";
            this.u_ConfigServiceListView.ShowUpDown = true;
            this.u_ConfigServiceListView.Edit += new ManagedListViewBase.ItemManagementEventHandler(this.u_ConfigServiceAerud_Edit);
            this.u_ConfigServiceListView.Add += new ManagedListViewBase.ItemManagementEventHandler(this.u_ConfigServiceAerud_Add);

            // ManageConfigurationSourceForm
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_BodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ManageConfigurationSourceForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_BodyPanel, 0);
            this.u_BodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// True when the configurable's major.minor version is at least MajorMinorVersion.WI45.
        /// </summary>
        private bool IsVersion45orLater()
        {
            IVersion version = m_Configurable.Version;
            return version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45); 
        }


        /// <summary>
        /// Runs on the worker thread started by DisplayProgressDialog and touches no controls. Any
        /// exception is caught and handed to WorkDone instead of escaping the thread.
        /// </summary>
        private void DoWork()
        {
            Exception exception = null;
            string warnings = null;

            try
            {
                IConfigurableSite site = m_SiteCmo.Configurable as IConfigurableSite;

                // 1. Back up the configuration
                IConfiguration configuration = site.Configuration;
                // Stays null when the site has no configuration; step 5 is then skipped and
                // nothing is restored.
                SerializedConfig serializedConfig = null;
                if (configuration != null)
                {
                    serializedConfig = new SerializedConfig(configuration);
                }

                // 2. Remove existing provider
                if (site.Provider != null)
                {
                    try
                    {
                        site.Provider.Delete();
                    }
                    catch
                    {
                        // Ignore, we're going to ignore load failure on the old provider. 
                        // Could get here if the WI site is down, or something is very broken. 
                    }
                }

                // 3. Set the new ConfigurationSource
                // and redeploy provider
                // and point site at new ConfigurationService
                site.Deployer.ChangeConfigSource(m_ConfigSource);                

                // 4. Update disco config if required
                if (m_ConfigSource.Remote && m_ContactableServers.Count > 0)
                {
                    // Registers with discovery only the services that ValidateFarm found
                    // reachable. The && ensures the list is never read for a local source, where
                    // it may not have been set.
                    m_wiExt.WIDiscoveryController.DiscoveryConfiguration.AddConfigServer(m_ContactableServers);
                }

                // 5. copy the backed up configuration to the new config service
                if (serializedConfig != null)
                {
                    m_wiExt.WIDiscoveryController.Repopulate(); // so that the configuration service is known. 
                    IConfigurableProvider provider = site.Provider;
                    if (provider != null)
                    {
                        IConfiguration providerConfig = provider.SiteConfiguration; 
                        if (providerConfig == null) // Old config server
                        {
                            providerConfig = provider.CreateConfiguration();
                        }
                        if (providerConfig != null)
                        {
                            // The import must come before SaveAllConfigurations; otherwise the
                            // provider would save without the restored data.
                            serializedConfig.Deserialize(providerConfig, provider);
                            provider.SaveAllConfigurations();
                        }
                    }                  
                }                
            }
            catch (Exception e)
            {
                exception = e;
            }

            WorkDoneRoutine wd = WorkDone;
            // BeginInvoke queues WorkDone on the form's UI thread without waiting. It runs inside
            // the progress dialog's modal loop, which keeps pumping messages on that thread.
            this.BeginInvoke(wd, exception, warnings);
        }

        /// <summary>
        /// Runs on the UI thread. Closing the progress dialog lets ShowDialog in
        /// DisplayProgressDialog return, and any failure is shown after that.
        /// </summary>
        private void WorkDone(Exception e, string warnings)
        {
            m_ProgressDialog.Close();
            if (e == null)
            {
                if (warnings != null)
                {
                    MessageBoxHelper.WarningBox("$LocalSiteTask_Warning", warnings);
                }
                    return;
            }
            else
            {
                string md;
                if (e is LocalSiteManagerException)
                {
                    LocalSiteManagerException lsme = (LocalSiteManagerException)e;

                    // Known local-site errors get a localized message; any other exception is
                    // shown with its full ToString text, including the stack trace.
                    md = Localizer.Localize(lsme.Error);
                }
                else
                {                
                    md = e.ToString();
                }

                MessageBoxHelper.ErrorBox("$LocalSiteTask_Error", md);
            }
        }


        /// <summary>
        /// Enables the service list and the transport chooser only while the config service radio
        /// button is checked.
        /// </summary>
        private void UpdateControlStates()
        {
            bool isConfigService = this.u_configServiceRadio.Checked;
            this.u_ConfigServiceListView.Enabled = isConfigService;
            this.u_xmlTransportChooser.Enabled = isConfigService;
        }


        /// <summary>
        /// Only the remote option needs checks, so choosing local passes here.
        /// </summary>
        private bool ValidateInput()
        {
            bool isValid = true;
            if (this.u_configServiceRadio.Checked)
            {
                isValid = ValidateRemoteConfigSource();
            }
            return isValid;
        }

        /// <summary>
        /// Stops at the first failure so the user sees a single message. An empty service list is
        /// checked first, then the transport chooser's port input.
        /// </summary>
        private bool ValidateRemoteConfigSource()
        {
            bool isValid = true;
            // 1. Is there any configuration services specified?
            if (u_ConfigServiceListView.ManagedList.Items.Count == 0)
            {
                MessageBoxHelper.WarningBox("$ConfigServer_NoServersSpecified");
                isValid = false;
            }

            // 2. Is the port specified valid?
            if (isValid)
            {
                isValid = this.u_xmlTransportChooser.ValidateInput();
            }

            return isValid;
        }

        /// <summary>
        /// Copies the user's choices into m_ConfigSource and decides whether the change may go
        /// ahead. For remote, WIManagement reports which services are reachable and whether they
        /// conflict: a conflict blocks the change, and any unreachable service needs a Yes. For
        /// local, switching needs a Yes. In both cases a further Yes is needed when the site has no
        /// current configuration. m_ConfigSource is modified even when the result is false.
        /// </summary>
        private bool ValidateFarm()
        {
            bool isPermitted = true;
            if (this.u_configServiceRadio.Checked)
            {
                m_ConfigSource.Remote = true;

                ListView.ListViewItemCollection items = u_ConfigServiceListView.ManagedList.Items;
                string[] services = new string[items.Count];
                for (int index = 0; index < items.Count; index++)
                {
                    services[index] = items[index].Text.ToUpper();
                }
                m_ConfigSource.Services = services;
                m_ConfigSource.ServicePort = u_xmlTransportChooser.Port;
                m_ConfigSource.TransportType = u_xmlTransportChooser.TransportType;

                if (u_xmlTransportChooser.IsUsingSSLRelay)
                {
                    // The relay port is copied only while the chooser uses the SSL relay.
                    m_ConfigSource.SSLRelayPort = u_xmlTransportChooser.SSLRelayPort;
                }

                // could take a while
                Cursor originalCursor = this.Cursor;
                // The validation call blocks the UI thread, so a wait cursor is shown meanwhile
                // and the original cursor is restored afterwards.
                this.Cursor = Cursors.WaitCursor;
                bool conflict = false;
                m_ContactableServers = WIManagement.GetInstance().ValidateConfigSource(m_ConfigSource, out conflict);
                this.Cursor = originalCursor;
                if (conflict)
                {
                    MessageBoxHelper.ErrorBox("$LocalSiteTask_FarmConflict");
                    isPermitted = false;
                }
                else if (m_ContactableServers.Count < m_ConfigSource.Services.Length)
                {
                    // Builds the list of services missing from the reachable list. With Services
                    // A, B, C and only B reachable, the loop builds "A, C, ", and TrimEnd, which
                    // strips any trailing comma or space characters, leaves "A, C".
                    string servers = "";
                    foreach (string service in m_ConfigSource.Services)
                    {
                        if (!m_ContactableServers.Contains(service))
                        {
                            servers += service + ", ";
                        }
                    }
                    servers = servers.TrimEnd(", ".ToCharArray());

                    // Some (or all) of the selected servers are uncontactable.
                    string message = (m_ContactableServers.Count == 0)
                        ? "$LocalSiteTask_ChangeConfigSource_AllServicesUncontactable"
                        : "$LocalSiteTask_ChangeConfigSource_SomeServicesUncontactable";
                    // The message differs when no service answered at all. Either way, Yes accepts
                    // the partial or empty reachable list.
                    CtxButton button = MessageBoxHelper.YesNoBox(message, servers);
                    isPermitted = (button == CtxButton.Yes);
                }
            }
            else
            {
                CtxButton button = MessageBoxHelper.YesNoBox("$LocalSiteTask_ChangeConfigSource_SwitchToLocal");
                isPermitted = (button == CtxButton.Yes);
                if (isPermitted)
                {
                    // Set only after confirmation; after No, Local keeps its earlier value.
                    m_ConfigSource.Local = true;
                }
            }

            // Does the new store configuration service contain a configuration to save to?
            if (isPermitted)
            {
                IConfigurableSite site = m_SiteCmo.Configurable as IConfigurableSite;
                IConfiguration configuration = site.Configuration;
                // A null configuration means there is nothing to back up, so DoWork would redeploy
                // without restoring anything; the user must accept that.
                if (configuration == null)
                {
                    string message = "$LocalSiteTask_ChangeConfigSource_ConfigUnavailable";
                    CtxButton button = MessageBoxHelper.YesNoBox(message);
                    isPermitted = (button == CtxButton.Yes);
                }
            }
            
            return isPermitted;
        }

        /// <summary>
        /// Starts DoWork on a new thread, then blocks in the progress dialog's ShowDialog until
        /// WorkDone closes it. This keeps OnClosing from returning before the work ends.
        /// </summary>
        private void DisplayProgressDialog()
        {
            m_ProgressDialog = new ConfigSourceInProgress();
            Thread thread = new Thread(new ThreadStart(DoWork));
            thread.Name = "WIExt.ManageConfigSource";
            thread.Start();
            m_ProgressDialog.ShowDialog();
        }

        /// <summary>
        /// Appends the server chosen in AddConfigSource. The current entries and the discovery
        /// controller, which is null when no extension was given, are passed in to build the host
        /// choices.
        /// </summary>
        private void u_ConfigServiceAerud_Add(object sender, ItemManagementEventArgs e)
        {
            DiscoveryController manager = (m_wiExt == null)
                ? null
                : m_wiExt.WIDiscoveryController;

            string[] hosts = AddConfigSource.GetPossibleHosts(manager, u_ConfigServiceListView.ManagedList.Items, null);
            
            IList<string> existingEntries = UIStringsHelper.ToStringList(u_ConfigServiceListView.ManagedList);
            AddConfigSource form = new AddConfigSource("", hosts, existingEntries);
            this.AddOwnedForm(form);
            if (DialogResult.OK == form.ShowDialog())
            {
                // The name is added exactly as it comes from the dialog, not uppercased as in the
                // constructor; ValidateFarm uppercases all names before saving.
                ListViewItem item = new ListViewItem(form.ConfigServer);
                u_ConfigServiceListView.ManagedList.Items.Add(item);
            }
        }

        /// <summary>
        /// Does nothing unless exactly one item is selected. The item's current text goes to
        /// GetPossibleHosts and EditConfigSource, and on OK it is replaced with the dialog's
        /// ConfigServer.
        /// </summary>
        private void u_ConfigServiceAerud_Edit(object sender, ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem item = e.ManagedList.SelectedItems[0];
                DiscoveryController manager = (m_wiExt == null) ? null : m_wiExt.WIDiscoveryController;
                string[] hosts = AddConfigSource.GetPossibleHosts(manager, u_ConfigServiceListView.ManagedList.Items, item.Text);
                IList<string> existingEntries = UIStringsHelper.ToStringList(u_ConfigServiceListView.ManagedList);
                EditConfigSource form = new EditConfigSource(item.Text, hosts, existingEntries);
                this.AddOwnedForm(form);
                if (DialogResult.OK == form.ShowDialog())
                {
                    item.Text = form.ConfigServer;
                }
            }
        }

        private void u_localConfigRadio_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateControlStates();
        }

        private void u_configServiceRadio_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateControlStates();
        }

        /// <summary>
        /// Validation runs only for OK. Setting e.Cancel keeps the form open for correction. When
        /// the input is valid, the whole change runs inside this handler before the form finishes
        /// closing.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Ensure that no work gets done if the window has been canceled
            if (this.DialogResult == DialogResult.OK)
            {
                bool isValid = this.ValidateInput();

                if (isValid)
                {
                    isValid = this.ValidateFarm();
                }

                e.Cancel = !isValid;

                if (isValid)
                {
                    this.DisplayProgressDialog();
                }
            }
        }
    }

    /// <summary>
    /// A serialized copy of a local configuration. 
    /// Used to back up and restore an existing configuration.       
    /// </summary>
    class SerializedConfig
    {
        /// <summary>
        /// Exported text of the main configuration.
        /// </summary>
        private string m_Config;
        /// <summary>
        /// PNA client configurations keyed by name. It is created only when the source
        /// configuration is an IPNAConfiguration.
        /// </summary>
        private IDictionary<string, string> m_PnaClientConfigs;

        public SerializedConfig(IConfiguration config)
        {
            config.ExportConfiguration(out m_Config);
            if (config is IPNAConfiguration)
            {
                IPNAConfiguration pnaConfig = (IPNAConfiguration)config;
                m_PnaClientConfigs = new Dictionary<string, string>();
                string clientConfig;
                foreach (IPNAClientConfiguration clientConfiguration in pnaConfig.ClientConfigurations)
                {
                    clientConfiguration.ExportConfiguration(out clientConfig);
                    // Dictionary.Add throws on a repeated client name. Inside DoWork that
                    // exception aborts the switch before the old provider is deleted.
                    m_PnaClientConfigs.Add(clientConfiguration.Name, clientConfig);
                }
            }
        }

        /// <summary>
        /// Imports the main configuration first, then each saved client configuration into the
        /// provider's PNA provider, creating any client that does not exist yet. Client
        /// configurations are skipped when the provider has no PNA provider.
        /// </summary>
        public void Deserialize(IConfiguration config, IConfigurableProvider provider)
        {
            config.ImportConfiguration(m_Config);
            IConfigurablePNAProvider pnaProvider = provider.PNAProvider;
            if (pnaProvider != null)
            {
                string name;
                string data;
                IPNAClientConfiguration pnaClientConfig;
                foreach (KeyValuePair<string, string> pair in m_PnaClientConfigs)
                {
                    name = pair.Key;
                    data = pair.Value;
                    pnaClientConfig = pnaProvider.GetClientConfiguration(name);
                    if (pnaClientConfig == null)
                    {
                        pnaClientConfig = pnaProvider.CreateClientConfig(name);
                    }
                    pnaClientConfig.ImportConfiguration(data);
                }
            }
        }
    }

}
