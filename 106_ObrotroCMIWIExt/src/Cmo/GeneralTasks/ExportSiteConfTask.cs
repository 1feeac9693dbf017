/*
 * Provides a single-site task that exports a site's configuration as text and passes it to a
 * save-file helper with a localized caption, a default file name, a file filter and UTF-8
 * encoding. Visibility follows the settings-task rules, so it requires a provider, no parent group
 * and an existing configuration.
 */
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Resources;

using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// Task to export the Site version's configuration.
    /// </summary>
    public class ExportSiteConfTask : AbstractSettingsTask
    {
        private static ExportSiteConfTask s_instance = new ExportSiteConfTask();


        private ExportSiteConfTask()
            : base("$ExportSiteConfig_Name", "$ExportSiteConfig_Desc")
        {
            TaskPriority = 5045;
        }

        public static ExportSiteConfTask Instance
        {
            get
            {
                return s_instance;
            }
        }
        /// <summary>
        /// Joins the localized configuration-file filter and the all-files filter with "|", the
        /// separator that Windows Forms file dialog filter strings use between entries.
        /// </summary>
        public static string WIConfFileFilter
        {
            get
            {
                return Localizer.Load("ExtGlobal_", "$ConfFilesFilter") + "|" +
                    Localizer.Load("ExtGlobal_", "$AllFilesFilter");
            }
        }
        #region ICmiTask Members

        /// <summary>
        /// Returns null on every path; nothing is exported unless the selection resolves to a
        /// single site with a configuration.
        /// </summary>
        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IConfiguration conf;
            IConfigurableCmo cmo;
            bool isSingle = ConvertToSingleSite(theObjects, out cmo, out conf);
            if (!isSingle)
            {
                return null;
            }

            string export;
            // The configuration's full export text is produced before the dialog opens, so a
            // cancelled save still has done the export work.
            conf.ExportConfiguration(out export);

            // Display Save File dialog
            string caption = Localizer.Load("WIForms_", "$ExportSiteConf_SaveDialog_Caption");
            SaveFileDialogHelper.Launch(caption, "WebInterface.conf", WIConfFileFilter, export, System.Text.Encoding.UTF8);

            return null;
        }

        #endregion
    }
}
