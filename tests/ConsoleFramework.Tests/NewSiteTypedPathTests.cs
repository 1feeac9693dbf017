/*
 * Checks that a path typed into the new-site wizard after the site type changes survives moving
 * forward a page and back again. Before the wizard opens, the test builds a temporary web-server
 * folder holding a websites list, points WEB_SERVER_ROOT at it, and makes sure the deployment
 * manager has a local manager. The finally block clears the variable and deletes the folder
 * whatever the outcome.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.ConfigLibraryImpl.Management.Local;
using Xunit;

namespace ConsoleFramework.Tests
{
    public class NewSiteTypedPathTests
    {
        /// <summary>
        /// Searches the whole control tree, since searchAllChildren is true, and takes the first
        /// match. First throws when no control has the name, so a renamed control fails the test at
        /// once.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        [Fact]
        public void NewSite_APathTypedAfterTheSiteTypeChangedOutlastsNextAndBack()
        {
            string webServer = Path.Combine(Path.GetTempPath(), "webserver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(webServer);
            // The websites file holds two lines, each a number, a port and a name. It is written
            // before WEB_SERVER_ROOT is pointed at its folder.
            File.WriteAllText(Path.Combine(webServer, "websites.txt"), "1 80 Default Web Site\n2 8080 Intranet\n");
            Environment.SetEnvironmentVariable("WEB_SERVER_ROOT", webServer);
            LocalDeploymentManager installed = WIManagement.GetInstance().DeploymentManager;
            // A local manager is added only when no version is reported yet, so a second run in
            // the same process does not add another.
            if (installed.LatestVersion == null)
            {
                installed.AddLocalManager(new InstalledSiteManager());
            }
            try
            {
                using (NewSiteWizard40 wizard = new NewSiteWizard40(null))
                {
                    wizard.Show();
                    Button next = Find<Button>(wizard, "u_nextButton");
                    Button back = Find<Button>(wizard, "u_backButton");
                    next.PerformClick();
                    back.PerformClick();
                    Find<RadioButton>(wizard, "u_siteTypePNARadio").Checked = true;
                    next.PerformClick();
                    TextBox path = Find<TextBox>(wizard, "u_iisPathTextBox");
                    Assert.Equal("/Obrotro/PNAgent/", path.Text);

                    path.Text = "/Obrotro/Sales/";
                    next.PerformClick();
                    back.PerformClick();
                    Assert.Equal("/Obrotro/Sales/", Find<TextBox>(wizard, "u_iisPathTextBox").Text);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("WEB_SERVER_ROOT", null);
                Directory.Delete(webServer, true);
            }
        }
    }
}
