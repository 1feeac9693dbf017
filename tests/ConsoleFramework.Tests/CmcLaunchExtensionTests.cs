/*
 * Tests the launch snap-in against a RecordingFramework. Constructing the snap-in registers an
 * Extension, which the tests take from the framework and initialise, with or without a persisted
 * stream. They cover saving and restoring the recent-server list, unregistering on Dispose,
 * feature discovery that completes at once, how the launch form filters that list by farm, and the
 * legacy tool's type check and strings. A small extension method turns a StringCollection into an
 * array for comparisons.
 */
using System;
using System.IO;
using System.Linq;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CMCLaunchExtension;
using Xunit;

namespace ConsoleFramework.Tests
{
    public class CmcLaunchExtensionTests
    {
        /// <summary>The snap-in as MMC starts it: MMC hands it the console's object.</summary>
        internal sealed class StartedSnapin : CMCLaunchExt
        {
            public StartedSnapin(ICmiFramework framework)
            {
                InitialiseExtension(framework);
            }
        }

        /// <summary>
        /// Minimal ICboType whose name and localised name are both the constructor's string.
        /// </summary>
        private sealed class CboType : ICboType
        {
            private readonly string m_name;
            public CboType(string name) { m_name = name; }
            public string Name { get { return m_name; } }
            public string LocalisedName { get { return m_name; } }
            public bool IsCollection { get { return false; } }
            public CollectionOfICmiTask Tasks { get { return null; } }
            public Type Type { get { return null; } }
        }

        /// <summary>
        /// Constructing the snap-in registers the extension. IsType fails unless the registered
        /// object is an Extension, which is then initialised from persisted; null stands for a
        /// first session.
        /// </summary>
        private static Extension Start(RecordingFramework framework, Stream persisted)
        {
            new StartedSnapin(framework);
            Extension extension = Assert.IsType<Extension>(framework.Registered);
            extension.Initialise(framework, persisted);
            return extension;
        }

        [Fact]
        public void Snapin_RegistersItsExtension_WhichKeepsItsRecentServersAcrossSessions()
        {
            RecordingFramework framework = new RecordingFramework();
            Extension extension = Start(framework, null);
            Assert.Empty(extension.RecentServers);
            extension.RecentServers.Add("FARM1:SERVER1");

            // SavePersistentState writes to the stream; rewinding it to 0 lets the second Start
            // read it from the beginning.
            MemoryStream saved = new MemoryStream();
            Assert.True(extension.SavePersistentState(saved));
            saved.Position = 0;

            Extension restored = Start(new RecordingFramework(), saved);
            Assert.Equal(new[] { "FARM1:SERVER1" }, restored.RecentServers.ToArray());
            // Data saved by this same extension should not be reported as upgraded.
            Assert.False(restored.DeserializedDataUpgraded);
        }

        [Fact]
        public void Snapin_Dispose_UnregistersTheExtension()
        {
            RecordingFramework framework = new RecordingFramework();
            StartedSnapin snapin = new StartedSnapin(framework);
            ((Extension)framework.Registered).Initialise(framework, null);

            // Dispose must hand back to the framework the very instance it registered.
            snapin.Dispose();

            Assert.Same(framework.Registered, framework.Unregistered);
        }

        [Fact]
        public void FeatureDiscovery_CompletesAtOnceWithoutErrors()
        {
            Extension extension = Start(new RecordingFramework(), null);
            // These start opposite to the expected values, so the asserts prove the callback ran.
            int errorLevel = -1;
            bool cancelled = true;

            // The third argument is the completion callback, which receives an error level and a
            // cancelled flag. The asserts follow at once, so the callback must have run before
            // StartFeatureDiscovery returned.
            Assert.True(extension.StartFeatureDiscovery(null, null, delegate(int level, bool c) { errorLevel = level; cancelled = c; }, null, null));
            Assert.Equal(0, errorLevel);
            Assert.False(cancelled);
        }

        [Fact]
        public void LaunchForm_OffersTheRecentServersOfTheFarmOnly()
        {
            Extension extension = Start(new RecordingFramework(), null);
            // Entries take the form FARM:SERVER. FARM2 is left out, farm1 matches FARM1 despite
            // its case, and an empty farm part matches any farm.
            extension.RecentServers.Add("FARM2:OTHER");
            extension.RecentServers.Add("farm1:SRV1");
            extension.RecentServers.Add(":ANYFARM");

            using (CMCLaunchForm form = new CMCLaunchForm(extension, "FARM1", null))
            {
                System.Windows.Forms.ComboBox servers = (System.Windows.Forms.ComboBox)form.Controls["ServerComboBox"];
                // Only the server part is shown, in list order, and the first entry becomes the
                // text, which enables OK.
                Assert.Equal(new object[] { "SRV1", "ANYFARM" }, servers.Items.Cast<object>());
                Assert.Equal("SRV1", servers.Text);
                Assert.True(form.Controls["okButton"].Enabled);
            }

            // With no recent servers there is nothing to pick, so OK stays disabled.
            using (CMCLaunchForm form = new CMCLaunchForm(Start(new RecordingFramework(), null), "FARM1", null))
            {
                Assert.False(form.Controls["okButton"].Enabled);
            }
        }

        [Fact]
        public void LegacyTool_IsRelatedOnlyToFarmObjectTypes_AndReadsItsStrings()
        {
            // SERVER with APPFOLDER counts as related, while SERVER with LICSRVR does not.
            CMC tool = new CMC(Start(new RecordingFramework(), null));
            CollectionOfICboType related = new CollectionOfICboType();
            related.Add(new CboType("SERVER"));
            related.Add(new CboType("APPFOLDER"));
            CollectionOfICboType mixed = new CollectionOfICboType();
            mixed.Add(new CboType("SERVER"));
            mixed.Add(new CboType("LICSRVR"));

            Assert.True(tool.IsRelated(related));
            Assert.False(tool.IsRelated(mixed));
            // The names must not still contain the text "(string", which would show that a string
            // was not read.
            Assert.DoesNotContain("(string", tool.LocalisedName);
            Assert.DoesNotContain("(string", tool.MenuLocationLocalisedName);
        }
    }

    internal static class StringCollectionExtensions
    {
        /// <summary>
        /// Copies the collection into a new array of the same length in the same order, so
        /// Assert.Equal can compare it with a string array.
        /// </summary>
        public static string[] ToArray(this System.Collections.Specialized.StringCollection strings)
        {
            string[] array = new string[strings.Count];
            strings.CopyTo(array, 0);
            return array;
        }
    }
}
