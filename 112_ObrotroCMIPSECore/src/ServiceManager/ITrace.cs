/*
 * Tracing contract: an assertion; error, warning and info messages, each with an optional Severity
 * and format arguments; a plain message; and method entry and exit records.
 */
using Obrotro.Diagnostics;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    public interface ITrace
    {
        void Assert(bool condition, string format, params object[] args);

        void Error(string format, params object[] args);
        void Error(Severity severity, string format, params object[] args);

        void Warning(string format, params object[] args);
        void Warning(Severity severity, string format, params object[] args);

        void Info(string format, params object[] args);
        void TraceMsg(string message);
        void Info(Severity severity, string format, params object[] args);

        /// <summary>
        /// Entry and Exit take the same three identifying arguments: access level, class name and
        /// method name. Their longer overloads add format text and arguments.
        /// </summary>
        void Entry(Accessibility type, string className, string methodName);
        void Entry(Accessibility type, string className, string methodName, string format, params object[] args);

        void Exit(Accessibility type, string className, string methodName);
        void Exit(Accessibility type, string className, string methodName, string format, params object[] args);
    }
}
