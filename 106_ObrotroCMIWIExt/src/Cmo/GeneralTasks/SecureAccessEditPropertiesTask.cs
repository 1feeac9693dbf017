using System.Windows.Forms;
using System.Collections.Specialized;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using static Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog;

using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard;

using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.SecureAccess;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigurationImpl;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// Singleton task that runs the secure client access wizard over a transaction on one site's
    /// configuration.
    /// </summary>
    public class SecureAccessEditPropertiesTask : AbstractSettingsTask
    {
        private ICmiFramework2 m_framework = null;
        private IConfigurableCmo m_site = null;
        private ITransaction<IConfiguration> m_configTransaction = null;

        private static SecureAccessEditPropertiesTask m_instance =
            new SecureAccessEditPropertiesTask();

        private SecureAccessEditPropertiesTask() : base(
            "$SecureAccess_EditProperties_Name",
            "$SecureAccess_EditProperties_Desc",
            new string[] { "$SecureAccess_Name" })
        {
            CommonTask = true;
            TaskPriority = 2235;
        }

        #region ICmiTask Implementation

        public override ICmiTask Activate(
            object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            // The parameters "context" and "path" do not change until the next run of Discovery, so we
            // cannot be sure about their values. These parameters are irrelevant to this class so, we presume
            // that the task instance is not shared and use our object for the members m_framework and m_site.
            // The other members are set within the task and cleared by the call to Rollback.

            m_framework = framework;	// we need this to call DiscoverCmoTree
            IConfiguration config;
            // If the selection does not resolve to one site, no wizard is shown.
            if (!ConvertToSingleSite(theObjects, out m_site, out config))
                return null;

            // !!! Getting ugly, now.
            m_configTransaction = new Transaction<IConfiguration>(config);
            // The checkpoint is the state that Rollback returns to when the wizard closes.
            m_configTransaction.CreateCheckpoint();

            SecureClientAccessWizard settings = 
                new SecureClientAccessWizard(m_site.Name, m_configTransaction, new PropertyDialog.CommitDelegate(Commit));
            HelpExtender<HelpTopic>.RegisterActiveForm(settings, framework);
            // Modal; Commit can run several times before this returns.
            settings.ShowDialog();

            // Discards only edits made since the last checkpoint; anything committed has already
            // been saved by Commit.
            m_configTransaction.Rollback();

            return null;
        }

        public override bool IsVisible(IConfigurable site)
        {
            return base.IsVisible(site) && ShowICAOnlyTasks(site);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Commits the changes to the configuration and saves the site
        /// </summary>
        private bool Commit()
        {
            bool result = false;

            // With no active transaction the result stays false, but the view is still relaunched.
            if (m_configTransaction != null)
            {
                result = m_configTransaction.Commit();

                m_site.ApplyChanges();
                // A fresh checkpoint makes the saved state the new baseline for a later commit or
                // for the final Rollback.
                m_configTransaction.CreateCheckpoint(); // to support multiple commits
            }

            // UI management
            m_framework.ExecuteICmiTask(SecureAccessViewLauncher.Instance);

            return result;
        }
        #endregion

        #region Properties

        public static SecureAccessEditPropertiesTask Instance
        {
            get { return m_instance; }
        }
        #endregion
    }
}
