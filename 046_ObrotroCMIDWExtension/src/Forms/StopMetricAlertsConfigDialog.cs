/*
 * Lets the user choose between disabling metric alerts indefinitely and snoozing them for a period
 * picked in a time picker. Callers read AlertsState and TimePeriodToDisableAlertsFor once the
 * dialog closes.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Forms
{
    public partial class StopMetricAlertsConfigDialog : Form
    {
        public StopMetricAlertsConfigDialog(DWCmiExtension extension)
        {
            InitializeComponent();
            m_extension = extension;

            // Set default value to well a sensible default value.
            DateTime defaultValue = new DateTime(2000, 1, 1, 1, 0, 0);
            // The period getter uses only the hour, minute and second, so this default yields a
            // one-hour period.
            u_timePeriod.Value = defaultValue;
        }

        private void u_disableForPeriodOfTime_CheckedChanged(object sender, EventArgs e)
        {
            // The label and picker are usable only while the timed option is checked.
            u_timeLabel.Enabled = u_disableForPeriodOfTime.Checked;
            u_timePeriod.Enabled = u_disableForPeriodOfTime.Checked;
        }

        public TimeSpan TimePeriodToDisableAlertsFor
        {
            get
            {
                DateTime timeSpan = u_timePeriod.Value;
                // A value of 2000-01-01 02:30:00 gives 2:30:00; the date is dropped, so periods
                // stay under 24 hours.
                return new TimeSpan(timeSpan.Hour, timeSpan.Minute, timeSpan.Second);
            }
        }

        public AlertsState AlertsState
        {
            get
            {
                // Anything but the indefinite option being checked counts as a snooze.
                if (!u_disableIndefinately.Checked)
                {
                    return AlertsState.Snoozed;
                }
                else
                {
                    return AlertsState.Disabled;
                }
            }
        }

        private void StopMetricAlertsConfigDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // With no extension given, the help request does nothing.
            if (m_extension != null)
            {
                m_extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }

        private DWCmiExtension m_extension;
    }
}
