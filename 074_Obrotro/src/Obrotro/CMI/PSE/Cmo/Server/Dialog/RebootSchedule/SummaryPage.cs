/*
 * Fills a read-only, scrollable text box with a summary built from the SetRSData passed to the
 * constructor. The text is rebuilt each time the wizard activates the page, so it shows the values
 * that object holds at that moment.
 */
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    /// <summary>
    /// Last page of the reboot schedule wizard: lists each server with the reboot time that
    /// Finish will save, or says that reboots are turned off.
    /// </summary>
    public class SummaryPage : PageBase
    {
        /// <summary>
        /// Only the reference is kept, so changes made to the same object on other pages show up
        /// here.
        /// </summary>
        private readonly SetRSData m_rsData;
        private readonly TextBox u_summaryText = new TextBox();

        public SummaryPage(SetRSData rsData) : base("RebootSummary")
        {
            m_rsData = rsData;
            WizardPageTitle = ResString.Get(PSESubsystem.Administrator, "$SetRebootSummaryTitle");
            WizardStepCaption = WizardPageTitle;
            u_summaryText.Multiline = true;
            u_summaryText.ReadOnly = true;
            u_summaryText.ScrollBars = ScrollBars.Vertical;
            u_summaryText.Dock = DockStyle.Fill;
            Controls.Add(u_summaryText);
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            base.PageActivate(navigation);
            // Rebuilding on every activation means that going back, changing a setting and
            // returning shows the new values.
            u_summaryText.Text = BuildSummary();
        }

        private string BuildSummary()
        {
            // When reboots are off, the frequency and per-server times are skipped even if they
            // are set.
            if (!m_rsData.EnableReboots)
                return ResString.Get(PSESubsystem.Administrator, "$SetRebootSummaryDisabled");

            StringBuilder summary = new StringBuilder();
            summary.AppendLine(ResString.Get(PSESubsystem.Administrator, "$SetRebootSummaryFrequency", m_rsData.RebootFrequencyDays));
            foreach (ServerCmo server in m_rsData.Servers)
            {
                // One line per server, in the order Servers gives, using the current culture's
                // short date and time pattern "g".
                summary.AppendLine(server.Name + ": " + m_rsData.GetRebootTime(server).ToString("g", CultureInfo.CurrentCulture));
            }
            return summary.ToString();
        }
    }
}
