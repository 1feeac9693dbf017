using System;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages;
using Obrotro.CMI.PSE.Cmo.AppFolder;
using Obrotro.CMI.PSE.Cmo.AppFolder.Task;
using Obrotro.CMI.PSE.CommonUI.Controls.DynamicWizard;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The publish wizard from Applications on the discovered farm, for an installed application accessed from a server.</summary>
    public class PublishWizardLocationTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_apps;

        public PublishWizardLocationTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_apps = discovered.Farm.Children.Cast<ViewTreeNode>().Single(c => c.ScopeCmos != null && c.ScopeCmos.OfType<AppFolderCmo>().Any());
        }

        private static T Find<T>(Form wizard, string name) where T : Control
        {
            return (T)wizard.Controls.Find(name, true).Single();
        }

        /// <summary>The control that Tab from the box goes to, as the wizard's window moves on from its active control (inside the page that holds it).</summary>
        internal static string Tab(Form wizard, string box)
        {
            wizard.SelectNextControl(Find<Control>(wizard, box), true, true, true, true);
            Control active = wizard.ActiveControl;
            while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null)
                active = ((ContainerControl)active).ActiveControl;
            return active.Name;
        }

        /// <summary>Runs the publish task on Applications; steps go through its wizard once it shows, which is then cancelled.</summary>
        private void Publish(Action<WizardDialogWrapper> steps)
        {
            bool done = false;
            Timer look = new Timer { Interval = 100 };
            look.Tick += delegate
            {
                WizardDialogWrapper wizard = Application.OpenForms.OfType<WizardDialogWrapper>().FirstOrDefault(f => f.Visible && f.CurrentPage != null);
                if (wizard == null)
                {
                    return;
                }
                look.Dispose();
                steps(wizard);
                done = true;
                wizard.DialogResult = DialogResult.Cancel;
            };
            look.Start();
            m_console.Snapin.RunTask(m_apps, m_console.Snapin.Tasks(m_apps).Cast<ICmiTask>().Single(t => t is PublishTask));
            for (int i = 0; i < 100 && (!done || Application.OpenForms.Cast<Form>().Any(f => f.Modal)); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            look.Dispose();
        }

        /// <summary>Tab goes from the Name page's Display name to Description, and from a content's address to Browse, not to Cancel.</summary>
        [Fact]
        public void NameAndContentLocationPages_TabGoesToTheNextBoxOfThePage()
        {
            string afterName = null, afterAddress = null;
            foreach (Obrotro.CMI.PSE.Cmo.Server.ServerCmo server in m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>().Single().RootServerFolder.Servers)
                server.Edition = "PLT";
            Publish(wizard =>
            {
                wizard.GoToNextPage();
                afterName = Tab(wizard, "displayNameTextBox");
                Find<TextBox>(wizard, "displayNameTextBox").Text = "Ledger7";
                wizard.GoToNextPage();
                Find<RadioButton>(wizard, "contentRB").Checked = true;
                wizard.GoToNextPage();
                afterAddress = Tab(wizard, "contentAddressCombo");
            });

            Assert.Equal("descriptionTextBox", afterName);
            Assert.Equal("browseButton", afterAddress);
        }

        /// <summary>The Location page offers Next once a command line is typed and the box is left (Tab), not before.</summary>
        [Fact]
        public void InstalledApplication_LocationPage_GoesOnWithACommandLineTyped()
        {
            bool? nextEmpty = null, nextTyped = null;
            Publish(wizard =>
            {
                wizard.GoToNextPage();
                Find<TextBox>(wizard, "displayNameTextBox").Text = "Ledger7";
                for (int i = 0; i < 3 && !(wizard.CurrentPage is InstalledICALocationPage); i++)
                {
                    wizard.GoToNextPage();
                }
                Button next = Find<Button>(wizard, "u_nextButton");
                TextBox commandLine = Find<TextBox>(wizard, "u_commandLineTextBox");
                nextEmpty = next.Enabled;
                commandLine.Focus();
                commandLine.Text = "/usr/bin/true";
                commandLine.Parent.SelectNextControl(commandLine, true, true, true, true);
                nextTyped = next.Enabled;
            });

            Assert.False(nextEmpty);
            Assert.True(nextTyped);
        }
    }
}
