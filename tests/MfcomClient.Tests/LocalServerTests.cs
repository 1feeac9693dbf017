/*
 * Checks ComFactory's view of this machine's server. A real process must be listed with its name,
 * user and start time, and ended through the factory. A file type written through
 * MetaFrameFarmClass must be read back. The process test points METAFRAME_SERVERS at a new empty
 * folder, so the server has no file of its own. Its finally block kills any leftover process,
 * clears the variable and removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MetaFrameCOM;
using Obrotro.MfcomClient;
using Xunit;

namespace MfcomClient.Tests
{
    [Collection("Farm")]
    public class LocalServerTests
    {
        [Fact]
        public void ThisMachinesServer_WithoutItsFile_ListsItsProcesses_AndEndsTheOneChosen()
        {
            FarmStore.Clear();
            string servers = Path.Combine(Path.GetTempPath(), "MetaFrameServers-" + Guid.NewGuid());
            Directory.CreateDirectory(servers);
            Environment.SetEnvironmentVariable("METAFRAME_SERVERS", servers);
            // Started without the shell, so sleeper.Id is the ID of sleep itself, and the listing
            // is searched for exactly that ID.
            using (Process sleeper = Process.Start(new ProcessStartInfo("sleep", "600") { UseShellExecute = false }))
            {
                try
                {
                    var factory = new ComFactory("localhost");
                    using (var comMgr = new ComMgr())
                    {
                        // The listed process must carry the name sleep, this user's name and a
                        // creation time after 2000, which an unset time would fail.
                        IMetaFrameProcess3 listed = factory.GetServerProcesses(comMgr, Environment.MachineName).Single(p => p.ProcessID == sleeper.Id);
                        Assert.Equal(new object[] { "sleep", Environment.UserName }, new object[] { listed.ProcessName, listed.UserName });
                        Assert.True(listed.WinProcessObject3.CreationTime.Year > 2000);

                        // Terminate through the factory must end the process within five seconds.
                        factory.GetProcess(comMgr, Environment.MachineName, sleeper.Id, true).Terminate();
                        Assert.True(sleeper.WaitForExit(5000));
                    }
                }
                finally
                {
                    if (!sleeper.HasExited)
                        sleeper.Kill();
                    Environment.SetEnvironmentVariable("METAFRAME_SERVERS", null);
                    Directory.Delete(servers);
                }
            }
        }

        [Fact]
        public void TheFarmsFileTypes_AreReadThroughTheFactory()
        {
            FarmStore.Clear();
            // The type is written through MetaFrameFarmClass and read through the factory, and
            // must come back as the farm's only file type.
            var type = new MetaFrameFileTypeClass { Name2 = "txtfile", Extensions2 = new object[] { ".txt" }, Executables2 = new object[] { "notepad.exe" } };
            new MetaFrameFarmClass().UpdateFileTypesInfo(new[] { type });
            using (var comMgr = new ComMgr())
            {
                Assert.Equal("txtfile", new ComFactory("localhost").GetFileTypesForFarm(comMgr).Single().Name2);
            }
        }
    }
}
