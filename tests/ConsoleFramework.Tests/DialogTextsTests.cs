using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>Dialogs and lists of the console whose words show whole.</summary>
    public class DialogTextsTests : IClassFixture<DiscoveredFarm>
    {
        private readonly DiscoveredFarm m_discovered;

        public DialogTextsTests(DiscoveredFarm discovered)
        {
            m_discovered = discovered;
        }

        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }

        private static Control Create(string type)
        {
            return (Control)Activator.CreateInstance(typeof(Obrotro.CMI.PSE.Assembly.Extension).Assembly.GetType(type, true), true);
        }

        /// <summary>A message box over a short message is as wide as its caption and the title bar's buttons need.</summary>
        [Fact]
        public void AMessageBox_IsWideEnoughForItsCaption()
        {
            using (CtxMessageBox box = new CtxMessageBox("The file could not be read.", "Presentation Server Console", CtxButton.OK, CtxButton.OK,
                MessageBoxIcon.Error, null, false, null, null, false))
            {
                Assert.True(box.ClientSize.Width >= TextRenderer.MeasureText(box.Text, SystemFonts.CaptionFont).Width + 100, box.ClientSize.Width.ToString());
            }
        }

        /// <summary>
        /// The example host widens a list's columns to their entries and headers, and again when the list draws its entries anew
        /// with new columns at their first widths, as a server's Processes does after End process.
        /// </summary>
        [Fact]
        public void AListDrawnAgain_KeepsItsColumnsWideEnough()
        {
            // A process of this machine with a long image name (the kernel names it after the file it runs).
            string wide = Path.Combine(Path.GetTempPath(), "WWWWWWWWWWWWWWW");
            File.Delete(wide);
            Process.Start("cp", "/bin/sleep " + wide).WaitForExit();
            using (Process sleeper = Process.Start(wide, "60"))
            using (ConsoleHost.ConsoleWindow window = new ConsoleHost.ConsoleWindow(m_discovered.Console.Snapin))
            {
                window.Show();
                ViewTreeNode server = DiscoveredFarm.WithEdition(m_discovered.Farm.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Servers")
                    .Children.Cast<ViewTreeNode>().Single(c => string.Equals(c.LocalisedName, SystemInformation.ComputerName, StringComparison.OrdinalIgnoreCase)));
                m_discovered.Console.Snapin.CreateResultControl(server);
                m_discovered.Console.Snapin.RunTask(server, m_discovered.Console.Snapin.Tasks(server).Cast<ICmiTask>().Single(t => t.LocalisedName == "Processes"));
                Application.DoEvents();
                CmoExplorer explorer = (CmoExplorer)window.Controls.OfType<Panel>().Single(p => p.GetType() == typeof(Panel)).Controls.Cast<Control>().Single();
                ListView list = explorer.Controls.OfType<ListView>().Single();
                CollectionOfICmo shown = new CollectionOfICmo();
                foreach (ListViewItem item in list.Items)
                {
                    shown.Add(((CmoExplorerItem)item.Tag).Cmo);
                }

                explorer.OnCmosChanged(shown, NotificationFlags.PropertiesChanged);
                Application.DoEvents();
                sleeper.Kill();
                sleeper.WaitForExit();
                File.Delete(wide);

                Assert.Contains("WWWWWWWWWWWWWWW", list.Items.Cast<ListViewItem>().Select(i => i.Text));
                foreach (ColumnHeader column in list.Columns)
                {
                    int needed = Math.Max(TextRenderer.MeasureText(column.Text, list.Font).Width,
                        list.Items.Cast<ListViewItem>().Max(i => TextRenderer.MeasureText(i.SubItems[column.Index].Text, list.Font).Width));
                    Assert.True(column.Width >= needed, column.Text + ": " + column.Width + " < " + needed);
                }
            }
        }

        /// <summary>
        /// An administrator's Permissions page gives its task tree the room its dialog gives the page, and has its help line;
        /// the virtual IP range's note has the lines its words need, above OK; the reboot schedule's week grid heads each day's
        /// column with a name that fits it.
        /// </summary>
        [Fact]
        public void FarmDialogs_ShowTheirWordsWhole()
        {
            using (Control page = Create("Obrotro.CMI.PSE.Cmo.Admin.View.PermissionsPage"))
            {
                page.Size = new Size(548, 440);
                Assert.True(Find(page, "u_taskTree").Width >= 300, Find(page, "u_taskTree").Width.ToString());
                Assert.NotEqual("", Find(page, "helpLinkLabel1").Text);
            }
            using (Form range = (Form)Create("Obrotro.CMI.PSE.Cmo.Farm.Dialogs.VipRangeDialog"))
            {
                Control note = Find(range, "label3");
                Assert.True(TextRenderer.MeasureText(note.Text, note.Font, new Size(note.Width, 0), TextFormatFlags.WordBreak).Height <= note.Height);
                Assert.True(Find(range, "u_ok").Top >= note.Bottom);
            }
            using (Obrotro.CMI.PSE.CommonUI.ScheduleControl.ScheduleGrid grid = new Obrotro.CMI.PSE.CommonUI.ScheduleControl.ScheduleGrid())
            {
                foreach (Control day in grid.Columns)
                {
                    Assert.True(TextRenderer.MeasureText(day.Text, day.Font).Width <= day.Width, day.Text + ": " + day.Width);
                }
            }
        }
    }
}
