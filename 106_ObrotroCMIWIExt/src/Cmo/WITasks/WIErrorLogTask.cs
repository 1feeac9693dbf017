/*
 * Edits diagnostic logging for one WI site. Activate resolves the site and its configuration and
 * passes the DiagnosticLogging and UIConfiguration sections to WIErrorLogForm. It shows the form
 * modally and, on OK, applies the site's changes.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Forms.Controls;

using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ErrorLog;

namespace Obrotro.CMI.WIExt.Cmo.WITasks
{
    public class WIErrorLogTask : AbstractSettingsTask
    {
        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private WIErrorLogTask() : base("$WI_ErrorLog_Name", "$WI_ErrorLog_Desc")
        {
            // CommonTask is left at the base class's value, whereas most settings tasks here set
            // it to true.
            this.TaskPriority = 5225;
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

            IDiagnosticLogging diaglog = wiConfiguration.DiagnosticLogging;
            Obrotro.WI.Configuration.UI.IWIUIConfiguration wiUi = wiConfiguration.UIConfiguration;

            // The two sections are handed over as they are, without the Transaction wrapper that
            // WICustomAppearanceTask uses.
            WIErrorLogForm form = new WIErrorLogForm(wiSite.Name, diaglog, wiUi);

            // Hooking up help topics
            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);

            //show the form
            System.Windows.Forms.DialogResult ret = form.ShowDialog();
            if (ret == System.Windows.Forms.DialogResult.OK)
            {
                // Only OK applies the changes, and no task refresh follows.
                wiSite.ApplyChanges();
            }

            return (null);
        }

        /// <summary>
        /// Static WIErrorLogTask instance
        /// </summary>
        private static WIErrorLogTask s_instance = new WIErrorLogTask();

        public static WIErrorLogTask Instance
        {
            get
            {
                return (s_instance);
            }
        }
        #endregion
    }
}
