/*
 * Checks that the farm's session count is read from server files in a folder named by an
 * environment variable. The one file is named after this machine and lists two sessions, so the
 * count is 2. The finally block clears the variable and deletes the temporary folder, so no later
 * test reads them.
 */
using System;
using System.IO;
using Obrotro.CpsSdk;
using Xunit;

namespace CpsSdk.Tests
{
    public class FarmSessionCountTests
    {
        [Fact]
        public void TheFarmsSessionCount_IsTheTotalOfItsServers()
        {
            // This machine's file, with two users logged on when it joined the farm.
            string servers = Path.Combine(Path.GetTempPath(), "MetaFrameServers-" + Guid.NewGuid());
            Directory.CreateDirectory(servers);
            File.WriteAllText(Path.Combine(servers, Environment.MachineName + ".xml"),
                "<Server><Session UserName='alice' AppName='Notepad' ClientName='PC01'/><Session UserName='bob' AppName='Notepad' ClientName='PC02'/></Server>");
            // Set before the connection is created and opened, and cleared only after it is
            // disposed.
            Environment.SetEnvironmentVariable("METAFRAME_SERVERS", servers);
            try
            {
                using (FarmConnection connection = new FarmConnection())
                {
                    connection.OpenLocal();
                    Assert.Equal(2, connection.GetFarm().QuerySessionCount());
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("METAFRAME_SERVERS", null);
                Directory.Delete(servers, true);
            }
        }
    }
}
