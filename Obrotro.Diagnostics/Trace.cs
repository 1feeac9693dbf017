/*
 * Writes a module's diagnostic records through a System.Diagnostics.TraceSource shared by every
 * Trace made for the same module key. The constructor finds or creates that source in a static
 * table. Every trace method maps its category and severity to a TraceEventType and asks the
 * source's switch whether that type is on; only then does it format and write the record. The
 * severity number also becomes the event id, so listeners can tell Urgent (1) from Insignificant
 * (9) within one event type. Formatting uses the invariant culture and happens only when arguments
 * are given.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;

namespace Obrotro.Diagnostics
{
    /// <summary>
    /// How much a trace record matters, from Critical (0) to Insignificant (9). A numbered trace
    /// method (TraceMsg1 to TraceMsg9 and the like) writes at the severity of its number.
    /// </summary>
    public enum Severity
    {
        /// <summary>
        /// The numbered methods cast 1 to 9 to these members, and GetEventType compares against
        /// Important. The order and the implicit values 0 to 9 must therefore stay as they are.
        /// </summary>
        Critical,
        Urgent,
        Significant,
        Important,
        ImportantDetailed,
        Informational,
        InformationalDetailed,
        Notable,
        NotableDetailed,
        Insignificant
    }

    /// <summary>
    /// Writes the trace of one module through a System.Diagnostics.TraceSource named by the
    /// module's key, so the application's configuration (system.diagnostics sources and switches)
    /// decides what is written and where. Without configuration, warnings and errors are written.
    /// </summary>
    public class Trace
    {
        /// <summary>What a trace record is about.</summary>
        public enum Category
        {
            /// <summary>
            /// Error gives Critical or Error events, and Warning always gives Warning. Enter and
            /// Private always fall to Verbose, as does Information less important than Important.
            /// </summary>
            Error,
            Warning,
            Information,
            Enter,
            Private
        }

        /// <summary>
        /// Shared by all instances and keyed by module key, so several Trace objects of one module
        /// write to one TraceSource with one switch.
        /// </summary>
        private static readonly Hashtable s_sources = new Hashtable();
        /// <summary>
        /// Set once in the constructor, and the same object for every instance with the same module
        /// key.
        /// </summary>
        private readonly TraceSource m_source;

        public Trace(Type traceModuleType)
        {
            // Lookup and creation happen in one locked step, so two threads making the first Trace
            // of a module cannot create two sources.
            string key = TraceModule.GetModuleKey(traceModuleType);
            lock (s_sources)
            {
                m_source = (TraceSource)s_sources[key];
                if (m_source == null)
                {
                    // Warning is the level used when no configuration names this source; a switch
                    // configured for the key replaces it.
                    m_source = new TraceSource(key, SourceLevels.Warning);
                    s_sources[key] = m_source;
                }
            }
        }

        /// <summary>The trace source this module writes to.</summary>
        public TraceSource Source
        {
            get { return m_source; }
        }

        /// <summary>
        /// The event type a record of the category and severity is written as: errors are
        /// Critical or Error, information up to Important is Information, the rest Verbose.
        /// </summary>
        public static TraceEventType GetEventType(Category category, Severity severity)
        {
            // Examples: (Error, Critical) gives Critical, (Error, Urgent) gives Error, and
            // (Warning, any severity) gives Warning. (Information, Significant) gives Information
            // and (Information, ImportantDetailed) gives Verbose. Enter or Private give Verbose at
            // any severity.
            switch (category)
            {
                case Category.Error:
                    return severity == Severity.Critical ? TraceEventType.Critical : TraceEventType.Error;
                case Category.Warning:
                    return TraceEventType.Warning;
                case Category.Information:
                    // Important has the value 3, so severities 0 to 3 stay Information and 4 to 9
                    // become Verbose.
                    return severity <= Severity.Important ? TraceEventType.Information : TraceEventType.Verbose;
                default:
                    return TraceEventType.Verbose;
            }
        }

        /// <summary>Whether a record of the category and severity would be written.</summary>
        protected bool IsEnabled(Category category, Severity severity)
        {
            // Checks the switch before any formatting is done, so a disabled record costs only
            // this test.
            return m_source.Switch.ShouldTrace(GetEventType(category, severity));
        }

        /// <summary>Writes the record, formatted with the arguments when there are any.</summary>
        protected void RecordTrace(Category category, Severity severity, string format, params object[] args)
        {
            // A message with no arguments, or a null array, is written as given, so braces in it
            // are not parsed. With arguments, a format that does not match them makes
            // string.Format throw FormatException.
            string message = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            // The severity's number becomes the event id, and the text is the category name, a
            // colon and the message, e.g. Error: disk full. TraceEvent checks the switch again, so
            // a direct call from a derived class still follows the configuration.
            m_source.TraceEvent(GetEventType(category, severity), (int)severity, "{0}: {1}", category, message);
        }

        private void Write(Category category, Severity severity, string format, object[] args)
        {
            // Every public method goes through here, so nothing is formatted unless the switch
            // would write it.
            if (IsEnabled(category, severity))
            {
                RecordTrace(category, severity, format, args);
            }
        }

        /// <summary>Records a failed assertion as an error; a true condition writes nothing.</summary>
        public void Assert(bool condition, string message) { if (!condition) Write(Category.Error, Severity.Urgent, "Assertion failed: " + message, null); }
        /// <summary>
        /// The prefix is added before formatting; it has no braces, so argument indices in the
        /// caller's format still line up. Failed assertions are Error records at Urgent, hence
        /// Error events, which pass the default Warning level.
        /// </summary>
        public void Assert(bool condition, string format, object arg) { if (!condition) Write(Category.Error, Severity.Urgent, "Assertion failed: " + format, new object[] { arg }); }
        /// <summary>
        /// A params call with no extra arguments passes an empty array, so the format is then
        /// written unformatted, like a plain message.
        /// </summary>
        public void Assert(bool condition, string format, params object[] args) { if (!condition) Write(Category.Error, Severity.Urgent, "Assertion failed: " + format, args); }
        public void Assert(bool condition, string format, object arg1, object arg2) { if (!condition) Write(Category.Error, Severity.Urgent, "Assertion failed: " + format, new object[] { arg1, arg2 }); }

        /// <summary>
        /// Enter records are always Verbose events, so entry and exit traces appear only where the
        /// module's switch allows Verbose.
        /// </summary>
        public void TraceEntryExit(string message) { Write(Category.Enter, Severity.Informational, message, null); }
        /// <summary>
        /// The one- and two-argument forms pack their arguments into an array themselves; from
        /// there the path is the same as the params form.
        /// </summary>
        public void TraceEntryExit(string format, object arg) { Write(Category.Enter, Severity.Informational, format, new object[] { arg }); }
        public void TraceEntryExit(string format, params object[] args) { Write(Category.Enter, Severity.Informational, format, args); }
        public void TraceEntryExit(string format, object arg1, object arg2) { Write(Category.Enter, Severity.Informational, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// The numbered forms differ only in severity, which sets the event id. TraceEntryExit5
        /// writes exactly what TraceEntryExit writes, since Informational is 5.
        /// </summary>
        public void TraceEntryExit5(string message) { Write(Category.Enter, (Severity)5, message, null); }
        public void TraceEntryExit5(string format, object arg) { Write(Category.Enter, (Severity)5, format, new object[] { arg }); }
        public void TraceEntryExit5(string format, params object[] args) { Write(Category.Enter, (Severity)5, format, args); }
        public void TraceEntryExit5(string format, object arg1, object arg2) { Write(Category.Enter, (Severity)5, format, new object[] { arg1, arg2 }); }
        public void TraceEntryExit6(string message) { Write(Category.Enter, (Severity)6, message, null); }
        public void TraceEntryExit6(string format, object arg) { Write(Category.Enter, (Severity)6, format, new object[] { arg }); }
        public void TraceEntryExit6(string format, params object[] args) { Write(Category.Enter, (Severity)6, format, args); }
        public void TraceEntryExit6(string format, object arg1, object arg2) { Write(Category.Enter, (Severity)6, format, new object[] { arg1, arg2 }); }
        public void TraceEntryExit7(string message) { Write(Category.Enter, (Severity)7, message, null); }
        public void TraceEntryExit7(string format, object arg) { Write(Category.Enter, (Severity)7, format, new object[] { arg }); }
        public void TraceEntryExit7(string format, params object[] args) { Write(Category.Enter, (Severity)7, format, args); }
        public void TraceEntryExit7(string format, object arg1, object arg2) { Write(Category.Enter, (Severity)7, format, new object[] { arg1, arg2 }); }
        public void TraceEntryExit8(string message) { Write(Category.Enter, (Severity)8, message, null); }
        public void TraceEntryExit8(string format, object arg) { Write(Category.Enter, (Severity)8, format, new object[] { arg }); }
        public void TraceEntryExit8(string format, params object[] args) { Write(Category.Enter, (Severity)8, format, args); }
        public void TraceEntryExit8(string format, object arg1, object arg2) { Write(Category.Enter, (Severity)8, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// At 9 (Insignificant) the record is still a Verbose event; only its event id marks it as
        /// the least important.
        /// </summary>
        public void TraceEntryExit9(string message) { Write(Category.Enter, (Severity)9, message, null); }
        public void TraceEntryExit9(string format, object arg) { Write(Category.Enter, (Severity)9, format, new object[] { arg }); }
        public void TraceEntryExit9(string format, params object[] args) { Write(Category.Enter, (Severity)9, format, args); }
        public void TraceEntryExit9(string format, object arg1, object arg2) { Write(Category.Enter, (Severity)9, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// Plain TraceMsg uses Informational (5), which is less important than Important, so it is
        /// written as Verbose, not Information.
        /// </summary>
        public void TraceMsg(string message) { Write(Category.Information, Severity.Informational, message, null); }
        public void TraceMsg(string format, object arg) { Write(Category.Information, Severity.Informational, format, new object[] { arg }); }
        /// <summary>
        /// A call with a single object[] argument binds to this params form, so the array's
        /// elements fill the format's indices {0}, {1} and onward.
        /// </summary>
        public void TraceMsg(string format, params object[] args) { Write(Category.Information, Severity.Informational, format, args); }
        public void TraceMsg(string format, object arg1, object arg2) { Write(Category.Information, Severity.Informational, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// TraceMsg1 to TraceMsg3 are Information events. Under the default Warning level they are
        /// still skipped unless configuration lowers the level.
        /// </summary>
        public void TraceMsg1(string message) { Write(Category.Information, (Severity)1, message, null); }
        public void TraceMsg1(string format, object arg) { Write(Category.Information, (Severity)1, format, new object[] { arg }); }
        public void TraceMsg1(string format, params object[] args) { Write(Category.Information, (Severity)1, format, args); }
        public void TraceMsg1(string format, object arg1, object arg2) { Write(Category.Information, (Severity)1, format, new object[] { arg1, arg2 }); }
        public void TraceMsg2(string message) { Write(Category.Information, (Severity)2, message, null); }
        public void TraceMsg2(string format, object arg) { Write(Category.Information, (Severity)2, format, new object[] { arg }); }
        public void TraceMsg2(string format, params object[] args) { Write(Category.Information, (Severity)2, format, args); }
        public void TraceMsg2(string format, object arg1, object arg2) { Write(Category.Information, (Severity)2, format, new object[] { arg1, arg2 }); }
        public void TraceMsg3(string message) { Write(Category.Information, (Severity)3, message, null); }
        public void TraceMsg3(string format, object arg) { Write(Category.Information, (Severity)3, format, new object[] { arg }); }
        public void TraceMsg3(string format, params object[] args) { Write(Category.Information, (Severity)3, format, args); }
        public void TraceMsg3(string format, object arg1, object arg2) { Write(Category.Information, (Severity)3, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// From TraceMsg4 onward the severity is past Important (3), so these records become
        /// Verbose events.
        /// </summary>
        public void TraceMsg4(string message) { Write(Category.Information, (Severity)4, message, null); }
        public void TraceMsg4(string format, object arg) { Write(Category.Information, (Severity)4, format, new object[] { arg }); }
        public void TraceMsg4(string format, params object[] args) { Write(Category.Information, (Severity)4, format, args); }
        public void TraceMsg4(string format, object arg1, object arg2) { Write(Category.Information, (Severity)4, format, new object[] { arg1, arg2 }); }
        public void TraceMsg5(string message) { Write(Category.Information, (Severity)5, message, null); }
        public void TraceMsg5(string format, object arg) { Write(Category.Information, (Severity)5, format, new object[] { arg }); }
        public void TraceMsg5(string format, params object[] args) { Write(Category.Information, (Severity)5, format, args); }
        public void TraceMsg5(string format, object arg1, object arg2) { Write(Category.Information, (Severity)5, format, new object[] { arg1, arg2 }); }
        public void TraceMsg6(string message) { Write(Category.Information, (Severity)6, message, null); }
        public void TraceMsg6(string format, object arg) { Write(Category.Information, (Severity)6, format, new object[] { arg }); }
        public void TraceMsg6(string format, params object[] args) { Write(Category.Information, (Severity)6, format, args); }
        public void TraceMsg6(string format, object arg1, object arg2) { Write(Category.Information, (Severity)6, format, new object[] { arg1, arg2 }); }
        public void TraceMsg7(string message) { Write(Category.Information, (Severity)7, message, null); }
        public void TraceMsg7(string format, object arg) { Write(Category.Information, (Severity)7, format, new object[] { arg }); }
        public void TraceMsg7(string format, params object[] args) { Write(Category.Information, (Severity)7, format, args); }
        public void TraceMsg7(string format, object arg1, object arg2) { Write(Category.Information, (Severity)7, format, new object[] { arg1, arg2 }); }
        public void TraceMsg8(string message) { Write(Category.Information, (Severity)8, message, null); }
        public void TraceMsg8(string format, object arg) { Write(Category.Information, (Severity)8, format, new object[] { arg }); }
        public void TraceMsg8(string format, params object[] args) { Write(Category.Information, (Severity)8, format, args); }
        public void TraceMsg8(string format, object arg1, object arg2) { Write(Category.Information, (Severity)8, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// TraceMsg9 writes a Verbose event with event id 9.
        /// </summary>
        public void TraceMsg9(string message) { Write(Category.Information, (Severity)9, message, null); }
        public void TraceMsg9(string format, object arg) { Write(Category.Information, (Severity)9, format, new object[] { arg }); }
        public void TraceMsg9(string format, params object[] args) { Write(Category.Information, (Severity)9, format, args); }
        public void TraceMsg9(string format, object arg1, object arg2) { Write(Category.Information, (Severity)9, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// Private records are Verbose at every severity, like Enter, and carry Private as the
        /// category name in their text, which sets them apart for readers of the output.
        /// </summary>
        public void TracePrivate(string message) { Write(Category.Private, Severity.Informational, message, null); }
        public void TracePrivate(string format, object arg) { Write(Category.Private, Severity.Informational, format, new object[] { arg }); }
        public void TracePrivate(string format, params object[] args) { Write(Category.Private, Severity.Informational, format, args); }
        public void TracePrivate(string format, object arg1, object arg2) { Write(Category.Private, Severity.Informational, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// TracePrivate1 to TracePrivate9 change only the event id; all of them need a switch that
        /// allows Verbose to be written.
        /// </summary>
        public void TracePrivate1(string message) { Write(Category.Private, (Severity)1, message, null); }
        public void TracePrivate1(string format, object arg) { Write(Category.Private, (Severity)1, format, new object[] { arg }); }
        public void TracePrivate1(string format, params object[] args) { Write(Category.Private, (Severity)1, format, args); }
        public void TracePrivate1(string format, object arg1, object arg2) { Write(Category.Private, (Severity)1, format, new object[] { arg1, arg2 }); }
        public void TracePrivate2(string message) { Write(Category.Private, (Severity)2, message, null); }
        public void TracePrivate2(string format, object arg) { Write(Category.Private, (Severity)2, format, new object[] { arg }); }
        public void TracePrivate2(string format, params object[] args) { Write(Category.Private, (Severity)2, format, args); }
        public void TracePrivate2(string format, object arg1, object arg2) { Write(Category.Private, (Severity)2, format, new object[] { arg1, arg2 }); }
        public void TracePrivate3(string message) { Write(Category.Private, (Severity)3, message, null); }
        public void TracePrivate3(string format, object arg) { Write(Category.Private, (Severity)3, format, new object[] { arg }); }
        public void TracePrivate3(string format, params object[] args) { Write(Category.Private, (Severity)3, format, args); }
        public void TracePrivate3(string format, object arg1, object arg2) { Write(Category.Private, (Severity)3, format, new object[] { arg1, arg2 }); }
        public void TracePrivate4(string message) { Write(Category.Private, (Severity)4, message, null); }
        public void TracePrivate4(string format, object arg) { Write(Category.Private, (Severity)4, format, new object[] { arg }); }
        public void TracePrivate4(string format, params object[] args) { Write(Category.Private, (Severity)4, format, args); }
        public void TracePrivate4(string format, object arg1, object arg2) { Write(Category.Private, (Severity)4, format, new object[] { arg1, arg2 }); }
        public void TracePrivate5(string message) { Write(Category.Private, (Severity)5, message, null); }
        public void TracePrivate5(string format, object arg) { Write(Category.Private, (Severity)5, format, new object[] { arg }); }
        public void TracePrivate5(string format, params object[] args) { Write(Category.Private, (Severity)5, format, args); }
        public void TracePrivate5(string format, object arg1, object arg2) { Write(Category.Private, (Severity)5, format, new object[] { arg1, arg2 }); }
        public void TracePrivate6(string message) { Write(Category.Private, (Severity)6, message, null); }
        public void TracePrivate6(string format, object arg) { Write(Category.Private, (Severity)6, format, new object[] { arg }); }
        public void TracePrivate6(string format, params object[] args) { Write(Category.Private, (Severity)6, format, args); }
        public void TracePrivate6(string format, object arg1, object arg2) { Write(Category.Private, (Severity)6, format, new object[] { arg1, arg2 }); }
        public void TracePrivate7(string message) { Write(Category.Private, (Severity)7, message, null); }
        public void TracePrivate7(string format, object arg) { Write(Category.Private, (Severity)7, format, new object[] { arg }); }
        public void TracePrivate7(string format, params object[] args) { Write(Category.Private, (Severity)7, format, args); }
        public void TracePrivate7(string format, object arg1, object arg2) { Write(Category.Private, (Severity)7, format, new object[] { arg1, arg2 }); }
        public void TracePrivate8(string message) { Write(Category.Private, (Severity)8, message, null); }
        public void TracePrivate8(string format, object arg) { Write(Category.Private, (Severity)8, format, new object[] { arg }); }
        public void TracePrivate8(string format, params object[] args) { Write(Category.Private, (Severity)8, format, args); }
        public void TracePrivate8(string format, object arg1, object arg2) { Write(Category.Private, (Severity)8, format, new object[] { arg1, arg2 }); }
        public void TracePrivate9(string message) { Write(Category.Private, (Severity)9, message, null); }
        public void TracePrivate9(string format, object arg) { Write(Category.Private, (Severity)9, format, new object[] { arg }); }
        public void TracePrivate9(string format, params object[] args) { Write(Category.Private, (Severity)9, format, args); }
        public void TracePrivate9(string format, object arg1, object arg2) { Write(Category.Private, (Severity)9, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// TraceErr writes Error events with event id 1 (Urgent), which pass the default Warning
        /// level.
        /// </summary>
        public void TraceErr(string message) { Write(Category.Error, Severity.Urgent, message, null); }
        public void TraceErr(string format, object arg) { Write(Category.Error, Severity.Urgent, format, new object[] { arg }); }
        public void TraceErr(string format, params object[] args) { Write(Category.Error, Severity.Urgent, format, args); }
        public void TraceErr(string format, object arg1, object arg2) { Write(Category.Error, Severity.Urgent, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// LogErrMsg uses Critical severity, the only case mapped to a Critical event, with event
        /// id 0.
        /// </summary>
        public void LogErrMsg(string message) { Write(Category.Error, Severity.Critical, message, null); }
        public void LogErrMsg(string format, object arg) { Write(Category.Error, Severity.Critical, format, new object[] { arg }); }
        public void LogErrMsg(string format, params object[] args) { Write(Category.Error, Severity.Critical, format, args); }
        public void LogErrMsg(string format, object arg1, object arg2) { Write(Category.Error, Severity.Critical, format, new object[] { arg1, arg2 }); }
        /// <summary>
        /// LogInfoMsg is Information at Significant (2): an Information event with id 2, written
        /// once the switch allows Information.
        /// </summary>
        public void LogInfoMsg(string message) { Write(Category.Information, Severity.Significant, message, null); }
        public void LogInfoMsg(string format, object arg) { Write(Category.Information, Severity.Significant, format, new object[] { arg }); }
        public void LogInfoMsg(string format, params object[] args) { Write(Category.Information, Severity.Significant, format, args); }
        public void LogInfoMsg(string format, object arg1, object arg2) { Write(Category.Information, Severity.Significant, format, new object[] { arg1, arg2 }); }
    }
}
