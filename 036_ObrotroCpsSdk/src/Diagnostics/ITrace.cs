/*
 * Declares a tracing and logging contract in which each named method comes in the same four
 * overloads: a plain message, a format with one argument, a format with two, and a format with a
 * params array. The families cover asserts, error and info log messages, entry and exit tracing,
 * error tracing, and general and private message tracing. Several families have numbered variants
 * that repeat the same four shapes.
 */
using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.Diagnostics
{
    /// <summary>
    /// Marked not COM-visible, so the interface is not exposed to COM callers.
    /// </summary>
    [ComVisible(false)]
    public interface ITrace
    {
        /// <summary>
        /// The condition comes first and the message second; a call passing just these two binds to
        /// this overload, not to a format form.
        /// </summary>
        void Assert(bool condition, string msg);
        /// <summary>
        /// C# prefers fixed-arity overloads over the params form, so Assert(c, f, a) binds here and
        /// Assert(c, f, a, b) binds to the two-argument overload. Only three or more format
        /// arguments reach the params array.
        /// </summary>
        void Assert(bool condition, string format, object arg0);
        /// <summary>
        /// Passing a ready object[] binds here, with its elements as the format arguments. A
        /// literal null after the format also binds here, as a null array, because object[] is a
        /// better match than object.
        /// </summary>
        void Assert(bool condition, string format, params object[] args);
        /// <summary>
        /// Two-argument format calls bind here, so no params array has to be allocated.
        /// </summary>
        void Assert(bool condition, string format, object arg0, object arg1);

        /// <summary>
        /// LogErrMsg and LogInfoMsg take only message text, with no condition; otherwise their
        /// overloads resolve exactly as Assert's do.
        /// </summary>
        void LogErrMsg(string msg);
        void LogErrMsg(string format, object arg0);
        void LogErrMsg(string format, params object[] args);
        void LogErrMsg(string format, object arg0, object arg1);

        void LogInfoMsg(string msg);
        void LogInfoMsg(string format, object arg0);
        void LogInfoMsg(string format, params object[] args);
        void LogInfoMsg(string format, object arg0, object arg1);

        /// <summary>
        /// TraceEntryExit has an unnumbered form plus numbered forms 5 through 9, each with the
        /// same four overloads.
        /// </summary>
        void TraceEntryExit(string msg);
        void TraceEntryExit(string format, object arg0);
        void TraceEntryExit(string format, params object[] args);
        void TraceEntryExit(string format, object arg0, object arg1);

        void TraceEntryExit5(string msg);
        void TraceEntryExit5(string format, object arg0);
        void TraceEntryExit5(string format, params object[] args);
        void TraceEntryExit5(string format, object arg0, object arg1);

        void TraceEntryExit6(string msg);
        void TraceEntryExit6(string format, object arg0);
        void TraceEntryExit6(string format, params object[] args);
        void TraceEntryExit6(string format, object arg0, object arg1);

        void TraceEntryExit7(string msg);
        void TraceEntryExit7(string format, object arg0);
        void TraceEntryExit7(string format, params object[] args);
        void TraceEntryExit7(string format, object arg0, object arg1);

        void TraceEntryExit8(string msg);
        void TraceEntryExit8(string format, object arg0);
        void TraceEntryExit8(string format, params object[] args);
        void TraceEntryExit8(string format, object arg0, object arg1);

        void TraceEntryExit9(string msg);
        void TraceEntryExit9(string format, object arg0);
        void TraceEntryExit9(string format, params object[] args);
        void TraceEntryExit9(string format, object arg0, object arg1);

        /// <summary>
        /// TraceErr has no numbered variants, unlike TraceMsg and TracePrivate below.
        /// </summary>
        void TraceErr(string msg);
        void TraceErr(string format, object arg0);
        void TraceErr(string format, params object[] args);
        void TraceErr(string format, object arg0, object arg1);

        /// <summary>
        /// TraceMsg has an unnumbered form plus numbered forms 1 through 9.
        /// </summary>
        void TraceMsg(string msg);
        void TraceMsg(string format, object arg0);
        void TraceMsg(string format, params object[] args);
        void TraceMsg(string format, object arg0, object arg1);

        void TraceMsg1(string msg);
        void TraceMsg1(string format, object arg0);
        void TraceMsg1(string format, params object[] args);
        void TraceMsg1(string format, object arg0, object arg1);

        void TraceMsg2(string msg);
        void TraceMsg2(string format, object arg0);
        void TraceMsg2(string format, params object[] args);
        void TraceMsg2(string format, object arg0, object arg1);

        void TraceMsg3(string msg);
        void TraceMsg3(string format, object arg0);
        void TraceMsg3(string format, params object[] args);
        void TraceMsg3(string format, object arg0, object arg1);

        void TraceMsg4(string msg);
        void TraceMsg4(string format, object arg0);
        void TraceMsg4(string format, params object[] args);
        void TraceMsg4(string format, object arg0, object arg1);

        void TraceMsg5(string msg);
        void TraceMsg5(string format, object arg0);
        void TraceMsg5(string format, params object[] args);
        void TraceMsg5(string format, object arg0, object arg1);

        void TraceMsg6(string msg);
        void TraceMsg6(string format, object arg0);
        void TraceMsg6(string format, params object[] args);
        void TraceMsg6(string format, object arg0, object arg1);

        void TraceMsg7(string msg);
        void TraceMsg7(string format, object arg0);
        void TraceMsg7(string format, params object[] args);
        void TraceMsg7(string format, object arg0, object arg1);

        void TraceMsg8(string msg);
        void TraceMsg8(string format, object arg0);
        void TraceMsg8(string format, params object[] args);
        void TraceMsg8(string format, object arg0, object arg1);

        void TraceMsg9(string msg);
        void TraceMsg9(string format, object arg0);
        void TraceMsg9(string format, params object[] args);
        void TraceMsg9(string format, object arg0, object arg1);

        /// <summary>
        /// TracePrivate mirrors TraceMsg overload for overload, from the unnumbered form through
        /// TracePrivate9, so a call can switch between them by name alone.
        /// </summary>
        void TracePrivate(string msg);
        void TracePrivate(string format, object arg0);
        void TracePrivate(string format, params object[] args);
        void TracePrivate(string format, object arg0, object arg1);

        void TracePrivate1(string msg);
        void TracePrivate1(string format, object arg0);
        void TracePrivate1(string format, params object[] args);
        void TracePrivate1(string format, object arg0, object arg1);

        void TracePrivate2(string msg);
        void TracePrivate2(string format, object arg0);
        void TracePrivate2(string format, params object[] args);
        void TracePrivate2(string format, object arg0, object arg1);

        void TracePrivate3(string msg);
        void TracePrivate3(string format, object arg0);
        void TracePrivate3(string format, params object[] args);
        void TracePrivate3(string format, object arg0, object arg1);

        void TracePrivate4(string msg);
        void TracePrivate4(string format, object arg0);
        void TracePrivate4(string format, params object[] args);
        void TracePrivate4(string format, object arg0, object arg1);

        void TracePrivate5(string msg);
        void TracePrivate5(string format, object arg0);
        void TracePrivate5(string format, params object[] args);
        void TracePrivate5(string format, object arg0, object arg1);

        void TracePrivate6(string msg);
        void TracePrivate6(string format, object arg0);
        void TracePrivate6(string format, params object[] args);
        void TracePrivate6(string format, object arg0, object arg1);

        void TracePrivate7(string msg);
        void TracePrivate7(string format, object arg0);
        void TracePrivate7(string format, params object[] args);
        void TracePrivate7(string format, object arg0, object arg1);

        void TracePrivate8(string msg);
        void TracePrivate8(string format, object arg0);
        void TracePrivate8(string format, params object[] args);
        void TracePrivate8(string format, object arg0, object arg1);

        void TracePrivate9(string msg);
        void TracePrivate9(string format, object arg0);
        void TracePrivate9(string format, params object[] args);
        void TracePrivate9(string format, object arg0, object arg1);
    }
}
