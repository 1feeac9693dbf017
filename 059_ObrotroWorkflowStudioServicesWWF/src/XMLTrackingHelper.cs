/*
 * Records Windows Workflow Foundation tracking events into XML-backed DataSets and reads them back
 * for queries. One shared object holds a main dataset of types, workflows, workflow instances and
 * activities. That dataset is bound to an XmlDataDocument, which is loaded from and saved to one
 * file per runtime id or per user. Per-event rows go into a detail dataset reached through a
 * DetailDataWrapper built over the DetailDataSetManager. Open must succeed first, or the three Log
 * methods do nothing. Each Log call takes workflowLock, resolves or creates type and instance ids
 * in the main dataset, appends detail rows, saves the detail set and then saves the main document
 * at most once per interval; GetWorkflow reads the same tables back into response objects.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Workflow.Runtime;
    using System.Workflow.Runtime.Tracking;
    using System.Collections.Generic;
    using System.Xml;
	using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using Obrotro.WorkflowStudio.Helpers;
    using System.Globalization;

    /// <summary>
    /// Instance hands out one shared object, but the constructor is public, so other objects can be
    /// built; each has its own datasets, file state and lock.
    /// </summary>
    public sealed class XMLTrackingHelper
    {
        /// <summary>
        /// Set true only by Open once the document exists; Save sets it false when writing fails,
        /// after which every Log call returns without doing anything.
        /// </summary>
        private bool isOpen = false;
        private string xmlFolder;
        /// <summary>
        /// Fifteen seconds: a keep-open Save writes the document only when more than this has
        /// passed since lastSaved.
        /// </summary>
        private TimeSpan saveInterval = new TimeSpan(0, 0, 15);
        /// <summary>
        /// Starts at the default DateTime value. Open resets it to the current UTC time, so the
        /// first throttled save waits a full interval after opening.
        /// </summary>
        private DateTime lastSaved = new DateTime();
        /// <summary>
        /// Built over mainDataset, so loading this document fills the dataset's tables and saving
        /// it writes their current rows back to MainFileName.
        /// </summary>
        private XmlDataDocument workflowDoc;
        /// <summary>
        /// Created by Open from the same folder and runtime id; every DetailDataWrapper in this
        /// class is built over it to reach the per-event detail dataset.
        /// </summary>
        private DetailDataSetManager detailManager;
        private WFTrackingDataDataSet mainDataset;
        /// <summary>
        /// Minus one means no runtime id was given, and MainFileName then builds the file name from
        /// the current user name instead.
        /// </summary>
        private int runtimeInstance = -1; 
        /// <summary>
        /// Serializes Open, the three Log methods and GetWorkflow, which all read or change
        /// mainDataset and its rows.
        /// </summary>
        private object workflowLock = new object();
        /// <summary>
        /// Created once when the type is initialized; the empty static constructor below keeps that
        /// initialization from running before the first static member is touched.
        /// </summary>
        private static readonly XMLTrackingHelper instance = new XMLTrackingHelper();

        static XMLTrackingHelper()
        {
        }

        public XMLTrackingHelper()
        {
        }

        /// <summary>
        /// Returns the same object on every call; callers still have to call Open on it before
        /// logging.
        /// </summary>
        public static XMLTrackingHelper Instance()
        {
            return instance;
        }

        /// <summary>
        /// If the object is still open when collected, Save(false) writes the document without
        /// checking the save interval.
        /// </summary>
        ~XMLTrackingHelper()
        {
            if (this.IsOpen)
            {
                Save(false);
            }
        }

        public bool IsOpen
        {
            get
            {
                return this.isOpen;
            }
        }

        /// <summary>
        /// Builds the full path of the main XML file from xmlFolder, which must already be set by
        /// Open, or EndsWith is called on null and throws.
        /// </summary>
        public string MainFileName
        {
            get
            {
                string tempDir = this.xmlFolder;
                // Adds the separator only when missing. For example, a folder of C:\Track becomes
                // C:\Track\, while C:\Track\ is left unchanged.
                if (!this.xmlFolder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                   tempDir += Path.DirectorySeparatorChar;
                }

                // With runtime id 3 the path becomes the folder plus "3" followed by
                // DEFAULT_WORKFLOW_DOC_FILENAME, which gives each runtime its own file.
                if (this.runtimeInstance != -1)
                {
                    tempDir += this.runtimeInstance.ToString(CultureInfo.InvariantCulture) + EnglishOnly.DEFAULT_WORKFLOW_DOC_FILENAME;
                }
                else
                {
				    string userName = Environment.UserName;
                    // A domain-qualified name such as a\b turns into a_b here, so the backslash
                    // does not add a subfolder to the file name.
                    userName = userName.Replace('\\', '_');
                    tempDir += userName + EnglishOnly.DEFAULT_WORKFLOW_DOC_FILENAME;
                }

                return tempDir;
            }
        }


        /// <summary>
        /// Does nothing when already open, so a second call with another folder or runtime id keeps
        /// the first settings.
        /// </summary>
        public void Open(string xmlFolderPath, int runtimeID)
        {
            if (!this.IsOpen)
            {
                lock (this.workflowLock)
                {
                    try
                    {
                        this.xmlFolder = xmlFolderPath;
                        this.runtimeInstance = runtimeID;
                        // A fresh dataset, document and detail manager are built each time,
                        // because an earlier failed Save set mainDataset and detailManager to
                        // null.
                        this.detailManager = new DetailDataSetManager(xmlFolderPath, runtimeID);
                        this.mainDataset = new WFTrackingDataDataSet();
                        this.workflowDoc = new XmlDataDocument(this.mainDataset);

                        // An existing file is loaded through the document into the new dataset.
                        // With no file, only the folder is created, and the tables start empty
                        // until the first save writes them.
                        if (File.Exists(this.MainFileName))
                        {
                            this.workflowDoc.Load(this.MainFileName);
                        }
                        else
                        {
                            Directory.CreateDirectory(this.xmlFolder);
                        }

                        if (workflowDoc != null)
                        {
                            this.isOpen = true;
                        }
                        else
                        {
                            this.isOpen = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4320, this.MainFileName);
                    }

                    // Runs whether or not opening succeeded.
                    this.lastSaved = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// With bKeepOpen false the document is written at once. With true it is written only when
        /// more than saveInterval has passed since the last write, so changes made between writes
        /// live only in memory.
        /// </summary>
        protected void Save(bool bKeepOpen)
        {
            try
            {
                DateTime currentSaveTime = DateTime.UtcNow;
                // Example: last write at 10:00:00. An event at 10:00:10 gives 10 s, which is not
                // more than 15 s, so nothing is written; an event at 10:00:16 writes and moves
                // lastSaved to that moment.
                if ((!bKeepOpen) || ((currentSaveTime - lastSaved) > this.saveInterval))
                {
                    this.workflowDoc.Save(this.MainFileName);
                    this.lastSaved = DateTime.UtcNow;
                }
            }
            catch (Exception ex)
            {
                // A failed write does not end in an exception. It closes this object: the dataset
                // and detail manager are dropped, isOpen becomes false, and Open can later rebuild
                // both.
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4322, this.MainFileName);

                this.mainDataset = null;
                this.isOpen = false;
                this.detailManager = null;
            }
        }

        /// <summary>
        /// IsOpen is read before the lock is taken. The add and the throttled save then run
        /// together under workflowLock, so no other call sees the tables between them.
        /// </summary>
        public void LogWorkflowTrackingEvent(TrackingParameters parameters, WorkflowTrackingRecord rec)
        {
            if (this.IsOpen)
            {
                lock (this.workflowLock)
                {
                    AddTrackingWorkflowEvent(parameters, rec);
                    Save(true);

                }
            }
        }

        /// <summary>
        /// Same pattern as workflow events, for one activity status change.
        /// </summary>
        public void LogActivityTrackingEvent(TrackingParameters parameters, ActivityTrackingRecord rec)
        {
            if (this.IsOpen)
            {
                lock (this.workflowLock)
                {
                    AddActivityTrackingEvent(parameters, rec);
                    Save(true);

                }
            }
        }

        /// <summary>
        /// Same pattern as workflow events, for one user-emitted data record.
        /// </summary>
        public void LogUserTrackingEvent(TrackingParameters parameters, UserTrackingRecord rec)
        {
            if (this.IsOpen)
            {
                lock (this.workflowLock)
                {
                    AddUserTrackingEvent(parameters, rec);
                    Save(true);
                }
            }
        }

        #region Private functionalities

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted literal in a DataTable.Select
        /// filter; for example a'b becomes a''b. A null input is returned as null, and
        /// string.Format then writes it as an empty literal.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            return value.Replace("'", "''");
        }

        /// <summary>
        /// Makes sure the main dataset has one Workflow row for the instance's type, keyed by the
        /// FullName-based type id; new rows get an empty definition. Errors are traced and
        /// swallowed so the event itself can still be recorded.
        /// </summary>
        private void TryAddWorkflowEntry(TrackingParameters parms, WorkflowTrackingRecord rec)
        {
            try
            {
                int typeID = this.GetTypeID(parms.WorkflowType, false);

                DataRow[] rows;

                rows = this.mainDataset.Workflow.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowTypeId={0}", typeID));
                // Select returns an empty array when nothing matches, so a row is added only the
                // first time a type is seen.
                if ((rows == null) || (rows.Length == 0))
                {
                    WFTrackingDataDataSet.WorkflowRow workflowRow = this.mainDataset.Workflow.NewWorkflowRow();
                    workflowRow.WorkflowDefinition = "";
                    workflowRow.WorkflowTypeId = typeID;
                    this.mainDataset.Workflow.AddWorkflowRow(workflowRow);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4323);
            }
        }

        /// <summary>
        /// Core tracking event class to write in xml file. 
        /// </summary>
        /// <param name="parms"></param>
        /// <param name="rec"></param>
        private void AddTrackingWorkflowEvent(TrackingParameters parms, WorkflowTrackingRecord rec)
        {
            if (this.IsOpen)
            {
                try
                {
                    // Adding a workflow twice is a good problem to observe by some users. We are using the unique xml Data object.
                    TryAddWorkflowEntry(parms, rec);

                    // Start adding the WorkflowEvent table detail tree.      
                    // workflow type must already exist at this point.                 
                    long workflowInstanceID = this.GetWorkflowInstanceID(parms, true);
                    // Looked up with the same FullName and assembly key that TryAddWorkflowEntry
                    // just used, so it finds that row and only refreshes its LastInsertDateTime.
                    int workflowTypeID = GetTypeID(parms.WorkflowType, false);

                    // A new wrapper is built per event from the tracking parameters, and all
                    // detail rows for this event go through its DataSet.
                    DetailDataWrapper detailDataSet = new DetailDataWrapper(this.detailManager, parms);
                    lock (detailDataSet)
                    {
                        WFActivityDetailDataSet.WorkflowInstanceEventRow rowWorkflowInstance = detailDataSet.DataSet.WorkflowInstanceEvent.NewWorkflowInstanceEventRow();

                        // Initialize rowWorkflow.
                        rowWorkflowInstance.DbEventDateTime = DateTime.UtcNow;

                        // Handle event args.
                        if (rec.EventArgs != null)
                        {
                            byte[] memEventArg = null;
                            // Only Suspended, Terminated and Exception events can store an
                            // argument; every other event leaves EventArg and EventArgTypeId unset
                            // on the row.
                            int eventArgTypeID = 14; // this is UnkownType id

                            switch (rec.TrackingWorkflowEvent)
                            {
                                case TrackingWorkflowEvent.Suspended:
                                    TrackingWorkflowSuspendedEventArgs suspendArg = rec.EventArgs as TrackingWorkflowSuspendedEventArgs;
                                    if (suspendArg != null)
                                    {
                                        try
                                        {
                                            System.IO.MemoryStream dataStream = new System.IO.MemoryStream();
                                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                                            // Tries to store the whole argument object first; if
                                            // binary serialization fails, the catch below stores
                                            // just the error text instead.
                                            formatter.Serialize(dataStream, suspendArg);

                                            // GetBuffer returns the stream's whole internal array,
                                            // which can be longer than the bytes written; the
                                            // extra zero bytes are stored in the row as well.
                                            memEventArg = dataStream.GetBuffer();

                                        } // Some can not be serialized successfully, try just the error
                                        catch
                                        {
                                            // The fallback serializes only the Error string. If
                                            // that also fails, the empty catch leaves memEventArg
                                            // null and the row gets no argument.
                                            if (!string.IsNullOrEmpty(suspendArg.Error))
                                            {
                                                try
                                                {
                                                    string suspenErr = suspendArg.Error;
                                                    System.IO.MemoryStream dataStream2 = new System.IO.MemoryStream();
                                                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                                                    formatter.Serialize(dataStream2, suspenErr);
                                                    memEventArg = dataStream2.GetBuffer();
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    break;

                                case TrackingWorkflowEvent.Terminated:
                                    TrackingWorkflowTerminatedEventArgs terminateArg = rec.EventArgs as TrackingWorkflowTerminatedEventArgs;
                                    if (terminateArg != null)
                                    {
                                        try
                                        {
                                            System.IO.MemoryStream dataStream = new System.IO.MemoryStream();
                                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                                            formatter.Serialize(dataStream, terminateArg);

                                            memEventArg = dataStream.GetBuffer();

                                        } // Some can not be serialized successfully, try just the error
                                        catch
                                        {
                                            // Both the exception and a non-empty message are
                                            // needed for the fallback; otherwise nothing is stored
                                            // for a terminate argument that cannot be serialized.
                                            if ((terminateArg.Exception != null) && (!string.IsNullOrEmpty(terminateArg.Exception.Message)))
                                            {
                                                try
                                                {
                                                    string terminateErr = terminateArg.Exception.Message;

                                                    System.IO.MemoryStream dataStream2 = new System.IO.MemoryStream();
                                                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                                                    formatter.Serialize(dataStream2, terminateErr);

                                                    memEventArg = dataStream2.GetBuffer();
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    break;

                                case TrackingWorkflowEvent.Exception:
                                    TrackingWorkflowExceptionEventArgs exceptionArg = rec.EventArgs as TrackingWorkflowExceptionEventArgs;
                                    if (exceptionArg != null)
                                    {
                                        try
                                        {
                                            System.IO.MemoryStream dataStream = new System.IO.MemoryStream();
                                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                                            formatter.Serialize(dataStream, exceptionArg);

                                            memEventArg = dataStream.GetBuffer();

                                        } // Some can not be serialized successfully, try just the error
                                        catch
                                        {
                                            // Same fallback as for Terminated, using the exception
                                            // message of the workflow exception argument.
                                            if ((exceptionArg.Exception != null) && (!string.IsNullOrEmpty(exceptionArg.Exception.Message)))
                                            {
                                                try
                                                {
                                                    string msgErr = exceptionArg.Exception.Message;

                                                    System.IO.MemoryStream dataStream2 = new System.IO.MemoryStream();
                                                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                                                    formatter.Serialize(dataStream2, msgErr);

                                                    memEventArg = dataStream2.GetBuffer();
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }

                            // The argument and its type id are set together, so ConvertEventArg is
                            // called only for rows that have both.
                            if (memEventArg != null)
                            {
                                rowWorkflowInstance.EventArg = memEventArg;
                                rowWorkflowInstance.EventArgTypeId = eventArgTypeID;
                            }
                        }

                        rowWorkflowInstance.EventDateTime = rec.EventDateTime;
                        rowWorkflowInstance.EventOrder = rec.EventOrder;
                        // The event kind is stored as a byte, and GetWorkflowTrackingData casts it
                        // back to TrackingWorkflowEvent when reading.
                        rowWorkflowInstance.TrackingWorkflowEventId = (byte)rec.TrackingWorkflowEvent;

                        // Links the detail row to the main dataset's internal instance id, which
                        // the query methods later use as their filter key.
                        rowWorkflowInstance.WorkflowInstanceInternalId = workflowInstanceID;

                        detailDataSet.DataSet.WorkflowInstanceEvent.AddWorkflowInstanceEventRow(rowWorkflowInstance);
                    }
                    // should be saved outside the detail data set lock.
                    detailDataSet.SaveDataSet();
                }
                catch (Exception ex)
                {
                    // Any failure in this event, including one from the detail dataset, is traced
                    // and swallowed; the caller still goes on to Save.
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4323);
                }
            }
        }

        /// <summary>
        /// Records one activity status change. It keeps a type row for the activity in the main
        /// dataset, finds or creates the activity instance in the detail set, and appends an
        /// execution status event row.
        /// </summary>
        private void AddActivityTrackingEvent(TrackingParameters parms, ActivityTrackingRecord rec)
        {
            // With true the Type row is keyed by the type's GUID string in both columns, so this
            // id is not the FullName-keyed id that workflow events and instance rows use for the
            // same type.
            int workflowTypeId = this.GetTypeID(parms.WorkflowType, true);
            int activityTypeId = this.GetTypeID(rec.ActivityType, true);
            // Creates the instance row on first sight, so an activity event that arrives before
            // any workflow event still gets an internal id.
            long workflowInstanceId = this.GetWorkflowInstanceID(parms, true);

            try
            {
                // No needed, but maintained for type information about the details dataset.
                DataRow[] rows;
                // One Activity row per workflow type id and qualified name; later events for the
                // same activity skip the insert.
                rows = this.mainDataset.Activity.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowTypeId = {0} AND QualifiedName = '{1}'", workflowTypeId, EscapeFilterValue(rec.QualifiedName)));
                if ((rows == null) || (rows.Length == 0))
                {
                    WFTrackingDataDataSet.ActivityRow ra = this.mainDataset.Activity.NewActivityRow();
                    ra.ActivityTypeId = activityTypeId;
                    if (parms.CallPath == null)
                    {
                        ra.ParentQualifiedName = null;
                    }
                    else
                    {
                        // The first CallPath entry is stored as the parent name; an empty CallPath
                        // throws here, and the catch below traces it and skips the whole event.
                        ra.ParentQualifiedName = parms.CallPath[0];
                    }
                    ra.QualifiedName = rec.QualifiedName;
                    ra.WorkflowTypeId = workflowTypeId;

                    this.mainDataset.Activity.AddActivityRow(ra);
                }

                DetailDataWrapper detailDataSet = new DetailDataWrapper(this.detailManager, parms);
                lock (detailDataSet)
                {
                    long activityInstanceId = -1;

                    // Activity instances are matched by workflow instance and qualified name, so
                    // repeated runs of the same named activity share one row that keeps the
                    // context GUIDs of the first event.
                    rows = detailDataSet.DataSet.ActivityInstance.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowInstanceInternalId = {0} AND QualifiedName = '{1}'", workflowInstanceId, EscapeFilterValue(rec.QualifiedName)));
                    if ((rows != null) && (rows.Length > 0))
                    {
                        WFActivityDetailDataSet.ActivityInstanceRow activityInst = rows[0] as WFActivityDetailDataSet.ActivityInstanceRow;
                        activityInstanceId = activityInst.ActivityInstanceId;
                    }
                    else
                    {
                        WFActivityDetailDataSet.ActivityInstanceRow rowActivityInstance = detailDataSet.DataSet.ActivityInstance.NewActivityInstanceRow();
                        rowActivityInstance.ContextGuid = rec.ContextGuid;
                        rowActivityInstance.ParentContextGuid = rec.ParentContextGuid;
                        rowActivityInstance.QualifiedName = rec.QualifiedName;
                        rowActivityInstance.WorkflowInstanceInternalId = workflowInstanceId;

                        detailDataSet.DataSet.ActivityInstance.AddActivityInstanceRow(rowActivityInstance);
                        // The id is read from the row once it has been added, and the status event
                        // below refers to it.
                        activityInstanceId = rowActivityInstance.ActivityInstanceId;
                    }

                    WFActivityDetailDataSet.ActivityExecutionStatusEventRow rowActivityExecutionStatus = detailDataSet.DataSet.ActivityExecutionStatusEvent.NewActivityExecutionStatusEventRow();

                    rowActivityExecutionStatus.ActivityInstanceId = activityInstanceId;
                    rowActivityExecutionStatus.DbEventDateTime = DateTime.UtcNow;
                    rowActivityExecutionStatus.EventDateTime = rec.EventDateTime;
                    rowActivityExecutionStatus.EventOrder = rec.EventOrder;
                    // The status is stored as a byte, and GetActivityTrackingData casts it back to
                    // ActivityExecutionStatus.
                    rowActivityExecutionStatus.ExecutionStatusId = (byte)rec.ExecutionStatus;
                    rowActivityExecutionStatus.WorkflowInstanceInternalId = workflowInstanceId;

                    detailDataSet.DataSet.ActivityExecutionStatusEvent.AddActivityExecutionStatusEventRow(rowActivityExecutionStatus);
                }

                // Written outside the wrapper lock, as in the workflow event path.
                detailDataSet.SaveDataSet();
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4323);
            }
        }

        /// <summary>
        /// Records one user data event. It only looks up the activity instance and never creates
        /// one, so an event for an activity that has no status row yet gets ActivityInstanceId -1.
        /// </summary>
        private void AddUserTrackingEvent(TrackingParameters parms, UserTrackingRecord rec)
        {
            int workflowTypeId = this.GetTypeID(parms.WorkflowType, true);
            int userActivityTypeId = this.GetTypeID(rec.ActivityType, true);

            long workflowInstanceId = this.GetWorkflowInstanceID(parms, true);

            try
            {
                DetailDataWrapper detailDataSet = new DetailDataWrapper(this.detailManager, parms);
                // Returns -1 when no activity instance row matches the workflow instance and
                // qualified name.
                long activityInstanceId = this.GetActivityInstanceID(detailDataSet.DataSet, workflowInstanceId, rec.QualifiedName);

                lock (detailDataSet)
                {
                    WFActivityDetailDataSet.UserEventRow rowUserEvent = detailDataSet.DataSet.UserEvent.NewUserEventRow();

                    rowUserEvent.ActivityInstanceId = activityInstanceId;
                    rowUserEvent.DbEventDateTime = DateTime.UtcNow;
                    rowUserEvent.EventDateTime = rec.EventDateTime;
                    rowUserEvent.EventOrder = rec.EventOrder;

                    // Zero is left as the type id when there is no user data; otherwise the data's
                    // runtime type is stored under its FullName and assembly key.
                    int userDataTypeId = 0;
                    if (rec.UserData != null)
                    {
                        userDataTypeId = this.GetTypeID(rec.UserData.GetType(), false);
                    }
                    rowUserEvent.UserDataTypeId = userDataTypeId;

                    try
                    {
                        System.Runtime.Serialization.IFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        bf.Serialize(ms, rec.UserData);
                        // ToArray still works after Close on a MemoryStream, so the blob gets
                        // exactly the serialized bytes.
                        ms.Close();

                        rowUserEvent.UserData_Blob = ms.ToArray();
                        rowUserEvent.UserDataNonSerializable = false;
                    }
                    catch (Exception exD)
                    {
                        // When serialization fails, only the flag is set and UserData_Blob stays
                        // unset; readers then show UserData_Str instead.
                        rowUserEvent.UserDataNonSerializable = true;

                        TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Warning, exD, 4324, rec.QualifiedName, rec.UserData);
                    }

                    // The ToString text is stored in every case, so the data can be shown even
                    // when the blob cannot be used.
                    rowUserEvent.UserData_Str = rec.UserData.ToString();

                    rowUserEvent.UserDataKey = rec.UserDataKey;

                    rowUserEvent.WorkflowInstanceInternalId = workflowInstanceId;

                    detailDataSet.DataSet.UserEvent.AddUserEventRow(rowUserEvent);

                    // Unlike the other two paths, the detail set is saved while the wrapper lock
                    // is still held.
                    detailDataSet.SaveDataSet();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4323);
            }
        }

        #region Database access Methods

        /// <summary>
        /// Maps a workflow instance GUID to the main dataset's internal numeric id. It returns -1
        /// when the instance is unknown and bCreateIfNotExist is false, or when the lookup throws.
        /// </summary>
        private long GetWorkflowInstanceID(TrackingParameters parms, bool bCreateIfNotExist)
        {
            long result = -1;

            try
            {
                result = -1;

                DataRow[] rows = null;
                // The GUID is written as a quoted string, and the filter comparison matches it
                // against the Guid column.
                rows = this.mainDataset.WorkflowInstance.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowInstanceID = '{0}'", parms.InstanceId.ToString()));
                if ((rows != null) && (rows.Length > 0))
                {
                    WFTrackingDataDataSet.WorkflowInstanceRow rowInstance = rows[0] as WFTrackingDataDataSet.WorkflowInstanceRow;
                    result = rowInstance.WorkflowInstanceInternalId;
                }
                else
                {
                    if (bCreateIfNotExist)
                    {
                        // Turned on before every insert so new rows are numbered by the table,
                        // including in a dataset that has just been loaded from XML.
                        this.mainDataset.WorkflowInstance.WorkflowInstanceInternalIdColumn.AutoIncrement = true;
                        WFTrackingDataDataSet.WorkflowInstanceRow rowInstance = this.mainDataset.WorkflowInstance.NewWorkflowInstanceRow();
                        rowInstance.CallerContextGuid = parms.CallerContextGuid;
                        rowInstance.CallerInstanceId = parms.CallerInstanceId;
                        rowInstance.CallerParentContextGuid = parms.CallerParentContextGuid;
                        rowInstance.ContextGuid = parms.ContextGuid;
                        rowInstance.DbInitializedDateTime = DateTime.UtcNow;
                        // Both times come from the clock when the row is created, not from the
                        // tracking record, so they show when this object first saw the instance.
                        rowInstance.InitializedDateTime = DateTime.UtcNow;
                        rowInstance.WorkflowInstanceId = parms.InstanceId;
                        rowInstance.WorkflowTypeId = this.GetTypeID(parms.WorkflowType, false);

                        this.mainDataset.WorkflowInstance.AddWorkflowInstanceRow(rowInstance);
                        // The auto-increment value is read after the add and returned, and it
                        // becomes the link key used in every detail row.
                        result = rowInstance.WorkflowInstanceInternalId;
                    }
                    else
                    {
                        result = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4323);
                return -1;
            }

            return result;
        }

        /// <summary>
        /// Get ad store, the database self managed id for the Type used throughout. 
        /// This call will create the DB record on first instance so that it can be referenced in other calls.
        /// </summary>
        /// <param name="workflowType"></param>
        /// <param name="bIsInstance"></param>
        /// <returns></returns>
        private int GetTypeID(Type workflowType, bool bIsInstance)
        {
            string Assembly = "";
            if (workflowType.Assembly != null)
                Assembly = workflowType.Assembly.FullName;

            if (bIsInstance)
            {
                return this.GetTypeID(workflowType.GUID.ToString(), workflowType.GUID.ToString(), true);
            }
            else
            {
                return this.GetTypeID(workflowType.FullName, Assembly, false);
            }
        }

        /// <summary>
        /// Finds or creates a Type row matched on both name and assembly, and returns its TypeId.
        /// It returns -1 when the object is closed or the lookup fails, in which case callers store
        /// or filter on -1.
        /// </summary>
        private int GetTypeID(string workflowType, string assemblyFullName, bool bIsInstance)
        {
            int id = -1;

            if (this.IsOpen)
            {
                try
                {
                    DataRow[] rows;

                    // Both values are escaped so a quote in a generic type name or assembly name
                    // cannot end the filter literal early.
                    rows = this.mainDataset.Type.Select(string.Format(CultureInfo.InvariantCulture, "TypeFullName = '{0}' AND AssemblyFullName = '{1}'", EscapeFilterValue(workflowType), EscapeFilterValue(assemblyFullName)));
                    if ((rows != null) && (rows.Length > 0))
                    {
                        WFTrackingDataDataSet.TypeRow typeRow = rows[0] as WFTrackingDataDataSet.TypeRow;
                        id = typeRow.TypeId;

                        // for instance type, update last insert time to track active (aborted or terminated) instances
                        typeRow.BeginEdit();
                        typeRow.LastInsertDateTime = DateTime.UtcNow;
                        typeRow.EndEdit();

                        return id;
                    }

                    // A new row is flagged IsInstanceType only when no assembly name is given; the
                    // GUID form above always passes the GUID as the assembly, so it is flagged
                    // false.
                    WFTrackingDataDataSet.TypeRow row = this.mainDataset.Type.NewTypeRow();
                    row.TypeFullName = workflowType;
                    if ((assemblyFullName != null) && (assemblyFullName.Length > 0))
                    {
                        row.AssemblyFullName = assemblyFullName;
                        row.IsInstanceType = false;
                    }
                    else
                    {
                        row.IsInstanceType = true;
                    }

                    row.LastInsertDateTime = DateTime.UtcNow;

                    this.mainDataset.Type.AddTypeRow(row);

                    // The id is read after AddTypeRow so the value assigned by the table is
                    // returned.
                    id = row.TypeId;
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4323);
                }
            }

            return id;
        }

        /// <summary>
        /// Returns the first matching activity instance id for the workflow instance and qualified
        /// name, or -1 when none matches or the select throws.
        /// </summary>
        private long GetActivityInstanceID(WFActivityDetailDataSet data, long workflowInstanceId, string qualifiedName)
        {
            try
            {
                DataRow[] activityInstances = data.ActivityInstance.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowInstanceInternalId = {0} AND QualifiedName = '{1}'", workflowInstanceId, EscapeFilterValue(qualifiedName)));
                if ((activityInstances != null) && (activityInstances.Length > 0))
                {
                    WFActivityDetailDataSet.ActivityInstanceRow activityInst = activityInstances[0] as WFActivityDetailDataSet.ActivityInstanceRow;
                    return activityInst.ActivityInstanceId;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4323);
            }

            return -1;
        }

        /// <summary>
        /// Turns a type id back into its stored TypeFullName, or an empty string when the id is
        /// unknown; GetWorkflow uses this both for display and as the key for the detail dataset.
        /// </summary>
        private string GetTypeInfo(int typeID)
        {
            string typeName = "";

            try
            {
                DataRow[] rows;
                rows = this.mainDataset.Type.Select(string.Format(CultureInfo.InvariantCulture, "TypeId = {0}", typeID));
                if ((rows != null) && (rows.Length > 0))
                {
                    WFTrackingDataDataSet.TypeRow row = rows[0] as WFTrackingDataDataSet.TypeRow;
                    typeName = row.TypeFullName;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4323);
            }

            return typeName;
        }

        #endregion

        #endregion

        #region Query Methods

        /// <summary>
        /// Picks instance rows for the runtime entry at runtimeId in request.Workflows. An explicit
        /// id list wins, then QueryOption filters, and otherwise every instance row is returned.
        /// </summary>
        private DataRow[] QueryGetWorkflows(GetWorkflowRequest request, int runtimeId)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            DataRow[] rows = null;

            if ((request.Workflows[runtimeId].WorkflowInstanceIds != null) && (request.Workflows[runtimeId].WorkflowInstanceIds.Length > 0))
            {
                // Fewer than ten ids become one OR filter, for example WorkflowInstanceId = 'g1'
                // OR WorkflowInstanceId = 'g2'. Ten or more are looked up in a dictionary while
                // scanning all rows once, which avoids a very long filter string.
                if (request.Workflows[runtimeId].WorkflowInstanceIds.Length < 10)
                {
                    int j = 0;
                    string filter = "";

                    foreach (Guid id in request.Workflows[runtimeId].WorkflowInstanceIds)
                    {
                        if (j != 0) filter += " OR ";
                        filter += string.Format(CultureInfo.InvariantCulture, "WorkflowInstanceId = '{0}'", id.ToString());
                        j++;
                    }

                    rows = this.mainDataset.WorkflowInstance.Select(filter);
                }
                else
                {
                    //Dictionary and select
                    Dictionary<Guid, object> hashofWF = new Dictionary<Guid, object>();
                    foreach (Guid id in request.Workflows[runtimeId].WorkflowInstanceIds)
                    {
                        // Add throws on a duplicate id, and that exception is not caught here, so
                        // it reaches GetWorkflow's caller.
                        hashofWF.Add(id, null);
                    }
                    DataRow[] rowsTemp = this.mainDataset.WorkflowInstance.Select();
                    List<DataRow> tempList = new List<DataRow>();
                    foreach (DataRow row in rowsTemp)
                    {
                        WFTrackingDataDataSet.WorkflowInstanceRow rowValue = (WFTrackingDataDataSet.WorkflowInstanceRow)row;
                        Guid rowVal = (Guid)rowValue["WorkflowInstanceId"];
                        if (hashofWF.ContainsKey(rowVal))
                        {
                            tempList.Add(row);
                        }
                    }
                    rows = tempList.ToArray();

                }
            }
            else if (request.QueryOption != null)
            {
                string filter = "";

                if (request.QueryOption.WorkflowType != null)
                {
                    // Passes an empty assembly name, so only Type rows stored without one match.
                    // When none matches, a new Type row flagged IsInstanceType is added, and the
                    // filter then uses its id.
                    int WfType = this.GetTypeID(request.QueryOption.WorkflowType, "", false);

                    filter = string.Format(CultureInfo.InvariantCulture, "WorkflowTypeId = {0}", WfType);
                }
                // A range is applied only when min and max differ: InitializedDateTime must be at
                // or after min and EndDateTime at or before max, both inclusive.
                if (request.QueryOption.StatusMinDateTime != request.QueryOption.StatusMaxDateTime)
                {
                    if (filter.Length > 0) filter += " AND ";
                    filter += string.Format(CultureInfo.InvariantCulture, "InitializedDateTime >= '{0}' AND EndDateTime <= '{1}'", request.QueryOption.StatusMinDateTime, request.QueryOption.StatusMaxDateTime);
                }

                rows = this.mainDataset.WorkflowInstance.Select(filter);
            }
            else
            {
                rows = this.mainDataset.WorkflowInstance.Select();
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return rows;
        }

        /// <summary>
        /// Applies one event to a running status. Aborted, Exception and Terminated become
        /// Terminated; Changed, Resumed and Started become Running; Idle, Loaded, Persisted,
        /// Unloaded and unknown values keep oldValue. Example: Created, Started, Idle, Suspended
        /// gives Suspended.
        /// </summary>
        private WorkflowStatus ConvertTrackingStatus(TrackingWorkflowEvent status, WorkflowStatus oldValue)
        {
            WorkflowStatus newWflowStatus = oldValue;
            switch (status)
            {
                case TrackingWorkflowEvent.Aborted:
                    newWflowStatus = WorkflowStatus.Terminated;
                    break;
                case TrackingWorkflowEvent.Changed:
                    newWflowStatus = WorkflowStatus.Running;
                    break;
                case TrackingWorkflowEvent.Completed:
                    newWflowStatus = WorkflowStatus.Completed;
                    break;
                case TrackingWorkflowEvent.Created:
                    newWflowStatus = WorkflowStatus.Created;
                    break;
                case TrackingWorkflowEvent.Exception:
                    newWflowStatus = WorkflowStatus.Terminated;
                    break;
                case TrackingWorkflowEvent.Idle:
                    newWflowStatus = oldValue;
                    break;
                case TrackingWorkflowEvent.Loaded:
                    newWflowStatus = oldValue;
                    break;
                case TrackingWorkflowEvent.Persisted:
                    newWflowStatus = oldValue;
                    break;
                case TrackingWorkflowEvent.Resumed:
                    newWflowStatus = WorkflowStatus.Running;
                    break;
                case TrackingWorkflowEvent.Started:
                    newWflowStatus = WorkflowStatus.Running;
                    break;
                case TrackingWorkflowEvent.Suspended:
                    newWflowStatus = WorkflowStatus.Suspended;
                    break;
                case TrackingWorkflowEvent.Terminated:
                    newWflowStatus = WorkflowStatus.Terminated;
                    break;
                case TrackingWorkflowEvent.Unloaded:
                    newWflowStatus = oldValue;
                    break;
                default:
                    break;
            }
            return newWflowStatus;
        }

        /// <summary>
        /// Deserializes a stored event argument and returns readable text. For a terminate argument
        /// that is the exception text; for an exception argument it is the activity path, a dash
        /// and the exception text; other objects, including the fallback strings stored as plain
        /// text, give their ToString.
        /// </summary>
        protected string ConvertEventArg(byte[] eventArg, int typeId)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream memstream = new System.IO.MemoryStream(eventArg);
            object typeArg = formatter.Deserialize(memstream);
            string strVal = typeArg.ToString();

            if (typeArg is TrackingWorkflowTerminatedEventArgs)
            {
                TrackingWorkflowTerminatedEventArgs eventFinishedArg = typeArg as TrackingWorkflowTerminatedEventArgs;
                if (eventFinishedArg.Exception != null)
                {
                    strVal = eventFinishedArg.Exception.ToString();
                }
            }

            if (typeArg is TrackingWorkflowExceptionEventArgs)
            {
                TrackingWorkflowExceptionEventArgs eventExceptionArg = typeArg as TrackingWorkflowExceptionEventArgs;
                if ((eventExceptionArg.CurrentActivityPath != null) && (eventExceptionArg.Exception != null))
                {
                    strVal = eventExceptionArg.CurrentActivityPath + "-" + eventExceptionArg.Exception.ToString();
                }
            }

            return strVal;
        }

        /// <summary>
        /// Rebuilds the workflow event list of one instance and derives its status by replaying
        /// those events in row-id order through ConvertTrackingStatus, starting from Created.
        /// </summary>
        protected void GetWorkflowTrackingData(DetailDataWrapper detailDataSet, GALRETIATrackingWorkflowInstance inst, GALRETIATrackingQueryOption queryOption, long internalID)
        {
            string filter = string.Format(CultureInfo.InvariantCulture, "WorkflowInstanceInternalId = {0}", internalID);

            // Time range information   
            if ((queryOption != null) && (queryOption.StatusMaxDateTime != queryOption.StatusMinDateTime))
            {
                // Here both range ends are exclusive, unlike the inclusive instance filter in
                // QueryGetWorkflows; an event exactly at min or max is left out.
                filter += string.Format(CultureInfo.InvariantCulture, " AND EventDateTime > '{0}' AND EventDateTime < '{1}'", queryOption.StatusMinDateTime, queryOption.StatusMaxDateTime);
            }


            inst.WorkflowStatus = WorkflowStatus.Created;

            DataRow[] rows;       // if all time or time range not specified, get all entries.  Entries are ordered by order id to apply the state machine.
            // Sorting by WorkflowInstanceEventId replays events in insertion order, so the final
            // status comes from the last stored event that changes it.
            rows = detailDataSet.DataSet.WorkflowInstanceEvent.Select(filter, "WorkflowInstanceEventId");
            if ((rows == null)) return;


            List<WorkflowEventNotificationRecord> events = new List<WorkflowEventNotificationRecord>();
            foreach (DataRow row in rows)
            {
                WFActivityDetailDataSet.WorkflowInstanceEventRow wfEvent = row as WFActivityDetailDataSet.WorkflowInstanceEventRow;

                WorkflowEventNotificationRecord newEvent = new WorkflowEventNotificationRecord();
                newEvent.EventDateTime = wfEvent.EventDateTime;
                newEvent.EventOrder = wfEvent.EventOrder;
                newEvent.SourceWFInstanceId = inst.WorkflowInstanceId;
                newEvent.WorkflowEvent = (TrackingWorkflowEvent)wfEvent.TrackingWorkflowEventId;
                // apply the state machine first with the event.
                inst.WorkflowStatus = this.ConvertTrackingStatus(newEvent.WorkflowEvent, inst.WorkflowStatus);
                // then assign event arg as error msg if possible. 
                if (!wfEvent.IsEventArgNull() && !wfEvent.IsEventArgTypeIdNull())
                {
                    // Only rows with both an argument and its type id are decoded; a
                    // deserialization failure here throws out of this method.
                    newEvent.ErrorMsg = this.ConvertEventArg(wfEvent.EventArg, wfEvent.EventArgTypeId);
                }

                events.Add(newEvent);
            }

            // Replaces any earlier array on the instance with exactly the events found, or an
            // empty array when none match.
            inst.WorkflowEvents = new WorkflowEventNotificationRecord[events.Count];
            events.CopyTo(inst.WorkflowEvents);
        }

        /// <summary>
        /// Copies context GUIDs and qualified name from the activity instance row; when no row has
        /// the id, for example -1, the record keeps its earlier values.
        /// </summary>
        private void GetActivityInstanceInfo(DetailDataWrapper detailDataSet, long activityInstanceId, ActivityEventNotificationRecord rec)
        {
            DataRow[] rows;
            rows = detailDataSet.DataSet.ActivityInstance.Select(string.Format(CultureInfo.InvariantCulture, "ActivityInstanceId = {0}", activityInstanceId));
            if ((rows != null) && (rows.Length > 0))
            {
                WFActivityDetailDataSet.ActivityInstanceRow activityRow = rows[0] as WFActivityDetailDataSet.ActivityInstanceRow;

                rec.ContextGuid = activityRow.ContextGuid;
                rec.ParentContextGuid = activityRow.ParentContextGuid;
                rec.QualifiedName = activityRow.QualifiedName;
            }

        }

        /// <summary>
        /// Same copy as GetActivityInstanceInfo, for user event records.
        /// </summary>
        private void GetUserActivityInstanceInfo(DetailDataWrapper detailDataSet, long activityInstanceId, UserEventNotificationRecord rec)
        {
            DataRow[] rows;
            rows = detailDataSet.DataSet.ActivityInstance.Select(string.Format(CultureInfo.InvariantCulture, "ActivityInstanceId = {0}", activityInstanceId));
            if ((rows != null) && (rows.Length > 0))
            {
                WFActivityDetailDataSet.ActivityInstanceRow activityRow = rows[0] as WFActivityDetailDataSet.ActivityInstanceRow;

                rec.ContextGuid = activityRow.ContextGuid;
                rec.ParentContextGuid = activityRow.ParentContextGuid;
                rec.QualifiedName = activityRow.QualifiedName;
            }
        }

        /// <summary>
        /// Rebuilds the activity status events of one instance in Select's default row order, with
        /// the same exclusive time range as workflow events.
        /// </summary>
        protected void GetActivityTrackingData(DetailDataWrapper detailDataSet, GALRETIATrackingWorkflowInstance inst, GALRETIATrackingQueryOption queryOption, long internalID)
        {
            string filter = string.Format(CultureInfo.InvariantCulture, "WorkflowInstanceInternalId = {0}", internalID);

            // Time range information   
            if ((queryOption != null) && (queryOption.StatusMaxDateTime != queryOption.StatusMinDateTime))
            {
                filter += string.Format(CultureInfo.InvariantCulture, " AND EventDateTime > '{0}' AND EventDateTime < '{1}'", queryOption.StatusMinDateTime, queryOption.StatusMaxDateTime);
            }

            DataRow[] rows;       // if all time or time range not specified, get all entries.
            rows = detailDataSet.DataSet.ActivityExecutionStatusEvent.Select(filter);
            if ((rows == null)) return;

            List<ActivityEventNotificationRecord> events = new List<ActivityEventNotificationRecord>();
            foreach (DataRow row in rows)
            {
                WFActivityDetailDataSet.ActivityExecutionStatusEventRow rowEvent = row as WFActivityDetailDataSet.ActivityExecutionStatusEventRow;

                // The constructor values are only placeholders: time, order, status and instance
                // id are overwritten below, and the context GUIDs and name are overwritten only
                // when the activity instance row is found.
                ActivityEventNotificationRecord rec = new ActivityEventNotificationRecord(DateTime.Now, 5, Guid.NewGuid(), "qualifiedname",
                    Guid.NewGuid(), Guid.NewGuid(), System.Workflow.ComponentModel.ActivityExecutionStatus.Faulting);
                rec.EventDateTime = rowEvent.EventDateTime;
                rec.EventOrder = rowEvent.EventOrder;
                rec.ExecutionStatus = (System.Workflow.ComponentModel.ActivityExecutionStatus)rowEvent.ExecutionStatusId;
                rec.SourceWFInstanceId = inst.WorkflowInstanceId;

                this.GetActivityInstanceInfo(detailDataSet, rowEvent.ActivityInstanceId, rec);

                events.Add(rec);
            }

            inst.ActivityEvents = new ActivityEventNotificationRecord[events.Count];
            events.CopyTo(inst.ActivityEvents);
        }

        /// <summary>
        /// Rebuilds the user events of one instance, using the deserialized blob as the value when
        /// it was stored, or else the stored ToString text.
        /// </summary>
        protected void GetUserTrackingData(DetailDataWrapper detailDataSet, GALRETIATrackingWorkflowInstance inst, GALRETIATrackingQueryOption queryOption, long internalID)
        {
            string filter = string.Format(CultureInfo.InvariantCulture, "WorkflowInstanceInternalId = {0}", internalID);

            // Time range information   
            if ((queryOption != null) && (queryOption.StatusMaxDateTime != queryOption.StatusMinDateTime))
            {
                filter += string.Format(CultureInfo.InvariantCulture, " AND EventDateTime > '{0}' AND EventDateTime < '{1}'", queryOption.StatusMinDateTime, queryOption.StatusMaxDateTime);
            }

            DataRow[] rows;
            rows = detailDataSet.DataSet.UserEvent.Select(filter);
            if ((rows == null)) return;

            List<UserEventNotificationRecord> events = new List<UserEventNotificationRecord>();
            foreach (DataRow row in rows)
            {
                WFActivityDetailDataSet.UserEventRow userRow = row as WFActivityDetailDataSet.UserEventRow;

                UserEventNotificationRecord a = new UserEventNotificationRecord();
                a.EventDateTime = userRow.EventDateTime;
                a.EventOrder = userRow.EventOrder;

                try
                {
                    // The typed accessor throws when the column holds no value, so a missing key
                    // becomes an empty name instead of ending the loop.
                    a.DataName = userRow.UserDataKey;
                }
                catch
                {
                    a.DataName = "";
                }

                int dataTypeID = userRow.UserDataTypeId;
                a.DataIsNonSerializable = userRow.UserDataNonSerializable;
                a.SourceWFInstanceId = inst.WorkflowInstanceId;

                this.GetUserActivityInstanceInfo(detailDataSet, userRow.ActivityInstanceId, a);

                // Rows flagged non-serializable have no blob, so their text form is shown instead.
                if (a.DataIsNonSerializable)
                {
                    a.DataValue = userRow.UserData_Str;
                }
                else
                {
                    try
                    {
                        System.Runtime.Serialization.IFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        System.IO.MemoryStream ms = new System.IO.MemoryStream(userRow.UserData_Blob);
                        a.DataValue = bf.Deserialize(ms);
                        ms.Close();
                    }
                    catch (Exception ex)
                    {
                        // A blob that cannot be deserialized gives a null value and a trace, and
                        // the event is still added.
                        a.DataValue = null;
                        TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 4323);
                    }
                }

                events.Add(a);
            }

            inst.UserEvents = new UserEventNotificationRecord[events.Count];
            events.CopyTo(inst.UserEvents);
        }

        /// <summary>
        /// Returns the definition stored for the type id, which TryAddWorkflowEntry sets to an
        /// empty string, or null when that type has no Workflow row.
        /// </summary>
        protected string GetWorkflowDefinition(int workflowTypeId)
        {
            DataRow[] rows;
            rows = this.mainDataset.Workflow.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowTypeId = {0}", workflowTypeId));

            if ((rows != null) && (rows.Length > 0))
            {
                WFTrackingDataDataSet.WorkflowRow row = rows[0] as WFTrackingDataDataSet.WorkflowRow;
                return row.WorkflowDefinition;
            }

            return null;
        }

        /// <summary>
        /// Answers a query under workflowLock: selects instance rows, then builds one result per
        /// row with id, start time, definition, runtime, type name and, when asked for, the three
        /// event lists from the detail data.
        /// </summary>
        public GetWorkflowResponse GetWorkflow(GetWorkflowRequest getWorkflowRequest, int runtimeId)
        {
            lock (this.workflowLock)
            {
                GetWorkflowResponse resp = null;
                DataRow[] rows = this.QueryGetWorkflows(getWorkflowRequest, runtimeId);
                if (rows == null)
                {
                    // A null row array gives a response with a null array; an empty match gives an
                    // array of length zero.
                    return new GetWorkflowResponse(null);
                }

                resp = new GetWorkflowResponse(new GALRETIATrackingWorkflowInstance[rows.Length]);

                int i = 0;
                foreach (DataRow row in rows)
                {
                    WFTrackingDataDataSet.WorkflowInstanceRow rowInstance = row as WFTrackingDataDataSet.WorkflowInstanceRow;

                    GALRETIATrackingWorkflowInstance vals = new GALRETIATrackingWorkflowInstance();
                    vals.WorkflowInstanceId = rowInstance.WorkflowInstanceId;
                    vals.Initialized = rowInstance.InitializedDateTime;
                    vals.WorkflowDefinition = this.GetWorkflowDefinition(rowInstance.WorkflowTypeId);
                    // Every result carries the runtime object of the same request entry that
                    // QueryGetWorkflows used for its id list.
                    vals.WorkflowRuntime = getWorkflowRequest.Workflows[runtimeId].WorkflowRuntime;
                    vals.WorkflowType = GetTypeInfo(rowInstance.WorkflowTypeId);

                    if (getWorkflowRequest.IncludeTrackingData)
                    {
                        // The detail wrapper is built here from the stored type name rather than
                        // from tracking parameters, so it depends on GetTypeInfo having found the
                        // type row.
                        DetailDataWrapper detailDataSet = new DetailDataWrapper(this.detailManager, vals.WorkflowType);
                        lock (detailDataSet)
                        {
                            // All three lists are filled while the wrapper lock is held, and each
                            // list uses the same internal id and time range.
                            this.GetWorkflowTrackingData(detailDataSet, vals, getWorkflowRequest.QueryOption, rowInstance.WorkflowInstanceInternalId);
                            this.GetActivityTrackingData(detailDataSet, vals, getWorkflowRequest.QueryOption, rowInstance.WorkflowInstanceInternalId);
                            this.GetUserTrackingData(detailDataSet, vals, getWorkflowRequest.QueryOption, rowInstance.WorkflowInstanceInternalId);
                        }
                    }

                    resp.TrackingWorkflowInstance[i] = vals;
                    i++;
                }
                return resp;
            }
        }

        #endregion
    }
}
