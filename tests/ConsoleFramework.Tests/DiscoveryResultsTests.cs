/*
 * Checks the errors that a global discovery reports for server names given to the farm extension,
 * whose servers answer from XML files in a temporary folder. Discover writes one file per server,
 * points an environment variable at the folder, sets the discovery page's server names and runs
 * the discovery progress dialog modally, collecting each reported error as message: detail. The
 * handler and the variable are removed in finally, and Dispose closes the farms found, so each
 * test starts without them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Discovery;
using Obrotro.CMI.PSE.Utils.Discovery;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The farm extension's discovery of the servers named in the wizard, over the stand-in farm of the servers' files.</summary>
    public class DiscoveryResultsTests : IClassFixture<StartedConsole>, IDisposable
    {
        private readonly StartedConsole m_console;

        public DiscoveryResultsTests(StartedConsole console)
        {
            m_console = console;
        }

        public void Dispose()
        {
            DiscoveredFarm.CloseFarms(m_console);
        }

        /// <summary>Discovers the servers, with the files written in a folder of their own; the entries reported, each as title: text.</summary>
        private List<string> Discover(IDictionary<string, string> files, params string[] serverNames)
        {
            // A new GUID-named folder on each call, so no earlier run's files are read.
            string folder = Path.Combine(Path.GetTempPath(), "MetaFrameServers-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            foreach (KeyValuePair<string, string> file in files)
            {
                // Each key is a server name and becomes that server's file name, with .xml
                // appended.
                File.WriteAllText(Path.Combine(folder, file.Key + ".xml"), file.Value);
            }
            Environment.SetEnvironmentVariable("METAFRAME_SERVERS", folder);
            m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().ConfigurationPages.OfType<DiscoveryPage>().Single().ServerNames = new ArrayList(serverNames);
            CmiFramework framework = m_console.Snapin.Framework;
            List<string> entries = new List<string>();
            // Each entry reads as the message, a colon, then the detail strings joined by spaces.
            DiscoveryErrorAddedHandler added = e => entries.Add(e.Message + ": " + string.Join(" ", e.Detail.Cast<string>()));
            framework.DiscoveryErrorAdded += added;
            try
            {
                using (DiscoveryProgress dialog = new DiscoveryProgress(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework), true))
                {
                    // Invokes the protected OnActivated once the dialog is shown, so what the
                    // dialog does on activation does not depend on its window getting focus.
                    dialog.Shown += delegate { typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty }); };
                    dialog.ShowDialog();
                }
            }
            finally
            {
                framework.DiscoveryErrorAdded -= added;
                // Cleared so that later tests see no server folder.
                Environment.SetEnvironmentVariable("METAFRAME_SERVERS", null);
            }
            return entries;
        }

        private static string Server(string version)
        {
            // Product XML with the given version; Server("3.0") gives Version='3.0'.
            return "<Server><Product ProductName='Obrotro Presentation Server' Version='" + version + "' LanguageID='1033'/></Server>";
        }

        [Fact]
        public void AServerNotInTheFarm_DoesNotAnswerAndIsSaidSoInWords_TheFarmIsFoundThroughTheOthers()
        {
            string local = SystemInformation.ComputerName;
            // NOSUCH7 has no file; SRV02 and OLD30 differ only in case from their file names.
            List<string> entries = Discover(new Dictionary<string, string> { { local, Server("4.5") }, { "srv02", Server("4.5") }, { "old30", Server("3.0") } }, "NOSUCH7", local, "SRV02", "OLD30");

            Assert.Equal(new[] { "Server NOSUCH7: The server does not answer, so the version of its farm cannot be read. Check the server's name and that it is on the network." }, entries);
            Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm = Assert.Single(m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>());
            Assert.True(farm.Servers.Contains("SRV02") && farm.Servers.Contains(local));

            // Every other result that the farm's discovery reports for a server (or, in the other console mode, under Css_) reads as words too.
            foreach (string result in new[] { "AccessDenied", "BadVersion", "CannotFindFarmServer", "ConflictingDiscovery", "NotFarm", "UnauthorizedOperation", "VersionTooLow", "Other",
                "Css_AccessDenied", "Css_CannotDetermineVersion", "Css_NotFarm", "Css_UnauthorizedOperation", "Css_VersionTooLow" })
            {
                // Each result's text, fetched by its "$"-prefixed key with a server name as
                // argument, must contain no "$".
                Assert.DoesNotContain("$", Obrotro.CMI.PSE.Core.ServiceManager.Services.ResString.Get(Obrotro.CMI.PSE.Core.ServiceManager.Resources.PSESubsystem.PSE, "$" + result, "SRV03"));
            }
        }
    }
}
