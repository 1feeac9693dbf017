/*
 * Lets the user customise the appearance of one WI site. Activate resolves the site and its
 * configuration and wraps the configuration in a Transaction. It opens the WI50-or-later
 * appearance form or the older one on that transaction and, on OK, applies the site's changes.
 * Unlike WIAGEURLTask and WIAppTypeTask, it does not refresh the site's tasks afterwards.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigurationImpl;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Forms.Controls;

using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.CMI.WIExt.WIForms;


namespace Obrotro.CMI.WIExt.Cmo.WITasks
{
    public class WICustomAppearanceTask : AbstractSettingsTask
    {
        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private WICustomAppearanceTask() : base("$WI_CustomAppearance_Name", "$WI_CustomAppearance_Desc")
        {
            this.CommonTask = true;
            this.TaskPriority = 2245;
        }
        #endregion
        #region Override Activate Method...
        public override Obrotro.CMI.CmiInterface.ICmiTask Activate(Object context, Obrotro.CMI.CmiInterface.ICmiExtension extension, Obrotro.CMI.CmiInterface.CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, Obrotro.CMI.CmiInterface.ICmiFramework2 framework)
        {
            //get the site and its configuration
            IConfigurableCmo wiSite;
            IWIConfiguration wiConfiguration;
            // When this returns false, nothing is shown and null is returned.
            bool result = ConvertToSingleWISite(theObjects, out wiSite, out wiConfiguration);

            if (!result)
            {
                return (null);
            }

            // The form receives this transaction around the configuration, not the configuration
            // itself.
            ITransaction<IWIConfiguration> transaction = new Transaction<IWIConfiguration>(wiConfiguration);
            
            //new the form for CustomAppearance.
            WIForms.BasicForm form;
            // Example: a configuration at WI50 or later gets CustomiseAppearanceForm50, and a WI45
            // one gets CustomiseAppearanceForm; both take the same site name and transaction.
            if (wiConfiguration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50))
            {
                form = new CustomiseAppearanceForm50(wiSite.Name, transaction);
            }
            else
            {
                form = new CustomiseAppearanceForm(wiSite.Name, transaction);
            }

            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);

            //show the form
            DialogResult ret = form.ShowDialog();
            if (ret == DialogResult.OK)
            {
                // ApplyChanges runs only on OK; any other dialog result skips it.
                wiSite.ApplyChanges();
            }

            return (null);
        }

        /// <summary>
        /// Static WICustomAppearanceTask instance
        /// </summary>
        private static WICustomAppearanceTask s_instance = new WICustomAppearanceTask();

        public static WICustomAppearanceTask Instance
        {
            get
            {
                return (s_instance);
            }
        }
        #endregion
    }
}
