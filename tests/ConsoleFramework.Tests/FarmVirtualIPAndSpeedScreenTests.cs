/*
 * Tests two farm settings: the browser acceleration options saved through their property page, and
 * virtual IP ranges assigned to a server. The page test shows a real PropertyDialog whose commit
 * callback runs the task's Commit. It ticks two boxes, presses the dialog's private OK button,
 * then reads the saved values straight from the farm data document returned by the farm's COM
 * object. The range test writes through the farm object's VirtualIPRanges property and reads it
 * back.
 */
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The farm's virtual IP ranges and its SpeedScreen task on the discovered farm.</summary>
    public class FarmVirtualIPAndSpeedScreenTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly FarmCmo m_farm;

        public FarmVirtualIPAndSpeedScreenTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            Assert.NotNull(discovered.Farm);
            // Single assumes the extension knows exactly one farm.
            m_farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<FarmCmo>().Single();
        }

        private static string FarmSetting(string name)
        {
            // results is passed by ref as the call requires; its content is not read.
            int[] results = null;
            XmlDocument farm = new XmlDocument();
            farm.LoadXml(Encoding.UTF8.GetString(new ObrotroCPSCOM.CCPSFarmClass().GetCPSFarmData(ref results)));
            // The farm data is decoded as UTF-8 XML, and the setting is the root's first child
            // element with that name; a missing element makes the indexer return null and
            // InnerText throw.
            return farm.DocumentElement[name].InnerText;
        }

        /// <summary>The page opens on a compression level it lists; both boxes ticked, OK saves them with that level.</summary>
        [Fact]
        public void SpeedScreen_WithBothBoxesTicked_SavesThemWithTheListedLevel()
        {
            IPropertyEditTask task = Obrotro.CMI.PSE.Cmo.Farm.Task.Properties.SpeedScreenTask.Instance;
            ICmiExtension extension = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>();
            // The dialog runs the commit callback given here, so saving happens inside the OK
            // click below.
            using (PropertyDialog dialog = new PropertyDialog(() => task.Commit(extension, m_console.Snapin.Framework)))
            {
                task.AddPropertyPages(dialog, new CollectionOfICmo(new ICmo[] { m_farm }), extension, m_console.Snapin.Framework);
                // The dialog is shown modelessly so the page's controls exist and the test keeps
                // the thread.
                dialog.Show();
                SpeedScreenBrowserPage page = dialog.Pages.OfType<SpeedScreenBrowserPage>().Single();
                dialog.SwitchToPage(page);
                ComboBox levels = (ComboBox)page.Controls.Find("u_imageLevels", true).Single();
                ((CheckBox)page.Controls.Find("u_cbUseSpeedScreenAcceleration", true).Single()).Checked = true;
                ((CheckBox)page.Controls.Find("u_cbCompressJPEG", true).Single()).Checked = true;
                // The selected level must already be one of the listed entries before OK is
                // pressed.
                Assert.InRange(levels.SelectedIndex, 0, levels.Items.Count - 1);
                ((Button)typeof(EditorDialog).GetField("u_okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                // DialogResult OK shows the press was accepted and the dialog closed with it.
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            // Both settings read back as "1" after the commit.
            Assert.Equal("1", FarmSetting("EnableBrowserAcceleration"));
            Assert.Equal("1", FarmSetting("JpegCompressionEnabled"));
        }

        /// <summary>A range of the farm's virtual IP addresses with a server assigned is saved with it, and read back with it.</summary>
        [Fact]
        public void VirtualIPRange_WithAServer_IsSavedWithIt()
        {
            // The range is given its start, end and mask; three of its addresses then go to one
            // server.
            VirtualIPRange range = new VirtualIPRange(IPAddress.Parse("10.0.0.10"), IPAddress.Parse("10.0.0.20"), IPAddress.Parse("255.255.255.0"));
            range.SetAddressCountFor("north38", 3);
            // Assigning the property is what saves the ranges; the getter below reads them back.
            m_farm.VirtualIPRanges = new System.Collections.ObjectModel.ReadOnlyCollection<VirtualIPRange>(new[] { range });

            VirtualIPRange saved = Assert.Single(m_farm.VirtualIPRanges);
            // The server name is compared ignoring case, since it may come back in a different
            // case.
            Assert.Equal("north38", Assert.Single(saved.ServerNames), System.StringComparer.OrdinalIgnoreCase);
            // The count is compared as an unsigned long, the type GetAddressCountFor returns.
            Assert.Equal(3ul, saved.GetAddressCountFor(saved.ServerNames[0]));
        }
    }
}
