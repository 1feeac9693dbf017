/*
 * Sends the ITrace logging calls straight to System.Diagnostics.Trace, so output goes to whatever
 * trace listeners the application has configured. Each method family has four overloads: a plain
 * message, one argument, two arguments, and a params array. Every family except the TracePrivate
 * ones ends in one of three calls: Trace.Assert, Trace.TraceError or Trace.TraceInformation. The
 * numbered variants write exactly as their unnumbered form does, so no verbosity level is applied
 * here and any filtering must happen in the listeners. The class holds no state, so calls can come
 * in any order and from any thread that Trace itself allows.
 */
using System.Diagnostics;

namespace Obrotro.CpsSdk.Diagnostics
{
    /// <summary>
    /// Tracer falls back to this implementation when it cannot load and create its CDF tracer. The
    /// Trace methods used here are marked [Conditional("TRACE")]. If this assembly is built without
    /// the TRACE symbol, those calls and their arguments are removed, and every method below does
    /// nothing.
    /// </summary>
    class SystemTrace
        : ITrace
    {
        #region ITrace Members

        /// <summary>
        /// Trace.Assert writes msg to the listeners only when condition is false; a true condition
        /// produces no output.
        /// </summary>
        public void Assert(bool condition, string msg)
        {
            Trace.Assert(condition, msg);
        }

        /// <summary>
        /// string.Format runs before Trace.Assert sees the condition. The message is therefore
        /// built even for passing asserts, and a malformed format string throws FormatException
        /// whether or not the condition holds.
        /// </summary>
        public void Assert(bool condition, string format, object arg0)
        {
            Trace.Assert(condition, string.Format(format, arg0));
        }

        /// <summary>
        /// The compiler picks this params overload only for three or more arguments, or when the
        /// caller passes an object[] directly. One or two arguments bind to the fixed-arity
        /// overloads beside it.
        /// </summary>
        public void Assert(bool condition, string format, params object[] args)
        {
            Trace.Assert(condition, string.Format(format, args));
        }

        /// <summary>
        /// Two-argument form. For example, (false, "{0} of {1}", 3, 5) reports "3 of 5", and (true,
        /// ...) still formats the string but reports nothing.
        /// </summary>
        public void Assert(bool condition, string format, object arg0, object arg1)
        {
            Trace.Assert(condition, string.Format(format, arg0, arg1));
        }

        /// <summary>
        /// msg is passed as the argument of a constant "{0}" format, not as the format itself.
        /// Braces in the text are then printed literally: "map {a}" logs as "map {a}" instead of
        /// throwing FormatException as it would if used as a format.
        /// </summary>
        public void LogErrMsg(string msg)
        {
            Trace.TraceError("{0}", msg);
        }

        /// <summary>
        /// Here the caller's string is the format, so its placeholders are filled from arg0. For
        /// example, ("port {0} refused", 80) logs "port 80 refused" at error level.
        /// </summary>
        public void LogErrMsg(string format, object arg0)
        {
            Trace.TraceError(format, arg0);
        }

        /// <summary>
        /// Error-level output, the same channel TraceErr uses, so the two families cannot be told
        /// apart in the listener output.
        /// </summary>
        public void LogErrMsg(string format, params object[] args)
        {
            Trace.TraceError(format, args);
        }

        public void LogErrMsg(string format, object arg0, object arg1)
        {
            Trace.TraceError(format, arg0, arg1);
        }

        /// <summary>
        /// Information-level output, the same call TraceMsg, TraceEntryExit and all their numbered
        /// variants make.
        /// </summary>
        public void LogInfoMsg(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        /// <summary>
        /// Unlike the plain-message form, the format here is parsed, so literal braces must be
        /// doubled, as in "{{" and "}}".
        /// </summary>
        public void LogInfoMsg(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void LogInfoMsg(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void LogInfoMsg(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// No entry or exit marker is added; the text reaches the listeners exactly as an ordinary
        /// information message would.
        /// </summary>
        public void TraceEntryExit(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceEntryExit(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        /// <summary>
        /// params form for three or more values; the array is handed to Trace.TraceInformation
        /// unchanged.
        /// </summary>
        public void TraceEntryExit(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceEntryExit(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// The suffix 5 has no effect here; the output matches TraceEntryExit with the same
        /// arguments.
        /// </summary>
        public void TraceEntryExit5(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceEntryExit5(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceEntryExit5(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceEntryExit5(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// Same information-level output as TraceEntryExit; the suffix is not used.
        /// </summary>
        public void TraceEntryExit6(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceEntryExit6(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceEntryExit6(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceEntryExit6(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// Same information-level output as TraceEntryExit; the suffix is not used.
        /// </summary>
        public void TraceEntryExit7(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceEntryExit7(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceEntryExit7(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceEntryExit7(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// Same information-level output as TraceEntryExit; the suffix is not used.
        /// </summary>
        public void TraceEntryExit8(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceEntryExit8(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceEntryExit8(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceEntryExit8(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// Same information-level output as TraceEntryExit; the suffix is not used.
        /// </summary>
        public void TraceEntryExit9(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceEntryExit9(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceEntryExit9(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceEntryExit9(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// Error-level twin of LogErrMsg, with the same "{0}" wrapping so that braces in msg stay
        /// literal.
        /// </summary>
        public void TraceErr(string msg)
        {
            Trace.TraceError("{0}", msg);
        }

        public void TraceErr(string format, object arg0)
        {
            Trace.TraceError(format, arg0);
        }

        public void TraceErr(string format, params object[] args)
        {
            Trace.TraceError(format, args);
        }

        public void TraceErr(string format, object arg0, object arg1)
        {
            Trace.TraceError(format, arg0, arg1);
        }

        /// <summary>
        /// Tracer uses this overload family to report that it fell back to this class, so that
        /// notice comes out at information level.
        /// </summary>
        public void TraceMsg(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        /// <summary>
        /// arg0 fills placeholder {0} in format; a format that refers to {1} throws FormatException
        /// because only one value is supplied.
        /// </summary>
        public void TraceMsg(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceMsg(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceMsg(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// TraceMsg1 through TraceMsg9 all produce the same information-level output as TraceMsg.
        /// The digit does not select a level or a filter.
        /// </summary>
        public void TraceMsg1(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceMsg1(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceMsg1(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceMsg1(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// Identical to TraceMsg.
        /// </summary>
        public void TraceMsg2(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceMsg2(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceMsg2(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceMsg2(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        public void TraceMsg3(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceMsg3(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceMsg3(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceMsg3(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// Identical to TraceMsg.
        /// </summary>
        public void TraceMsg4(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceMsg4(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceMsg4(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceMsg4(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        public void TraceMsg5(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceMsg5(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceMsg5(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceMsg5(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// Identical to TraceMsg.
        /// </summary>
        public void TraceMsg6(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceMsg6(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceMsg6(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceMsg6(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        public void TraceMsg7(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceMsg7(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceMsg7(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceMsg7(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// Identical to TraceMsg.
        /// </summary>
        public void TraceMsg8(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceMsg8(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceMsg8(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceMsg8(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        public void TraceMsg9(string msg)
        {
            Trace.TraceInformation("{0}", msg);
        }

        public void TraceMsg9(string format, object arg0)
        {
            Trace.TraceInformation(format, arg0);
        }

        public void TraceMsg9(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void TraceMsg9(string format, object arg0, object arg1)
        {
            Trace.TraceInformation(format, arg0, arg1);
        }

        /// <summary>
        /// Every TracePrivate overload, numbered or not, discards its input. No formatting takes
        /// place, so a bad format string never throws here. The caller still evaluates the
        /// arguments before the call.
        /// </summary>
        public void TracePrivate(string msg)
        {
            // Do nothing
        }

        public void TracePrivate(string format, object arg0)
        {
            // Do nothing
        }

        public void TracePrivate(string format, params object[] args)
        {
            // Do nothing
        }

        public void TracePrivate(string format, object arg0, object arg1)
        {
            // Do nothing
        }

        /// <summary>
        /// Discards its input, like TracePrivate.
        /// </summary>
        public void TracePrivate1(string msg)
        {
            // Do nothing
        }

        public void TracePrivate1(string format, object arg0)
        {
            // Do nothing
        }

        public void TracePrivate1(string format, params object[] args)
        {
            // Do nothing
        }

        public void TracePrivate1(string format, object arg0, object arg1)
        {
            // Do nothing
        }

        public void TracePrivate2(string msg)
        {
            // Do nothing
        }

        public void TracePrivate2(string format, object arg0)
        {
            // Do nothing
        }

        public void TracePrivate2(string format, params object[] args)
        {
            // Do nothing
        }

        public void TracePrivate2(string format, object arg0, object arg1)
        {
            // Do nothing
        }

        public void TracePrivate3(string msg)
        {
            // Do nothing
        }

        public void TracePrivate3(string format, object arg0)
        {
            // Do nothing
        }

        public void TracePrivate3(string format, params object[] args)
        {
            // Do nothing
        }

        public void TracePrivate3(string format, object arg0, object arg1)
        {
            // Do nothing
        }

        /// <summary>
        /// Discards its input, like TracePrivate.
        /// </summary>
        public void TracePrivate4(string msg)
        {
            // Do nothing
        }

        public void TracePrivate4(string format, object arg0)
        {
            // Do nothing
        }

        public void TracePrivate4(string format, params object[] args)
        {
            // Do nothing
        }

        public void TracePrivate4(string format, object arg0, object arg1)
        {
            // Do nothing
        }



        public void TracePrivate5(string msg)
        {
            // Do nothing
        }

        public void TracePrivate5(string format, object arg0)
        {
            // Do nothing
        }

        public void TracePrivate5(string format, params object[] args)
        {
            // Do nothing
        }

        public void TracePrivate5(string format, object arg0, object arg1)
        {
            // Do nothing
        }





        public void TracePrivate6(string msg)
        {
            // Do nothing
        }

        public void TracePrivate6(string format, object arg0)
        {
            // Do nothing
        }

        public void TracePrivate6(string format, params object[] args)
        {
            // Do nothing
        }

        public void TracePrivate6(string format, object arg0, object arg1)
        {
            // Do nothing
        }



        /// <summary>
        /// Discards its input, like TracePrivate.
        /// </summary>
        public void TracePrivate7(string msg)
        {
            // Do nothing
        }

        public void TracePrivate7(string format, object arg0)
        {
            // Do nothing
        }

        public void TracePrivate7(string format, params object[] args)
        {
            // Do nothing
        }

        public void TracePrivate7(string format, object arg0, object arg1)
        {
            // Do nothing
        }



        public void TracePrivate8(string msg)
        {
            // Do nothing
        }

        public void TracePrivate8(string format, object arg0)
        {
            // Do nothing
        }

        public void TracePrivate8(string format, params object[] args)
        {
            // Do nothing
        }

        public void TracePrivate8(string format, object arg0, object arg1)
        {
            // Do nothing
        }


        public void TracePrivate9(string msg)
        {
            // Do nothing
        }

        public void TracePrivate9(string format, object arg0)
        {
            // Do nothing
        }

        public void TracePrivate9(string format, params object[] args)
        {
            // Do nothing
        }

        /// <summary>
        /// The last TracePrivate overload. Like all the others it is empty, so nothing reaches the
        /// listeners.
        /// </summary>
        public void TracePrivate9(string format, object arg0, object arg1)
        {
            // Do nothing
        }
        #endregion
    }
}
