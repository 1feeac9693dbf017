/*
 * Opens the authentication settings dialog for a single Web Interface site and decides when that
 * task is offered. Activate resolves the selected objects to one site, wraps the site's
 * configuration in a transaction and shows one of two forms, depending on the configured
 * authentication point. The changes are applied to the site only when the dialog closes with OK.
 * IsVisible narrows the base visibility check by configuration version and authentication point
 * type. The task is a single shared instance, and its site field is overwritten on each
 * activation.
 */
using System;
using System.Collections.Specialized;
using Obrotro.WinFormsControls.Forms;
using System.Windows.Forms;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigurationImpl;
using Obrotro.CMI.WIExt.WIForms.ManageAuth;

namespace Obrotro.CMI.WIExt.Cmo.WISite
{
    public class WIManageAuthTask : AbstractSettingsTask
    {
        /// <summary>
        /// The only instance, created when the class is first used; the private constructor keeps
        /// other code from making more.
        /// </summary>
        static private WIManageAuthTask s_instance = new WIManageAuthTask();

        /// <summary>
        /// Set by each Activate call, so it holds the site from the most recent activation.
        /// </summary>
        private IConfigurableCmo site = null;

        private WIManageAuthTask()
            : base("$WI_ManageAuth_Name", "$WI_ManageAuth_Desc")
        {
            this.CommonTask = true;
            // Ordering value for the task, passed to the base class together with the common-task
            // flag.
            this.TaskPriority = 2265;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IWIConfiguration theSite;
            bool ok = ConvertToSingleWISite(theObjects, out this.site, out theSite);

            // Both dialog forms receive this same transaction over the site's configuration.
            ITransaction<IWIConfiguration> tnx = new Transaction<IWIConfiguration>(theSite);

            // Precondition: this task is not available for application object
            if (!ok)
            {
                return null;
            }

            IAuthenticationConfiguration auth = theSite.AuthenticationConfiguration;
            // Null when the configuration does not implement the newer interface, which sends
            // control to the methods form.
            IAuthenticationConfiguration45 authNext =(auth as IAuthenticationConfiguration45);

            Form frm;
            // The ADFS form is chosen only when the newer interface is present and its
            // authentication point is ADFS.
            if( (authNext != null) && (AuthPoint.IsADFS(authNext.AuthPoint)))
            {
                frm = new WIAuthADFSForm(tnx);
            }
            else
            {
                frm = new WIAuthMethodsForm(this.site.Name, tnx);
            }
            
            HelpExtender<HelpTopic>.RegisterActiveForm(frm, framework);
            DialogResult result = frm.ShowDialog();

            if (result == DialogResult.OK)
            {
                // Runs only on OK, so Cancel or closing the dialog leaves the site untouched.
                this.site.ApplyChanges();
            }

            // Activate returns null on every path.
            return null;
        }

        static public WIManageAuthTask Instance
        {
            get
            {
                return s_instance;
            }
        }

        public override bool IsVisible(IConfigurable site)
        {
            bool visible = base.IsVisible(site);
            if (visible && site != null)
            {
                IWIConfiguration config = site.Configuration as IWIConfiguration;
                // Checks the version from newest to oldest. For version 5.0 or later, the task
                // shows only for ADFS or WI authentication points. For 4.1 up to 5.0, it hides
                // only for an AG authentication point. Older versions keep the base result.
                if (config != null && config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50))
                {
                    IAuthenticationConfiguration45 authNext = (IAuthenticationConfiguration45)config.AuthenticationConfiguration;
                    visible = (AuthPoint.IsADFS(authNext.AuthPoint) || authNext.AuthPoint is IAuthPointWI);
                }
                else if (config != null && config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI41))
                {
                    IAuthenticationConfiguration41 authNext = (IAuthenticationConfiguration41)config.AuthenticationConfiguration;
                    visible = !(authNext.AuthPoint is IAuthPointAG);
                }
            }
            return visible;
        }
    }
}
