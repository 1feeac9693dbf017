/*
 * Tests the licensing snap-in against recording frameworks instead of a real console. Start builds
 * the snap-in on a framework that also implements the third console contract, takes the Extension
 * the snap-in registered with it, and initialises it from an optional saved stream. Together these
 * show that the extension is registered only when that contract is present, and that license
 * server shortcuts survive a save and a restore. The Add form test checks when OK becomes enabled
 * for the server-name and web-address choices. The assembly attribute makes every test class in
 * this assembly run one at a time.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.LicensingExtension;
using Obrotro.CMI.LicensingExtension.Ceos.Ceo1;
using Xunit;
using LicenseServerCmo = Obrotro.CMI.LicensingExtension.CmoTypes.LicenseServer.Cmo;

// Mono's WinForms (and its font lookup) is not safe on several threads at once: the forms of these tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConsoleFramework.Tests
{
    public class LicensingExtensionTests
    {
        /// <summary>
        /// Adds the third console contract to RecordingFramework with members that do nothing or
        /// return empty or null results, so the snap-in sees that contract.
        /// </summary>
        private sealed class RecordingFramework3 : RecordingFramework, ICmiFramework3
        {
            public void AddDiscoveryError(string message, ErrorType errorType) { }
            public void AddDiscoveryError(string message, string details, ErrorType errorType) { }
            public void AddDiscoveryError(string message, StringCollection details, ErrorType errorType) { }
            public void DiscoverCmoTree(StringCollection path) { }
            public CollectionOfIAlertPrototype AllAvailableAlerts(IAlertScope alertScope) { return new CollectionOfIAlertPrototype(); }
            public CollectionOfILegacyTool LegacyTools { get { return new CollectionOfILegacyTool(); } }
            public event EventHandler InitialisationCompleted { add { } remove { } }
            public event ActiveContentAddedEventHandler ActiveContentAdded { add { } remove { } }
            public event EventHandler<PrefetchEventArgs> PrefetchCMOs { add { } remove { } }
            public ISynchronizeInvoke UIThreadInvoker { get { return null; } }
            public ICollection GetServices(Type serviceType) { return new ArrayList(); }
            public CmoTreeNode GetCmoTreeNodeForPath(StringCollection path, string productGuid) { return null; }
            public void NavigateToPath(StringCollection path, ICmiTask task) { }
            public void RefreshView(ICmo cmo, ICmiTask viewTask) { }
            public ICmo SelectSingleObject(ICmiExtension extension, object context, CmoTreeNode root, CollectionOfICboType selectableTypes, CollectionOfICmo excluded) { return null; }
            public bool SelectDiscoveredCmos(object frameworkContext, ISelectedObject scope, Collection<string> cmoTypeNames, Collection<ISelectedObject> selection) { return false; }
            public Collection<ISelectedObject> GatherSelectionCandidates(Collection<string> cmoTypeNames) { return new Collection<ISelectedObject>(); }
            /// <summary>
            /// Both selection methods return the selection they were given, unchanged.
            /// </summary>
            public Collection<ISelectedObject> ExpandSelection(Collection<ISelectedObject> selection, Collection<string> cmoTypeNames, bool nodesInTree) { return selection; }
            public Collection<ISelectedObject> RefreshSelection(Collection<ISelectedObject> selection, Collection<string> cmoTypeNames) { return selection; }
            public object GetService(Type serviceType) { return null; }
        }

        /// <summary>The snap-in as MMC starts it: MMC hands it the console's object.</summary>
        private sealed class StartedSnapin : LicensingExtension
        {
            public StartedSnapin(ICmiFramework framework)
            {
                // Hands the framework to the snap-in as MMC would, which is where the snap-in
                // decides whether to register an extension.
                InitialiseExtension(framework);
            }
        }

        private static Extension Start(RecordingFramework3 framework, Stream persisted)
        {
            new StartedSnapin(framework);
            // The snap-in must have registered exactly an Extension with the framework.
            Extension extension = Assert.IsType<Extension>(framework.Registered);
            // A null stream starts with no saved state. A saved stream restores it.
            extension.Initialise(framework, persisted);
            return extension;
        }

        [Fact]
        public void Snapin_RegistersItsExtension_WhichKeepsItsLicenseServerShortcutsAcrossSessions()
        {
            Extension extension = Start(new RecordingFramework3(), null);
            Assert.Empty(extension.LicenseServers);
            // The first console-extension object is expected to be the licensing Ceo, which the
            // Add form test also relies on.
            Assert.IsType<Ceo>(extension.CeoCollection[0]);
            extension.LicenseServers.Add(new LicenseServerCmo("LS01", "http://LS01/lmc/index.jsp"));

            MemoryStream saved = new MemoryStream();
            Assert.True(extension.SavePersistentState(saved));
            // The stream is rewound so the restored extension reads from its start.
            saved.Position = 0;

            Extension restored = Start(new RecordingFramework3(), saved);
            LicenseServerCmo server = Assert.IsType<LicenseServerCmo>(Assert.Single(restored.LicenseServers));
            Assert.Equal("LS01", server.Name);
            // The identifier is rebuilt as the "LICSRVR:" type prefix followed by the saved
            // address.
            Assert.Equal("LICSRVR:http://LS01/lmc/index.jsp", server.GlobalObjectIdentifier);
            Assert.Equal("LICSRVR", server.CboType.Name);
        }

        [Fact]
        public void Snapin_ThatIsNotHandedTheThirdConsoleContract_StartsNoExtension()
        {
            // A plain RecordingFramework lacks the third contract, so no extension should be
            // registered.
            RecordingFramework framework = new RecordingFramework();
            new StartedSnapin(framework);
            Assert.Null(framework.Registered);
        }

        [Fact]
        public void AddForm_OkNeedsAServerNameOrAWebAddressWithAHost()
        {
            Extension extension = Start(new RecordingFramework3(), null);
            using (AddLicenseServerForm form = new AddLicenseServerForm(extension, (Ceo)extension.CeoCollection[0]))
            {
                Control ok = form.Controls["okButton"];
                RadioButton byServer = (RadioButton)form.Controls["serverRadioButton"];
                RadioButton byUrl = (RadioButton)form.Controls["urlRadioButton"];
                Control server = form.Controls["serverComboBox"];
                Control url = form.Controls["urlComboBox"];

                // With no server name typed, OK starts disabled.
                Assert.False(ok.Enabled);
                server.Text = "LS01";
                Assert.True(ok.Enabled);

                // Choosing the address option clears the server option, so the address alone now
                // decides whether OK is enabled.
                byUrl.Checked = true;
                Assert.False(byServer.Checked);
                // A scheme without a host is refused, an https address with a host is accepted,
                // and an ftp address is refused.
                url.Text = "https://";
                Assert.False(ok.Enabled);
                url.Text = "https://LS01";
                Assert.True(ok.Enabled);
                url.Text = "ftp://LS01";
                Assert.False(ok.Enabled);
            }
        }
    }
}
