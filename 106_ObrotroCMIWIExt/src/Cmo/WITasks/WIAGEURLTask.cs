/*
 * Lets the user edit gateway and alternate-access URL settings for one WI site through one of
 * three forms. Activate resolves the site and its configuration and uses AGEURLForm50 for WI50 or
 * later; for older sites it asks GetFormType which form applies. It shows the form modally and, on
 * OK, applies the changes and then refreshes the site's tasks. IsVisible calls the same
 * GetFormType, so for sites below WI50 the task is offered only where a form would open.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigLibraryImpl.Authentication;

using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.AGEURL;

namespace Obrotro.CMI.WIExt.Cmo.WITasks
{
    /// <summary>
    /// Gateway URL task, which allows users to configure the gateway and alternate access URL settings
    /// </summary>
    public class WIAGEURLTask : AbstractSettingsTask
    {
        #region Private Members...
        /// <summary>
        /// None means no form applies. For sites below WI50, AacUrl selects AGEURLForm and
        /// Alternate selects AlternateAccessForm.
        /// </summary>
        private enum FormType { None, AacUrl, Alternate };
        #endregion

        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private WIAGEURLTask()
            : base("$WI_AGEURL_Name", "$WI_AGEURL_Desc")
        {
            // Not flagged as common, whereas the other tasks here that set CommonTask set it to
            // true.
            this.CommonTask = false;
            this.TaskPriority = 5235;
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

            //new form for AGEURL settings
            Form form;
            IMajorMinorVersion majorMinorVersion = new MajorMinorVersion(wiSite.Version);
            // This check reads the site's own Version, while GetFormType reads the configuration's
            // Version. Example: a WI50 site goes straight to AGEURLForm50, and GetFormType is not
            // called here.
            if (majorMinorVersion.GreaterThanOrEqual(MajorMinorVersion.WI50))
            {
                form = new AGEURLForm50(wiSite.Name, majorMinorVersion, wiConfiguration);
            }
            else 
            {
                switch(GetFormType(wiSite.Configurable))
                {
                    case FormType.AacUrl:
                        form = new AGEURLForm(wiSite.Name, majorMinorVersion, wiConfiguration);
                        break;

                    case FormType.Alternate:
                        // The cast relies on GetFormType returning Alternate only inside its
                        // WI45-or-later branch.
                        form = new AlternateAccessForm((IWIConfiguration45)wiConfiguration);
                        break;

                    default:
                        form = null;
                        break;
                }
            }
            // Reached with null only from the default case: a site below WI50 for which
            // GetFormType returned None.
            if (form == null)
            {
                return (null);
            }
            
            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);

            //show the form
            DialogResult ret = form.ShowDialog();

            if (ret == DialogResult.OK)
            {
                // UpdateTasks runs after ApplyChanges, so it sees the applied configuration.
                wiSite.ApplyChanges();
                wiSite.UpdateTasks();
            }

            return (null);
        }

        

        /// <summary>
        /// Override base method, the task is visible only when a form applies to the site
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public override Boolean IsVisible(IConfigurable site)
        {
            // Both checks must pass. Example: a WI41 site whose technology is not XenApp gets None
            // and the task is hidden.
            return base.IsVisible(site) && GetFormType(site) != FormType.None;
        }
        #endregion




        #region Private Methods...
        /// <summary>
        /// helper function to figure out the type of user interface to show
        /// </summary>
        /// <param name="site">site configurable object</param>
        /// <returns>type of user interface</returns>
        private FormType GetFormType(IConfigurable site)
        {
            FormType type = FormType.None;
            // The direct casts here and on AuthenticationConfiguration below throw if the
            // configuration does not implement the expected interface.
            IWIConfiguration config = (IWIConfiguration)site.Configuration;

            if (config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                type = FormType.AacUrl;
                IAuthenticationConfiguration45 authConfig = (IAuthenticationConfiguration45)config.AuthenticationConfiguration;

                // Any one of three conditions switches to Alternate: a federated authentication
                // point, an Azure site, or remote application deployment turned off. Example: a
                // WI45 XenApp site with a non-federated point and RemoteEnabled true stays AacUrl;
                // with RemoteEnabled false it becomes Alternate.
                if (AuthPoint.IsFederated(authConfig.AuthPoint) || site.Technology == SiteTechnology.Azure ||
                    !config.ApplicationDeployment.RemoteEnabled)
                {
                    type = FormType.Alternate;
                }
            }
            else if (config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI41) && site.Technology == SiteTechnology.XenApp){
                type = FormType.AacUrl;
            }

            return type;
        }
        #endregion


        #region Static members ...
        /// <summary>
        /// Static instance
        /// </summary>
        private static WIAGEURLTask s_instance = new WIAGEURLTask();

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static WIAGEURLTask Instance
        {
            get
            {
                return (s_instance);
            }
        }
        #endregion
    }
}
