/*
 * Supplies a concrete tracing object for this client. CdfTrace inherits its logging behaviour from
 * Obrotro.Diagnostics.Trace and exposes it through ITrace. CdfTraceModule is an empty marker type
 * whose attributes carry the module's name and identifier. The two types meet only in CdfTrace's
 * constructor, which hands typeof(CdfTraceModule) to the base class, so renaming or replacing the
 * module class changes what the base receives. Every ITrace member is implemented explicitly and
 * only calls the base member of the same name with the same arguments, so this code keeps no state
 * and sets no call order.
 */
namespace Obrotro.CpsSdk.Diagnostics
{
    using Obrotro.Diagnostics;
    using System.ComponentModel;

    /// <summary>
    /// Because every ITrace member is implemented explicitly, none of them can be called through a
    /// variable typed as CdfTrace. Code holding an ITrace reference goes through the forwarders
    /// below. Code holding a CdfTrace reference binds straight to whatever Trace itself exposes.
    /// </summary>
    public class CdfTrace : Obrotro.Diagnostics.Trace
        , ITrace
    {
        /// <summary>
        /// This parameterless constructor is the only one, so every CdfTrace instance is bound to
        /// CdfTraceModule. No instance can be created that passes a different module type to the
        /// base.
        /// </summary>
        public CdfTrace() :
            base(typeof(CdfTraceModule))
        {
        }

        /// <summary>
        /// Each forwarder uses base., which calls Trace's implementation non-virtually. So if a
        /// class derived from CdfTrace overrides a virtual Trace method, ITrace callers still reach
        /// Trace's version, not the override. Each family below has the same four overloads: a
        /// plain message, a format with one argument, a format with an object array, and a format
        /// with two arguments.
        /// </summary>
        void ITrace.Assert(bool condition, string message) { base.Assert(condition, message); }
        void ITrace.Assert(bool condition, string format, object arg) { base.Assert(condition, format, arg); }
        /// <summary>
        /// The array is passed on exactly as received; this wrapper does no null check, length
        /// check or copy. A call with three values, such as new object[] { a, b, c }, reaches the
        /// base as that same array, so any handling of null or empty arrays is left to the base.
        /// </summary>
        void ITrace.Assert(bool condition, string format, object[] args) { base.Assert(condition, format, args); }
        void ITrace.Assert(bool condition, string format, object arg1, object arg2) { base.Assert(condition, format, arg1, arg2); }
        /// <summary>
        /// A member added to ITrace needs a matching member here before the class will compile. The
        /// only other way to satisfy it is a public member of Trace with the same signature, which
        /// C# accepts as an implicit implementation.
        /// </summary>
        void ITrace.LogErrMsg(string message) { base.LogErrMsg(message); }
        void ITrace.LogErrMsg(string format, object arg) { base.LogErrMsg(format, arg); }
        void ITrace.LogErrMsg(string format, object[] args) { base.LogErrMsg(format, args); }
        void ITrace.LogErrMsg(string format, object arg1, object arg2) { base.LogErrMsg(format, arg1, arg2); }
        /// <summary>
        /// LogInfoMsg forwards the same way as LogErrMsg. Keeping the overload sets of the two
        /// families identical means a call can move between them by changing only the method name.
        /// </summary>
        void ITrace.LogInfoMsg(string message) { base.LogInfoMsg(message); }
        void ITrace.LogInfoMsg(string format, object arg) { base.LogInfoMsg(format, arg); }
        void ITrace.LogInfoMsg(string format, object[] args) { base.LogInfoMsg(format, args); }
        void ITrace.LogInfoMsg(string format, object arg1, object arg2) { base.LogInfoMsg(format, arg1, arg2); }
        /// <summary>
        /// The unnumbered TraceEntryExit is forwarded like the rest. The numbered variants that
        /// follow are separate base members, not a level argument passed to one method.
        /// </summary>
        void ITrace.TraceEntryExit(string message) { base.TraceEntryExit(message); }
        void ITrace.TraceEntryExit(string format, object arg) { base.TraceEntryExit(format, arg); }
        void ITrace.TraceEntryExit(string format, object[] args) { base.TraceEntryExit(format, args); }
        void ITrace.TraceEntryExit(string format, object arg1, object arg2) { base.TraceEntryExit(format, arg1, arg2); }
        /// <summary>
        /// Unlike TraceMsg and TracePrivate, which each have an unnumbered form plus variants 1
        /// through 9, this family has only the unnumbered form and variants 5 through 9. Each
        /// suffix maps to the base member with the same suffix, so TraceEntryExit7 always reaches
        /// base.TraceEntryExit7 and never a neighbouring variant.
        /// </summary>
        void ITrace.TraceEntryExit5(string message) { base.TraceEntryExit5(message); }
        void ITrace.TraceEntryExit5(string format, object arg) { base.TraceEntryExit5(format, arg); }
        void ITrace.TraceEntryExit5(string format, object[] args) { base.TraceEntryExit5(format, args); }
        void ITrace.TraceEntryExit5(string format, object arg1, object arg2) { base.TraceEntryExit5(format, arg1, arg2); }
        void ITrace.TraceEntryExit6(string message) { base.TraceEntryExit6(message); }
        void ITrace.TraceEntryExit6(string format, object arg) { base.TraceEntryExit6(format, arg); }
        void ITrace.TraceEntryExit6(string format, object[] args) { base.TraceEntryExit6(format, args); }
        void ITrace.TraceEntryExit6(string format, object arg1, object arg2) { base.TraceEntryExit6(format, arg1, arg2); }
        void ITrace.TraceEntryExit7(string message) { base.TraceEntryExit7(message); }
        void ITrace.TraceEntryExit7(string format, object arg) { base.TraceEntryExit7(format, arg); }
        void ITrace.TraceEntryExit7(string format, object[] args) { base.TraceEntryExit7(format, args); }
        void ITrace.TraceEntryExit7(string format, object arg1, object arg2) { base.TraceEntryExit7(format, arg1, arg2); }
        void ITrace.TraceEntryExit8(string message) { base.TraceEntryExit8(message); }
        void ITrace.TraceEntryExit8(string format, object arg) { base.TraceEntryExit8(format, arg); }
        void ITrace.TraceEntryExit8(string format, object[] args) { base.TraceEntryExit8(format, args); }
        void ITrace.TraceEntryExit8(string format, object arg1, object arg2) { base.TraceEntryExit8(format, arg1, arg2); }
        void ITrace.TraceEntryExit9(string message) { base.TraceEntryExit9(message); }
        void ITrace.TraceEntryExit9(string format, object arg) { base.TraceEntryExit9(format, arg); }
        void ITrace.TraceEntryExit9(string format, object[] args) { base.TraceEntryExit9(format, args); }
        void ITrace.TraceEntryExit9(string format, object arg1, object arg2) { base.TraceEntryExit9(format, arg1, arg2); }
        /// <summary>
        /// TraceErr has no numbered variants; its four overloads map straight onto the base.
        /// </summary>
        void ITrace.TraceErr(string message) { base.TraceErr(message); }
        void ITrace.TraceErr(string format, object arg) { base.TraceErr(format, arg); }
        void ITrace.TraceErr(string format, object[] args) { base.TraceErr(format, args); }
        void ITrace.TraceErr(string format, object arg1, object arg2) { base.TraceErr(format, arg1, arg2); }
        /// <summary>
        /// TraceMsg has an unnumbered form and then variants 1 through 9, each forwarded to the
        /// base member with the same suffix. A call to TraceMsg3 with two arguments lands in
        /// base.TraceMsg3(format, arg1, arg2) and nowhere else.
        /// </summary>
        void ITrace.TraceMsg(string message) { base.TraceMsg(message); }
        void ITrace.TraceMsg(string format, object arg) { base.TraceMsg(format, arg); }
        void ITrace.TraceMsg(string format, object[] args) { base.TraceMsg(format, args); }
        void ITrace.TraceMsg(string format, object arg1, object arg2) { base.TraceMsg(format, arg1, arg2); }
        void ITrace.TraceMsg1(string message) { base.TraceMsg1(message); }
        void ITrace.TraceMsg1(string format, object arg) { base.TraceMsg1(format, arg); }
        void ITrace.TraceMsg1(string format, object[] args) { base.TraceMsg1(format, args); }
        void ITrace.TraceMsg1(string format, object arg1, object arg2) { base.TraceMsg1(format, arg1, arg2); }
        void ITrace.TraceMsg2(string message) { base.TraceMsg2(message); }
        void ITrace.TraceMsg2(string format, object arg) { base.TraceMsg2(format, arg); }
        void ITrace.TraceMsg2(string format, object[] args) { base.TraceMsg2(format, args); }
        void ITrace.TraceMsg2(string format, object arg1, object arg2) { base.TraceMsg2(format, arg1, arg2); }
        void ITrace.TraceMsg3(string message) { base.TraceMsg3(message); }
        void ITrace.TraceMsg3(string format, object arg) { base.TraceMsg3(format, arg); }
        void ITrace.TraceMsg3(string format, object[] args) { base.TraceMsg3(format, args); }
        void ITrace.TraceMsg3(string format, object arg1, object arg2) { base.TraceMsg3(format, arg1, arg2); }
        void ITrace.TraceMsg4(string message) { base.TraceMsg4(message); }
        void ITrace.TraceMsg4(string format, object arg) { base.TraceMsg4(format, arg); }
        void ITrace.TraceMsg4(string format, object[] args) { base.TraceMsg4(format, args); }
        void ITrace.TraceMsg4(string format, object arg1, object arg2) { base.TraceMsg4(format, arg1, arg2); }
        void ITrace.TraceMsg5(string message) { base.TraceMsg5(message); }
        void ITrace.TraceMsg5(string format, object arg) { base.TraceMsg5(format, arg); }
        void ITrace.TraceMsg5(string format, object[] args) { base.TraceMsg5(format, args); }
        void ITrace.TraceMsg5(string format, object arg1, object arg2) { base.TraceMsg5(format, arg1, arg2); }
        void ITrace.TraceMsg6(string message) { base.TraceMsg6(message); }
        void ITrace.TraceMsg6(string format, object arg) { base.TraceMsg6(format, arg); }
        void ITrace.TraceMsg6(string format, object[] args) { base.TraceMsg6(format, args); }
        void ITrace.TraceMsg6(string format, object arg1, object arg2) { base.TraceMsg6(format, arg1, arg2); }
        void ITrace.TraceMsg7(string message) { base.TraceMsg7(message); }
        void ITrace.TraceMsg7(string format, object arg) { base.TraceMsg7(format, arg); }
        void ITrace.TraceMsg7(string format, object[] args) { base.TraceMsg7(format, args); }
        void ITrace.TraceMsg7(string format, object arg1, object arg2) { base.TraceMsg7(format, arg1, arg2); }
        void ITrace.TraceMsg8(string message) { base.TraceMsg8(message); }
        void ITrace.TraceMsg8(string format, object arg) { base.TraceMsg8(format, arg); }
        void ITrace.TraceMsg8(string format, object[] args) { base.TraceMsg8(format, args); }
        void ITrace.TraceMsg8(string format, object arg1, object arg2) { base.TraceMsg8(format, arg1, arg2); }
        void ITrace.TraceMsg9(string message) { base.TraceMsg9(message); }
        void ITrace.TraceMsg9(string format, object arg) { base.TraceMsg9(format, arg); }
        void ITrace.TraceMsg9(string format, object[] args) { base.TraceMsg9(format, args); }
        void ITrace.TraceMsg9(string format, object arg1, object arg2) { base.TraceMsg9(format, arg1, arg2); }
        /// <summary>
        /// TracePrivate repeats the TraceMsg layout: an unnumbered form plus variants 1 through 9,
        /// four overloads each. Whatever distinguishes these calls from TraceMsg happens in the
        /// base, because this class passes the arguments through untouched.
        /// </summary>
        void ITrace.TracePrivate(string message) { base.TracePrivate(message); }
        void ITrace.TracePrivate(string format, object arg) { base.TracePrivate(format, arg); }
        void ITrace.TracePrivate(string format, object[] args) { base.TracePrivate(format, args); }
        void ITrace.TracePrivate(string format, object arg1, object arg2) { base.TracePrivate(format, arg1, arg2); }
        void ITrace.TracePrivate1(string message) { base.TracePrivate1(message); }
        void ITrace.TracePrivate1(string format, object arg) { base.TracePrivate1(format, arg); }
        void ITrace.TracePrivate1(string format, object[] args) { base.TracePrivate1(format, args); }
        void ITrace.TracePrivate1(string format, object arg1, object arg2) { base.TracePrivate1(format, arg1, arg2); }
        void ITrace.TracePrivate2(string message) { base.TracePrivate2(message); }
        void ITrace.TracePrivate2(string format, object arg) { base.TracePrivate2(format, arg); }
        void ITrace.TracePrivate2(string format, object[] args) { base.TracePrivate2(format, args); }
        void ITrace.TracePrivate2(string format, object arg1, object arg2) { base.TracePrivate2(format, arg1, arg2); }
        void ITrace.TracePrivate3(string message) { base.TracePrivate3(message); }
        void ITrace.TracePrivate3(string format, object arg) { base.TracePrivate3(format, arg); }
        void ITrace.TracePrivate3(string format, object[] args) { base.TracePrivate3(format, args); }
        void ITrace.TracePrivate3(string format, object arg1, object arg2) { base.TracePrivate3(format, arg1, arg2); }
        void ITrace.TracePrivate4(string message) { base.TracePrivate4(message); }
        void ITrace.TracePrivate4(string format, object arg) { base.TracePrivate4(format, arg); }
        void ITrace.TracePrivate4(string format, object[] args) { base.TracePrivate4(format, args); }
        void ITrace.TracePrivate4(string format, object arg1, object arg2) { base.TracePrivate4(format, arg1, arg2); }
        void ITrace.TracePrivate5(string message) { base.TracePrivate5(message); }
        void ITrace.TracePrivate5(string format, object arg) { base.TracePrivate5(format, arg); }
        void ITrace.TracePrivate5(string format, object[] args) { base.TracePrivate5(format, args); }
        void ITrace.TracePrivate5(string format, object arg1, object arg2) { base.TracePrivate5(format, arg1, arg2); }
        void ITrace.TracePrivate6(string message) { base.TracePrivate6(message); }
        void ITrace.TracePrivate6(string format, object arg) { base.TracePrivate6(format, arg); }
        void ITrace.TracePrivate6(string format, object[] args) { base.TracePrivate6(format, args); }
        void ITrace.TracePrivate6(string format, object arg1, object arg2) { base.TracePrivate6(format, arg1, arg2); }
        void ITrace.TracePrivate7(string message) { base.TracePrivate7(message); }
        void ITrace.TracePrivate7(string format, object arg) { base.TracePrivate7(format, arg); }
        void ITrace.TracePrivate7(string format, object[] args) { base.TracePrivate7(format, args); }
        void ITrace.TracePrivate7(string format, object arg1, object arg2) { base.TracePrivate7(format, arg1, arg2); }
        void ITrace.TracePrivate8(string message) { base.TracePrivate8(message); }
        void ITrace.TracePrivate8(string format, object arg) { base.TracePrivate8(format, arg); }
        void ITrace.TracePrivate8(string format, object[] args) { base.TracePrivate8(format, args); }
        void ITrace.TracePrivate8(string format, object arg1, object arg2) { base.TracePrivate8(format, arg1, arg2); }
        /// <summary>
        /// TracePrivate9 is the last forwarded family. Across all the families there are
        /// seventy-nine explicit members before the class closes, and each is a single base call
        /// with no added logic.
        /// </summary>
        void ITrace.TracePrivate9(string message) { base.TracePrivate9(message); }
        void ITrace.TracePrivate9(string format, object arg) { base.TracePrivate9(format, arg); }
        void ITrace.TracePrivate9(string format, object[] args) { base.TracePrivate9(format, args); }
        void ITrace.TracePrivate9(string format, object arg1, object arg2) { base.TracePrivate9(format, arg1, arg2); }
    }

    /// <summary>
    /// The first string is the module name and the second is a GUID-formatted identifier, both
    /// given to TracingModuleAttribute. CdfTrace never reads these values directly; its only link
    /// to them is the Type passed to its base constructor.
    /// </summary>
    [TracingModuleAttribute("CPSSDK_Client_Main", "c679ab25-9600-4ecb-98e5-ae81137220e7")]
    [RunInstaller(true)]
    public class CdfTraceModule : TraceModule
    {
    }
}
