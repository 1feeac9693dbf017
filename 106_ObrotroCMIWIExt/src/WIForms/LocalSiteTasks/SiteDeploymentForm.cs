namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks
{
    using System.Threading;
    using System.Windows.Forms;
    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;
    using Obrotro.WI.Management;
    using Obrotro.WI.Management.Deployer;

    /// <summary>
    /// Runs one deployment job on a local site behind an IISHostInProgress dialog, as
    /// ManageIISHostingForm does for a hosting change: the job runs on a worker thread, and its
    /// warnings or its error are shown once the dialog has closed.
    /// </summary>
    public abstract class SiteDeploymentForm
    {
        private delegate void WorkDoneRoutine(LocalSiteManagerError error, string warnings);

        private readonly ISiteDeployment m_Deployment;
        private InProgress m_ProgressDialog;

        protected SiteDeploymentForm(ISiteDeployment deployment)
        {
            m_Deployment = deployment;
        }

        /// <summary>The job: runs on the worker thread and returns its warnings, or null.</summary>
        protected abstract string Run(ISiteDeployment deployment);

        public void DisplayProgressDialog()
        {
            m_ProgressDialog = new IISHostInProgress();
            m_ProgressDialog.Shown += delegate { new Thread(new ThreadStart(DoWork)).Start(); };
            m_ProgressDialog.ShowDialog();
        }

        private void DoWork()
        {
            LocalSiteManagerError error = null;
            string warnings = null;
            try
            {
                warnings = Run(m_Deployment);
            }
            catch (LocalSiteManagerException lsme)
            {
                error = lsme.Error;
            }
            m_ProgressDialog.BeginInvoke(new WorkDoneRoutine(WorkDone), error, warnings);
        }

        private void WorkDone(LocalSiteManagerError error, string warnings)
        {
            m_ProgressDialog.Close();
            if (error != null)
            {
                MessageBoxHelper.ErrorBox("$LocalSiteTask_Error", Localizer.Localize(error));
            }
            else if (warnings != null)
            {
                MessageBoxHelper.WarningBox("$LocalSiteTask_Warning", warnings);
            }
        }
    }

    /// <summary>Uninstalls a local site.</summary>
    public class RemoveForm : SiteDeploymentForm
    {
        public RemoveForm(Obrotro.CMI.WIExt.Cmo.Site.SiteCmo cmo)
            : base(((IConfigurableSite)cmo.Configurable).Deployer)
        {
        }

        protected override string Run(ISiteDeployment deployment)
        {
            return deployment.Uninstall();
        }
    }

    /// <summary>Repairs a local site's installation.</summary>
    public class RepairForm : SiteDeploymentForm
    {
        public RepairForm(ISiteDeployment deployment)
            : base(deployment)
        {
        }

        protected override string Run(ISiteDeployment deployment)
        {
            return deployment.Repair();
        }
    }
}
