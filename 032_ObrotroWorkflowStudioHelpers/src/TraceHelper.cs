/*
 * Wraps System.Diagnostics tracing behind a registry of ExtendedTraceSource instances that callers
 * mostly address by name. InitializeSource builds a source with a CircularTraceListener and, when
 * the event-log source can be set up, an EventLogTraceListener, then registers it. Later calls
 * such as TraceEvent, TraceEnter or TraceException look the source up by case-insensitive name and
 * write nothing if none is registered. Message text comes from resource strings keyed "EVENTID_"
 * plus the id. All registry access and trace calls go through one static lock. ExtendedTraceSource
 * adds method enter and exit records that name the caller by walking the stack.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using System.Collections.Specialized;
using System.Configuration;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Obrotro.WorkflowStudio.Helpers
{
    /// <summary>
    /// Apart from the registry below, every member is static; only AddSource takes an
    /// ExtendedTraceSource instance, and the rest take a source name.
    /// </summary>
    public static class TraceHelper
    {
        /// <summary>
        /// Maps each registered source to the log name it was created with. Keys are instances, so
        /// two sources with the same name can both be added, and name lookups then return whichever
        /// one the dictionary enumerates first.
        /// </summary>
        private static Dictionary<ExtendedTraceSource, string> _traceSources = new Dictionary<ExtendedTraceSource, string>();
        
        /// <summary>
        /// One lock guards the registry and every trace call. Monitor locks are reentrant for the
        /// owning thread, so a wrapper like TraceError can hold it and still call TraceEvent, which
        /// takes it again.
        /// </summary>
        private static Object traceLock = new Object();

        public static void AddSource(ExtendedTraceSource traceSource, String logName)
        {
            lock (traceLock)
            {
                // Dictionary.Add throws ArgumentException if this same instance is already
                // registered; a different instance with an existing name is accepted.
                _traceSources.Add(traceSource, logName);                
            }
        }

        public static void AddListenerToSource(String sourceName, TraceListener listener)
        {
            lock (traceLock)
            {
                // The name match is case-insensitive, and an unknown name makes the call a no-op.
                ExtendedTraceSource traceSource = FindSourceByName(sourceName);
                
                if (traceSource != null)
                {
                    traceSource.Listeners.Add(listener);
                }
            }
        }

        public static void RemoveListenerFromSource(String sourceName, String listenerName)
        {
            lock (traceLock)
            {
                ExtendedTraceSource traceSource = FindSourceByName(sourceName);
                if (traceSource != null)
                {
                    traceSource.Listeners.Remove(listenerName);
                }
            }
        }

        /// <summary>
        /// Changes the filter and output options of one named listener. It does this on the named
        /// source or, when sourceName is null or empty, on every registered source that has a
        /// listener by that name. Only CircularTraceListener and EventLogTraceListener instances
        /// are changed. A null newFilter, or newOptions without a value, leaves that setting as it
        /// is.
        /// </summary>
        public static void UpdateListenerProperties(String sourceName, String listenerName, uint? newNumOfFiles, TraceOptions? newOptions, System.Diagnostics.TraceFilter newFilter, String newFileName)
        {
            

            lock (traceLock)
            {

                foreach (KeyValuePair<ExtendedTraceSource, string> source in _traceSources)
                {
                    ExtendedTraceSource traceSource = source.Key;

                    // A non-empty sourceName narrows the loop to the matching source. The key is
                    // cleared first so that non-matching entries are skipped below.
                    if (sourceName != null && sourceName.Length > 0)
                    {
                        traceSource = null;
                        if (String.Compare(source.Key.Name, sourceName, true, CultureInfo.CurrentUICulture) == 0)
                        {
                            traceSource = source.Key;
                        }
                    }
                   
                    if (traceSource != null)
                    {
                        String logName = _traceSources[traceSource];
                        // Indexing by listener name returns null when this source has no such
                        // listener, and the source is then skipped.
                        TraceListener listener = traceSource.Listeners[listenerName];
                        if (listener != null)
                        {
                            if (listener is CircularTraceListener)
                            {
                                CircularTraceListener circListener = listener as CircularTraceListener;
                                if (newFilter != null)
                                {
                                    circListener.Filter = newFilter;
                                }
                                if (newOptions.HasValue)
                                {
                                    circListener.TraceOutputOptions = newOptions.Value;
                                }
                            }
                            else if (listener is EventLogTraceListener)
                            {
                                if (newFilter != null)
                                {
                                    listener.Filter = newFilter;
                                }

                                if (newOptions.HasValue)
                                {
                                    listener.TraceOutputOptions = newOptions.Value;
                                }
                            }
                            
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Unregisters the first source whose name matches case-insensitively. The listeners
        /// attached to that instance stay attached to it.
        /// </summary>
        public static void RemoveSource(String sourceName)
        {
            lock (traceLock)
            {
                foreach (KeyValuePair<ExtendedTraceSource, String> trace in _traceSources)
                {
                    if (String.Compare(trace.Key.Name, sourceName, true, CultureInfo.CurrentUICulture) == 0)
                    {
                        // Removing inside the foreach works only because the loop breaks right
                        // after; going on to enumerate a changed Dictionary would throw
                        // InvalidOperationException.
                        _traceSources.Remove(trace.Key);
                        break;
                    }
                } 
            }
        }

        /// <summary>
        /// Does a linear case-insensitive search of the registry, comparing under the current UI
        /// culture, and returns null when nothing matches. Every caller holds traceLock around it.
        /// </summary>
        private static ExtendedTraceSource FindSourceByName(String sourceName)
        {
            foreach (KeyValuePair<ExtendedTraceSource, String> trace in _traceSources)
            {
                if (String.Compare(trace.Key.Name, sourceName, true, CultureInfo.CurrentUICulture) == 0)
                {
                    return trace.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// This overload defaults to errors only, unless the MinLogLevel app setting names a level.
        /// </summary>
        public static void InitializeSource(String logName, String sourceName)
        {
            InitializeSource(logName, sourceName, new EventTypeFilter(SourceLevels.Error));
        }
            
        /// <summary>
        /// Creates and registers a source once per name. A later call with a name that is already
        /// registered returns without changes, so the log name and filter passed then are ignored.
        /// </summary>
        public static void InitializeSource(String logName, String sourceName, EventTypeFilter filter)
        {
            EventTypeFilter logLevel = GetLogLevelFromConfig();

            // A null result means the setting is absent, blank or not a recognized level, and the
            // filter argument stays in force.
            if (logLevel != null)
            {
                filter = logLevel;
            }

                lock (traceLock)
                {
                    ExtendedTraceSource abc = FindSourceByName(sourceName);

                    if (abc != null)
                        return;

                    // The event log listener writes under sourceName. Its name EVENTLOG is what
                    // UpdateListenerProperties and RemoveListenerFromSource look up.
                    EventLogTraceListener eventListener = new EventLogTraceListener(sourceName);
                    eventListener.Name = "EVENTLOG";
                    bool sourceDoesNotExist = false;
                    try
                    {
                        // Any exception from checking or creating the event source in the
                        // Application log only means the event log listener is left off this
                        // source.
                        if (!EventLog.SourceExists(sourceName))
                        {
                            EventLog.CreateEventSource(sourceName, "Application");
                        }
                    }
                    catch
                    {
                        sourceDoesNotExist = true;
                    }

                    // The event log listener is fixed at Error regardless of the configured level,
                    // so only Error and Critical events reach the event log, while the circular
                    // listener follows the filter.
                    eventListener.Filter = new EventTypeFilter(SourceLevels.Error);

                    // Its name XMLLISTENER is the key TraceEnter and TraceExit use to read the
                    // active filter.
                    CircularTraceListener circularListener = new CircularTraceListener(logName, 5);
                    circularListener.Name = "XMLLISTENER";
                    circularListener.Filter = filter;

                    circularListener.TraceOutputOptions = TraceOptions.DateTime | TraceOptions.Timestamp | TraceOptions.ProcessId;
                    
                    ExtendedTraceSource traceSource = new ExtendedTraceSource(sourceName);
                    // The switch lets every event through, so filtering is done by each listener's
                    // own filter rather than by the source.
                    traceSource.Switch = new SourceSwitch("SourceSwitch", "All");
                    traceSource.Listeners.Add(circularListener);

                    if (!sourceDoesNotExist)
                    {
                        traceSource.Listeners.Add(eventListener);
                    }

                    // AddSource takes traceLock again, which succeeds because the lock is already
                    // held by this thread.
                    AddSource(traceSource, logName);
                }
            
        }


        /// <summary>
        /// Traces the exception's message and stack trace; nothing is written when the source is
        /// not registered.
        /// </summary>
        public static void TraceException(String sourceName, TraceEventType eventType, Exception ex, int eventID)
        {
            lock (traceLock)
            {
                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    traceSource.TraceException(eventType, ex, eventID);
                }
            }
        }

        /// <summary>
        /// The schema data is traced as an array headed by the exception text; see
        /// ExtendedTraceSource.TraceException.
        /// </summary>
        public static void TraceException(String sourceName, TraceEventType eventType, Exception ex, int eventID, params object[] schemadata)
        {
            lock (traceLock)
            {
                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    traceSource.TraceException(eventType, ex, eventID, schemadata);
                }
            }
        }

        
        /// <summary>
        /// Passes a null array so the enter record has no parameter list. The params overload
        /// always passes an array, and an empty one makes every declared parameter print as {null}.
        /// </summary>
        public static void TraceEnter(String sourceName)
        {
            lock (traceLock)
            {
                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    traceSource.TraceEnter((object[])null);
                }
            }
        }

        public static void TraceEnter(String sourceName, params object[] param)
        {
            lock (traceLock)
            {
                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    traceSource.TraceEnter(param);
                }
            }
        }

        /// <summary>
        /// Pairs with TraceEnter: each logged exit lowers the shared indent counter that a logged
        /// enter raised.
        /// </summary>
        public static void TraceExit(String sourceName)
        {
            lock (traceLock)
            {
                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    traceSource.TraceExit();
                }
            }
        }

        /// <summary>
        /// The transfer text is this assembly's resource string for the id, e.g. id 1502 reads
        /// EVENTID_1502, and relativeActivityID is the activity being transferred to.
        /// </summary>
        public static void TraceTransfer(String sourceName, int id, Guid relativeActivityID)
        {
            lock (traceLock)
            {
                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    String input = Properties.Resources.ResourceManager.GetString("EVENTID_" + id.ToString());
                    traceSource.TraceTransfer(id, input, relativeActivityID);
                }
            }
        }

        /// <summary>
        /// Keeps an existing correlation activity id: if one is set, it is traced and Guid.Empty is
        /// returned. Only when none is set is a new id created, stored and returned. The Start text
        /// comes from rm, formatted with the activity id as its single argument.
        /// </summary>
        public static System.Guid StartActivity(String sourceName, System.Resources.ResourceManager rm, 
            int id)
        {
            Guid guidActivity = Guid.Empty;
            if (Trace.CorrelationManager.ActivityId == Guid.Empty)
            {
                guidActivity = Guid.NewGuid();
                Trace.CorrelationManager.ActivityId = guidActivity;
            }

            TraceEvent(sourceName, TraceEventType.Start, rm, id, Trace.CorrelationManager.ActivityId.ToString());
            return guidActivity;
            
        }

        /// <summary>
        /// Always replaces the current activity id with a new one, even when one is already set,
        /// and returns it. The message text comes from this assembly's resources.
        /// </summary>
        public static System.Guid StartActivity(String sourceName, int id)
        {
            
            Trace.CorrelationManager.ActivityId = Guid.NewGuid();
            TraceEvent(sourceName, TraceEventType.Start, id, Trace.CorrelationManager.ActivityId.ToString());

           

            return Trace.CorrelationManager.ActivityId;

        }

        /// <summary>
        /// Adopts the given activity id before tracing Start and returns that same id.
        /// </summary>
        public static System.Guid StartActivity(String sourceName, System.Resources.ResourceManager rm,
            int id, Guid activityID)
        {
            System.Diagnostics.Trace.CorrelationManager.ActivityId = activityID;
            TraceEvent(sourceName, TraceEventType.Start, rm, id, Trace.CorrelationManager.ActivityId.ToString());

            return Trace.CorrelationManager.ActivityId;

        }

       

        public static System.Guid StartActivity(String sourceName, int id, Guid activityID)
        {
            
            Trace.CorrelationManager.ActivityId = activityID;
            TraceEvent(sourceName, TraceEventType.Start, id, Trace.CorrelationManager.ActivityId.ToString());

            
            return System.Diagnostics.Trace.CorrelationManager.ActivityId;

        }

        /// <summary>
        /// Traces Stop under the current activity id but does not reset
        /// Trace.CorrelationManager.ActivityId, so the id stays set after the stop.
        /// </summary>
        public static void StopActivity(String sourceName, System.Resources.ResourceManager rm, int id)
        {
            TraceEvent(sourceName, TraceEventType.Stop, rm, id, Trace.CorrelationManager.ActivityId.ToString());
        }

        public static void StopActivity(String sourceName, int id)
        {
            TraceEvent(sourceName, TraceEventType.Stop, id, Trace.CorrelationManager.ActivityId.ToString());
        }
                
        /// <summary>
        /// Resolves the message before the source lookup. With rm null the message is empty;
        /// otherwise it is the EVENTID_&lt;id&gt; string from rm, passed through string.Format when
        /// arguments are given. E.g. id 1000 with param {"x"} formats EVENTID_1000 with "x" as {0}.
        /// </summary>
        public static void TraceEvent(String sourceName, TraceEventType eventType, System.Resources.ResourceManager rm, int id, params object[] param)
        {
            string message;

            lock (traceLock)
            {


                #region Event resource string lookup

                message = "";

                if (rm != null)
                {
                    // Without arguments the resource text is used as is, so braces in it are not
                    // read as format items.
                    if (param != null && param.Length > 0)
                    {
                        message = string.Format(rm.GetString("EVENTID_" + id.ToString()), param);
                    }
                    else
                    {
                        message = rm.GetString("EVENTID_" + id.ToString());
                    }
                }

                #endregion

                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    // Unlike the overload without rm, exceptions thrown by listeners here reach
                    // the caller.
                    traceSource.TraceEvent(eventType, id, message);
                }

            }
        }

        /// <summary>
        /// Does the same lookup as the overload above, but always from this assembly's resources.
        /// </summary>
        public static void TraceEvent(String sourceName, TraceEventType eventType, int id, params object[] param)
        {
            string message;

            lock (traceLock)
            {


                #region Event resource string lookup

                message = "";

                if (param != null && param.Length > 0)
                {
                    message = string.Format(Properties.Resources.ResourceManager.GetString("EVENTID_" + id.ToString()), param);
                }
                else
                {
                    message = Properties.Resources.ResourceManager.GetString("EVENTID_" + id.ToString());
                }

                #endregion

                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    // Listener failures are swallowed here, but exceptions from looking up or
                    // formatting the message above are not caught.
                    try
                    {
                        traceSource.TraceEvent(eventType, id, message);
                    }
                    catch { }
                }

            }
        }


        /// <summary>
        /// Writes a literal message with no resource lookup. Listener exceptions propagate, which
        /// sets it apart from TraceMessage.
        /// </summary>
        public static void DiagTrace(String sourceName, TraceEventType eventType, int id, String message)
        {
            lock (traceLock)
            {
                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    traceSource.TraceEvent(eventType, id, message);
                }
            }
        }

        /// <summary>
        /// The level wrappers below only fix the event type. Holding the lock here and again inside
        /// TraceEvent works because the lock is reentrant.
        /// </summary>
        public static void TraceError(String sourceName, ResourceManager rm, int id, params object[] param)
        {
            lock (traceLock)
            {
                TraceEvent(sourceName, TraceEventType.Error, rm, id, param);
            }
        }

        public static void TraceError(String sourceName, int id, params object[] param)
        {
            lock (traceLock)
            {
                TraceEvent(sourceName, TraceEventType.Error, id, param);
            }
        }

        /// <summary>
        /// Writes a literal message like DiagTrace, but swallows listener exceptions.
        /// </summary>
        public static void TraceMessage(String sourceName, TraceEventType eventType, int id, String message)
        {
            lock (traceLock)
            {


                #region

                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    try
                    {
                        traceSource.TraceEvent(eventType, id, message);
                    }
                    catch { }
                }
            }

                #endregion

        }

        public static void TraceWarning(String sourceName, ResourceManager rm, int id, params object[] param)
        {
            lock (traceLock)
            {
                TraceEvent(sourceName, TraceEventType.Warning, rm, id, param);
            }
        }

        public static void TraceWarning(String sourceName, int id, params object[] param)
        {
            lock (traceLock)
            {
                TraceEvent(sourceName, TraceEventType.Warning, id, param);
            }
        }

        public static void TraceCritical(String sourceName, ResourceManager rm, int id, params object[] param)
        {
            lock (traceLock)
            {
                TraceEvent(sourceName, TraceEventType.Critical, rm, id, param);
            }
        }

        public static void TraceCritical(String sourceName, int id, params object[] param)
        {
            lock (traceLock)
            {
                TraceEvent(sourceName, TraceEventType.Critical, id, param);
            }
        }

        public static void TraceInformation(String sourceName, ResourceManager rm, int id, params object[] param)
        {
            lock (traceLock)
            {
                TraceEvent(sourceName, TraceEventType.Information, rm, id, param);
            }
        }

        public static void TraceInformation(String sourceName, int id, params object[] param)
        {
            lock (traceLock)
            {
                TraceEvent(sourceName, TraceEventType.Information, id, param);
            }
        }

        public static void TraceVerbose(String sourceName, ResourceManager rm, int id, params object[] param)
        {
            lock (traceLock)
            {
                TraceEvent(sourceName, TraceEventType.Verbose, rm, id, param);
            }
        }

        public static void TraceVerbose(String sourceName, int id, params object[] param)
        {
            lock (traceLock)
            {
                TraceEvent(sourceName, TraceEventType.Verbose, id, param);
            }
        }

        /// <summary>
        /// Hands data to the listeners as one object and lets them decide how to render it;
        /// listener exceptions are swallowed.
        /// </summary>
        public static void TraceData(String sourceName, TraceEventType eventType, int id, object data)
        {
            lock (traceLock)
            {


                ExtendedTraceSource traceSource = FindSourceByName(sourceName);

                if (traceSource != null)
                {
                    try
                    {
                        traceSource.TraceData(eventType, id, data);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Reads MinLogLevel from the application configuration's appSettings and returns null when
        /// the key is absent or only whitespace.
        /// </summary>
        private static EventTypeFilter GetLogLevelFromConfig()
        {
            EventTypeFilter result = null;

            NameValueCollection appSettings = ConfigurationManager.AppSettings;

            String logLevel = appSettings["MinLogLevel"];

            if (logLevel != null && logLevel.Trim().Length > 0)
            {
                result = ConvertLogLevelTextToFilter(logLevel);                
            }

            return result;
        }

        /// <summary>
        /// Maps a level name, compared case-insensitively, to a filter. Every level except All also
        /// admits activity events (Start, Stop, Suspend, Resume, Transfer), so StartActivity and
        /// StopActivity are still recorded at, e.g., Error. Unrecognized text returns null.
        /// Example: "warning" yields Warning | ActivityTracing.
        /// </summary>
        public static EventTypeFilter ConvertLogLevelTextToFilter(String loglevel)
        {
            EventTypeFilter result = null;
            if (loglevel != null && loglevel.Length > 0)
            {
                if (String.Compare(loglevel, "Error", true) == 0)
                {
                    result = new EventTypeFilter(SourceLevels.Error | SourceLevels.ActivityTracing);
                }
                else if (String.Compare(loglevel, "Critical", true) == 0)
                {
                    result = new EventTypeFilter(SourceLevels.Critical | SourceLevels.ActivityTracing);
                }
                else if (String.Compare(loglevel, "Information", true) == 0)
                {
                    result = new EventTypeFilter(SourceLevels.Information | SourceLevels.ActivityTracing);
                }
                else if (String.Compare(loglevel, "Verbose", true) == 0)
                {
                    result = new EventTypeFilter(SourceLevels.Verbose | SourceLevels.ActivityTracing);
                }
                else if (String.Compare(loglevel, "Warning", true) == 0)
                {
                    result = new EventTypeFilter(SourceLevels.Warning | SourceLevels.ActivityTracing);
                }
                else if (String.Compare(loglevel, "All", true) == 0)
                {
                    // All already sets every bit, so nothing needs to be added.
                    result = new EventTypeFilter(SourceLevels.All);
                }
            }

            return result;
        }
    }
   
    /// <summary>
    /// Log file names; each can be passed as the logName argument of InitializeSource.
    /// </summary>
    public class LogNameConstants
    {
        public static String MUILogFile = "CWSManagementUI.svclog";
        public static String DUILogFile = "CWSDesignerUI.svclog";
        public static String RuntimeServiceLogFile = "CWSRuntime.svclog";
        public static String CmdletLogFile = "CWSCmdlets.svclog";
        public static String DSCmdletLogFile = "CWSDataStoreCmdlets.svclog";
        public static String RuntimeInstallLogFile = "CWSRuntimeInstall.svclog";
        public static String ScheduledTaskLogFile = "CWSScheduledJobs.svclog";

    }
    
    /// <summary>
    /// Event ids. Besides tagging events, each id selects its message text through the resource key
    /// "EVENTID_" + id; e.g. EnterFunction, 1500, reads EVENTID_1500.
    /// </summary>
    public class EventID
    {
        public static Int32 GeneralError = 1000;
        public static Int32 VerboseID = 1001;
        public static Int32 GeneralException = 1002;
        public static Int32 GeneralData = 1003;

        public static Int32 EnterFunction = 1500;
        public static Int32 ExitFunction = 1501;
        public static Int32 CreateSource = 1502;
        public static Int32 EnterEvent = 1503;
        public static Int32 ExitEvent = 1504;

        public static Int32 LogonError = 2000;
        

        public static Int32 PowerDALPowerShellCall = 2001;

        public static Int32 DebugMessage = 3000;
    }

    /// <summary>
    /// A TraceSource that writes a session marker from the first instance created and records each
    /// creation. It also traces method entry and exit under the caller's name, which it finds by
    /// walking the stack.
    /// </summary>
    public class ExtendedTraceSource : TraceSource
    {
        #region Member variables

        /// <summary>
        /// This is static, so the session marker is written once per AppDomain, by whichever
        /// instance is constructed first.
        /// </summary>
        private static Boolean firstEntry;
        /// <summary>
        /// TraceEnter increments this and TraceExit decrements it. Being static, it is shared by
        /// all sources and threads, and it stays balanced only when each logged enter has a
        /// matching logged exit.
        /// </summary>
        public static Int32 currentIndent;
        #endregion

        #region Static variables
        
        /// <summary>
        /// These defaults are set in the static constructor. The static properties below change
        /// them for all instances at once.
        /// </summary>
        private static int bracketBarSize;
        private static int sessionMarkerLength;
        private static char sessionMarkerChar;
        #endregion

        #region Constructor / static variable initializer

        static ExtendedTraceSource()
        {
            firstEntry = true;
            currentIndent = 0;
            bracketBarSize = 10;
            sessionMarkerLength = 40;
            sessionMarkerChar = '=';
            // Sets the AppDomain-wide Trace.AutoFlush flag, which TraceSource also consults to
            // flush each listener after a write.
            Trace.AutoFlush = true;
        }

        /// <summary>
        /// TraceCreate runs inside the constructor, so its marker and creation event reach only the
        /// listeners the base class loaded from configuration. Listeners added afterwards, such as
        /// those InitializeSource attaches, do not get them.
        /// </summary>
        public ExtendedTraceSource(String name)
            : base(name)
        {
            TraceCreate(name);
        }

        public ExtendedTraceSource(String name, TraceOptions traceOptions)
            : base(name)
        {
            // Only listeners already present from configuration receive these options.
            foreach (TraceListener listener in this.Listeners)
            {
                listener.TraceOutputOptions = traceOptions;                
            }
            TraceCreate(name);
        }

        public ExtendedTraceSource(String name, SourceLevels defaultLevel)
            : base(name, defaultLevel)
        {
            TraceCreate(name);
        }

        #endregion

        #region Properties


        public static int BracketBarSize
        {
            get { return bracketBarSize; }
            set { bracketBarSize = value; }
        }

        public static int SessionMarkerLength
        {
            get { return sessionMarkerLength; }
            set { sessionMarkerLength = value; }
        }

        public static char SessionMarkerChar
        {
            get { return sessionMarkerChar; }
            set { sessionMarkerChar = value; }
        }


        #endregion

        #region Public methods

        /// <summary>
        /// Traces the message and stack trace separated by a space. StackTrace is null for an
        /// exception that was never thrown, and Format renders that as empty. Listener exceptions
        /// are swallowed.
        /// </summary>
        public void TraceException(TraceEventType eventType, Exception ex, int eventID)
        {
            String exceptionMessage = ex.Message;
            String stackTrace = ex.StackTrace;            

            String fullErrMessage = String.Format("{0} {1}", exceptionMessage, stackTrace);
            
            try
            {
                this.TraceEvent(eventType, eventID, fullErrMessage);
            }
            catch { }
        }

        /// <summary>
        /// This is traced as data with event type Error, whatever eventType is passed. Example:
        /// schemadata {a, b} becomes {message, a, b}.
        /// </summary>
        public void TraceException(TraceEventType eventType, Exception ex, int eventID, params object[] schemadata)
        {
            String exceptionMessage = ex.Message;
            String stackTrace = ex.StackTrace;

            String fullErrMessage = String.Format("{0} {1}", exceptionMessage, stackTrace);

            //Add the error message to the front of the array
            object[] editableArray = new object[schemadata.Length + 1];
            editableArray[0] = fullErrMessage;

            for (int dataIndex = 1; dataIndex <= schemadata.Length; dataIndex++)
            {
                editableArray[dataIndex] = schemadata[dataIndex - 1];
            }

            try
            {
                this.TraceData(TraceEventType.Error, eventID, editableArray);
            }
            catch { }


        }

        /// <summary>
        /// NoInlining keeps this method in its own stack frame, so the fixed frame count in
        /// CallingMethod lands on the intended caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TraceEnter(params object[] param)
        {
            // Reads the filter of the listener that InitializeSource attaches under the name
            // XMLLISTENER, when it is present on this source.
            EventTypeFilter xmlFilter = (Listeners["XMLLISTENER"] != null ? Listeners["XMLLISTENER"].Filter as EventTypeFilter : null);
            /* 
             * Do not log enter/exits if the log level is less than Information 
             */
            if (xmlFilter != null && ((xmlFilter.EventType & SourceLevels.Information) <= SourceLevels.Warning)) {
                // Reached for filters below Information. Masking with Information keeps only the
                // level bits, so Error | ActivityTracing gives 3 and Warning gives 7, both at most
                // Warning's 7, while Information and All give 15 and go on. Without an
                // XMLLISTENER, or with a filter of another type, enters are always logged.
                return;
            }
            // This is the frame two calls above this method: through TraceHelper.TraceEnter, it is
            // the code that called TraceHelper.TraceEnter. Called directly on an instance, it is
            // the caller's caller.
            MethodBase currentMethod = CallingMethod(1);
            
            String memberName = currentMethod.Name;
            String typeName = CallingMethod(1).DeclaringType.Name;

            /* handle static constructors and instance constructors */
            String funcName;
            // Constructor names start with a dot (.ctor, .cctor), so no separator is added: type
            // Worker with .ctor gives Worker.ctor, while method Run gives Worker.Run.
            if (memberName.StartsWith(".") == true)
            {
                funcName = typeName + memberName;
            }
            else
            {
                funcName = typeName + "." + memberName;
            }

            String enterMessage = Properties.Resources.ResourceManager.GetString("EVENTID_" + EventID.EnterFunction.ToString()) + ' ' + funcName;

            // A null array omits the list. Otherwise values are matched to the calling method's
            // declared parameters by position, and missing or null values print as {null}. E.g.
            // Run(int a, string b) with {5} gives "(a=5, b={null})".
            if (param != null)
            {
                enterMessage += " (";
                String p = "";
                foreach (ParameterInfo param_info in currentMethod.GetParameters())
                {
                    if (p.Length > 0) p += ", ";
                    if ((param_info.Position < param.Length) && (param[param_info.Position] != null))
                    {
                        p += param_info.Name + "=" + param[param_info.Position].ToString();
                    }
                    else
                    {
                        p += param_info.Name + "={null}";
                    }
                }
                enterMessage += p + ")";
            }

            try
            {
                this.TraceEvent(TraceEventType.Information, EventID.EnterFunction, enterMessage);
            }
            catch { }

            // Raised only when the enter passed the filter check, matching TraceExit's early
            // return under the same filter.
            currentIndent++;
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TraceExit()
        {
            EventTypeFilter xmlFilter = (Listeners["XMLLISTENER"] != null ? Listeners["XMLLISTENER"].Filter as EventTypeFilter : null);
            /* 
             * Do not log enter/exits if the log level is less than Information
             */
            if (xmlFilter != null && ((xmlFilter.EventType & SourceLevels.Information) <= SourceLevels.Warning))
            {
                return;
            }

            // Uses the same frame arithmetic as TraceEnter, so called by the same path, the exit
            // names the same method as its enter.
            MethodBase currentMethod = CallingMethod(1);


            String memberName = currentMethod.Name;
            String typeName = CallingMethod(1).DeclaringType.Name;

            /* handle static constructors and instance constructors */
            String funcName;
            if (memberName.StartsWith(".") == true)
            {
                funcName = typeName + memberName;
            }
            else
            {
                funcName = typeName + "." + memberName;
            }

            String exitMessage = Properties.Resources.ResourceManager.GetString("EVENTID_" + EventID.ExitFunction.ToString()) + ' ' + funcName;

            try
            {
                this.TraceEvent(TraceEventType.Information, EventID.ExitFunction, exitMessage);
            }
            catch { }

            currentIndent--;
        }

        /// <summary>
        /// Surrounds value with dash bars: with the default size 10, "Load" becomes "----------
        /// Load ----------".
        /// </summary>
        public void TraceBracket(string value)
        {
            TraceInformation("{0} {1} {2}",
                FillString('-', bracketBarSize),
                value,
                FillString('-', bracketBarSize)
                );
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Writes one line of sessionMarkerChar, forty '=' by default; a length of zero or less
        /// writes nothing.
        /// </summary>
        private void TraceStart()
        {
            if (sessionMarkerLength > 0)
            {
                TraceInformation(FillString(sessionMarkerChar, sessionMarkerLength));
            }
        }

        /// <summary>
        /// Called from every constructor. CallingMethod(1) here skips TraceCreate and the
        /// constructor, so the type logged is the one that created the source, e.g. TraceHelper
        /// when the source is built by InitializeSource.
        /// </summary>
        private void TraceCreate(String name)
        {
            if (firstEntry)
            {
                TraceStart();
                firstEntry = false;

            }
            // Traced as Verbose, so this creation record passes only listeners whose filters admit
            // Verbose.
            TraceEvent(TraceEventType.Verbose, EventID.CreateSource, "{0} {1}: TraceSource={2}",
                Obrotro.WorkflowStudio.Helpers.Properties.Resources.ResourceManager.GetString("EVENTID_" + EventID.CreateSource.ToString()),
                CallingMethod(1).DeclaringType.Name,
                name);
        }

        /// <summary>
        /// Returns the method at frame backTrack + 2, counting this method as frame 0. NoInlining
        /// keeps this frame in place so the count stays correct.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MethodBase CallingMethod(int backTrack)
        {
            int skipFrames = backTrack + 2; // CallingMethod
            StackFrame frame = new StackTrace().GetFrame(skipFrames);

            return frame.GetMethod();
        }

        /// <summary>
        /// Builds myLength copies of myChar by aligning an empty string in a field of that width
        /// and replacing the spaces: '=' with 3 gives "===". Zero gives an empty string, and a
        /// negative length gives the same as its absolute value, because the field is then
        /// left-aligned.
        /// </summary>
        private string FillString(char myChar, int myLength)
        {
            String fillFormatString = "{0," + myLength + "}";
            return String.Format(fillFormatString, "").Replace(' ', myChar);
        }

        /// <summary>
        /// Pads or truncates to exactly myLength: "abc" at 5 gives "abc  " and "abcdefg" at 5 gives
        /// "abcde". Null is treated as empty.
        /// </summary>
        private string FitString(string value, int myLength)
        {
            if (value == null) value = "";

            value = PadRight(value, myLength);

            return value.Substring(0, myLength);
        }


        /// <summary>
        /// Left-aligns value in a field of myLength using a composite format width; longer values
        /// come back unchanged.
        /// </summary>
        private string PadRight(string value, int myLength)
        {
            String PaddingRightFormatString = "{0,-" + myLength + "}";
            return string.Format(PaddingRightFormatString, value);
        }
        #endregion
    }
}
