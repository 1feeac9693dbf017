/*
 * Writes extension diagnostics to System.Diagnostics.Trace with a fixed prefix on every message,
 * and dumps exceptions together with their inner-exception chain.
 */
using System;

namespace Obrotro.CMI.KnowledgeBaseExtension
{
    class KbTrace
    {
        public static void WriteLine(string message)
        {
            System.Diagnostics.Trace.WriteLine("Knowledge Base: " + message);
        }

        public static void WriteLine(string message, params object[] data)
        {
            // The message is a composite format string, so a placeholder with no matching argument
            // makes string.Format throw FormatException.
            System.Diagnostics.Trace.WriteLine("Knowledge Base: " + string.Format(message, data));
        }

        public static void Exception(Exception err)
        {
            WriteLine("Handling Exception >>>>");
            TraceExceptionDetails(err, 0);
            WriteLine("Finished Handling Exception <<<<");
        }

        /// <summary>
        /// Recurses through InnerException and numbers each level from 0; a wrapper with one inner
        /// exception traces levels 0 and 1 between the start and end markers.
        /// </summary>
        private static void TraceExceptionDetails(Exception err, int count)
        {
            WriteLine("Exception (" + count + "): " + err.Message);
            WriteLine("Exception (" + count + "): " + err.StackTrace);
            if (err.InnerException != null)
            {
                TraceExceptionDetails(err.InnerException, count + 1);
            }
        }
    }
}
