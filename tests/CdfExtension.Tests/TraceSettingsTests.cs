/*
 * Checks TraceSettings: merging providers from another settings object, loading log and provider
 * settings from an XML file, and reading a state text from the extension's resources.
 */
using System;
using System.IO;
using Obrotro.CMI.CdfExtension.Data;
using Obrotro.CMI.CdfExtension.Resources;
using Xunit;

namespace CdfExtension.Tests
{
    public class TraceSettingsTests
    {
        /// <summary>
        /// A fixed GUID makes "ICA" in the global list and "ica" below the same provider.
        /// </summary>
        private static readonly Guid IcaGuid = new Guid("11111111-2222-3333-4444-555555555555");

        [Fact]
        public void MergeAddsOnlyUnknownProvidersAsCopies()
        {
            TraceSettings global = new TraceSettings();
            global.AddProvider(new TraceSettings.TraceProvider("ICA", IcaGuid, 0x0F, 4, true));
            global.AddProvider(new TraceSettings.TraceProvider("Printing", Guid.NewGuid(), 0x01, 1, true));

            TraceSettings settings = new TraceSettings();
            settings.AddProvider(new TraceSettings.TraceProvider("ica", IcaGuid, 0x02, 16, true));
            // Only Printing is added, so the count stays at two although both lists hold an ICA
            // provider.
            settings.MergeProvidersFromSettings(global);
            settings.ClearAllProvidersSettings();

            Assert.Equal(2, settings.TraceProviders.Count);
            // Clearing zeroes the flags of the merged list, ICA's own 0x02 included.
            Assert.Equal(0, settings.FindProvider("ICA").m_flags);
            // The global Printing still has 0x01 after the clear, so merging adds copies rather
            // than shared objects.
            Assert.Equal(0x01, global.FindProvider("Printing").m_flags);
        }

        [Fact]
        public void LoadSetsLogSettingsAndProviderFlagsFromFile()
        {
            string file = Path.GetTempFileName();
            // Flags is written in hex, so "1F" loads as 0x1F; Level is the decimal 4.
            File.WriteAllText(file, "<TraceSettings LogFileMode=\"Circular\" LogFileSize=\"200\">" +
                "<Provider Name=\"ICA\" Guid=\"" + IcaGuid + "\" Flags=\"1F\" Level=\"4\" /></TraceSettings>");
            try
            {
                TraceSettings settings = new TraceSettings();
                settings.Load(file);

                Assert.Equal(TraceSettings.LogFileModeEnum.Circular, settings.LogFileMode);
                Assert.Equal(200, settings.LogFileSize);
                Assert.Equal(0x1F, settings.FindProvider("ICA").m_flags);
                Assert.Equal(4, settings.FindProvider("ICA").m_level);
                // SettingFile keeps only the file name, without its folder.
                Assert.Equal(Path.GetFileName(file), settings.SettingFile);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void StateTextsComeFromTheExtensionsStrings()
        {
            // Strings are found by a prefix and a key; "$TraceStateRunning" gives the running
            // state's text.
            Assert.Equal("Running", Localizer.Load("CDF_CMO_TASK_", "$TraceStateRunning"));
        }
    }
}
