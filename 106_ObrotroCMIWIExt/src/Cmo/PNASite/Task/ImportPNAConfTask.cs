/*
 * Imports a PNAgent site's configuration, and its client configuration files, from files picked in
 * a dialog. Two shared instances differ only in the CommonTask flag. Activate resolves one site
 * CMO and its provider. It picks the single-client dialog for providers at WI45 or later and the
 * multi-client dialog otherwise. It imports the site file before the client files, so client files
 * land in the freshly imported site model. A failing import shows an error box, but the CMO still
 * applies its changes and the tree is still rediscovered.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;

using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ImportExport;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;

namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
    public class ImportPNAConfTask : AbstractBasicTask
    {
        /// <summary>
        /// Both instances are built eagerly as static fields, so they exist before either property
        /// is read; the constructor argument sets CommonTask.
        /// </summary>
        private static ImportPNAConfTask s_instanceCommon = new ImportPNAConfTask(true);
        private static ImportPNAConfTask s_instanceOther = new ImportPNAConfTask(false);


        private ImportPNAConfTask(bool common) : base("$ImportSiteConfig_Name", "$ImportSiteConfig_Desc")
        {
            TaskPriority = 5065;
            CommonTask = common;
        }

        public static new ImportPNAConfTask InstanceCommon
        {
            get { return s_instanceCommon; }
        }

        public static new ImportPNAConfTask InstanceOther
        {
            get { return s_instanceOther; }
        }

        public override Obrotro.CMI.CmiInterface.ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IConfigurableCmo cmo;
            IPNAConfiguration siteConfig;
            // The selection is first narrowed through GetEffectiveCmos; a null cmo from
            // ConvertToSinglePNASite ends the task before any dialog is shown.
            CollectionOfICmo effectiveCmos = GetEffectiveCmos(extension, theObjects);

            ConvertToSinglePNASite(effectiveCmos, out cmo, out siteConfig);
            if (cmo == null)
                return null;

            // Each link from configurable to Provider to PNAProvider is null-checked in turn, and
            // a gap anywhere returns null without showing a dialog.
            IConfigurable configurable = cmo.Configurable;
            IConfigurableProvider provider = null;
            IConfigurablePNAProvider pnaProvider = null;
            if (configurable != null)
                provider = configurable.Provider;
            if (provider != null)
                pnaProvider = provider.PNAProvider;
            if (pnaProvider == null || provider == null)
                return null;

            ImportPNAForm dlg;
            // This flag chooses both the dialog and the import path. At WI45 or later only the
            // first client file is imported, into the entry named config.xml. Below WI45 every
            // chosen file becomes its own entry.
            bool is45Plus = provider.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45);
            if (is45Plus)
                dlg = new ImportPNASiteSingleClient(cmo.Name);
            else
                dlg = new ImportPNASiteMultiClient(cmo.Name);
            HelpExtender<HelpTopic>.RegisterActiveForm(dlg, framework);

            if(dlg.ShowDialog() == DialogResult.OK)
            {
                string configfile = dlg.SiteConfFile;
                try
                {
                    // An empty site file path skips the site import, leaving siteConfig as
                    // ConvertToSinglePNASite returned it.
                    if(configfile.Length >0)
                        siteConfig = ImportSiteConfig(provider, configfile);

                    if(dlg.ClientFiles.Length >0)
                    {
                        // Client files need a site model to attach to. If neither
                        // ConvertToSinglePNASite nor the site import supplied one, the provider's
                        // existing model is fetched or a new one is created.
                        if (siteConfig == null)
                            siteConfig = FetchOrCreateSiteConfig(provider);

                        if(is45Plus) ImportSingleConfigXml(siteConfig, pnaProvider, dlg.ClientFiles[0]);
                        else ImportMultipleClientConfigs(siteConfig, pnaProvider, dlg.ClientFiles);
                    }
                }
                catch
                {
                    // Any exception from the site or client import lands here. The error is shown
                    // and the flow continues, so anything imported before the failure is still
                    // applied below.
                    MessageBoxHelper.ErrorBox("$ImportFile");
                }
                // These three calls run after any OK result, whether or not the import succeeded;
                // cancelling the dialog skips them all.
                cmo.ApplyChanges();
                cmo.UpdateTasks();
                framework.DiscoverCmoTree(DiscoveryPath);
            }

            return null;
        }

        /// <summary>
        /// Writes one file into the client configuration named config.xml, creating that entry
        /// through the PNA provider if the site lacks it. If creation also yields null, nothing is
        /// imported.
        /// </summary>
        private void ImportSingleConfigXml(IPNAConfiguration siteConfig, IConfigurablePNAProvider pnaProvider, string filename)
        {
            string nodename = ExtractConfigName(filename);

            IPNAClientConfiguration clientConfig = siteConfig.GetClientConfiguration("config.xml");

            if (clientConfig == null)
                clientConfig = pnaProvider.CreateClientConfig("config.xml");

            if (clientConfig != null)
            {
                ImportClientConfiguration(clientConfig, filename);
                // After the import, a relative config source whose file name is anything other
                // than config.xml is reset to config.xml and a warning is shown. Absolute URLs are
                // left as they are.
                IRedirectableURL url = clientConfig.ConfigSource.Source;
                if(url.IsRelative)
                {
                    string currname = url.FileName;
                    if("config.xml" != currname)
                    {
                        url.FileName = "config.xml";
                        MessageBoxHelper.WarningBox("$DisabledPNAClientRedirectOnImport");
                    }
                }
            }
        }

        /// <summary>
        /// Each file's last backslash-separated segment becomes the client configuration name. An
        /// existing entry of that name is replaced only when the user answers Yes. A new name is
        /// created through the provider and imported without asking.
        /// </summary>
        private void ImportMultipleClientConfigs(IPNAConfiguration siteConfig, IConfigurablePNAProvider pnaProvider, string[] clientFiles)
        {
            foreach(string client in clientFiles)
            {
                string nodename = ExtractConfigName(client);

                IPNAClientConfiguration clientConfig = siteConfig.GetClientConfiguration(nodename);

                if(clientConfig != null)
                {
                    string message = "$Import_ReplaceFileYN";
                    CtxButton button = MessageBoxHelper.YesNoBox(message, nodename);
                    if(button == CtxButton.Yes)
                    {
                        ImportClientConfiguration(clientConfig, client);
                    }
                }
                else
                {
                    clientConfig = pnaProvider.CreateClientConfig(nodename);
                    ImportClientConfiguration(clientConfig, client);
                }
            }
        }

        /// <summary>
        /// Returns the text after the last backslash; for example, C:\conf\client.xml gives
        /// client.xml. A name with no backslash comes back whole, and forward slashes are not
        /// split.
        /// </summary>
        private string ExtractConfigName(string filename)
        {
            string[] split = filename.Split('\\');
            return split[split.Length - 1];
        }

        /// <summary>
        /// Reuses the provider's site configuration when it has one, otherwise asks the provider to
        /// create one. If the result is not an IPNAConfiguration, this throws, and Activate's catch
        /// turns that into an error box.
        /// </summary>
        private static IPNAConfiguration FetchOrCreateSiteConfig(IConfigurableProvider provider)
        {
            IPNAConfiguration siteConfig;

            if (provider.HasConfiguration)
                siteConfig = provider.SiteConfiguration as IPNAConfiguration;
            else
                siteConfig = provider.CreateConfiguration() as IPNAConfiguration;

            if (siteConfig == null)
                throw new Exception("Cannot obtain site configuration model");

            return siteConfig;
        }

        /// <summary>
        /// The model is obtained before the file is read, so the import always targets the
        /// provider's current or newly created model.
        /// </summary>
        private static IPNAConfiguration ImportSiteConfig(IConfigurableProvider provider, string sitefilename)
        {
            IPNAConfiguration siteConfig = FetchOrCreateSiteConfig(provider);
            ImportSiteConfTask.ImportConfFromFile(siteConfig, sitefilename);
            return siteConfig;
        }

        /// <summary>
        /// Reads the whole file as text and hands it to the client configuration. Any failure while
        /// opening, reading or importing shows an error box and returns false; callers in this
        /// class do not check the result.
        /// </summary>
        private bool ImportClientConfiguration(IPNAClientConfiguration clientConf, string filename)
        {
            bool success = true;
            try
            {
                Stream dataStream = File.Open(filename, FileMode.Open, FileAccess.Read);
                TextReader reader = new StreamReader(dataStream);
                string content = reader.ReadToEnd();
                reader.Close();
                clientConf.ImportConfiguration(content);
            }
            catch
            {
                success = false;
                MessageBoxHelper.ErrorBox("$ImportFile");
            }
            return success;
        }

        /// <summary>
        /// The task is visible only for a configurable that is connected or offline, on a supported
        /// version, of PNAgent type, with a provider, and in no parent group. A null configurable
        /// or any failed test gives false.
        /// </summary>
        public override bool IsVisible(IConfigurable configurable)
        {
            if (configurable != null)
            {
                if (configurable.State == State.Connected || configurable.State == State.Offline)
                {
                    if (WIManagement.IsSupportedVersion(configurable.Version))
                    {
                        if (configurable.Type == SiteType.PNAgent)
                        {
                            if (configurable.Provider != null)
                            {
                                return configurable.ParentGroup == null;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
