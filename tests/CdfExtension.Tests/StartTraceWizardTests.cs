using System;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CdfExtension;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.UI;
using Obrotro.CMI.CdfExtension.Wizard.Page.StartTraceSession;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Xunit;

// The wizard's forms measure text through libgdiplus, which crashes when two test classes do so at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CdfExtension.Tests
{
    public class StartTraceWizardTests
    {
        private static void Press(Form wizard, string button)
        {
            ((Button)wizard.Controls.Find(button, true).Single()).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Start trace session's title counts the pages the chosen settings lead through and names the page shown:
        /// a settings file goes to Confirm, new settings through Configure settings, there and back.
        /// </summary>
        [Fact]
        public void TitleCountsThePagesTheChoiceLeadsThroughAndTheOneShown()
        {
            CmiFramework framework = new CmiFramework();
            new Obrotro.CMI.CdfExtension.CdfExtension().Initialise(framework);
            Extension extension = framework.ExtensionList.Cast<ExtensionInfo>().Select(i => i.Extension).OfType<Extension>().Single();
            CollectionOfICmo servers = new CollectionOfICmo();
            servers.Add(new ServerCmo(Environment.MachineName, "SERVER", Guid.NewGuid().ToString(), extension));

            using (WizStartTraceSession wizard = new WizStartTraceSession(extension, servers))
            {
                wizard.Show();
                Application.DoEvents();
                Assert.Equal("Start Trace Session (1/2)", wizard.Text);

                ((RadioButton)wizard.Controls.Find("radioButtonCreateNewSettings", true).Single()).Checked = true;
                Assert.Equal("Start Trace Session (1/3)", wizard.Text);
                Press(wizard, "u_nextButton");
                Assert.IsType<TraceStart_ConfigureSettings>(wizard.CurrentPage);
                Assert.Equal("Start Trace Session (2/3)", wizard.Text);
                Press(wizard, "u_nextButton");
                Assert.IsType<TraceStart_Confirm>(wizard.CurrentPage);
                Assert.Equal("Start Trace Session (3/3)", wizard.Text);
                Press(wizard, "u_backButton");
                Assert.Equal("Start Trace Session (2/3)", wizard.Text);
            }
        }
    }
}
