using System;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>A server's reboot schedule, saved by the wizard's Finish and read again when the wizard is opened once more.</summary>
    public class RebootScheduleTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_server;

        public RebootScheduleTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            ViewTreeNode servers = discovered.Farm.Children.Cast<ViewTreeNode>().Single(c => c.ScopeCmos != null && c.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>().Any());
            m_server = DiscoveredFarm.WithEdition(servers.Children.Cast<ViewTreeNode>().Single(c => string.Equals(c.LocalisedName, "north38", StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>The wizard's data over the server, as the Reboot schedule task makes it.</summary>
        private SetRSData Open()
        {
            return new SetRSData(m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>(), new CollectionOfICmo(new[] { m_server.ScopeCmos[0] }));
        }

        /// <summary>Whether the stagger options page, bound to the data, has "Stagger over the week" chosen.</summary>
        private static bool OverTheWeekChosen(SetRSData data)
        {
            using (Form form = new Form())
            {
                form.Controls.Add(new StaggerOptionsPage(data, null));
                form.Show();
                return ((RadioButton)form.Controls.Find("u_staggerOverWeekRadio", true)[0]).Checked;
            }
        }

        [Fact]
        public void RebootSchedule_ReopenedAfterFinish_ShowsTheStaggerChosen()
        {
            Assert.Contains(m_console.Snapin.Tasks(m_server).Cast<ICmiTask>(), t => t is Obrotro.CMI.PSE.Cmo.Server.Task.SetRebootTask);

            // Stagger over the week, a Wednesday at 04:00 marked: the server reboots then, and the wizard shows the week again.
            SetRSData data = Open();
            data.EnableReboots = true;
            data.RebootFrequencyDays = 7;
            data.UseSchedule = true;
            data.DaysOfWeekToRebootServers[DayOfWeek.Wednesday].Hours[4].Active = true;
            data.CalculateRebootTimesFromSchedule();
            data.WriteData();
            SetRSData reopened = Open();
            Assert.Equal(DayOfWeek.Wednesday, reopened.RebootTime.DayOfWeek);
            Assert.Equal(4, reopened.RebootTime.Hour);
            Assert.True(reopened.UseSchedule);
            Assert.True(OverTheWeekChosen(reopened));

            // A fixed time slot at 03:30 then: the wizard shows the fixed slot, though the week's schedule is kept.
            reopened.UseSchedule = false;
            reopened.RebootTime = DateTime.Today.AddHours(3.5);
            reopened.CalculateRebootTimesFromStaggerSettings();
            reopened.WriteData();
            SetRSData fixedSlot = Open();
            Assert.False(fixedSlot.UseSchedule);
            Assert.False(OverTheWeekChosen(fixedSlot));
            Assert.True(fixedSlot.DaysOfWeekToRebootServers[DayOfWeek.Wednesday].Hours[4].Active);
        }

        /// <summary>The schedule grid moves its selection on the arrow keys alone: a digit typed there (7, 6) is no arrow.</summary>
        [Fact]
        public void ScheduleGridKeys_ADigitIsNoArrow()
        {
            Assert.True(Obrotro.CMI.PSE.CommonUI.ScheduleControl.InputHelper.IncludesRight(Keys.Right | Keys.Shift));
            Assert.False(Obrotro.CMI.PSE.CommonUI.ScheduleControl.InputHelper.IncludesRight(Keys.D7));
            Assert.False(Obrotro.CMI.PSE.CommonUI.ScheduleControl.InputHelper.IncludesUp(Keys.D6));
        }
    }
}
