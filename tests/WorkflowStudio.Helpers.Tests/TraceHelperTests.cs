/*
 * Tests TraceHelper, which sets up named trace sources with an XML file listener and writes
 * entries to them. Each test uses a source name made unique by a GUID and a temporary folder. The
 * log is read through ReadShared while the listener still holds it open. The checks cover a new
 * source's default level, raising that level by swapping the listener's filter, the entry
 * TraceEnter writes, tracing after the listener is removed, and mapping level text to filters.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Obrotro.WorkflowStudio.Helpers;
using Xunit;

namespace WorkflowStudio.Helpers.Tests
{
    public class TraceHelperTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "HelpersTests_" + Guid.NewGuid().ToString("N"));

        public TraceHelperTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// FileShare.ReadWrite is needed because the listener keeps the file open for writing. A
        /// missing file reads as empty, so DoesNotContain still works before anything is written.
        /// </summary>
        private static string ReadShared(string path)
        {
            if (!File.Exists(path)) return "";
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        [Fact]
        public void InitializedSource_LogsErrorsOnly_UntilTheListenerFilterIsUpdated()
        {
            string source = "HelpersTest" + Guid.NewGuid().ToString("N");
            TraceHelper.InitializeSource(Path.Combine(folder, "Test.svclog"), source);
            // The log file takes the base name with _0 added before the extension.
            string log = Path.Combine(folder, "Test_0.svclog");

            TraceHelper.TraceError(source, 4330, "first-folder");
            // Information is below the default Error level, so this entry is not written.
            TraceHelper.TraceInformation(source, 5056, "hidden.xoml");
            Assert.Contains("first-folder", ReadShared(log));
            Assert.DoesNotContain("hidden.xoml", ReadShared(log));

            // The file listener is addressed by the name XMLLISTENER. Giving it an Information
            // filter lets the next information entry through without creating the source again.
            TraceHelper.UpdateListenerProperties(source, "XMLLISTENER", null, null, new EventTypeFilter(SourceLevels.Information), null);
            TraceHelper.TraceInformation(source, 5056, "shown.xoml");
            Assert.Contains("shown.xoml", ReadShared(log));
        }

        /// <summary>
        /// NoInlining keeps TracedMethod as a stack frame of its own, so TraceEnter can name it as
        /// its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TracedMethod(string source, int count, string name)
        {
            TraceHelper.TraceEnter(source, count);
        }

        [Fact]
        public void TraceEnter_NamesTheCallerAndItsArguments_OnlyFromInformationLevel()
        {
            string errorSource = "HelpersTest" + Guid.NewGuid().ToString("N");
            TraceHelper.InitializeSource(Path.Combine(folder, "Error.svclog"), errorSource);
            TracedMethod(errorSource, 5, "x");
            // At the default Error level, TraceEnter writes nothing for the caller.
            Assert.DoesNotContain("TracedMethod", ReadShared(Path.Combine(folder, "Error_0.svclog")));

            string infoSource = "HelpersTest" + Guid.NewGuid().ToString("N");
            TraceHelper.InitializeSource(Path.Combine(folder, "Info.svclog"), infoSource, new EventTypeFilter(SourceLevels.Information));
            // The only argument passed, 5, goes to the first parameter, source, so count and name,
            // which got nothing, are shown as {null}.
            TracedMethod(infoSource, 5, "x");
            // Arguments are matched to the caller's parameters by position.
            Assert.Contains("Entering TraceHelperTests.TracedMethod (source=5, count={null}, name={null})",
                ReadShared(Path.Combine(folder, "Info_0.svclog")));
        }

        [Fact]
        public void TraceEnterAndExit_AfterTheFileListenerIsRemoved_DoNotThrow()
        {
            string source = "HelpersTest" + Guid.NewGuid().ToString("N");
            TraceHelper.InitializeSource(Path.Combine(folder, "Removed.svclog"), source);
            // Once the file listener is removed, tracing must still not throw; the test passes
            // simply by reaching its end.
            TraceHelper.RemoveListenerFromSource(source, "XMLLISTENER");

            TracedMethod(source, 5, "x");
            TraceHelper.TraceExit(source);
        }

        [Fact]
        public void LogLevelText_MapsToFiltersThatKeepActivityTracing()
        {
            // Level text matches without case, and ActivityTracing is added to the chosen level;
            // All already includes it.
            Assert.Equal(SourceLevels.Warning | SourceLevels.ActivityTracing, TraceHelper.ConvertLogLevelTextToFilter("warning").EventType);
            Assert.Equal(SourceLevels.All, TraceHelper.ConvertLogLevelTextToFilter("All").EventType);
            // Unknown text and empty text both give null rather than a filter.
            Assert.Null(TraceHelper.ConvertLogLevelTextToFilter("Loud"));
            Assert.Null(TraceHelper.ConvertLogLevelTextToFilter(""));
        }
    }
}
