/*
 * Replaces a single site's configuration with the contents of a file the user picks, then saves
 * the site. Activate narrows the selection to one site and its configuration. If no configuration
 * is loaded, it creates a fresh one from the site's provider, and then hands both to
 * ShowImportDialog. That method records the site's 4.1+ authentication point, calls
 * ImportConfFromFile, and puts an equivalent point back after a successful import. Only after that
 * does it call ApplyChanges and then UpdateTasks on the site. Two shared instances exist,
 * differing only in the CommonTask flag.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using static Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog;



using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Cmo.Alert;

using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.SecureAccess;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard;
using Obrotro.CMI.WIExt.Util;

using Obrotro.WinFormsControls.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigurationImpl;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Management;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// Handler for importing a site configuration
    /// </summary>
    public class ImportSiteConfTask : AbstractBasicTask
    {
        #region Constructors

        /// <summary>
        /// Private, so InstanceCommon and InstanceOther are the only instances; the common argument
        /// is copied into CommonTask.
        /// </summary>
        private ImportSiteConfTask(bool common) : base("$ImportSiteConfig_Name", "$ImportSiteConfig_Desc")
        {
            TaskPriority = 5065;
            CommonTask = common;
        }

        #endregion

        #region Internal Static
        private static ImportSiteConfTask s_instanceCommon = new ImportSiteConfTask(true);
        private static ImportSiteConfTask s_instanceOther = new ImportSiteConfTask(false);
        #endregion

        #region Properties

        public static ImportSiteConfTask InstanceCommon
        {
            get {return s_instanceCommon;}
        }

        public static ImportSiteConfTask InstanceOther
        {
            get {return s_instanceOther;}
        }
        #endregion

        #region ICmiTask Methods

        /// <summary>
        /// Accessor Method:<br>
        /// Perform the required configuration function for the specified CMO
        /// </summary> 
        public override ICmiTask Activate(
            object context, ICmiExtension extension, CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, ICmiFramework2 framework)
        {
            CollectionOfICmo cmos = GetEffectiveCmos(extension, theObjects);

            IConfigurableCmo site; 
            IConfiguration config;

            // When no site comes back, nothing is shown and the task ends; config may still be
            // null at this point and is filled in below.
            ConvertToSingleSite(cmos, out site, out config);
            if (site == null)
                return null;

            IConfigurable configurable = site.Configurable;
            // A site without a configurable or a provider cannot supply a configuration, so the
            // task stops before any file dialog opens.
            IConfigurableProvider provider = (configurable != null) ? configurable.Provider : null;
            if (provider == null)
                return null;
            
            // With no loaded configuration, the import goes into a newly created one from the
            // provider; if that also returns null, no dialog is shown.
            if (config == null)
                config = provider.CreateConfiguration();
                
            if (config != null)
                ShowImportDialog(site, config);

            return null;	// no drill down for task
        }


        /// <summary>
        /// Import a new config from a file, do any validation on stale data and save
        /// </summary>
        private void ShowImportDialog(IConfigurableCmo site, IConfiguration config)
        {
            // The filter is shared with ExportSiteConfTask, so the files offered here are of the
            // kind the export task writes.
            OpenFileDialog    ofDialog = new OpenFileDialog();
            ofDialog.AddExtension   = true;
            ofDialog.Filter         = ExportSiteConfTask.WIConfFileFilter;
            ofDialog.ValidateNames  = true;
            // Any result other than OK, such as Cancel, leaves the configuration untouched and
            // nothing is saved.
            DialogResult result = ofDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                // Non-WI configurations and versions below 4.1 skip the capture, so authCfg41
                // stays null and no auth point is set after the import.
                IWIConfiguration wiConfig = config as IWIConfiguration;
                
                IAuthenticationConfiguration41 authCfg41 = null;
                string authServiceURL = null;
                bool wasUsingAuthService = false;
                            
                // record authpoint state since authpoint is not imported
                if (wiConfig != null && wiConfig.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI41))
                {
                    authCfg41 = (IAuthenticationConfiguration41) wiConfig.AuthenticationConfiguration;
                    // Only an access-gateway point carries a URL worth keeping; for any other
                    // point wasUsingAuthService stays false and the standard point is set after
                    // import.
                    if (authCfg41.AuthPoint is IAuthPointAG)
                    {
                        authServiceURL = ((IAuthPointAG)authCfg41.AuthPoint).AuthServiceURL;
                        wasUsingAuthService = true;
                    }
                }

                // A false return means an error box has already been shown; the site is then
                // neither adjusted nor saved.
                if (ImportConfFromFile(config, ofDialog.FileName))
                {
                    // restore authpoint state
                    if (authCfg41 != null)
                    {
                        if (wasUsingAuthService) // restore/update authpoint settings
                        {
                            IAuthPointAG authPointAG = new Obrotro.WI.ConfigLibraryImpl.Authentication.AuthPointAG();
                            // The URL found in the imported configuration wins when it is a valid
                            // base URL; otherwise the URL recorded before the import is used.
                            // Example: the imported point has a malformed URL, so the earlier URL
                            // is copied onto the new point.
                            if (!Validator.IsValidBaseURL(((IAuthPointAG)authCfg41.AuthPoint).AuthServiceURL))
                            {
                                authPointAG.AuthServiceURL = authServiceURL;
                            }
                            else
                            {
                                authPointAG.AuthServiceURL = ((IAuthPointAG)authCfg41.AuthPoint).AuthServiceURL;
                            }
                            authCfg41.AuthPoint = authPointAG;
                        }
                        else // set to default
                        {
                            // A site that did not use an access-gateway point before the import
                            // ends with a standard WI point, whatever the file held.
                            authCfg41.AuthPoint = new Obrotro.WI.ConfigLibraryImpl.Authentication.AuthPointWI();
                        }
                    }

                    // Saving comes before UpdateTasks so the task list is recomputed from the
                    // state that was just written.
                    site.ApplyChanges();
                    site.UpdateTasks();
                }
            }
        }

        /// <summary>
        /// Import from file into current config, keep login/logout/disabled properties the same
        /// </summary>
        /// <param name="config">the config to overwrite</param>
        /// <param name="filename">the file that holds the new text to imported into config</param>
        public static bool ImportConfFromFile(IConfiguration config, string filename)
        {
            // Reads the whole file as one string and passes it to ImportConfiguration in a single
            // call. Any exception, whether from opening, reading or the import itself, is caught;
            // an error box is shown and false is returned. True means the import call finished
            // without throwing.
            bool result = true;
            try
            {
                Stream stream = System.IO.File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                TextReader reader = new StreamReader(stream);
                string configuration = reader.ReadToEnd();
                reader.Close();              
                config.ImportConfiguration(configuration);
            }
            catch 
            {
                result = false;
                MessageBoxHelper.ErrorBox("$ImportFile");
            }
                    
            return result;
        }

        public override bool IsVisible(IConfigurable configurable)
        {
            // The task appears only for a top-level site (no parent group) that meets all of
            // these: it is in Ok or Misconfigured state, is a supported version, is of hosting or
            // password type, and has a provider.
            if (configurable != null 
                && (configurable.State == State.Ok || configurable.State == State.Misconfigured) 
                && WIManagement.IsSupportedVersion(configurable.Version) 
                && (configurable.Type == SiteType.Hosting || configurable.Type == SiteType.Password) 
                && configurable.Provider != null 
                && configurable.ParentGroup == null
                )
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
