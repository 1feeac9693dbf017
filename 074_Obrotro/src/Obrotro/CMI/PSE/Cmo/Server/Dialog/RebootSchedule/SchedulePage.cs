using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.CommonUI.ScheduleControl;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    [Obrotro.CMI.PSE.Core.Classes.SuppressUTOnClass(Obrotro.CMI.PSE.Core.Classes.UTTypes.Strings, "")]
    public partial class SchedulePage : PageBase
    {
        // Used to hold all the reboot schedule related data.
        SetRSData m_rsData;
        string m_selectedScheduleFormat;
        private bool m_blueSquareOffset = false;
        private bool m_whiteSquareOffset = false;

        public SchedulePage()
        {
            InitializeComponent();

            // get localized-formatted string
            m_selectedScheduleFormat = u_strings["SelectedScheduleFormat"];
        }

        /// <summary>
        /// Creates a SchedulePage control to be added into a Wizard.
        /// </summary>
        /// <param name="rsData">The reboot schedule data shown and edited by this page.</param>
        public SchedulePage(SetRSData rsData)
            : this()
        {
            u_mainLabel.AccessibleName = u_mainLabel.UText;
            m_rsData = rsData;
            // Loads the saved schedule into the grid when the page is built.
            ManuallyReadRsData();
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            // A frequency that is not a multiple of 7 counts as non-weekly. For example, 3 shows
            // the help label and 14 hides it. Zero leaves 0 % 7 == 0, so it counts as weekly.
            if (m_rsData.RebootFrequencyDays % 7 != 0)
            {
                nonWeeklyHelplabel.Visible = true;
            }
            else
            {
                nonWeeklyHelplabel.Visible = false;
            }
        }


        private void ScheduleButton_Click(object sender, EventArgs e)
        {
            this.IsDirty = true;
            EnsureFocus(u_scheduleButton);

            foreach (Cell cell in u_scheduleGrid.SelectedCells)
            {
                if (!cell.Checked)
                {
                    cell.Checked = true;
                    // Screen reader text is refreshed only for cells whose state actually changed.
                    Grid.SetScreenReaderAssistText(cell);
                }
            }
        }

        private void UnScheduleButton_Click(object sender, EventArgs e)
        {
            this.IsDirty = true;
            EnsureFocus(u_unScheduleButton);

            foreach (Cell cell in u_scheduleGrid.SelectedCells)
            {
                if (cell.Checked)
                {
                    cell.Checked = false;
                    Grid.SetScreenReaderAssistText(cell);
                }
            }
        }

        private void ResetButton_Click(object sender, EventArgs e)
        {
            // Reloads the grid from the last saved data. Since saving only happens on Next, this
            // drops every edit made since then.
            ManuallyReadRsData();
            u_scheduleGrid.ResetGrid();
        }

        private static void EnsureFocus(Button button)
        {
            if (!button.Focused)
            {
                button.Focus();
            }
        }

        /// <summary>
        /// We listen to the selection changed event on the grid so that we can update the label with screen reader assistance for grid mode operations (grid selections).
        /// </summary>
        private void ScheduleGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Events from a sender that is not a Grid are ignored.
            Grid eventSender = sender as Grid;
            if (eventSender != null)
            {
                string selectionString = eventSender.GetSelectionString();
                // SelectedScheduleFormat is a localized format with one placeholder for the
                // selection text.
                string assistiveText = string.Format(CultureInfo.CurrentCulture, m_selectedScheduleFormat, selectionString);
                u_selectionDisplayTextBox.UText = assistiveText;
            }
        }

        private void PageDirty(object sender, EventArgs e)
        {
            this.IsDirty = true;
        }

        private static void OffsetControl(Control ctrl, int offset)
        {
            ctrl.Location = new Point(ctrl.Location.X + offset, ctrl.Location.Y + offset);
        }

        private void ScheduleButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Moves the swatch 1 pixel down and right for a pressed look. The flag makes sure only
            // one of MouseUp, MouseLeave or Leave moves it back.
            OffsetControl(blueSquareLabel, 1);
            m_blueSquareOffset = true;
        }

        private void ScheduleButton_MouseUp(object sender, MouseEventArgs e)
        {
            ResetBlueSquareOffset();
        }

        private void ScheduleButton_MouseLeave(object sender, EventArgs e)
        {
            ResetBlueSquareOffset();
        }

        /// <summary>
        /// MouseUp, MouseLeave and Leave can all fire for one press. The flag keeps the label from
        /// moving back more than once.
        /// </summary>
        private void ResetBlueSquareOffset()
        {
            if (m_blueSquareOffset)
            {
                OffsetControl(blueSquareLabel, -1);
                m_blueSquareOffset = false;
            }
        }

        private void UnScheduleButton_MouseDown(object sender, MouseEventArgs e)
        {
            OffsetControl(whiteSquareLabel, 1);
            m_whiteSquareOffset = true;
        }

        private void UnScheduleButton_MouseUp(object sender, MouseEventArgs e)
        {
            ResetWhiteSquareOffset();
        }

        private void UnScheduleButton_MouseLeave(object sender, EventArgs e)
        {
            ResetWhiteSquareOffset();
        }

        private void ResetWhiteSquareOffset()
        {
            if (m_whiteSquareOffset)
            {
                OffsetControl(whiteSquareLabel, -1);
                m_whiteSquareOffset = false;
            }
        }

        private void UnScheduleButton_Leave(object sender, EventArgs e)
        {
            ResetWhiteSquareOffset();
        }

        private void ScheduleButton_Leave(object sender, EventArgs e)
        {
            ResetBlueSquareOffset();
        }

        /// <summary>
        /// Manually read the RsData for checked days/hours one hour at a time.
        /// </summary>
        private void ManuallyReadRsData()
        {
            // 7 Columns but for each column we grab all 24 hours corresponding to a day.
            for (int i = 0; i < 7; i++)
            {
                // Grid column i shows day index (i + 1) % 7, so column 0 holds day 1 and the last
                // column (6) holds day 0. ManuallyWriteRsData must use the inverse mapping.
                int dayOfWeek = (i + 1) % 7;                          //rotateBy 1
                for (int j = 0; j < 24; j++)
                {
                    u_scheduleGrid.Columns[i].Cells[j].Checked = m_rsData.DaysOfWeekToRebootServers[dayOfWeek].Hours[j].Active;
                }
            }
        }

        /// <summary>
        /// Manually write the RsData for checked days/hours one hour at a time.
        /// Writes RsData ONLY if the Grid cell and Rsdata are different.
        /// </summary>
        internal void ManuallyWriteRsData()
        {
            //7 Columns x 24 rows as hours
            for (int dayCtr = 0; dayCtr < 7; dayCtr++)
            {
                for (int hourCtr = 0; hourCtr < 24; hourCtr++)
                {
                    // Inverse of the read mapping: day 0 goes to column 6 and day 1 to column 0.
                    // If the two mappings disagree, each read and save shifts the schedule by a
                    // day.
                    int columnIndex = (dayCtr + 6) % 7;                          //rotateBy -1
                    // Only hours whose value differs are assigned, so unchanged hours in the data
                    // are never written.
                    if (u_scheduleGrid.Columns[columnIndex].Cells[hourCtr].Checked != m_rsData.DaysOfWeekToRebootServers[dayCtr].Hours[hourCtr].Active)
                    {
                        m_rsData.DaysOfWeekToRebootServers[dayCtr].Hours[hourCtr].Active = u_scheduleGrid.Columns[columnIndex].Cells[hourCtr].Checked;
                    }
                }
            }
        }

        /// <summary>
        /// When moving to the next page, ensure that at least one reboot hour is selected and, for non-weekly
        /// reboot frequencies, that every day has the same reboot hours; then store the schedule.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            if (navigation == EditorNavigation.Next)
            {
                bool noHoursSelected = true;

                // for each 7 columns
                for (int colCounter = 0; colCounter < 7 && noHoursSelected != false; colCounter++)
                {
                    // for 24 hours
                    for (int hour = 0; hour < 24; hour++)
                    {
                        if (u_scheduleGrid.Columns[colCounter].Cells[hour].Checked)
                        {
                            noHoursSelected = false;
                            // This break leaves only the hour loop. The day loop stops through its
                            // own noHoursSelected test.
                            break;
                        }
                    }
                }

                if (noHoursSelected)
                {
                    // No Reboot times have been selected. Please select at least one reboot time by clicking the schedule button.
                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Message.ShowError(this, u_strings["NoRebootTimesSelectedErrorMsg"], u_strings["NoRebootTimesSelectedErrorCaption"]);
                    return false;
                }

                // time must be the same for weekly and non-weekly scenarios
                if (m_rsData.RebootFrequencyDays % 7 != 0)
                {

                    // Every column is compared against column 0. Any hour that differs on any day
                    // rejects the page.
                    for (int day = 1; day < 7; day++)
                    {
                        for (int hour = 0; hour < 24; hour++)
                        {
                            if (u_scheduleGrid.Columns[day].Cells[hour].Checked != u_scheduleGrid.Columns[0].Cells[hour].Checked)
                            {
                                // Please ensure that the reboot times are the same for each day.
                                Obrotro.CMI.PSE.Core.ServiceManager.Services.Message.ShowError(this, u_strings["NeedSameRebootTimesEveryDayErrorMsg"], u_strings["NeedSameRebootTimesEveryDayErrorCaption"]);
                                return false;
                            }
                        }
                    }
                }
                // The grid is copied into the data only after both checks pass, and only on Next.
                // Going Back keeps the data as it was, so edits are not saved.
                ManuallyWriteRsData();
                // Must run after the write so the reboot times are built from the hours just
                // saved.
                m_rsData.CalculateRebootTimesFromSchedule();

            }
            return true;
        }
    }
}
