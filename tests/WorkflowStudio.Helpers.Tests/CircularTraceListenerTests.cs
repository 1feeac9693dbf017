/*
 * Tests CircularTraceListener, which writes trace entries into a fixed number of files named by
 * adding an index to the given base name. Each test makes a new listener the only listener of a
 * fresh TraceSource and writes its entries. It then closes the source before reading the files
 * from a temporary folder, which Dispose deletes.
 */
using System;
using System.Diagnostics;
using System.IO;
using Obrotro.WorkflowStudio.Helpers;
using Xunit;

namespace WorkflowStudio.Helpers.Tests
{
    public class CircularTraceListenerTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, so the tests never see each other's files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "HelpersRing_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // An IOException is swallowed, so a file still held open cannot fail a test that has
            // already run.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private static TraceSource NewSource(CircularTraceListener listener)
        {
            // A unique name keeps this source and its listener list apart from other sources made
            // in the same process.
            TraceSource source = new TraceSource("Ring" + Guid.NewGuid().ToString("N"), SourceLevels.All);
            // Clearing first removes the default listener, so entries go only to the ring.
            source.Listeners.Clear();
            source.Listeners.Add(listener);
            return source;
        }

        [Fact]
        public void WhenTheRingIsFull_TheOldestEntriesAreOverwrittenAndTheLatestKept()
        {
            string padding = new string('x', 1000);
            // The limit is two files, which are named Ring_0 and Ring_1 after the base name.
            CircularTraceListener listener = new CircularTraceListener(Path.Combine(folder, "Ring.svclog"), 2);
            TraceSource source = NewSource(listener);

            source.TraceEvent(TraceEventType.Error, 1, "first-entry");
            // Two files of 1 MB each hold about 2000 of these entries; 3000 wrap the ring.
            for (int i = 0; i < 3000; i++)
            {
                source.TraceEvent(TraceEventType.Error, 2, padding);
            }
            source.TraceEvent(TraceEventType.Error, 3, "last-entry");
            // Close flushes and releases the files before they are read.
            source.Close();

            string[] files = Directory.GetFiles(folder);
            Assert.Equal(2, files.Length);
            string all = File.ReadAllText(Path.Combine(folder, "Ring_0.svclog")) + File.ReadAllText(Path.Combine(folder, "Ring_1.svclog"));
            // The first entry is gone because later entries have overwritten its file.
            Assert.DoesNotContain("first-entry", all);
            // The newest entry survives in whichever of the two files was written last.
            Assert.Contains("last-entry", all);
        }

        [Fact]
        public void ANewListener_ContinuesTheNewestFileOfTheRing()
        {
            string name = Path.Combine(folder, "Again.svclog");
            TraceSource first = NewSource(new CircularTraceListener(name, 3));
            first.TraceEvent(TraceEventType.Error, 1, "before-restart");
            first.Close();

            TraceSource second = NewSource(new CircularTraceListener(name, 3));
            second.TraceEvent(TraceEventType.Error, 1, "after-restart");
            second.Close();

            string text = File.ReadAllText(Path.Combine(folder, "Again_0.svclog"));
            Assert.Contains("before-restart", text);
            Assert.Contains("after-restart", text);
            // The second listener added to Again_0 rather than starting Again_1, so only one file
            // exists.
            Assert.Single(Directory.GetFiles(folder));
        }
    }
}
