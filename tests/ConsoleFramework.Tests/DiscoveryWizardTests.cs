using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Discovery.Wizard;
using Obrotro.CMI.PSE.Utils.Discovery;
using Extension = Obrotro.CMI.PSE.Assembly.Extension;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The discovery wizard of the console's snap-in, shown more than once in one process.</summary>
    public class DiscoveryWizardTests : IClassFixture<StartedConsole>
    {
        private readonly StartedConsole m_console;

        public DiscoveryWizardTests(StartedConsole console)
        {
            m_console = console;
        }

        /// <summary>
        /// Shows the wizard and clicks its buttons in turn, one a tick, the last closing it; tells, before each click, the wizard's title, the
        /// page's type and, where the farm extension's server page is shown whole (not disposed, with its list and Add button), its servers.
        /// </summary>
        private List<string> Click(params string[] buttons)
        {
            List<string> shown = new List<string>();
            using (DiscoveryWizard wizard = new DiscoveryWizard(m_console.Snapin.Framework))
            {
                Queue<string> toClick = new Queue<string>(buttons);
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    DiscoveryPage page = wizard.CurrentPage as DiscoveryPage;
                    bool whole = page != null && !page.IsDisposed && page.Controls.Find("u_AddButton", false).Length == 1 && page.Controls.Find("u_ServerListBox", false).Length == 1;
                    shown.Add(wizard.Text + " " + wizard.CurrentPage.GetType().Name + (whole ? ":" + string.Join(" ", page.ServerNames.Cast<string>()) : ""));
                    Button button = (Button)wizard.Controls.Find(toClick.Dequeue(), true)[0];
                    if (toClick.Count == 0)
                    {
                        timer.Dispose();
                    }
                    button.PerformClick();
                };
                timer.Start();
                wizard.ShowDialog();
            }
            return shown;
        }

        [Fact]
        public void FarmServerPage_AfterBackAndInTheNextDiscovery_IsShownWhole()
        {
            m_console.Snapin.Framework.DiscoverySettings["SkipWizardWelcomePage"] = true;
            Extension farms = m_console.Extension<Extension>();
            farms.ConfigurationPages.OfType<DiscoveryPage>().Single().ServerNames = new ArrayList();
            farms.SaveDiscoveryConfiguration();

            // Finish on the product page shows the server page; Back, then Finish shows it again; Cancel closes the wizard.
            Assert.Equal(new[] { "Discovery (1/1) SelectComponents", "Discovery (2/3) DiscoveryPage:", "Discovery (1/1) SelectComponents", "Discovery (2/3) DiscoveryPage:" },
                Click("u_finishButton", "u_backButton", "u_finishButton", "u_cancelButton"));

            // Discovery again: no server was named, so the page is shown once more.
            Assert.Equal(new[] { "Discovery (1/1) SelectComponents", "Discovery (2/3) DiscoveryPage:" }, Click("u_finishButton", "u_cancelButton"));
        }

        [Fact]
        public void ALaterDiscovery_ShowsTheNamedServersToChange_BackKeepsThem_CancelDropsThem()
        {
            m_console.Snapin.Framework.DiscoverySettings["SkipWizardWelcomePage"] = false;
            Extension farms = m_console.Extension<Extension>();
            farms.ConfigurationPages.OfType<DiscoveryPage>().Single().ServerNames = new ArrayList { "SRV01" };
            farms.SaveDiscoveryConfiguration();

            // The welcome page stays a step; the server page lists the server named before, and Add local's server is still
            // listed after Back; the web interface's page follows it.
            string local = SystemInformation.ComputerName;
            Assert.Equal(new[] { "Discovery (1/2) WelcomePage", "Discovery (2/2) SelectComponents", "Discovery (3/4) DiscoveryPage:SRV01",
                "Discovery (3/4) DiscoveryPage:SRV01 " + local, "Discovery (2/2) SelectComponents", "Discovery (3/4) DiscoveryPage:SRV01 " + local,
                "Discovery (4/4) DiscoveryPage1" },
                Click("u_nextButton", "u_finishButton", "u_AddLocalButton", "u_backButton", "u_finishButton", "u_nextButton", "u_cancelButton"));

            // Cancel dropped Add local's server: the next discovery lists only the saved one.
            Assert.Equal(new object[] { "SRV01" }, farms.ConfigurationPages.OfType<DiscoveryPage>().Single().ServerNames.Cast<object>());
        }
    }
}
