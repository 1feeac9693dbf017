using System;
using System.IO;
using MetaFrameCOM;
using Obrotro.MfcomClient;
using Xunit;

namespace MfcomClient.Tests
{
    public class LocalServerTests
    {
        [Fact]
        public void ThisMachinesServer_WithoutItsFile_ListsItsProcesses()
        {
            FarmStore.Clear();
            string servers = Path.Combine(Path.GetTempPath(), "MetaFrameServers-" + Guid.NewGuid());
            Directory.CreateDirectory(servers);
            Environment.SetEnvironmentVariable("METAFRAME_SERVERS", servers);
            try
            {
                using (var comMgr = new ComMgr())
                {
                    Assert.Empty(new ComFactory("localhost").GetServerProcesses(comMgr, Environment.MachineName));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("METAFRAME_SERVERS", null);
                Directory.Delete(servers);
            }
        }
    }
}
