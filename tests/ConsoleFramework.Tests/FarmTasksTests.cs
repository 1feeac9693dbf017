using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.WinFormsControls.Forms;
using Xunit;
using FarmTask = Obrotro.CMI.PSE.Cmo.Farm.Task.Properties;
using ServerTask = Obrotro.CMI.PSE.Cmo.Server.Task.Properties;

namespace ConsoleFramework.Tests
{
    /// <summary>The farm's and a server's tasks from the snap-in, on north38 (a 4.5 server of the discovered farm).</summary>
    public class FarmTasksTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;
        private readonly ViewTreeNode m_server;

        public FarmTasksTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
            m_server = m_farm.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Servers").Children.Cast<ViewTreeNode>()
                .Single(c => c.LocalisedName == "north38");
        }

        private ICmiTask Task(ViewTreeNode node, Type type)
        {
            return m_console.Snapin.Tasks(node).Cast<ICmiTask>().Single(t => t.GetType() == type);
        }

        /// <summary>
        /// Runs the task as the console does, answering Yes or OK to each message box it shows; fill answers its dialog. The task
        /// works on a thread of its own, which shows its dialogs: each is answered on its thread, and the run waits for the task's end.
        /// </summary>
        private void Run(ViewTreeNode node, Type task, Action<Form> fill)
        {
            System.Collections.Generic.List<Form> answered = new System.Collections.Generic.List<Form>();
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !answered.Contains(f)).ToList())
                {
                    answered.Add(form);
                    form.BeginInvoke((MethodInvoker)delegate
                    {
                        if (!(form is CtxMessageBox))
                            fill(form);
                        else
                            foreach (string button in new[] { "yesButton", "okButton" })
                            {
                                Button b = (Button)typeof(CtxMessageBox).GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                                if (b.Visible) { b.PerformClick(); break; }
                            }
                    });
                }
            };
            answer.Start();
            try
            {
                m_console.Snapin.RunTask(node, Task(node, task));
                Eventually(() => fill == null || answered.Any(f => !(f is CtxMessageBox)));
                Eventually(() => !((Obrotro.CMI.PSE.BaseClasses.NonFarmCmoBase)node.ScopeCmos[0]).IsBusy && !Application.OpenForms.Cast<Form>().Any(f => f.Modal));
            }
            finally
            {
                answer.Dispose();
            }
        }

        /// <summary>
        /// Set edition on the server, choosing the edition's button. A changed edition reaches the farm's pages with the farm's
        /// event for the server, which the extension takes from its queue once no dialog has held the queue for a second: the
        /// run waits, opening no dialog, until the extension has read the changed server again and told its data service so.
        /// </summary>
        private void SetEdition(string button)
        {
            Obrotro.CMI.PSE.Cmo.Server.ServerCmo server = (Obrotro.CMI.PSE.Cmo.Server.ServerCmo)m_server.ScopeCmos[0];
            string edition = server.Edition;
            bool read = false;
            var farmData = (Obrotro.CMI.InterExtensionCommunication.PSE.IBasicDataService)m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>()
                .GetService(typeof(Obrotro.CMI.InterExtensionCommunication.PSE.IBasicDataService));
            Obrotro.CMI.InterExtensionCommunication.PSE.BasicServerDataUpdatedHandler readAgain = (sender, e) => read |= e.ServerUid == server.UID && server.Edition != edition;
            farmData.BasicServerDataUpdated += readAgain;
            try
            {
                Run(m_server, typeof(Obrotro.CMI.PSE.Cmo.Server.Task.SetEditionTask), delegate(Form dialog)
                {
                    ((RadioButton)dialog.Controls.Find(button, true)[0]).Checked = true;
                    ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick();
                });
                for (int i = 0; i < 1200 && server.Edition != edition && !read; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
            }
            finally
            {
                farmData.BasicServerDataUpdated -= readAgain;
            }
        }

        /// <summary>The farm's events reach the extension through the window's messages: they are handled until the condition holds.</summary>
        private static bool Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 50; i++)
            {
                if (condition())
                    return true;
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>Opens the property task's pages as the console's window does and tells whether the page is among them.</summary>
        private bool Opens(ViewTreeNode node, Type task, string pageId)
        {
            IPropertyEditTask properties = (IPropertyEditTask)Task(node, task);
            using (PropertyDialog dialog = new PropertyDialog())
            {
                properties.AddPropertyPages(dialog, m_console.Snapin.CmosOfTask(node, properties), m_console.Snapin.ExtensionOfTask(node, properties), m_console.Snapin.Framework);
                bool contains = dialog.ContainsPage(pageId ?? properties.StartingPageID);
                // Closing the dialog lets the extension handle the farm's events again, which it holds while the dialog is open.
                dialog.Show();
                dialog.Close();
                return contains;
            }
        }

        [Fact]
        public void PropertyTasks_OfTheFarmAndOfAServerWithAnEdition_OpenOnTheirOwnPages()
        {
            SetEdition("pltRB");
            Assert.True(Opens(m_farm, typeof(FarmTask.AllPropertiesTask), "PSE:Farmwide:FarmHCAPage"));
            foreach (Type task in new[] { typeof(FarmTask.LicenseServerTask), typeof(FarmTask.MemoryAndCPUTask), typeof(FarmTask.SpeedScreenTask),
                typeof(FarmTask.ConfigurationLogPropertyTask), typeof(FarmTask.ConfigureOfflineAccessTask), typeof(FarmTask.VirtualIPTask) })
                Assert.True(Opens(m_farm, task, null), task.Name);
            foreach (Type task in new[] { typeof(ServerTask.SpeedScreenTask), typeof(ServerTask.MemoryAndCPUTask), typeof(ServerTask.LicenseServerTask) })
                Assert.True(Opens(m_server, task, null), task.Name);
        }

        [Fact]
        public void SetEdition_OnAServer_ChangesTheFarmsPropertyPagesWithoutARestart()
        {
            // Health monitoring (HCA) is a Platinum and Enterprise feature; the farm's pages follow its servers' editions as they change.
            foreach (bool platinum in new[] { false, true })
            {
                SetEdition(platinum ? "pltRB" : "advRB");
                Assert.Equal(platinum, Opens(m_farm, typeof(FarmTask.AllPropertiesTask), "PSE:Farmwide:FarmHCAPage"));
            }
        }

        [Fact]
        public void Logons_OfAServerWithAnEdition_AreDisabledAndEnabledAgain()
        {
            SetEdition("pltRB");
            Run(m_server, typeof(Obrotro.CMI.PSE.Cmo.Server.View.DisableLogonTask), null);
            Assert.True(Eventually(() => m_console.Snapin.Tasks(m_server).Cast<ICmiTask>().Any(t => t is Obrotro.CMI.PSE.Cmo.Server.View.EnableLogonTask)));
            Run(m_server, typeof(Obrotro.CMI.PSE.Cmo.Server.View.EnableLogonTask), null);
            Assert.True(Eventually(() => m_console.Snapin.Tasks(m_server).Cast<ICmiTask>().Any(t => t is Obrotro.CMI.PSE.Cmo.Server.View.DisableLogonTask)));
        }

        [Fact]
        public void Users_OfTheFarm_AreThoseLoggedOnToEachOfItsServers()
        {
            m_console.Snapin.CreateResultControl(m_farm);
            m_console.Snapin.RunTask(m_farm, Task(m_farm, typeof(Obrotro.CMI.PSE.Cmo.Farm.View.SessionsViewTask)));
            CmoExplorer users = (CmoExplorer)m_console.Snapin.CreateResultControl(m_farm);
            string[] names = users.Items.Cast<CmoExplorerItem>().Select(i => ((Obrotro.CMI.PSE.Cmo.Session.SessionCmo)i.Cmo).CpsSession.UserName).ToArray();
            Assert.Contains("bob", names);
            Assert.Contains("carol", names);
        }

        [Fact]
        public void SetEdition_Other_TakesATypedEditionOnlyWhileChosen()
        {
            bool[] typable = null;
            Run(m_server, typeof(Obrotro.CMI.PSE.Cmo.Server.Task.SetEditionTask), delegate(Form dialog)
            {
                Control other = dialog.Controls.Find("otherTB", true)[0];
                ((RadioButton)dialog.Controls.Find("pltRB", true)[0]).Checked = true;
                bool withPlatinum = other.Enabled;
                ((RadioButton)dialog.Controls.Find("otherRB", true)[0]).Checked = true;
                typable = new[] { withPlatinum, other.Enabled };
                ((Button)dialog.Controls.Find("cancelButton", true)[0]).PerformClick();
            });
            Assert.Equal(new[] { false, true }, typable);
        }
    }
}
