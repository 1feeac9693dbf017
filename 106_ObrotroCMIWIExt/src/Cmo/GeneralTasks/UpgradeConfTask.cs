/*
 * Upgrades the configurations of one or more sites whose configurables are in the IdleNeedsUpgrade
 * state. Activate lets the user choose which eligible configurables to upgrade. It then calls
 * BackupPNAClientConfigs to optionally export the client configurations of sites that have more
 * than one. Only if that returns true does it upgrade and poke each selected site, then rediscover
 * the tree. The backup writes one folder per site, named by GetValidSiteDir, and one UTF-8 file
 * per client configuration through Save.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.WIExt.Cmo.Site;
using Hashtable = System.Collections.Hashtable;

using Obrotro.CMI.WIExt.Util;

using IConfigurable = Obrotro.WI.Management.IConfigurable;
using State = Obrotro.WI.Management.State;
using Obrotro.WI.Management.Provider;
using Obrotro.WI.Configuration;

using Obrotro.CMI.WIExt.WIForms.UpgradeConfiguration;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    public class UpgradeConfTask : AbstractRemoteSiteTask
    {
        private static UpgradeConfTask s_instance = new UpgradeConfTask();

        private UpgradeConfTask()
            : base("$UpgradeConf_Name", "$UpgradeConf_Desc")
        {
            TaskPriority = 5035;
            CommonTask = true;
            // Several sites can be selected at once; Activate matches each selected CMO against
            // the chosen configurables.
            MultiSelectAllowed = true;
        }

        #region ICmiTask Methods

        /// <summary>
        /// Accessor Method:<br>
        /// Perform the required configuration function for the specified CMO
        /// </summary> 
        public override ICmiTask Activate(object context, ICmiExtension extension,
            CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            // These CMOs drive the upgrade loop below, while the filtered configurable list
            // decides which of them are actually upgraded.
            CollectionOfICmo cmos = GetEffectiveCmos(extension, theObjects);

            // WI sites that are to be upgraded must be in IdleNeedsUpgrade state
            ArrayList configurablesToUpgrade = GetEffectiveConfigurables(extension, theObjects, State.IdleNeedsUpgrade);

            // Stays null when the selection form is cancelled, when the single-site prompt is
            // declined or when no configurable is eligible; nothing is then backed up or upgraded.
            ArrayList selectedConfigurables = null;

            // If there's more than one eligible config, show a selection dialog
            if (configurablesToUpgrade.Count > 1)
            {
                // With two or more eligible configurables the user picks a subset in a form, which
                // is disposed whether or not OK was pressed.
                UpgradeConfigurationForm upgradeFrm = new UpgradeConfigurationForm(configurablesToUpgrade);
                if (upgradeFrm.ShowDialog() == DialogResult.OK)
                {
                    selectedConfigurables = upgradeFrm.GetSelectedItems();
                }
                upgradeFrm.Dispose();
            }
            // Otherwise we'll upgrade the only eligible config if upgrade is confirmed
            else if (configurablesToUpgrade.Count == 1 &&
                MessageBoxHelper.YesNoBox("$UpgradeConf") == CtxButton.Yes) 
            {
                selectedConfigurables = configurablesToUpgrade;
            }

            if (selectedConfigurables != null)
            {
                // The backup covers only the chosen configurables; a false return means an export
                // failed and the user chose not to go on.
                bool wasBackupSuccess = BackupPNAClientConfigs(selectedConfigurables);

                if (wasBackupSuccess)
                {
                    bool upgradeFailed = false;
                    foreach (ICmo cmo in cmos)
                    {
                        // The cast expects every effective CMO to be a site; membership is tested
                        // against the selected configurables list.
                        IConfigurableCmo site = (IConfigurableCmo)cmo;
                        IConfigurable config = site.Configurable;
                        if (selectedConfigurables.Contains(config))
                        {
                            // Each site is upgraded independently: an exception marks the run as
                            // failed, but the loop moves on, and a single error box is shown at
                            // the end.
                            try
                            {
                                config.UpgradeConfiguration();
                                site.AsyncPokeWI();
                            }
                            catch (Exception)
                            {
                                upgradeFailed = true;
                            }
                        }
                    }
                    if(upgradeFailed)
                        MessageBoxHelper.ErrorBox("$UpgradeFailed");
                    // Rediscovery runs after any upgrade attempt, failed or not, so the tree shows
                    // the new states.
                    framework.DiscoverCmoTree(DiscoveryPath);
                }
            }

            return null; // no drill down for task
        }

        /// <summary>
        /// Returns false only when an export throws and the user then answers No. Declining the
        /// backup, cancelling the folder dialog, or having no site with several client
        /// configurations all return true.
        /// </summary>
        private bool BackupPNAClientConfigs(ArrayList configurablesToUpgrade)
        {
            ArrayList configsWithMultipleClientConfigs = ConfigurablesWithMultipleClientConfigs(configurablesToUpgrade);
            bool keepUpgrading = true;

            if (configsWithMultipleClientConfigs.Count > 0 &&
                MessageBoxHelper.YesNoBox("$UpgradeBackupClientConfigs") == CtxButton.Yes)
            {
                FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                folderDialog.Description =
                    Resources.Localizer.Load("WIForms_",
                    "$FolderBrowserDescription_BackupClientConfig");
                DialogResult result = folderDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // The separator is appended here so GetValidSiteDir can join folder and site
                    // name by plain concatenation.
                    string selectedFolder = folderDialog.SelectedPath + Path.DirectorySeparatorChar;
                    
                    try
                    {
                        // An exception for any site stops the whole loop, leaving earlier sites
                        // exported and later ones not.
                        foreach (IConfigurable configToBeUpgraded in configsWithMultipleClientConfigs)
                        {
                            string siteDir = GetValidSiteDir(selectedFolder, configToBeUpgraded.CompoundDisplayName);
                            Directory.CreateDirectory(siteDir);
                            IConfigurableProvider provider = configToBeUpgraded.SourceUpgradeProvider;
                            // Client configurations are read from the source upgrade provider's
                            // site configuration cast to the PNA interface; each file name is the
                            // client configuration's Name.
                            IPNAConfiguration pnaConfiguration = (IPNAConfiguration)provider.SiteConfiguration;
                            foreach (IPNAClientConfiguration clientConfig in pnaConfiguration.ClientConfigurations)
                            {
                                string configText;
                                clientConfig.ExportConfiguration(out configText);
                                string filename = siteDir + Path.DirectorySeparatorChar + clientConfig.Name;
                                // Save reports and swallows its own errors, so a failed write does
                                // not reach the catch below and the loop continues.
                                Save(filename, configText);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        keepUpgrading = (MessageBoxHelper.YesNoBox("$UpgradeBackupClientConfigsFailed") == CtxButton.Yes);
                    }
                }
            }
            return keepUpgrading;
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name with an underscore, then appends
        /// (1), (2) and so on until the path does not exist yet. Example: the name "Farm: A"
        /// becomes "Farm_ A"; if that folder already exists under baseDir, "Farm_ A(1)" is tried,
        /// then "Farm_ A(2)".
        /// </summary>
        private string GetValidSiteDir(string baseDir, string filename)
        {
            StringBuilder filepath = new StringBuilder(filename);
            char[] invalidChars = Path.GetInvalidFileNameChars();
            foreach (char invalidChar in invalidChars)
            {
                filepath.Replace(invalidChar, '_');
            }
            string validFilename = filepath.ToString();
            string selectedSiteDir = baseDir + validFilename;
            int num = 1;
            while (Directory.Exists(selectedSiteDir))
            {
                selectedSiteDir = baseDir + validFilename + "(" + num + ")";
                num++;
            }
            return selectedSiteDir;
        }

        /// <summary>
        /// Writes the text as UTF-8 to filename, creating the file when needed; any failure shows
        /// an export error box and the method returns normally.
        /// </summary>
        private void Save(string filename, string configText)
        {
            try
            {
                Stream stream = System.IO.File.Open(filename, FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);
                writer.Write(configText);
                writer.Close();
            }
            catch
            {
                MessageBoxHelper.ErrorBox("$ExportFile");
            }
        }

        /// <summary>
        /// Collects the configurables whose source upgrade provider has a PNA provider reporting
        /// more than one client configuration. A missing provider or PNA provider excludes the
        /// configurable. Example: counts of 0 or 1 are skipped and 2 is included.
        /// </summary>
        private ArrayList ConfigurablesWithMultipleClientConfigs(ArrayList configurables)
        {
            ArrayList result = new ArrayList();
            foreach (IConfigurable config in configurables)
            {
                IConfigurableProvider provider = config.SourceUpgradeProvider;
                if (provider != null)
                {
                    IConfigurablePNAProvider pnaProvider = provider.PNAProvider;
                    if (pnaProvider != null)
                    {
                        int numClientConfigs = IEnumerableHelper.Count(pnaProvider.ClientConfigurations);
                        if (numClientConfigs > 1)
                        {
                            result.Add(config);
                        }
                    }
                }
            }
            return result;
        }

        public static UpgradeConfTask Instance
        {
            get { return s_instance; }
        }

        public override bool IsVisible(IConfigurable configurable)
        {
            // Shown only for a top-level configurable already in IdleNeedsUpgrade, the same state
            // Activate filters on.
            return configurable != null && configurable.ParentGroup == null && configurable.State == State.IdleNeedsUpgrade;
        }
        #endregion


    }
}
