/*
 * Tests that New Site creates web interface sites in a temp web server folder named by
 * WEB_SERVER_ROOT, and refuses a path that is already a site. InstalledSiteManager answers
 * registry lookups with tool paths in the test's base directory, and it is registered only when no
 * local manager is installed. NewSite runs the task while a 300 ms timer steps through the wizard
 * page by page and closes the guided configuration it opens. The timer counts each message box as
 * a refused path and moves on to the next queued path. Results are then checked in the web
 * server's files and in the tree left by the task's own discovery.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Discovery;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.LocalSiteTasks;
using Obrotro.CMI.WIExt.WIForms.GuidedConfiguration;
using Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.ConfigLibraryImpl.Management.Local;
using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The web interface 4.6 that a user installs: its registry key names the site tool beside the tests.</summary>
    public class InstalledSiteManager : LocalSiteManager46
    {
        /// <summary>
        /// Answers only the three values the site tool needs; any other value name gets null.
        /// </summary>
        protected override string GetRegistryEntry(string path, string valueName)
        {
            string tools = AppDomain.CurrentDomain.BaseDirectory;
            switch (valueName)
            {
                case "Site Tool Path": return Path.Combine(tools, "sitemgr.exe");
                case "Site Tool Class": return "com.obrotro.wi.install.SiteMgr";
                case "Common Files Location": return tools;
                default: return null;
            }
        }
    }

    /// <summary>
    /// One console is shared by the class, so the App Access node and its sites carry over between
    /// runs of New Site.
    /// </summary>
    public class NewSiteTests : IClassFixture<StartedConsole>
    {
        private readonly StartedConsole m_console;

        public NewSiteTests(StartedConsole console)
        {
            m_console = console;
        }

        private ViewTreeNode DiscoverAppAccess()
        {
            CmiFramework framework = m_console.Snapin.Framework;
            using (DiscoveryProgress dialog = new DiscoveryProgress(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework), true))
            {
                // Xvfb has no window manager to activate the dialog, which is when it starts discovering.
                dialog.Shown += delegate { typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty }); };
                dialog.ShowDialog();
            }
            return AppAccess();
        }

        /// <summary>
        /// Walks the whole discovered tree depth-first, root included, and returns the last node
        /// named App Access; Last throws if there is none.
        /// </summary>
        private ViewTreeNode AppAccess()
        {
            CmiFramework framework = m_console.Snapin.Framework;
            List<ViewTreeNode> nodes = new List<ViewTreeNode>();
            Action<ViewTreeNode> walk = null;
            walk = node => { nodes.Add(node); foreach (ViewTreeNode child in node.Children) walk(child); };
            walk(framework.DiscoveredViewTree);
            return nodes.Last(n => n.LocalisedName == "App Access");
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>Runs New Site from App Access, giving the hosting page each path in turn: a refused one gives way to the next.</summary>
        private int NewSite(ViewTreeNode appAccess, params string[] paths)
        {
            // Each message box takes the front path off the queue, so the hosting page then gets
            // the next one; a box with the queue empty makes Dequeue throw.
            Queue<string> wanted = new Queue<string>(paths);
            int refused = 0;
            bool nextOnLastPage = false;
            HashSet<Form> activated = new HashSet<Form>();
            Timer answer = new Timer();
            answer.Interval = 300;
            answer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is CtxMessageBox)
                    {
                        // After a box is closed the tick ends, so the wizard is handled on a later
                        // tick.
                        refused++;
                        wanted.Dequeue();
                        form.Close();
                        return;
                    }
                    if (form is GuideWizard)
                    {
                        form.Close();
                        return;
                    }
                    // The set makes sure each DiscoveryProgress2 form is activated by hand once
                    // only.
                    if (form.GetType().Name == "DiscoveryProgress2" && activated.Add(form))
                    {
                        typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
                    }
                }
                NewSiteWizard40 wizard = Application.OpenForms.OfType<NewSiteWizard40>().FirstOrDefault();
                // Waits while the wizard has not opened or is disabled.
                if (wizard == null || !wizard.Enabled)
                {
                    return;
                }
                // The wizard shows one page at a time: the hosting page's path box, or the progress page's check box.
                foreach (TextBox path in wizard.Controls.Find("u_iisPathTextBox", true))
                {
                    // Peek leaves the path at the front until a box refuses it.
                    path.Text = wanted.Peek();
                }
                CheckBox configureNow = wizard.Controls.Find("u_ConfigureNowCb", true).OfType<CheckBox>().FirstOrDefault();
                bool progressPage = configureNow != null;
                // Nothing is clicked while the progress page's check box is hidden.
                if (progressPage && !configureNow.Visible)
                {
                    return;
                }
                // Once the progress page has made the site, Finish (the only way on there); it opens the guided configuration, which is closed.
                nextOnLastPage |= progressPage && Find<Button>(wizard, "u_nextButton").Enabled;
                Button button = Find<Button>(wizard, progressPage ? "u_finishButton" : "u_nextButton");
                if (button.Enabled)
                {
                    // BeginInvoke defers the click until after this tick returns, so the page
                    // change runs outside the timer handler.
                    wizard.BeginInvoke(new MethodInvoker(button.PerformClick));
                }
            };
            answer.Start();
            try
            {
                ICmiTask newSite = m_console.Snapin.Tasks(appAccess).Cast<ICmiTask>().OfType<NewSiteTask>().Single();
                m_console.Snapin.RunTask(appAccess, newSite);
            }
            finally
            {
                // Stops the timer even if the task throws, so it cannot act on a later run's
                // forms.
                answer.Dispose();
            }
            Assert.False(nextOnLastPage);
            return refused;
        }

        [Fact]
        public void WebInterface_NewSiteCreatesSitesOnTheWebServer_RefusingAPathThatIsASite()
        {
            string webServer = Path.Combine(Path.GetTempPath(), "webserver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(webServer);
            File.WriteAllText(Path.Combine(webServer, "websites.txt"), "1 80 Default Web Site\n");
            Environment.SetEnvironmentVariable("WEB_SERVER_ROOT", webServer);
            // Adds the test site manager only when no version is installed, so an existing local
            // manager is kept.
            LocalDeploymentManager installed = WIManagement.GetInstance().DeploymentManager;
            if (installed.LatestVersion == null)
            {
                installed.AddLocalManager(new InstalledSiteManager());
            }
            try
            {
                ViewTreeNode appAccess = DiscoverAppAccess();
                // The first path is new, so no box is expected.
                Assert.Equal(0, NewSite(appAccess, "/Obrotro/XenApp/"));
                // The task's local discovery puts the site below App Access, with no global discovery.
                appAccess = AppAccess();
                Assert.Equal(1, appAccess.Children.Count);
                // The site's path is taken now: the hosting page refuses it, and the next path is created.
                Assert.Equal(1, NewSite(appAccess, "/Obrotro/XenApp/", "/Obrotro/Sales/"));

                // The web server holds both sites, each with the settings its creation named; discovery lists both.
                Assert.Equal(new[] { "1:/Obrotro/XenApp/", "1:/Obrotro/Sales/" },
                    File.ReadAllLines(Path.Combine(webServer, "wisites.txt")).Select(l => l.Split('\t')[0]));
                // The bootstrap file path joins the site list's leading number and the site path
                // under the web server folder.
                Assert.Contains("ConfigurationSourceType=Local", File.ReadAllLines(Path.Combine(webServer, "1/Obrotro/Sales/conf/bootstrap.conf")));
                appAccess = AppAccess();
                Assert.Equal(2, appAccess.Children.Count);
                Assert.Contains(m_console.Snapin.Tasks(appAccess).Cast<ICmiTask>(), t => t is NewSiteTask);
            }
            finally
            {
                // Cleared and removed even when an assertion fails, so later tests do not see this
                // web server.
                Environment.SetEnvironmentVariable("WEB_SERVER_ROOT", null);
                Directory.Delete(webServer, true);
            }
        }
    }
}
