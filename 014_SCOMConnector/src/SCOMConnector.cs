using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Globalization;
using SCOMConnector.Properties;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace SCOMConnector
{
    /// <summary>
    /// Holds the helpers for one run and an event log created on first use. Call ValidateArgs
    /// first: it sets debug, and CreateSCOMEvent indexes flags on the assumption that they were
    /// validated.
    /// </summary>
    class SCOMConnector : IDisposable
    {
        /// <summary>
        /// Monitoring class name looked up by GetCtxServerClass. Only its first match is used.
        /// </summary>
        String  CtxServer = "Obrotro.Library.ServerApplication";        
        EventLog ESCEventLog = null;
        private bool _disposed = false;
        public string help = Settings.Default.Help;
        /// <summary>
        /// Set by ValidateArgs when "/debug" is present. Until then the other methods write nothing
        /// to the console.
        /// </summary>
        public bool debug = false;

        /// <summary>
        /// The finalizer path only marks the object disposed. The EventLog is released only through
        /// Dispose().
        /// </summary>
        ~SCOMConnector()
        {
                Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    // Release managed code resources
                    if (null != this.ESCEventLog)
                    {
                        this.ESCEventLog.Dispose();
                        this.ESCEventLog = null;
                    }
                }
            }
            // Set on every call, so a second Dispose releases nothing twice.
            this._disposed = true;
        }
        
        /// <summary>
        /// The required flags are /rms, /id, /type, /device and /text. Each must be present and
        /// followed by a non-empty value that does not start with "/". Optional flags are checked
        /// only when present, and only for a leading "/", so an empty optional value passes. Values
        /// are not parsed here: /id and /time are parsed in CreateSCOMEvent. For a repeated flag
        /// only the first occurrence is checked, because IndexOf finds the first.
        /// </summary>
        public bool ValidateArgs(List<string> alertParams)
        {
            // Assume everything is fine, if we find Invalid data, change these to false.
            bool returnVal = true;  // return status
            bool hasValidRms = true;
            bool hasValidId = true;
            bool hasValidText = true;
            bool hasValidType = true;
            bool hasValidDevice = true;
            // Cleared when a flag is the last argument, since IndexOf+1 then equals Count and the
            // indexer throws. Example: in "/rms h /id", "/id" sits at index 2 and there is no
            // element 3.
            bool canCompleteValidation = true;
            bool hasValidTime = true;
            bool hasValidContext = true;
            bool hasValidSource = true;
            bool hasValidUrl = true;
            bool hasValidUser = true;
            bool hasValidCompany = true;
            bool hasValidDept = true;
            
            // Check for a Debug parameter.  If that exists, this means that out errors are going to be written
            // to the Console as well as the Application event log
            if (alertParams.Exists(debugFlag))
            {
                debug = true;
            }
            // The first out-of-range read ends the block, so the checks after it are skipped. The
            // result is a failure either way.
            try
            {
                if (alertParams.Exists(rmsFlag)) // Been asked to validate the Root Management Server hostname.
                {
                    // A following flag, as in "/rms /id", fails here. This also catches a flag
                    // whose value was left out in the middle of the line.
                    if (alertParams[alertParams.IndexOf("/rms") + 1].StartsWith("/") | alertParams[alertParams.IndexOf("/rms") + 1].Length < 1 )
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidRms = false;
                    }
                    else
                    {
                        hasValidRms = true;
                    }
                }
                else // Validation flag not specified, we failed.
                {
                    hasValidRms = false;
                }

                if (alertParams.Exists(idFlag)) // Been asked to validate the alert id.
                {
                    if (alertParams[alertParams.IndexOf("/id") + 1].StartsWith("/") | alertParams[alertParams.IndexOf("/id") + 1].Length < 1 )
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidId = false;
                    }
                    else
                    {
                        hasValidId = true;
                    }
                }
                else // Validation flag not specified, we failed.
                {
                    hasValidId = false;
                }

                if (alertParams.Exists(typeFlag)) // Been asked to validate the type.
                {
                    if (alertParams[alertParams.IndexOf("/type") + 1].StartsWith("/") | alertParams[alertParams.IndexOf("/type") + 1].Length < 1)
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidType = false;
                    }
                    else
                    {
                        hasValidType = true;
                    }
                }
                else // Validation flag not specified, we failed.
                {
                    hasValidType = false;
                }

                if (alertParams.Exists(deviceFlag)) // Been asked to validate the Device Name/Hostname
                {
                    if (alertParams[alertParams.IndexOf("/device") + 1].StartsWith("/") | alertParams[alertParams.IndexOf("/device") + 1].Length < 1)
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidDevice = false;
                    }
                    else
                    {
                        hasValidDevice = true;
                    }
                }
                else // Validation flag not specified, we failed.
                {
                    hasValidDevice = false;
                }

                if (alertParams.Exists(textFlag)) // Been asked to validate the Text
                {
                    if (alertParams[alertParams.IndexOf("/text") + 1].StartsWith("/") | alertParams[alertParams.IndexOf("/text") + 1].Length < 1)
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidText = false;
                    }
                    else
                    {
                        hasValidText = true;
                    }
                }
                else // Validation flag not specified, we failed.
                {
                    hasValidText = false;
                }

                if (alertParams.Exists(timeFlag)) // Been asked to validate the Time
                {
                    // From here on the flags are optional: when one is absent its field stays
                    // true. CreateSCOMEvent skips empty /user, /time, /context, /source, /company
                    // and /dept values.
                    if (alertParams[alertParams.IndexOf("/time") + 1].StartsWith("/"))
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidTime = false;
                    }
                    else
                    {
                        hasValidTime = true;
                    }
                }
                if (alertParams.Exists(contextFlag)) // Been asked to validate the Text
                {
                    if (alertParams[alertParams.IndexOf("/context") + 1].StartsWith("/"))
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidContext = false;
                    }
                    else
                    {
                        hasValidContext = true;
                    }
                }
               
                if (alertParams.Exists(sourceFlag)) // Been asked to validate the source
                {
                    if (alertParams[alertParams.IndexOf("/source") + 1].StartsWith("/"))
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidSource = false;
                    }
                    else
                    {
                        hasValidSource = true;
                    }
                }

                if (alertParams.Exists(urlFlag)) // Been asked to validate the Url
                {
                    if (alertParams[alertParams.IndexOf("/url") + 1].StartsWith("/"))
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidUrl = false;
                    }
                    else
                    {
                        hasValidUrl = true;
                    }
                }
             
                if (alertParams.Exists(userFlag)) // Been asked to validate the user
                {
                    if (alertParams[alertParams.IndexOf("/user") + 1].StartsWith("/"))
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidUser = false;
                    }
                    else
                    {
                        hasValidUser = true;
                    }
                }
      
                if (alertParams.Exists(companyFlag)) // Been asked to validate the company
                {
                    if (alertParams[alertParams.IndexOf("/company") + 1].StartsWith("/"))
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidCompany = false;
                    }
                    else
                    {
                        hasValidCompany = true;
                    }
                }
          
                if (alertParams.Exists(deptFlag)) // Been asked to validate the Department
                {
                    if (alertParams[alertParams.IndexOf("/dept") + 1].StartsWith("/"))
                    {
                        // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                        hasValidDept = false;
                    }
                    else
                    {
                        hasValidDept = true;
                    }
                }
  
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // We didn't find the param value where we thought it should be, or a truly invalid value (i.e. hostname in the format of /somehostname)
                canCompleteValidation = false;
            }
            // See if we can return goodness.
            if (!hasValidRms | !hasValidId | !hasValidText | !hasValidType | !hasValidDevice | !hasValidTime | !hasValidContext | !hasValidSource | !hasValidUrl | !hasValidUser
                | !hasValidCompany | !hasValidDept | !canCompleteValidation)
            {
                // On any failure the full argument list, joined by single spaces, goes into the
                // InvalidCommandLine event. It shows the arguments after the lowering done in
                // Main.
                string[] printable = new string[alertParams.Count];
                alertParams.CopyTo(printable);
                string arrayString = string.Join(" ", printable);
                WriteEvent((uint)MessageIds.InvalidCommandLine, EventLogEntryType.Error, arrayString);
                returnVal = false; // Failure
                if (debug) {
                    Console.WriteLine("One or more command line arguments were invalid. The arguments entered were: {0}", arrayString);
                }
            }
  
            return returnVal; // return results
        }

        /// <summary>
        /// Catches every exception, logs it and returns null, so the caller checks for null instead
        /// of handling errors.
        /// </summary>
        public ManagementGroup ConnectToManagementGroup(string managementServerName)
        {
            try
            {
                // Connection was successful, let's give the world a chance to work with our newly connected friend.
                return new ManagementGroup(managementServerName);
            }
            // This is a parent of
            // AuthenticationException, AuthorizationException, and PrivilegeException.
            catch (UnauthorizedAccessMonitoringException uame)
            {
                // This handler must stay ahead of the general one: credential errors are logged as
                // UnableToConnect and everything else as InvalidRmsHostName. The compiler rejects
                // the reverse order.
                WriteEvent((uint)MessageIds.UnableToConnect, EventLogEntryType.Error, uame.Message);
                if (debug) {
                    Console.WriteLine("Unable to connect to System Center Operations Manager SDK Framework. Please verify the specified credentials belong to the Operations Manager Administrators role.\r\n {0}", uame.Message);
                }
            }
            // This is a parent of ManagedConfigurationException,
            // NoSuchDatabaseException, ManagedRuntimeInvalidOperationException,
            // and any other server-side exceptions.
            catch (Exception e)
            {
                WriteEvent((uint)MessageIds.InvalidRmsHostName, EventLogEntryType.Error, e.Message);
                if (debug) {
                    Console.WriteLine("Unable to locate System Center Operations Manager SDK Framework. Please verify the host name of the Operations Manager Root Management Server.\r\n{0}", e.Message);
                }

            }
            return null;
        }
        /// <summary>
        /// Returns the first class named CtxServer, or null after logging MissingXenAppMP or
        /// UnauthorizedAccess.
        /// </summary>
        public MonitoringClass GetCtxServerClass(ManagementGroup mgmtGroup)
        {
            try
            {
                // Get a reference to the Obrotro.Library.ServerApplication. We'll need that in the next step.
                if (mgmtGroup.GetMonitoringClasses(CtxServer) != null)
                {
                    ReadOnlyCollection<MonitoringClass> CtxServerClasses = mgmtGroup.GetMonitoringClasses(this.CtxServer);
                    // An empty collection makes this index throw ArgumentOutOfRangeException. It
                    // is not caught here and ends in the GenericException handler in Main.
                    return CtxServerClasses[0];
                }
                else
                {
                    // Getting the ReadOnlyCollection of MonitoringClasses failed.
                    // The Management Pack isn't imported.

                    WriteEvent((uint)MessageIds.MissingXenAppMP, EventLogEntryType.Error, String.Empty);
                    if (debug) {
                        Console.WriteLine("XenApp Management Pack not found. Please import the XenApp Management Pack v5.0 into Operations Manager to enable the ObtaNo SCOM Connector.\r\n");
                    }
                }
            }
            // This is a parent of
            // AuthenticationException, AuthorizationException, and PrivilegeException.
            catch (UnauthorizedAccessMonitoringException uame)
            {
                WriteEvent((uint)MessageIds.UnauthorizedAccess, EventLogEntryType.Error, uame.Message);
                if (debug) {
                    Console.WriteLine("Unable to retrieve the XenApp Monitoring Class from Operations Manager. Please verify the specified credentials belong to the Operations Manager Administrators role.\r\n {0}", uame.Message);
                }
            }
            catch (ObjectNotFoundException one)
            {
                WriteEvent((uint)MessageIds.MissingXenAppMP, EventLogEntryType.Error, one.Message);
                if (debug) {
                    Console.WriteLine("XenApp Management Pack not found. Please import the XenApp Management Pack v5.0 into Operations Manager to enable the ObtaNo SCOM Connector.\r\n {0}", one.Message);
                }
            }
            return null;
        }

        /*
         * Will create a CustomMonitoringEvent object based on the command line arg's that have
         * been submitted.
         */
        public CustomMonitoringEvent CreateSCOMEvent(List<string> alertParams)
        {
         // We always write to this LogName with EventSource = "Obrotro ObtaNo Server"
          string logName = "Obrotro ObtaNo Server";
            // Precondition: ValidateArgs returned true. For a missing flag IndexOf gives -1, so
            // "+1" reads element 0, the first argument, instead of failing. Any exception is
            // logged as CustomMonitoringEventInvalidData and null is returned.
            CustomMonitoringEvent returnVal;
            int levelId = 0;
            StringBuilder cData = new StringBuilder();
            bool cDataExists = false;
            try
            {

                // Create the necessary objects
                int number = int.Parse(alertParams[alertParams.IndexOf("/id") + 1], CultureInfo.InvariantCulture);
                string description = alertParams[alertParams.IndexOf("/text") + 1];
                // The number comes from /id parsed as an invariant-culture int. "110" gives 110,
                // while "abc" throws FormatException and "99999999999" throws OverflowException,
                // and both end in the outer catch.
                CustomMonitoringEvent ObtaNoAlert = new CustomMonitoringEvent(logName, number);
                CustomMonitoringEventMessage message = new CustomMonitoringEventMessage(description);

                // Assign values were not reliant on the CultureInfo.
                ObtaNoAlert.LevelId = levelId;
                ObtaNoAlert.Message = message;

                // Alert device must exist.  They key off this value.
                // The server in the Obrotro MP has a DisplayName of the server FQDN.
                // The /device param should also be in that format.
                ObtaNoAlert.LoggingComputer = alertParams[alertParams.IndexOf("/device") + 1];

                // This is an odd one.  The "Channel" is really just the event type/category in Obrotro, i.e. "Application Error", "System Error", etc.
                ObtaNoAlert.Channel = alertParams[alertParams.IndexOf("/type") + 1];

                // Assign the user if we have one, no need to call a method here to validate the arg.
                if (alertParams.Exists(userFlag) && alertParams[alertParams.IndexOf("/user") + 1].Length != 0)
                {
                    // An empty user value is skipped, so User is left unset rather than set to an
                    // empty string.
                    ObtaNoAlert.User = alertParams[alertParams.IndexOf("/user") + 1];
                }

                // Attempt to assign the TimeGenerated property if it's there and valid.
                try
                {
                    // Parsed with the invariant culture; the help text documents the form
                    // "YYYY-MM-DD hh:mm:ss". Skipped when the flag is absent or its value is
                    // empty.
                    if (alertParams.Exists(timeFlag) && alertParams[alertParams.IndexOf("/time") + 1].Length != 0)
                    {
                        DateTime alertTime = DateTime.Parse(alertParams[alertParams.IndexOf("/time") + 1], CultureInfo.InvariantCulture);
                        ObtaNoAlert.TimeGenerated = alertTime;
                    }
                }
                // Assignment of TimeGenerated will convert the DateTime object to UTC, which will cast
                // an InvalidOperationException, which inherits from a SystemException.
                catch (System.Exception UTC)
                {
                    // Any failure while parsing or assigning is rethrown as FormatException
                    // carrying the raw /time value, so the logged message shows the input that
                    // failed.
                    throw new FormatException(String.Format(CultureInfo.InvariantCulture, "TimeGenerated date-time formatting error in the following string:\r\n{0}\r\n{1}", alertParams[alertParams.IndexOf("/time") + 1], UTC.Message), UTC);
                }

                // Attempt to update EventData with third-party data if it's there - our best guess as to what class we should bind this data to: System.String.
                if (alertParams.Exists(contextFlag) && alertParams[alertParams.IndexOf("/context") + 1].Length != 0)
                {
                    // Each fragment ends with ";" inside its tag, and the last ";" is removed
                    // below. Values are inserted as given.
                    cData.Append(String.Format(CultureInfo.InvariantCulture, "<AlertContext>Alert Context: {0};</AlertContext>", alertParams[alertParams.IndexOf("/context") + 1]));
                    cDataExists = true;
                }
                if (alertParams.Exists(urlFlag))
                {
                    cData.Append(String.Format(CultureInfo.InvariantCulture, "<AlertURL>Alert URL: {0};</AlertURL>", alertParams[alertParams.IndexOf("/url") + 1]));
                    cDataExists = true;
                }
                if (alertParams.Exists(sourceFlag) && alertParams[alertParams.IndexOf("/source") + 1].Length != 0)
                {
                    cData.Append(String.Format(CultureInfo.InvariantCulture, "<AlertSource>Alert Source: {0};</AlertSource>", alertParams[alertParams.IndexOf("/source") + 1]));
                    cDataExists = true;
                }
                if (alertParams.Exists(companyFlag) && alertParams[alertParams.IndexOf("/company") + 1].Length != 0)
                {
                    cData.Append(String.Format(CultureInfo.InvariantCulture, "<CompanyName>Company Name: {0};</CompanyName>", alertParams[alertParams.IndexOf("/company") + 1]));
                    cDataExists = true;
                }
                if (alertParams.Exists(deptFlag) && alertParams[alertParams.IndexOf("/dept") + 1].Length != 0)
                {
                    cData.Append(String.Format(CultureInfo.InvariantCulture, "<DeptName>Department Name: {0};</DeptName>", alertParams[alertParams.IndexOf("/dept") + 1]));
                    cDataExists = true;
                }

                // Best guess at the designed implementation for EventData, i.e. tag every element (could be stripped off later by the
                // Events list or Event Details UI).
                try
                {
           
                    if (cDataExists)
                    {
                        string cDataString = cData.ToString();
                        // cDataExists guarantees at least one ";", so LastIndexOf is never -1
                        // here. Example: context "app" and dept "IT" give "<AlertContext>Alert
                        // Context: app;</AlertContext><DeptName>Department Name: IT</DeptName>".
                        cDataString = cDataString.Remove(cDataString.LastIndexOf(';'),1);
                        
                        // EventData is set only when at least one optional field was added;
                        // otherwise it stays unassigned.
                        ObtaNoAlert.EventData = String.Format(CultureInfo.InvariantCulture, "<ESAlertData>{0}</ESAlertData>", cDataString);
                    }
                }
                catch (System.Exception formatting)
                {
                    throw new FormatException(String.Format(CultureInfo.InvariantCulture, "EventData formatting error in the following string:\r\n{0}\r\n{1}", cData, formatting.Message), formatting);
                }
                returnVal = ObtaNoAlert;
            }
            // This is a parent of ArgumentNegativeException, ArgumentOutOfRangeException,
            // FormatException, and OverflowException.
            catch (System.Exception exception)
            {
                WriteEvent((uint)MessageIds.CustomMonitoringEventInvalidData, EventLogEntryType.Error, exception.Message);
                if (debug) {
                    Console.WriteLine("System Exception while generating Operations Manager CustomMonitoringEvent object, check for invalid data.\r\n{0}" , exception.Message);
                }
                return null;
            }
            return returnVal;
        }

        /// <summary>
        /// Inserts the event on every server of CtxServerClass whose name matches LoggingComputer,
        /// because the loop does not stop at the first match. Failures, including no match, are
        /// only logged. Nothing is returned or rethrown, so Main still exits with 0.
        /// </summary>
        public void InsertSCOMEvent(ManagementGroup mgmtGroup, MonitoringClass CtxServerClass, CustomMonitoringEvent ObtaNoAlert)
        {
            bool deviceFound = false;
            char charDelimiter = '.';			// Set the delimiter to look for when spliting a string.
            String[] eventHostDelimitted;		// Host to hold host name parsed from alert with the TrustedDomain stripped off.
            String matchingEventHost = null;
            String matchingCTXHost = null;

            // Enumerate all of the XenApp/Metaframe servers being


            // monitored by System Center Operations Manager 2007 and
            // find a match for the "loggingcomputer" field.
            try
            {
                ReadOnlyCollection<PartialMonitoringObject> PartialMonObjectColl = mgmtGroup.GetPartialMonitoringObjects(CtxServerClass);
                // With no servers, NoMonitoredServers is logged here, and DeviceNotMonitored is
                // logged after the empty loop.
                if (PartialMonObjectColl.Count == 0)
                {
                    WriteEvent((uint)MessageIds.NoMonitoredServers, EventLogEntryType.Error);
                    if (debug) {
                        Console.WriteLine("The Obrotro XenApp Management Pack is installed, but no Obrotro Servers are monitored by Operations Manager");
                    }
                }
                foreach (PartialMonitoringObject ObtaNoMonEvent in PartialMonObjectColl)
                {
                    // The three branches cover every dotted and undotted combination, so both
                    // match variables are always set before the comparison. When both names are
                    // dotted, or neither is, the full names are compared.
                    if ( (ObtaNoAlert.LoggingComputer.Contains(".")) && (ObtaNoMonEvent.Name.Contains(".")) || (!ObtaNoAlert.LoggingComputer.Contains(".")) && (!ObtaNoMonEvent.Name.Contains(".")))
                    {
                                matchingCTXHost = ObtaNoMonEvent.Name;
                                matchingEventHost = ObtaNoAlert.LoggingComputer;
                    }
                    // This is where we need to strip off the trusted domain name of the event logging host.
                    // Set the delimitter to the character '.',  then parse on that character.
                    // Notes:  If the event log entry's host name is in the same format as the monitored server's name we
                    // skip the parsing and leave it alone.
                    else if ((ObtaNoAlert.LoggingComputer.Contains(".")) && (!ObtaNoMonEvent.Name.Contains(".")))
                    {
                        // Only the first label of the alert host is kept. Example: "SRV1.x.y"
                        // checked against server "srv1" compares "SRV1" with "srv1".
                        eventHostDelimitted = ObtaNoAlert.LoggingComputer.Split(charDelimiter);
                        matchingEventHost = eventHostDelimitted[0];
                        matchingCTXHost = ObtaNoMonEvent.Name;
                    }
                    else if ((!ObtaNoAlert.LoggingComputer.Contains(".")) && (ObtaNoMonEvent.Name.Contains(".")))
                    {
                        // Here the server side is shortened instead: alert "srv1" checked against
                        // server "SRV1.x.y" compares "srv1" with "SRV1".
                        eventHostDelimitted = ObtaNoMonEvent.Name.Split(charDelimiter);
                        matchingCTXHost = eventHostDelimitted[0];
                        matchingEventHost = ObtaNoAlert.LoggingComputer;
                    }

                    // Both sides are upper-cased with the invariant culture, so "SRV1" equals
                    // "srv1".
                    if (matchingCTXHost.ToUpperInvariant() == matchingEventHost.ToUpperInvariant())
                    {
                        ObtaNoMonEvent.InsertCustomMonitoringEvent(ObtaNoAlert);

                        if (debug)
                        {
                            // InsertedEvent is logged only in debug mode, so a normal success
                            // leaves no event log entry.
                            WriteEvent((uint)MessageIds.InsertedEvent, EventLogEntryType.Information, ObtaNoAlert.Number, ObtaNoAlert.Channel, ObtaNoAlert.Message);  
                            if (debug) {
                                Console.WriteLine("Inserted Event {0} {1} {2} into System Center Operations Manager 2007.", ObtaNoAlert.Number, ObtaNoAlert.Channel, ObtaNoAlert.Message.Message);
                            }
                        }

                        deviceFound = true;
                    }
                }
                // If no matching device was found, log to the app log and exit
                if (!deviceFound)
                {
                    WriteEvent((uint)MessageIds.DeviceNotMonitored, EventLogEntryType.Error, ObtaNoAlert.LoggingComputer);
                    if (debug) {
                        Console.WriteLine("The device {0} was not found in the Obrotro Deployment monitored by Operations Manager", ObtaNoAlert.LoggingComputer);
                    }
                }
            }
            catch (UnauthorizedAccessMonitoringException uame)
            {
                WriteEvent((uint)MessageIds.UnableToConnect, EventLogEntryType.Error, uame.Message);
                if (debug) {
                    Console.WriteLine("Unable to insert the custom monitoring event into Operations Manager. Please verify the specified credentials belong to the Operations Manager Administrators role.\r\n{0}", uame.Message);
                }
            }
            catch (Exception e)
            {
                WriteEvent((uint)MessageIds.InsertEventException, EventLogEntryType.Error, e.Message);
                if (debug) {
                    Console.WriteLine("Exception in InsertSCOMEvent()\r\n{0}", e.Message);
                }
            }
        }
        /// <summary>
        /// The EventLog is created on first use and reused afterwards. Each entry takes its id from
        /// eventId, category 0, and args as replacement strings.
        /// </summary>
        public void WriteEvent(long eventId, EventLogEntryType entryType, params object[] args)
        {
            if (this.ESCEventLog == null)
            {
                ESCEventLog = new EventLog();
                ESCEventLog.Source = "ObtaNo SCOM Connector";
            }
            EventInstance eventInstance = new EventInstance(eventId, 0, entryType);
            ESCEventLog.WriteEvent(eventInstance, args);
        }

        #region Predicates
        /// <summary>
        /// Exact, case-sensitive matches, used as Predicate&lt;string&gt; with List.Exists. Main
        /// lower-cases flags, so "/RMS" still matches.
        /// </summary>
        static bool rmsFlag(string s)
        {
            if (s.Equals("/rms"))
            {
                return true;
            }
            return false;
        }

        static bool idFlag(string s)
        {
            if (s.Equals("/id"))
            {
                return true;
            }
            return false;
        }
        static bool deviceFlag(string s)
        {
            if (s.Equals("/device"))
            {
                return true;
            }
            return false;
        }
        static bool textFlag(string s)
        {
            if (s.Equals("/text"))
            {
                return true;
            }
            return false;
        }
        static bool contextFlag(string s)
        {
            if (s.Equals("/context"))
            {
                return true;
            }
            return false;
        }
        static bool sourceFlag(string s)
        {
            if (s.Equals("/source"))
            {
                return true;
            }
            return false;
        }
        static bool typeFlag(string s)
        {
            if (s.Equals("/type"))
            {
                return true;
            }
            return false;
        }
        static bool urlFlag(string s)
        {
            if (s.Equals("/url"))
            {
                return true;
            }
            return false;
        }
        static bool userFlag(string s)
        {
            if (s.Equals("/user"))
            {
                return true;
            }
            return false;
        }
        static bool timeFlag(string s)
        {
            if (s.Equals("/time"))
            {
                return true;
            }
            return false;
        }
        static bool companyFlag(string s)
        {
            if (s.Equals("/company"))
            {
                return true;
            }
            return false;
        }
        static bool deptFlag(string s)
        {
            if (s.Equals("/dept"))
            {
                return true;
            }
            return false;
        }
        static bool debugFlag(string s)
        {
            if (s.Equals("/debug"))
            {
                return true;
            }
            return false;
        }
        #endregion
        #region IDisposable Implementation
        /// <summary>
        /// Release all resources used by this service.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Resources are already released, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
