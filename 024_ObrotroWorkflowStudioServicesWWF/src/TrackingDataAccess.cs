/*
 * Reads workflow tracking records for one runtime and turns them into a GetWorkflowResponse.
 * GetWorkflow picks the store by the tracking service's type. XML tracking is handed to a shared
 * XMLTrackingHelper. SQL tracking runs on one connection in two passes: first one stored procedure
 * selects the instances, and GetInstanceData builds each instance and records its
 * GUID-to-internal-id pair in a dictionary shared through the call; then that dictionary drives
 * the helpers that fetch workflow, activity and user events and the definition. Each helper closes
 * its reader before returning, so the next command can run on the same connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Workflow.Runtime;
using System.Data;
using System.Data.SqlClient;
using System.Workflow.Runtime.Tracking;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Workflow.Activities;
using System.Collections.Specialized;
using System.Configuration;
using System.Xml.Linq;

namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    /// <summary>
    /// This class is the tracking data access layer that allows us to get workflow instance data.
    /// We use this both for the original "GetWorkflow" call as well as the notification mechanism
    /// such that when someone subscribes to workflow events, we send them notification of new workflow
    /// instances as well as new workflow events for those instances.
    /// </summary>
    public class TrackingDataAccess
    {
        /// <summary>
        /// The service passed to the constructor; its runtime type decides between the SQL branch
        /// and the XML branch in GetWorkflow.
        /// </summary>
        TrackingService trackingService;
        /// <summary>
        /// Index into the request's Workflows collection; every lookup of the per-runtime request
        /// entry and of the runtime to copy onto instances uses it.
        /// </summary>
        int runtimeId = -1;
        /// <summary>
        /// Empty until the first SQL call resolves it; later calls on the same object reuse the
        /// cached string and do not read configuration again.
        /// </summary>
        string sqlDBConnection = "";
        /// <summary>
        /// Stores its arguments without checking them; a null service is caught only when
        /// GetWorkflow runs.
        /// </summary>
        public TrackingDataAccess(TrackingService service, int runtimeId)
        {
            trackingService = service;
            this.runtimeId = runtimeId;
        }

        /// <summary>
        /// This is our primary method for getting workflow instance data both initially as well as to keep
        /// client applications up to date.
        /// </summary>
        /// <param name="getWorkflowRequest"></param>
        /// <returns></returns>
        public GetWorkflowResponse GetWorkflow(GetWorkflowRequest getWorkflowRequest)
        {
            // Stays null if a SqlException is raised before one of the three selection branches
            // assigns it, and in that case the method returns null.
            GetWorkflowResponse retVal = null;
            // Maps each public instance GUID to the internal id read from its row. GetInstanceData
            // fills it, and the second pass uses it to query events. Because it is filled with
            // Add, a GUID that appears twice in the results raises ArgumentException.
            Dictionary<Guid, long> workflowInstanceDict = new Dictionary<Guid, long>();

            // Fails before any configuration or database work is done.
            if (trackingService == null)
            {
                throw new ArgumentNullException();
            }

            //open the connection to the database (we need to pass in connection reference to all our functions that get
            //data about a workflow instance)
            if (trackingService is SqlTrackingService)
            {
                SqlTrackingService tracker = trackingService as SqlTrackingService;
                if (tracker == null)
                    throw new ArgumentNullException();

                //grab the connection to the database
                if (this.sqlDBConnection.Length == 0)
                {
                    // Prefers the app setting when it is present and falls back to the built-in
                    // constant otherwise.
                    NameValueCollection settings = ConfigurationManager.AppSettings;
                    if (settings[EnglishOnly.AppSetting_SQLTrackingDBConnection0] != null)
                        sqlDBConnection = settings[EnglishOnly.AppSetting_SQLTrackingDBConnection0];
                    else
                        sqlDBConnection = EnglishOnly.SQL_CONNECTION_STRING;
                }

                // One connection serves every command in this call, including those run by the
                // helper methods, and the finally block closes it.
                SqlConnection conn = new System.Data.SqlClient.SqlConnection(sqlDBConnection);
                try
                {
                    conn.Open();

                    // Chooses between three modes. A non-empty id list for this runtime wins, even
                    // if a QueryOption is also set. Otherwise a QueryOption builds a filtered
                    // query. With neither, the procedure runs with no parameters.
                    if ((getWorkflowRequest.Workflows[runtimeId].WorkflowInstanceIds != null) && (getWorkflowRequest.Workflows[runtimeId].WorkflowInstanceIds.Length > 0))
                    {

                        int instanceIndex = 0;
                        // The array is sized to the number of requested ids, but instanceIndex
                        // advances only when a row is found. For ids [A, B, C] where B has no row,
                        // the result is [A, C, null]; the second pass skips the trailing null.
                        int totalSize = getWorkflowRequest.Workflows[runtimeId].WorkflowInstanceIds.Length;
                        retVal = new GetWorkflowResponse(new GALRETIATrackingWorkflowInstance[totalSize]);

                        //Get the Workflow Instances that correspond to the GUIDs in the getWorkflowRequest
                        foreach (Guid instanceId in getWorkflowRequest.Workflows[runtimeId].WorkflowInstanceIds)
                        {
                            // Creates a new command for each id, and only the instance id
                            // parameter is added to it.
                            SqlCommand cmd = new SqlCommand(EnglishOnly.SQLCOMMAND_GETWORKFLOWS, conn);
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.UpdatedRowSource = UpdateRowSource.None;
                            SqlParameter sqlParam = new SqlParameter(EnglishOnly.SQLPARAM_WORKFLOWINSTANCEID, SqlDbType.UniqueIdentifier);
                            sqlParam.Value = instanceId;
                            cmd.Parameters.Add(sqlParam);
                            SqlDataReader xr = cmd.ExecuteReader();
                            // Only the first row returned for an id is used.
                            if (xr.Read())
                            {
                                GALRETIATrackingWorkflowInstance workflowInstance = GetInstanceData(xr, getWorkflowRequest, conn, ref workflowInstanceDict);
                                retVal.TrackingWorkflowInstance[instanceIndex] = workflowInstance;
                                instanceIndex++;
                            }

                            // Closing here frees the shared connection before the next id's
                            // command runs.
                            if (xr != null)
                                xr.Close();
                        }
                    }
                    else if (getWorkflowRequest.QueryOption != null)
                    {
                        // The default DateTime serves as the "not set" marker for the min and max
                        // status times below.
                        DateTime defaultTime = new DateTime();

                        SqlCommand cmd = new SqlCommand(EnglishOnly.SQLCOMMAND_GETWORKFLOWS, conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.UpdatedRowSource = UpdateRowSource.None;
                        // Passed with a null value because this branch filters on the query
                        // options, not on a single instance.
                        SqlParameter param = new SqlParameter(EnglishOnly.SQLPARAM_WORKFLOWINSTANCEID, null);
                        cmd.Parameters.Add(param);

                        Type workflowType = null;
                        param = new SqlParameter(EnglishOnly.SQLPARAM_TYPEFULLNAME, SqlDbType.NVarChar);
                        if (getWorkflowRequest.QueryOption.WorkflowType != null && getWorkflowRequest.QueryOption.WorkflowType.Length > 0)
                        {
                            // Type.GetType returns null when the name cannot be resolved in this
                            // process. In that case both the type and assembly filters become null
                            // and do not narrow the query.
                            workflowType = Type.GetType(getWorkflowRequest.QueryOption.WorkflowType);
                            if (workflowType != null)
                                param.Value = workflowType.FullName;
                            else
                                param.Value = null;
                        }
                        else
                        {
                            param.Value = null;
                        }
                        cmd.Parameters.Add(param);
                        //
                        param = new SqlParameter(EnglishOnly.SQLPARAM_ASSEMBLYFULLNAME, SqlDbType.NVarChar);
                        // The assembly filter comes from the resolved type, so it is set only when
                        // the type filter is.
                        if (workflowType != null)
                            param.Value = workflowType.Assembly.FullName;
                        else
                            param.Value = null;
                        cmd.Parameters.Add(param);
                        //
                        param = new SqlParameter(EnglishOnly.SQLPARAM_WORKFLOWSTATUSID, SqlDbType.TinyInt);
                        // Passed as given, with no "not set" check like the date filters have.
                        param.Value = getWorkflowRequest.QueryOption.WorkflowStatus;
                        cmd.Parameters.Add(param);
                        //
                        param = new SqlParameter(EnglishOnly.SQLPARAM_STATUSMINDATETIME, SqlDbType.DateTime);
                        // Example: if StatusMinDateTime was never assigned, it equals new
                        // DateTime(), so the parameter gets null. Any other value is passed
                        // unchanged.
                        if (getWorkflowRequest.QueryOption.StatusMinDateTime.CompareTo(defaultTime) == 0)
                            param.Value = null;
                        else
                            param.Value = getWorkflowRequest.QueryOption.StatusMinDateTime;
                        cmd.Parameters.Add(param);
                        //
                        param = new SqlParameter(EnglishOnly.SQLPARAM_STATUSMAXDATETIME, SqlDbType.DateTime);
                        if (getWorkflowRequest.QueryOption.StatusMaxDateTime.CompareTo(defaultTime) == 0)
                            param.Value = null;
                        else
                            param.Value = getWorkflowRequest.QueryOption.StatusMaxDateTime;
                        cmd.Parameters.Add(param);
                        //
                        param = new SqlParameter(EnglishOnly.SQLPARAM_TRACKINGDATAITEMS, SqlDbType.NText);
                        // Example: one item with QualifiedName "A", FieldName "F" and a null
                        // DataValue is sent as TrackingDataItems > TrackingDataItem >
                        // QualifiedName "A", FieldName "F". With no items, the parameter is null.
                        if (getWorkflowRequest.QueryOption.TrackingDataItems != null && getWorkflowRequest.QueryOption.TrackingDataItems.Length > 0)
                        {
                            // GetWorkflows reads the items as /TrackingDataItems/TrackingDataItem elements; a null DataValue is left out
                            XElement items = new XElement("TrackingDataItems");
                            foreach (GALRETIATrackingDataItemValue item in getWorkflowRequest.QueryOption.TrackingDataItems)
                                items.Add(new XElement("TrackingDataItem", new XElement("QualifiedName", item.QualifiedName), new XElement("FieldName", item.FieldName),
                                    item.DataValue == null ? null : new XElement("DataValue", item.DataValue)));
                            param.Value = items.ToString();
                        }
                        else
                            param.Value = null;
                        cmd.Parameters.Add(param);

                        //execute the command
                        SqlDataReader xr = cmd.ExecuteReader();
                        // Each matching row becomes one instance. The list is then copied into an
                        // array of exactly that length, so this branch never leaves null slots.
                        List<GALRETIATrackingWorkflowInstance> workflowList = new List<GALRETIATrackingWorkflowInstance>();

                        while (xr.Read())
                        {
                            workflowList.Add(GetInstanceData(xr, getWorkflowRequest, conn, ref workflowInstanceDict));
                        }

                        if (xr != null)
                            xr.Close();

                        retVal = new GetWorkflowResponse(new GALRETIATrackingWorkflowInstance[workflowList.Count]);
                        workflowList.CopyTo(retVal.TrackingWorkflowInstance, 0);

                    }
                    else
                    {
                        // Runs the same procedure with no parameters added.
                        SqlCommand cmd = new SqlCommand(EnglishOnly.SQLCOMMAND_GETWORKFLOWS, conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.UpdatedRowSource = UpdateRowSource.None;

                        // Every returned row is turned into an instance in the same way as in the
                        // QueryOption branch.
                        SqlDataReader xr = cmd.ExecuteReader();
                        List<GALRETIATrackingWorkflowInstance> workflowList = new List<GALRETIATrackingWorkflowInstance>();

                        while (xr.Read())
                        {
                            workflowList.Add(GetInstanceData(xr, getWorkflowRequest, conn, ref workflowInstanceDict));
                        }

                        if (xr != null)
                            xr.Close();

                        retVal = new GetWorkflowResponse(new GALRETIATrackingWorkflowInstance[workflowList.Count]);
                        workflowList.CopyTo(retVal.TrackingWorkflowInstance, 0);

                    }
                    //getting the workflowdef, events and event args for every workflow instance
                    //If not able to get one for a particular instance, we return just the control(instance) info
                    //to the user without any blow-up

                    for (int i = 0; i < retVal.TrackingWorkflowInstance.Length; i++)
                    {
                        // Each instance returned by GetInstanceData starts with empty event
                        // arrays. This pass replaces them using four more procedure calls per
                        // instance, so ten instances cost forty extra round trips on the one
                        // connection.
                        GALRETIATrackingWorkflowInstance currentInstance = retVal.TrackingWorkflowInstance[i];

                        long internalId = 0;
                        // The null check covers the unused slots left by the id-list branch when a
                        // requested id had no row.
                        if (currentInstance != null && workflowInstanceDict.TryGetValue(currentInstance.WorkflowInstanceId, out internalId))
                        {
                            retVal.TrackingWorkflowInstance[i].WorkflowEvents = GetWorkflowEvents(currentInstance, conn, internalId);
                            retVal.TrackingWorkflowInstance[i].ActivityEvents = GetActivityEvents(currentInstance, conn, internalId);
                            retVal.TrackingWorkflowInstance[i].UserEvents = GetUserEvents(currentInstance, conn, internalId);
                            // The definition is fetched last, and its helper returns an empty
                            // string when no row exists.
                            retVal.TrackingWorkflowInstance[i].WorkflowDefinition = GetWorkflowDefinition(conn, internalId);
                        }
                    }
                }

                catch (SqlException)
                {
                }
                finally
                {
                    // Runs whether the queries succeed or throw, so the connection opened above is
                    // released in both cases.
                    if (conn != null)
                        conn.Close();
                }
            }
            else
            {
                // Any service that is not SQL-based must be the XML one; any other type raises an
                // exception carrying the resource message.
                XMLTrackingService xmlTracker = trackingService as XMLTrackingService;
                if (xmlTracker == null)
                    throw new Exception(Resources.ERROR_XMLTrackingNotFound);
                // Opens the helper on this service's file and this object's runtime id, then
                // returns its response directly without using retVal or any database work.
                XMLTrackingHelper tracker = XMLTrackingHelper.Instance();
                tracker.Open(xmlTracker.XMLFile, runtimeId);
                return tracker.GetWorkflow(getWorkflowRequest, 0);
            }

            return retVal;
        }

        /// <summary>
        /// Helper function for extracting Workflow Instance data from a SQLDataReader
        /// </summary>
        /// <param name="xr"></param>
        /// <param name="getWorkflowRequest"></param>
        /// <param name="workflowInstanceDict"></param>
        /// <returns></returns>
        private GALRETIATrackingWorkflowInstance GetInstanceData(SqlDataReader xr, GetWorkflowRequest getWorkflowRequest, SqlConnection conn, ref Dictionary<Guid, long> workflowInstanceDict)
        {
            // Expects the reader to be positioned on a row already; both callers call Read before
            // calling this method.
            GALRETIATrackingWorkflowInstance workflowInstance = new GALRETIATrackingWorkflowInstance();

            // The internal id is used only as the dictionary value, and the events and definition
            // are later queried by it rather than by the GUID.
            long workflowInstanceInternalId = (long)xr[EnglishOnly.ROWNAME_WorkflowInstanceInternalId];

            // ToLocalTime treats the stored value as UTC when its Kind is unspecified, so all
            // tracking times reach clients in the server's local time.
            workflowInstance.Initialized = ((DateTime)xr[EnglishOnly.ROWNAME_InitializedDateTime]).ToLocalTime();

            workflowInstance.WorkflowInstanceId = (Guid)xr[EnglishOnly.ROWNAME_WorkflowInstanceId];
            // Registering here is what lets the second pass in GetWorkflow find this instance's
            // events; an instance missing from the dictionary would keep its empty event arrays.
            workflowInstanceDict.Add(workflowInstance.WorkflowInstanceId, workflowInstanceInternalId);

            // Copies the runtime from this runtime's request entry rather than reading it from the
            // database row.
            workflowInstance.WorkflowRuntime = getWorkflowRequest.Workflows[runtimeId].WorkflowRuntime;

            workflowInstance.WorkflowStatus = (WorkflowStatus)xr[EnglishOnly.ROWNAME_WorkflowStatus];

            // Read by column position, not by name. When the column holds DBNull, WorkflowType
            // keeps its default value.
            if (xr[6].GetType() != typeof(DBNull))
            {
                workflowInstance.WorkflowType = (string)xr[6];
            }

            // Empty arrays rather than null, so an instance the second pass skips still carries
            // usable collections.
            workflowInstance.ActivityEvents = new ActivityEventNotificationRecord[0];
            workflowInstance.WorkflowEvents = new WorkflowEventNotificationRecord[0];
            workflowInstance.UserEvents = new UserEventNotificationRecord[0];

            return workflowInstance;
        }

        /// <summary>
        /// Helper method for extracting all the workflow events and their corresponding WorkflowEventArgs(e.g. WorkflowTerminated, etc.) 
        /// State's info from strongly type WorkflowEventArgs class
        /// </summary>
        /// <param name="currentInstance"></param>
        /// <param name="conn"></param>
        /// <param name="currentInternalId"></param>
        /// <returns></returns>
        private WorkflowEventNotificationRecord[] GetWorkflowEvents(GALRETIATrackingWorkflowInstance currentInstance, SqlConnection conn, long currentInternalId)
        {
            // Fetches every workflow-level event for one internal id, within a 200-year window
            // that ends at the current UTC time.
            IList<WorkflowEventNotificationRecord> wfEvents = new List<WorkflowEventNotificationRecord>();

            SqlCommand getWorkflowInstanceEvents = new SqlCommand(EnglishOnly.SQLCOMMAND_GETWORKFLOWINSTANCEEVENTS, conn);
            getWorkflowInstanceEvents.CommandType = CommandType.StoredProcedure;
            getWorkflowInstanceEvents.UpdatedRowSource = UpdateRowSource.None;
            SqlParameter getWfInstanceParam = new SqlParameter(EnglishOnly.SQLPARAM_WORKFLOWINSTANCEINTERNALID, SqlDbType.BigInt);
            getWfInstanceParam.Value = currentInternalId;
            getWorkflowInstanceEvents.Parameters.Add(getWfInstanceParam);
            getWfInstanceParam = new SqlParameter(EnglishOnly.SQLPARAM_BEGINDATETIME, SqlDbType.DateTime);
            // Takes a single UtcNow reading so that both window bounds come from the same instant.
            DateTime currentDateTime = DateTime.UtcNow;
            getWfInstanceParam.Value = currentDateTime.AddYears(-200);
            getWorkflowInstanceEvents.Parameters.Add(getWfInstanceParam);
            getWfInstanceParam = new SqlParameter(EnglishOnly.SQLPARAM_ENDDATETIME, SqlDbType.DateTime);
            getWfInstanceParam.Value = currentDateTime;
            getWorkflowInstanceEvents.Parameters.Add(getWfInstanceParam);

            SqlDataReader getWfEventsReader = getWorkflowInstanceEvents.ExecuteReader();
            while (getWfEventsReader.Read())
            {
                // Column 0 is read by position and cast straight to the event enum.
                TrackingWorkflowEvent trackingEvent = (TrackingWorkflowEvent)getWfEventsReader[0];
                string exception = "";
                string errorMsg = "";

                Object eventArgs = null;
                // Only rows with an event-argument blob are deserialized. Rows without one keep
                // empty exception and message strings.
                if (!(getWfEventsReader[EnglishOnly.ROWNAME_EventArg] is System.DBNull))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    eventArgs = formatter.Deserialize(new System.IO.MemoryStream((byte[])getWfEventsReader["EventArg"]));

                    // Only the Exception, Terminated and Suspended events fill in text. Exception
                    // and Terminated set both the full exception text and its message; Suspended
                    // sets only the message from its Error. Every other event keeps both strings
                    // empty.
                    if (eventArgs is EventArgs)
                    {
                        if (trackingEvent == TrackingWorkflowEvent.Exception)
                        {
                            TrackingWorkflowExceptionEventArgs exceptionEvent = eventArgs as TrackingWorkflowExceptionEventArgs;
                            if (exceptionEvent != null)
                            {
                                exception = exceptionEvent.Exception.ToString();
                                errorMsg = exceptionEvent.Exception.Message;
                            }
                        }
                        else if (trackingEvent == TrackingWorkflowEvent.Terminated)
                        {
                            TrackingWorkflowTerminatedEventArgs terminatedEvent = eventArgs as TrackingWorkflowTerminatedEventArgs;
                            if (terminatedEvent != null)
                            {
                                exception = terminatedEvent.Exception.ToString();
                                errorMsg = terminatedEvent.Exception.Message;
                            }
                        }
                        else if (trackingEvent == TrackingWorkflowEvent.Suspended)
                        {
                            TrackingWorkflowSuspendedEventArgs suspendedEvent = eventArgs as TrackingWorkflowSuspendedEventArgs;
                            if (suspendedEvent != null)
                            {
                                errorMsg = suspendedEvent.Error;
                            }
                        }
                    }
                }

                // The record gets the event time converted to local time, the event order and the
                // owning instance's GUID, not the internal id.
                wfEvents.Add(new WorkflowEventNotificationRecord(((DateTime)getWfEventsReader[EnglishOnly.ROWNAME_EventDateTime]).ToLocalTime(), (int)getWfEventsReader[EnglishOnly.ROWNAME_EventOrder], currentInstance.WorkflowInstanceId, trackingEvent, exception, errorMsg));
            }
            // Closing the reader frees the shared connection for the activity-event query that
            // GetWorkflow runs next.
            if (getWfEventsReader != null)
                getWfEventsReader.Close();

            // Copied into an array of exact size; an instance with no events gets a zero-length
            // array, not null.
            WorkflowEventNotificationRecord[] wfEventsArray = new WorkflowEventNotificationRecord[wfEvents.Count];
            wfEvents.CopyTo(wfEventsArray, 0);
            return wfEventsArray;
        }//END METHOD GetWorkflowEvents
        //_---------------------------------------------------------------------------------------------------
        //_---------------------------------------------------------------------------------------------------
        //get all the AcitivityEvents for a particular workflowinstance
        private ActivityEventNotificationRecord[] GetActivityEvents(GALRETIATrackingWorkflowInstance currentInstance, SqlConnection conn, long currentInternalId)
        {
            // Uses the same procedure pattern and the same 200-year window as GetWorkflowEvents,
            // but reads activity-level rows.
            IList<ActivityEventNotificationRecord> actEvents = new List<ActivityEventNotificationRecord>();
            SqlCommand getActivityEvents = new SqlCommand(EnglishOnly.SQLCOMMAND_GetActivityEvents, conn);
            getActivityEvents.CommandType = CommandType.StoredProcedure;
            getActivityEvents.UpdatedRowSource = UpdateRowSource.None;
            SqlParameter getActParam = new SqlParameter(EnglishOnly.SQLPARAM_WORKFLOWINSTANCEINTERNALID, SqlDbType.BigInt);
            getActParam.Value = currentInternalId;
            getActivityEvents.Parameters.Add(getActParam);
            getActParam = new SqlParameter(EnglishOnly.SQLPARAM_BEGINDATETIME, SqlDbType.DateTime);
            DateTime currentDateTime = DateTime.UtcNow;
            getActParam.Value = currentDateTime.AddYears(-200);
            getActivityEvents.Parameters.Add(getActParam);
            getActParam = new SqlParameter(EnglishOnly.SQLPARAM_ENDDATETIME, SqlDbType.DateTime);
            getActParam.Value = currentDateTime;
            getActivityEvents.Parameters.Add(getActParam);

            SqlDataReader getActEventsReader = getActivityEvents.ExecuteReader();
            while (getActEventsReader.Read())
            {
                //create and intialize new activity event
                actEvents.Add(new ActivityEventNotificationRecord(((DateTime)getActEventsReader[EnglishOnly.ROWNAME_EventDateTime]).ToLocalTime(), (int)getActEventsReader[EnglishOnly.ROWNAME_EventOrder], currentInstance.WorkflowInstanceId, (string)getActEventsReader[EnglishOnly.ROWNAME_QualifiedName], (Guid)getActEventsReader[EnglishOnly.ROWNAME_ContextGuid], (Guid)getActEventsReader[EnglishOnly.ROWNAME_ParentContextGuid], (ActivityExecutionStatus)getActEventsReader[EnglishOnly.ROWNAME_ExecutionStatusId]));
            }//END WHILE-LOOP

            // Closing the reader is needed before GetUserEvents issues its command on the same
            // connection.
            if (getActEventsReader != null)
                getActEventsReader.Close();

            ActivityEventNotificationRecord[] actEventsArray = new ActivityEventNotificationRecord[actEvents.Count];
            actEvents.CopyTo(actEventsArray, 0);
            return actEventsArray;
        }//END METHOD GetActivityEvents
        //========================================================================
        //get all the UserEvents for a particular workflowinstance

        private UserEventNotificationRecord[] GetUserEvents(GALRETIATrackingWorkflowInstance currentInstance, SqlConnection conn, long currentInternalId)
        {
            // Collects user tracking events for one internal id, within the same 200-year window
            // ending at the current UTC time.
            IList<UserEventNotificationRecord> actEvents = new List<UserEventNotificationRecord>();
            SqlCommand getUserEvents = new SqlCommand(EnglishOnly.SQLCOMMAND_GetUserEvents, conn);
            getUserEvents.CommandType = CommandType.StoredProcedure;
            getUserEvents.UpdatedRowSource = UpdateRowSource.None;
            SqlParameter getuserParam = new SqlParameter(EnglishOnly.SQLPARAM_WORKFLOWINSTANCEINTERNALID, SqlDbType.BigInt);
            getuserParam.Value = currentInternalId;
            getUserEvents.Parameters.Add(getuserParam);
            getuserParam = new SqlParameter(EnglishOnly.SQLPARAM_BEGINDATETIME, SqlDbType.DateTime);
            DateTime currentDateTime = DateTime.UtcNow;
            getuserParam.Value = currentDateTime.AddYears(-200);
            getUserEvents.Parameters.Add(getuserParam);
            getuserParam = new SqlParameter(EnglishOnly.SQLPARAM_ENDDATETIME, SqlDbType.DateTime);
            getuserParam.Value = currentDateTime;
            getUserEvents.Parameters.Add(getuserParam);

            SqlDataReader getUserEventsReader = getUserEvents.ExecuteReader();
            while (getUserEventsReader.Read())
            {
                object userData = null;
                // The binary data column is checked first; the string column is used only when
                // there is no blob.
                if (!(getUserEventsReader[EnglishOnly.ROWNAME_UserDataBlob] is System.DBNull))
                {
                    //byte[] blob
                    try
                    {
                        // Any failure in this step is swallowed, so an unreadable blob leaves
                        // userData null instead of ending the whole query.
                        byte[] blobData = (byte[])(getUserEventsReader[EnglishOnly.ROWNAME_UserDataBlob]);
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        System.IO.MemoryStream szm = new System.IO.MemoryStream(blobData);
                        userData = formatter.Deserialize(szm);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (!(getUserEventsReader[EnglishOnly.ROWNAME_UserDataStr] is System.DBNull))
                {
                    // The raw string value is stored as the user data without any conversion.
                    userData = getUserEventsReader[EnglishOnly.ROWNAME_UserDataStr];
                }

                // The last argument is true whenever no user data was recovered. Example: a blob
                // that fails to deserialize gives userData null and the flag true, and so does a
                // row where both data columns are DBNull.
                actEvents.Add(new UserEventNotificationRecord(((DateTime)getUserEventsReader[EnglishOnly.ROWNAME_EventDateTime]).ToLocalTime(), (int)getUserEventsReader[EnglishOnly.ROWNAME_EventOrder], currentInstance.WorkflowInstanceId, (string)getUserEventsReader[EnglishOnly.ROWNAME_QualifiedName], (Guid)getUserEventsReader[EnglishOnly.ROWNAME_ContextGuid], (Guid)getUserEventsReader[EnglishOnly.ROWNAME_ParentContextGuid],
                    (string)getUserEventsReader[EnglishOnly.ROWNAME_UserDataKey], userData, (userData == null)));
            }//END WHILE-LOOP

            // Closing the reader frees the connection for GetWorkflowDefinition.
            if (getUserEventsReader != null)
                getUserEventsReader.Close();

            UserEventNotificationRecord[] actEventsArray = new UserEventNotificationRecord[actEvents.Count];
            actEvents.CopyTo(actEventsArray, 0);
            return actEventsArray;
        }//END METHOD GetUserEvents
        //------------------------------------------------------------------------------
        //METHOD GetWorkflowDefinition

        private string GetWorkflowDefinition(SqlConnection conn, long currentInternalId)
        {
            // Returned unchanged when the procedure yields no rows, so callers get an empty
            // string, not null.
            string wfDef = "";

            SqlCommand getWorkflowDef = new SqlCommand(EnglishOnly.SQLCOMMAND_GETWORKFLOWDEFINITION, conn);
            getWorkflowDef.CommandType = CommandType.StoredProcedure;
            getWorkflowDef.UpdatedRowSource = UpdateRowSource.None;
            SqlParameter getWorkflowDefParam = new SqlParameter(EnglishOnly.SQLPARAM_WORKFLOWINSTANCEINTERNALID, SqlDbType.BigInt);
            getWorkflowDefParam.Value = currentInternalId;
            getWorkflowDef.Parameters.Add(getWorkflowDefParam);
            // Each row overwrites wfDef, so if the procedure returns several rows, the last one
            // wins.
            SqlDataReader getDefinitionReader = getWorkflowDef.ExecuteReader();
            while (getDefinitionReader.Read())
            {
                wfDef = (string)getDefinitionReader[EnglishOnly.ROWNAME_WorkflowDefinition];
            }//END WHILE-LOOP
            // Closing the reader leaves the connection free for the next instance's event queries
            // in GetWorkflow's loop.
            if (getDefinitionReader != null)
                getDefinitionReader.Close();
            return wfDef;
        }//END METHOD GetWorkflowDefinition
    }//END CLASS
}//END NAMESPACE
