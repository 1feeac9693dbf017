/*
 * Checks that a Trace built from a TraceModule subclass names its TraceSource after the key in the
 * module's TracingModule attribute. It also checks that the source's switch level alone decides
 * which calls reach the listener.
 */
using System.Diagnostics;
using System.IO;
using Obrotro.Diagnostics;
using Xunit;

namespace Console.Tests
{
    // A module's trace goes through its trace source; the source's level decides what is written.
    public class TraceTests
    {
        /// <summary>
        /// The first attribute argument is the key that the test expects as the source name.
        /// </summary>
        [TracingModule("Console_Tests_Module", "1B0C8A64-6E0F-4C51-9D3E-2A7F3C1D9B10")]
        private sealed class TestTraceModule : TraceModule
        {
        }

        [Fact]
        public void WritesUnderModuleKeyOnlyWhatTheSourceLevelAllows()
        {
            Obrotro.Diagnostics.Trace trace = new Obrotro.Diagnostics.Trace(typeof(TestTraceModule));
            StringWriter output = new StringWriter();
            // Clearing the default listeners and adding one over a StringWriter captures exactly
            // what the source emits.
            trace.Source.Listeners.Clear();
            trace.Source.Listeners.Add(new TextWriterTraceListener(output));
            // At Information, error and information events pass, while TraceMsg9's detail and a
            // passing Assert are expected to leave nothing in the text.
            trace.Source.Switch.Level = SourceLevels.Information;

            trace.TraceErr("disk {0} failed", "C:");
            trace.LogInfoMsg("farm {0} found", "F1");
            trace.TraceMsg9("detail not wanted");
            trace.Assert(true, "holds");
            // Flushes the listener so the StringWriter holds every write before it is read.
            trace.Source.Flush();

            string text = output.ToString();
            Assert.Equal("Console_Tests_Module", trace.Source.Name);
            Assert.Contains("Error: disk C: failed", text);
            Assert.Contains("Information: farm F1 found", text);
            Assert.DoesNotContain("detail not wanted", text);
            Assert.DoesNotContain("holds", text);
        }
    }
}
