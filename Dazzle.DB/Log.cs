using System;
using System.Diagnostics;
using Dazzle.DB;

namespace Dazzle
{
    /// <summary>
    /// The program's entries in the Application event log (source "Dazzle"), also written to the
    /// trace. Where the event log cannot be written the trace line is all there is.
    /// </summary>
    public static class Log
    {
        private const string Source = "Dazzle";

        public static void Write(EventLogEntryType type, string message, params object[] args)
        {
            string text = args == null || args.Length == 0 ? message : string.Format(message, args);
            Tracer.Misc.Trace("EventLog {0}: {1}", type, text);
            try
            {
                EventLog.WriteEntry(Source, text, type);
            }
            catch (Exception e)
            {
                Tracer.Misc.Trace("EventLog not written: {0}", e.Message);
            }
        }
    }
}
