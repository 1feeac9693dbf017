using System;
using System.IO;
using System.Linq;
using Obrotro.CMI.CdfExtension;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.Data;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Types;
using Xunit;

namespace CdfExtension.Tests
{
    public class TraceSessionTests
    {
        private static TraceSettings NoneTraced()
        {
            TraceSettings settings = new TraceSettings();
            settings.MergeProvidersFromSettings(TraceSettings.GlobalTraceProviders);
            settings.ClearAllProvidersSettings();
            return settings;
        }

        [Fact]
        public void ASessionStartedWithTwoRegisteredProvidersRunsWithThemUntilStoppedOnce()
        {
            // This machine's trace service, as the extension creates it, with three providers registered.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.WriteAllLines(Path.Combine(folder, Environment.MachineName + ".txt"),
                new[] { Guid.NewGuid() + " ICA Protocol", Guid.NewGuid() + " Printing", Guid.NewGuid() + " Session Manager" });
            Environment.SetEnvironmentVariable("CDF_TRACE_PROVIDERS", folder);
            CmiFramework framework = new CmiFramework();
            new Obrotro.CMI.CdfExtension.CdfExtension().Initialise(framework);
            Extension extension = framework.ExtensionList.Cast<ExtensionInfo>().Select(i => i.Extension).OfType<Extension>().Single();
            ServerCmo server = new ServerCmo(Environment.MachineName, "SERVER", Guid.NewGuid().ToString(), extension);
            server.InitializeCDFCom();

            TraceSettings settings = NoneTraced();
            settings.FindProvider("ICA Protocol").m_flags = 0x0F;
            settings.FindProvider("Printing").m_flags = 0x01;
            Assert.True(server.StartTraceSessionUsingSetting(settings), server.COMErrorString);
            Assert.True(server.UpdateSessionStatus());
            TraceSettings running = NoneTraced();
            Assert.True(server.CopyProviderSettingForCurrentSession(running));

            Assert.Equal("Running", server.TraceSessionStatus);
            Assert.Equal(new[] { 0x0F, 0x01, 0 }, new[] { "ICA Protocol", "Printing", "Session Manager" }.Select(n => running.FindProvider(n).m_flags));
            Assert.True(server.StopRunningSession());
            Assert.False(server.StopRunningSession());
            Assert.Equal("The trace session is not running.", server.COMErrorString);
        }
    }
}
