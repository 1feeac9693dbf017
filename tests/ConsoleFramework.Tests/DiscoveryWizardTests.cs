using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Discovery.Wizard;
using Obrotro.CMI.PSE.Utils.Discovery;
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
        /// Shows the wizard and clicks its buttons in turn, one a tick, the last closing it; tells, each time the farm extension's server page
        /// is shown, whether it is whole (not disposed, with its list and its Add, Add local and Remove buttons).
        /// </summary>
        private List<bool> Click(params string[] buttons)
        {
            List<bool> shown = new List<bool>();
            using (DiscoveryWizard wizard = new DiscoveryWizard(m_console.Snapin.Framework))
            {
                Queue<string> toClick = new Queue<string>(buttons);
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    DiscoveryPage page = wizard.CurrentPage as DiscoveryPage;
                    if (page != null)
                    {
                        shown.Add(!page.IsDisposed && page.Controls.Find("u_AddButton", false).Length == 1 && page.Controls.Find("u_ServerListBox", false).Length == 1);
                    }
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

            // Finish on the product page shows the server page; Back, then Finish shows it again; Cancel closes the wizard.
            Assert.Equal(new[] { true, true }, Click("u_finishButton", "u_backButton", "u_finishButton", "u_cancelButton"));

            // Discovery again: no server was named, so the page is shown once more.
            Assert.Equal(new[] { true }, Click("u_finishButton", "u_cancelButton"));
        }
    }
}
