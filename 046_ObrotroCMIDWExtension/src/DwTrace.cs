/*
 * Writes diagnostic messages to System.Diagnostics.Trace with a "Dashboard: " prefix, expands
 * exceptions into trace lines, and times operations. Exception brackets the output with start and
 * end markers and hands the exception to TraceExceptionDetails, which picks a type-specific writer
 * and then recurses into the inner exception. Timing uses one static dictionary keyed by Guid:
 * StartTime returns the id that must later be passed to StopTime.
 */
using System;
using System.Collections.Generic;
using Obrotro.CpsSdk.Exceptions;
using System.Diagnostics;

namespace Obrotro.CMI.DWExtension
{
    class DwTrace
    {
        #region Trace

        public static void WriteLine(string message)
        {
            Trace.WriteLine("Dashboard: " + message);
        }

        /// <summary>
        /// The message is a composite format string, so literal braces in it that are not
        /// placeholders make string.Format throw a FormatException.
        /// </summary>
        public static void WriteLine(string message, params object[] data)
        {
            Trace.WriteLine("Dashboard: " + string.Format(message, data));
        }

        #endregion
        #region Exception Trace

        public static void Exception(Exception err)
        {
            WriteLine("Handling Exception >>>>");
            TraceExceptionDetails(err, 0);
            WriteLine("Finished Handling Exception <<<<");
        }

        /// <summary>
        /// The count is the nesting depth printed with each entry. The type checks run in order and
        /// the first match wins; any other type gets the generic name, message and stack trace
        /// output.
        /// </summary>
        private static void TraceExceptionDetails(Exception err, int count)
        {
            ImaException imaException = err as ImaException;
            if(imaException != null)
            {
                TraceImaException(imaException, count);
            }
            else
            {
                ServerException serverException = err as ServerException;
                if(serverException != null)
                {
                    TraceServerException(serverException, count);
                }
                else
                {
                    ConnectionException connectionException = err as ConnectionException;
                    if(connectionException != null)
                    {
                        TraceConnectionException(connectionException, count);
                    }
                    else
                    {
                        WriteLine("Exception (" + count + "): " + err.GetType().FullName);
                        WriteLine("Message: " + err.Message);
                        WriteLine (err.StackTrace);
                    }
                }
            }

            // The inner exception is traced after its outer one at depth count + 1, so a chain of
            // three exceptions prints depths 0, 1 and 2.
            if(err.InnerException != null)
            {
                TraceExceptionDetails(err.InnerException, count + 1);
            }
        }

        private static void TraceImaException(ImaException ex, int count)
        {
            if(ex != null)
            {
                WriteLine("Exception (" + count + "): " + "ImaException");
                WriteLine("Mesage: " + ex.Message);
                WriteLine("ErrorCode: " + ex.ErrorCode);
                WriteLine(ex.StackTrace);
            }
        }

        private static void TraceServerException(ServerException ex, int count)
        {
            if(ex != null)
            {
                WriteLine("Exception (" + count + "): " + "ServerException");
                WriteLine("Message: " + ex.Message);
                WriteLine("BatchCount: " + (ex.ObjectExceptions != null ? ex.ObjectExceptions.Count.ToString() : "0"));
                WriteLine(ex.StackTrace);

                if(ex.ObjectExceptions != null)
                {
                    int i = 0;
                    // Each batch exception is traced at the same depth as its parent
                    // ServerException, numbered from 0, and its own inner exceptions are followed
                    // too.
                    foreach(Exception batchEx in ex.ObjectExceptions.Values)
                    {
                        WriteLine("Batch Exception[" + i++ + "]:");
                        TraceExceptionDetails(batchEx, count);
                    }
                }
            }
        }

        private static void TraceConnectionException(ConnectionException ex, int count)
        {
            if(ex != null)
            {
                WriteLine("Exception (" + count + "): " + "ConnectionException");
                WriteLine("Message: " + ex.Message);
                WriteLine("Server:" + ex.ServerName);
                WriteLine("Farm:" + ex.FarmConnection.GetFarm().Name);

                WriteLine(ex.StackTrace);
            }
        }
        #endregion
        #region Time trace

        /// <summary>
        /// Entries are removed only by StopTime, so a StartTime call with no matching StopTime
        /// leaves its entry in place.
        /// </summary>
        static Dictionary<Guid, DateTime> s_timerIdToStartTime = new Dictionary<System.Guid,DateTime>();

        public static Guid StartTime(string message)
        {
            Guid id = Guid.NewGuid();
            s_timerIdToStartTime.Add(id, DateTime.Now);
            WriteLine("Start Timing : {0}", message);
            return id;
        }

        /// <summary>
        /// Unknown or already stopped ids are ignored without output. For example, an id started
        /// 1.25 seconds earlier logs 1250ms and is then removed, so a second StopTime with it does
        /// nothing.
        /// </summary>
        public static void StopTime(Guid id, string message)
        {
            if(s_timerIdToStartTime.ContainsKey(id))
            {
                TimeSpan deltaTime = DateTime.Now - s_timerIdToStartTime[id];
                s_timerIdToStartTime.Remove(id);
                DwTrace.WriteLine("Finished Timing : {0} > {1}ms", message, deltaTime.TotalMilliseconds);
            }
        }

        #endregion
    }
}
