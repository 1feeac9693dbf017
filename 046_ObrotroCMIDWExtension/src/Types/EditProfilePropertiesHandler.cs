/*
 * Shows the property dialog for a monitoring profile with an ignored-processes page and a metric
 * summary schedule page, and saves the profile when the dialog commits.
 */
using System;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Controls.PropertyPages;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Types;
using CmiInterface = Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.Types
{
    class EditProfilePropertiesHandler
    {
        DWCmiExtension m_Extension;
        MonitoringProfileCmoBase m_Profile;
        IgnoredProcessesPage m_IgnoredProcessesPage;
        MetricSummarySchedulePage m_MetricSummarySchedulePage;

        #region Public Methods
        /// <summary>
        /// The constructor does all the work: it builds both pages in the given read-only mode,
        /// passes DoCommit as the dialog's commit callback and blocks in ShowDialog until the user
        /// closes the dialog.
        /// </summary>
        public EditProfilePropertiesHandler(DWCmiExtension extension, MonitoringProfileCmoBase profile, bool readOnly, string title)
        {
            m_Extension = extension;
            m_Profile = profile;
            m_IgnoredProcessesPage = new IgnoredProcessesPage(profile, readOnly);
            m_MetricSummarySchedulePage = new MetricSummarySchedulePage(profile, readOnly);

            MonitoringProfilePropertyDialog dlg =
                new MonitoringProfilePropertyDialog(m_IgnoredProcessesPage, m_MetricSummarySchedulePage, DoCommit, title, extension);

            dlg.ShowDialog();
        }

        /// <summary>
        /// Returns true only when Save succeeds; any exception is reported through the SDK error
        /// handler and false is returned.
        /// </summary>
        bool DoCommit()
        {
            // Before saving settings, update the current one (if any) with whatever the
            // user has entered during this session.
            m_IgnoredProcessesPage.UpdateIgnoredProcesses();

            m_MetricSummarySchedulePage.UpdateMetricSummarySchedule();

            try
            {
                m_Profile.SdkObject.Save();
                return true; // Success
            }
            catch (Exception e)
            {
                m_Extension.SDKErrorHandler.HandleSdkException(e);
            }
            return false;
        }
        #endregion
    }
}
