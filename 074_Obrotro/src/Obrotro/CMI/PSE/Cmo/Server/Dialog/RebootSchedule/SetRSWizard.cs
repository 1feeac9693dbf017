/*
 * Builds a five-page wizard for setting a reboot schedule on a collection of servers. All of its
 * pages share one SetRSData object built from the extension and the server list. The main
 * constructor only creates the pages, so callers must call SetupPages before showing the dialog.
 * Only StaggerOptionsPage is given the wizard itself, and the wizard exposes ShowFixedStaggerPage
 * and ShowSchedulePage to switch the stagger page between its two modes. After an OK result,
 * WriteData applies the collected settings through SetRSData, and both cancel and finish detach
 * the pages again.
 */
#region Using directives

using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

#endregion

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    /// <summary>
    /// Set reboot schedule wizard
    /// </summary>
    [SuppressUTOnClass(UTTypes.All)]
    public class SetRSWizard : WizardDialog
    {
        #region Private Data

        private PSE.Assembly.Extension m_rsExtension;
        private WelcomePage m_welcomePage;
        private FrequencyPage m_frequencyPage;
        private StaggerOptionsPage m_staggerOptionsPage;
        private SummaryPage m_summaryPage;
        private StaggerPage m_staggerPage;
        private SetRSData m_rsData;

        #endregion

        /// <summary>
        /// Sets only the dialog's appearance. The main constructor chains here, so size, title and
        /// icon are set before any page is created.
        /// </summary>
        internal SetRSWizard()
        {
            this.EditorSize = CmiInterface.EditorSize.FixedSmall;
            this.Title = ResString.Get(PSESubsystem.Administrator, "$SetRebootWizardTitle");
            this.ShowIcon = false;
        }

        internal SetRSWizard(Extension extension, CollectionOfICmo servers)
            : this()
        {
            this.m_rsExtension = extension;
            // Every page below gets this same SetRSData instance, and WriteData later acts on it,
            // so the instance must be created before the pages.
            m_rsData = new SetRSData(extension, servers);

            m_welcomePage = new WelcomePage(m_rsData);
            m_frequencyPage = new FrequencyPage(m_rsData);
            // This is the only page constructed with a reference back to the wizard.
            m_staggerOptionsPage = new StaggerOptionsPage(m_rsData, this);
            m_staggerPage = new StaggerPage(m_rsData);
            m_summaryPage = new SummaryPage(m_rsData);
        }

        /// <summary>
        /// Build up the page based upon the data passed in..
        /// </summary>
        internal void SetupPages()
        {
            // The order of these calls is the order in which the pages are added to the wizard.
            this.AddPage(m_welcomePage); 
            this.AddPage(m_frequencyPage);
            this.AddPage(m_staggerOptionsPage);
            this.AddPage(m_staggerPage);
            this.AddPage(m_summaryPage);
        }

        /// <summary>
        /// Extension we got launched for
        /// </summary>
        internal Extension RsExtension
        {
            get
            {
                return this.m_rsExtension;
            }
        }

        /// <summary>
        /// Forwards to the stagger page, switching it to its fixed-period mode.
        /// </summary>
        internal void ShowFixedStaggerPage()
        {
            this.m_staggerPage.ShowFixedPeriod();
        }

        /// <summary>
        /// Forwards to the stagger page, switching it to its schedule mode.
        /// </summary>
        internal void ShowSchedulePage()
        {
            this.m_staggerPage.ShowSchedulePeriod();
        }

        /// <summary>
        /// Delegates to the shared SetRSData; SetRebootTask calls this only after ShowDialog
        /// returns OK.
        /// </summary>
        public void WriteData()
        {
            this.m_rsData.WriteData();
        }
        
        #region Overridden wizard operations

        protected override void OnCancel(EventArgs e)
        {
            // The base cancel handling runs while the pages are still attached; they are removed
            // afterwards.
            base.OnCancel(e);

            RemovePages();
        }

        protected override bool OnFinish(EventArgs e)
        {
            // The base finish result is captured before the pages are removed and is returned
            // unchanged.
            bool result = base.OnFinish(e);

            RemovePages();

            return result;
        }

        private void RemovePages()
        {
            // Removes the pages in the reverse of the order in which SetupPages added them.
            this.RemovePage(this.m_summaryPage);
            this.RemovePage(this.m_staggerPage);
            this.RemovePage(this.m_staggerOptionsPage);
            this.RemovePage(this.m_frequencyPage);
            this.RemovePage(this.m_welcomePage);
        }

        #endregion
    }
}
