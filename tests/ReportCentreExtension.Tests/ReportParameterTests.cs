/*
 * Tests the report wizard's parameter pages against two small serializable report types. The pages
 * built by ReportTypePageMarshaller are put on a shown host form, driven through their controls,
 * and then validated with ValidateChildren. The report object is checked afterwards for the value
 * the pages left in it. The period test expects the Define click to show the interval dialog
 * before the click returns, so that dialog is found and answered from an Application.Idle handler.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentreExtension.UI;
using Xunit;

namespace ReportCentreExtension.Tests
{
    /// <summary>A report type with a period, as report types that cover a time span declare it.</summary>
    [Serializable]
    public class PeriodReport : ServerListReport
    {
        private Interval m_Period;

        public Interval Period { get { return m_Period; } set { m_Period = value; } }
    }

    /// <summary>A report type with a value chosen from a fixed list, which the wizard shows as a drop-down.</summary>
    [Serializable]
    public class WeekdayReport : ServerListReport
    {
        /// <summary>
        /// Starts at Wednesday rather than Sunday, DayOfWeek's zero value, so the drop-down test
        /// can show that the page read the report's own value.
        /// </summary>
        private DayOfWeek m_Day = DayOfWeek.Wednesday;

        public DayOfWeek Day { get { return m_Day; } set { m_Day = value; } }
    }

    // The report parameters page of the wizard: a report type's period is set through its
    // "Define" button, which opens the time interval dialog laid out and listed from its resources.
    public class ReportParameterTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants and takes the first match. When no control has the name,
            // indexing the empty array throws IndexOutOfRangeException.
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void DefiningTheReportPeriod_AsTheLastWeeks_SetsTheReportsInterval()
        {
            PeriodReport report = new PeriodReport();
            Form dialog = null;
            EventHandler idle = null;
            // Runs on each idle pass of the message loop. The dialog is recognised by its
            // relative-interval radio button, not by its type or title.
            idle = delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && form.Controls.Find("u_relativeRadioButton", true).Length > 0)
                    {
                        // Unsubscribed before anything is clicked, so the handler acts only once
                        // even though the OK click lets more idle events fire.
                        Application.Idle -= idle;
                        dialog = form;
                        Find<RadioButton>(form, "u_relativeRadioButton").Checked = true;
                        Find<TextBox>(form, "u_lastTextBox").Text = "2";
                        ComboBox units = Find<ComboBox>(form, "u_lastPluralComboBox");
                        // IndexOf returns -1 when there is no "Weeks" item, and setting
                        // SelectedIndex to -1 leaves no unit selected.
                        units.SelectedIndex = units.Items.IndexOf("Weeks");
                        Find<Button>(form, "u_okButton").PerformClick();
                        return;
                    }
                }
            };

            using (Form host = new Form())
            {
                foreach (Control page in new ReportTypePageMarshaller(report).Pages)
                {
                    host.Controls.Add(page);
                }
                host.Show();
                Application.Idle += idle;
                Find<Button>(host, "u_Define").PerformClick();
                // Also removed here in case the dialog never appeared; the NotNull check then
                // fails the test.
                Application.Idle -= idle;
                Assert.NotNull(dialog);
                host.ValidateChildren();
            }

            // Any fixed instant works: the last 2 weeks end at now and start 14 days earlier.
            DateTime now = new DateTime(2024, 5, 31, 12, 0, 0);
            Assert.Equal(now.AddDays(-14), report.Period.GetStart(now));
            Assert.Equal(now, report.Period.GetEnd(now));
        }

        [Fact]
        public void ADropDownParameter_ShowsTheReportsValue_AndKeepsItWhenThePageIsLeft()
        {
            WeekdayReport report = new WeekdayReport();
            using (Form host = new Form())
            {
                foreach (Control page in new ReportTypePageMarshaller(report).Pages)
                {
                    host.Controls.Add(page);
                }
                host.Show();
                Assert.Equal(DayOfWeek.Wednesday, Find<ComboBox>(host, "u_List").SelectedItem);
                // Leaving the page through validation must not change Day, so the value is still
                // Wednesday after the host is disposed.
                host.ValidateChildren();
            }

            Assert.Equal(DayOfWeek.Wednesday, report.Day);
        }
    }
}
