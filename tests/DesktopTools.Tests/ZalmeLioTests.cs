/*
 * Feeds raw installer UI messages to MessageProcessor and checks the events and return values it
 * produces. The private ProcessMessage method, which the external UI callback uses, is called
 * through reflection with a message type and its text. The tests cover progress counting, parsing
 * of action-start text, and message-box answers together with cancellation.
 */
using System.Collections.Generic;
using System.Reflection;
using Xunit;
using ZalmeLio.WindowsInstaller;

namespace DesktopTools.Tests
{
    /// <summary>
    /// The installer's messages as the external UI callback hands them to MessageProcessor
    /// (msi.dll itself is Windows-only, so the message text is made here).
    /// </summary>
    public class ZalmeLioMessageTests
    {
        /// <summary>
        /// Message-type values passed as the first argument to ProcessMessage, one for each message
        /// kind these tests use.
        /// </summary>
        private const int Error = 0x01000000, ActionStart = 0x08000000, Progress = 0x0A000000, Terminate = 0x0D000000;

        /// <summary>
        /// ProcessMessage is non-public, so it is found by reflection. Its int result is what the
        /// callback hands back to the installer.
        /// </summary>
        private static int Process(MessageProcessor p, int type, string message)
        {
            MethodInfo m = typeof(MessageProcessor).GetMethod("ProcessMessage", BindingFlags.Instance | BindingFlags.NonPublic);
            return (int)m.Invoke(p, new object[] { type, message });
        }

        [Fact]
        public void ProgressCountsForwardAndBackwardFromReset()
        {
            MessageProcessor p = new MessageProcessor();
            List<string> seen = new List<string>();
            p.Progress += (s, e) => seen.Add(e.Value + "/" + e.Total);

            // In field 1, 0 resets the count, 2 moves the value by field 2 and 3 adds field 2 to
            // the total. Field 3 of a reset set to 1 makes counting go backward. Trace: reset to
            // 0/1000, step to 250/1000, total grows to 250/1500, backward reset to 1000/1000, then
            // a step of 100 gives 900/1000.
            Process(p, Progress, "1: 0 2: 1000 3: 0 4: 0");
            Process(p, Progress, "1: 2 2: 250");
            Process(p, Progress, "1: 3 2: 500");
            Process(p, Progress, "1: 0 2: 1000 3: 1 4: 0");
            Process(p, Progress, "1: 2 2: 100");

            Assert.Equal(new[] { "0/1000", "250/1000", "250/1500", "1000/1000", "900/1000" }, seen);
        }

        [Fact]
        public void ActionStartIsSplitIntoTimeNameAndDescription()
        {
            MessageProcessor p = new MessageProcessor();
            InstallerActionStartEventArgs got = null;
            p.ActionStart += (s, e) => got = e;

            // The text after "Action " is split into a start time, a name that ends at the first
            // ". ", and a description. The minute 30 is taken from the "12:30:05" part.
            Process(p, ActionStart, "Action 12:30:05: RemoveFiles. Removing files");

            Assert.Equal("RemoveFiles", got.Name);
            Assert.Equal("Removing files", got.Description);
            Assert.Equal(30, got.StartTime.Minute);
        }

        [Fact]
        public void MessageBoxAnswerIsReturnedUntilCancelThenTerminateClearsCancel()
        {
            MessageProcessor p = new MessageProcessor();
            p.MessageBox += (s, e) => e.Result = InstallMessageBoxResult.Retry;

            // While not cancelled, the handler's Retry answer is turned into 4 and returned.
            Assert.Equal(4, Process(p, Error, "Disk full"));
            p.CancellationPending = true;
            // Once cancellation is pending, the answer is ignored and 2 is returned.
            Assert.Equal(2, Process(p, Error, "Disk full"));
            // Terminate also returns 2 while a cancel is pending, and it clears the flag so the
            // next install starts uncancelled.
            Assert.Equal(2, Process(p, Terminate, null));
            Assert.False(p.CancellationPending);
        }
    }
}
