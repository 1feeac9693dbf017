namespace Dazzle.AppMonitor.Helper
{
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using Dazzle.DB;

    /// <summary>
    /// Watches the main window's thread: a background thread asks it every PollInterval to note
    /// the time; when it has not answered for HangLimit the program is ended and Main starts it
    /// again (ForcedRestart).
    /// </summary>
    internal static class Watchdog
    {
        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(30);
        private static readonly TimeSpan HangLimit = TimeSpan.FromMinutes(5);
        private static DateTime lastAnswer;
        private static Thread thread;

        internal static bool ForcedRestart { get; private set; }

        internal static void Start()
        {
            lastAnswer = DateTime.Now;
            thread = new Thread(Watch) { IsBackground = true, Name = "Watchdog" };
            thread.Start();
        }

        private static void Watch()
        {
            while (true)
            {
                Thread.Sleep(PollInterval);
                Form form = Program.mainForm;
                if (form == null || !form.IsHandleCreated)
                {
                    lastAnswer = DateTime.Now;
                    continue;
                }

                try
                {
                    form.BeginInvoke((Action)(() => lastAnswer = DateTime.Now));
                }
                catch (Exception e)
                {
                    Tracer.Misc.UninterestingError(e, "Watchdog poll");
                }

                if (DateTime.Now - lastAnswer > HangLimit)
                {
                    Tracer.Misc.Error("Main window has not answered since {0}: restart", lastAnswer);
                    ForcedRestart = true;
                    Application.Exit();
                    return;
                }
            }
        }
    }
}
