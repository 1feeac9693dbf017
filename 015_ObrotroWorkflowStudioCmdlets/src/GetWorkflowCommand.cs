/*
 * Streams tracked workflow instances from one or more workflow runtimes to the pipeline, paging
 * through the results that each runtime service returns over a WCF channel. For each runtime,
 * ProcessRecord opens a channel and then takes one of two paths. It either starts a new query with
 * GetWorkflow and follows it with GetNextWorkflows calls, or, when the named PowerShell variable
 * holds a session cookie from an earlier call, it resumes that server session with
 * GetNextWorkflows only. An instance too large for one message arrives in several responses
 * flagged MoreOfAnInstance; its activity, workflow and user events are gathered in lists and
 * merged into the last part before it is written. After paging, a WFSClientSessionCookie holding
 * the server session ID and a more-data flag is stored back into the variable, which
 * BeginProcessing read once before any record was processed.
 */
using Obrotro.WorkflowStudio.Cmdlets.Properties;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using System.ServiceModel;
using System.ServiceModel.Channels;
namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// Cmdlet get a list of workflows for a Workflow Runtime
    /// </summary>
    [Cmdlet(
    VerbsCommon.Get,
    "Workflow")]
    public class GetWorkflowCommand
        : PSCmdlet, IDisposable
    {
        #region Member variables

        GALRETIAWorkflowRuntime[] workflowRT = null;
        GALRETIAWorkflowInstance[] workflowInstance = null;
        string[] jobIds = null;
        GALRETIATrackingQueryOption queryOptions = null;
        bool includeChildJobs = false;
        /// <summary>
        /// Null means no limit. The limit is only tested between pages, so the number of instances
        /// written can exceed it (see the paging loops).
        /// </summary>
        int? maxResults = null;
        /// <summary>
        /// Name of the PowerShell variable that carries the paging cookie between calls. Null turns
        /// cookie handling off, so every call starts a fresh query.
        /// </summary>
        string clientSessionVariable = null;
        /// <summary>
        /// The session variable's value as the call found it. Every runtime of the call starts from
        /// it, not from the cookie that an earlier runtime of the same call stored.
        /// </summary>
        object clientSessionValue = null;

        #endregion

        #region Parameters

        /// <summary>
        /// The Workflow Runtime to return the workflow list for
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias(new string[] { "wfrt" })]
        [ValidateNotNullOrEmpty]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRT; }
            set { workflowRT = value; }
        }

        /// <summary>
        /// The Workflow instance to return
        /// </summary>
        [Parameter]
        [Alias(new string[] { "wi" })]
        [ValidateNotNullOrEmpty]
        public GALRETIAWorkflowInstance[] WorkflowInstance
        {
            get { return workflowInstance; }
            set { workflowInstance = value; }
        }

        /// <summary>
        /// The Job Ids to return
        /// </summary>
        [Parameter]
        [Alias(new string[] { "jid" })]
        [ValidateNotNullOrEmpty]
        public string[] JobIds
        {
            get { return jobIds; }
            set { jobIds = value; }
        }

        /// <summary>
        /// The Query Options to apply to the tracking Query
        /// </summary>
        [Parameter]
        [Alias(new string[] { "qo" })]
        [ValidateNotNullOrEmpty]
        public GALRETIATrackingQueryOption QueryOptions
        {
            get { return queryOptions; }
            set { queryOptions = value; }
        }

        /// <summary>
        /// Return sub-jobs if found
        /// </summary>
        [Parameter]
        [Alias(new string[] { "childs" })]
        public SwitchParameter IncludeChildJobs
        {
            get { return includeChildJobs; }
            set { includeChildJobs = value; }
        }

        /// <summary>
        /// The max results to return
        /// </summary>
        [Parameter]
        [Alias(new string[] { "max" })]
        public int? MaxResults
        {
            get { return maxResults; }
            set { maxResults = value; }
        }

        /// <summary>
        /// The session variable to keep track of data
        /// </summary>
        [Parameter]
        [Alias(new string[] { "session" })]
        public string ClientSessionVariable
        {
            get { return clientSessionVariable; }
            set { clientSessionVariable = value; }
        }

        #endregion

        #region Override

        /// <summary>
        /// Override BeginProcessing function
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.GetWorkflow.BeginProcessing);
            // Read before any record is processed. A variable that does not exist gives null,
            // which ProcessRecord treats as no cookie, so it starts a new query.
            if (clientSessionVariable != null)
            {
                clientSessionValue = base.SessionState.PSVariable.GetValue(clientSessionVariable);
            }
            base.BeginProcessing();
        }

        /// <summary>
        /// Override EndProcessing function
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.GetWorkflow.BeginProcessing);
            base.EndProcessing();
        }

        /// <summary>
        /// Override ProcessRecord function
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // Without a runtime list there is nothing to query. The error is written as
            // non-terminating and the method returns, so the pipeline moves on to its next input.
            if (WorkflowRuntime == null)
            {
                TraceHelper.TraceError(SourceNameConstants.CMDLETS, Resources.ResourceManager, EVENTID.CMDLETS.GetWorkflow.InvalidRuntime);

                WriteError(
                    new ErrorRecord(
                        new ArgumentException(),
                        Resources.EVENTID_10300,
                        ErrorCategory.InvalidArgument,
                        null));

                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            // One generator serves every runtime. Each runtime gets its own channel, which is
            // closed once its paging has finished.
            WCFChannelGenerator generator = new WCFChannelGenerator();
            foreach (GALRETIAWorkflowRuntime WFRuntime in WorkflowRuntime)
            {
                TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, EVENTID.CMDLETS.GetWorkflow.BindingWorkflowClient, WFRuntime.ServiceName, WFRuntime.ServerName);

                // These accumulators hold the parts of a single instance that is split across
                // responses. They are local to this runtime's iteration and are reset to null once
                // a split instance is complete.
                IWCFWorkflowService client = null;
                List<ActivityEventNotificationRecord> activityEventRecords = null;
                List<WorkflowEventNotificationRecord> workflowEventRecords = null;
                List<UserEventNotificationRecord> userEventRecords = null;
                bool moreOfAnInstance = false;
                // Filled by the handshake with the message size limit that the generator reports
                // for the channel; the first request passes it on as MaxClientMessageSize.
                long maxClientMessageSize = 0;
                //Handshake
                client = generator.GetWorkflowServiceChannel(WFRuntime.ServerName,
                                                            WFRuntime.ServiceName,
                                                            out maxClientMessageSize);
                //Make call
                if (client != null)
                {
                    #region GetWorkflow

                    // Stays null unless a usable cookie is found, and null selects the new-query
                    // branch below.
                    WFSClientSessionCookie clientCookie = null;

                    if (clientSessionVariable != null)
                    {
                        try
                        {
                            // This is a direct cast: a null value gives null, and a value of any
                            // other type throws InvalidCastException. That exception is swallowed,
                            // so the call falls back to a new query.
                            clientCookie = (WFSClientSessionCookie)clientSessionValue;
                        }
                        catch (Exception)
                        {
                        }

                        //Make sure to delete any exsiting cookie.
                        base.SessionState.PSVariable.Set(clientSessionVariable, null);

                        // The variable was cleared above and is set again only after paging
                        // completes. If the call fails part way, the next call starts a new query
                        // instead of reusing a stale cookie. A cookie whose moreData is false
                        // marks a finished session: the call closes the channel and returns with
                        // no output, and leaves the variable cleared.
                        if (clientCookie != null && clientCookie.moreData == false)
                        {
                            ((IChannel)client).Close();
                            // This return leaves ProcessRecord at once, so runtimes after this one
                            // in the array are not queried on this call and the trace exit is not
                            // logged.
                            return;
                        }
                    }


                    // New-query branch: builds one WorkflowsInRuntime entry for this runtime,
                    // narrowed by instance IDs or, only when no instances were given, by job IDs.
                    if (clientCookie == null)
                    {

                        GetWorkflowRequest request = new GetWorkflowRequest(null, null);

                        WorkflowsInRuntime work = new WorkflowsInRuntime();
                        work.WorkflowRuntime = WFRuntime;
                        //Add Query restrictions if any
                        if (WorkflowInstance != null)
                        {
                            // Instance IDs take precedence: when both WorkflowInstance and JobIds
                            // are given, the job IDs are ignored.
                            work.WorkflowInstanceIds = new Guid[WorkflowInstance.Length];
                            int i = 0;
                            foreach (GALRETIAWorkflowInstance item in WorkflowInstance)
                            {
                                work.WorkflowInstanceIds[i] = item.WorkflowInstanceId;
                                i++;
                            }
                        }
                        else if (JobIds != null && JobIds.Length > 0)
                        {
                            work.JobIds = new Guid[JobIds.Length];
                            int i = 0;
                            foreach (string id in JobIds)
                            {
                                // Each job ID string is parsed as a GUID. A string not in a GUID
                                // format makes the Guid constructor throw FormatException, which
                                // is not caught here, so no request is sent.
                                work.JobIds[i] = new Guid(id);
                                i++;
                            }
                        }
                        request.Workflows = (new WorkflowsInRuntime[] { work });
                        if (QueryOptions != null)
                        {
                            request.QueryOption = QueryOptions;
                        }
                        // Tracking data is always requested. Child jobs follow the switch, and the
                        // size limit from the handshake is passed on to the service.
                        request.IncludeTrackingData = true;
                        request.IncludeChildJobs = includeChildJobs;
                        request.MaxClientMessageSize = maxClientMessageSize;

                        //First call.
                        GetWorkflowResponse response = client.GetWorkflow(request);
                        //OutPutWorkflow
                        if (response != null && response.TrackingWorkflowInstance.Length > 0)
                        {
                            // Kept from the first response so the cookie can still name the
                            // session if the last page fetched comes back null or empty.
                            Guid clientID = response.ClientID;

                            // A complete first response is written now, one instance per pipeline
                            // object. If its first instance is split, nothing from this response
                            // is written yet; only its event arrays are copied into the
                            // accumulators. The instance is written later, when the response
                            // carrying its last part arrives, with the merged events placed on
                            // that response's first instance.
                            if (response.MoreOfAnInstance == false)
                            {
                                WriteObject(response.TrackingWorkflowInstance, true);
                            }
                            else
                            {
                                moreOfAnInstance = true;
                                //Initialize the collection arrays.
                                //Subsequent calls will be used to update this collection.
                                //When the entire collection is available, the collection array 
                                //will be updated accordingly and stored in "response"
                                if (response.TrackingWorkflowInstance[0].ActivityEvents != null)
                                {
                                    activityEventRecords = new List<ActivityEventNotificationRecord>(response.TrackingWorkflowInstance[0].ActivityEvents);
                                }
                                if (response.TrackingWorkflowInstance[0].WorkflowEvents != null)
                                {
                                    workflowEventRecords = new List<WorkflowEventNotificationRecord>(response.TrackingWorkflowInstance[0].WorkflowEvents);
                                }
                                if (response.TrackingWorkflowInstance[0].UserEvents != null)
                                {
                                    userEventRecords = new List<UserEventNotificationRecord>(response.TrackingWorkflowInstance[0].UserEvents);
                                }
                            }

                            //keep track of the total number;
                            int totalNumber = response.TrackingWorkflowInstance.Length;

                            //enter the second call
                            if (response.MoreInstances == true)
                            {
                                // totalNumber was set from the first response's length, so it
                                // counts those instances even when a split instance kept them from
                                // being written.
                                GetNextWorkflowsRequest nextWorkflows = new GetNextWorkflowsRequest(response.ClientID);
                                nextWorkflows.ClientID = response.ClientID;
                                //Subsequent calls.
                                while (response.MoreInstances == true)
                                {
                                    // With MaxResults 10: the first page brings 4 instances (total
                                    // 4), and the next page brings 8 (total 12, all written). This
                                    // check then stops the loop, since 12 >= 10. Paging does not
                                    // stop here while the previous response was part of a split
                                    // instance, so this check never leaves an instance
                                    // half-gathered.
                                    if (maxResults != null
                                        && totalNumber >= maxResults.GetValueOrDefault()
                                        && maxResults != null
                                        && response.MoreOfAnInstance == false)
                                    {
                                        //consider the response as done. Just break out.
                                        break;
                                    }

                                    // The same request object is sent on every call and is never
                                    // changed, so the session ID alone tells the service which
                                    // page comes next.
                                    response = client.GetNextWorkflows(nextWorkflows);
                                    //Handle the boundary condition, and also allow the long running task to end.
                                    if (response == null || response.TrackingWorkflowInstance.Length == 0)
                                    {
                                        // A null or empty page ends paging; the cookie built below
                                        // then records that this session has no more data.
                                        break;
                                    }

                                    // Middle parts of a split instance only extend the
                                    // accumulators. Nothing is written and totalNumber does not
                                    // advance.
                                    if (response.MoreOfAnInstance == true)
                                    {
                                        moreOfAnInstance = true;
                                        //There is more data coming for the same instance
                                        //Make sure the collection data for events are redy.
                                        if (activityEventRecords == null) { activityEventRecords = new List<ActivityEventNotificationRecord>(); }
                                        if (workflowEventRecords == null) { workflowEventRecords = new List<WorkflowEventNotificationRecord>(); }
                                        if (userEventRecords == null) { userEventRecords = new List<UserEventNotificationRecord>(); }
                                        //Update the events with the list.
                                        if (response.TrackingWorkflowInstance[0].ActivityEvents != null)
                                        {
                                            activityEventRecords.AddRange(response.TrackingWorkflowInstance[0].ActivityEvents);
                                        }
                                        if (response.TrackingWorkflowInstance[0].WorkflowEvents != null)
                                        {
                                            workflowEventRecords.AddRange(response.TrackingWorkflowInstance[0].WorkflowEvents);
                                        }
                                        if (response.TrackingWorkflowInstance[0].UserEvents != null)
                                        {
                                            userEventRecords.AddRange(response.TrackingWorkflowInstance[0].UserEvents);
                                        }
                                    }
                                    else
                                    {
                                        // Final part of a split instance: its events are appended,
                                        // and the merged lists replace the event arrays of this
                                        // response's first instance, which is then written. If no
                                        // split was in progress, the response is written
                                        // unchanged.
                                        if (moreOfAnInstance == true)
                                        {
                                            //last part of many before. Make sure the collections are updates before written to CLI
                                            if (response.TrackingWorkflowInstance[0].ActivityEvents != null)
                                            { activityEventRecords.AddRange(response.TrackingWorkflowInstance[0].ActivityEvents); }
                                            if (response.TrackingWorkflowInstance[0].WorkflowEvents != null)
                                            { workflowEventRecords.AddRange(response.TrackingWorkflowInstance[0].WorkflowEvents); }
                                            if (response.TrackingWorkflowInstance[0].UserEvents != null)
                                            { userEventRecords.AddRange(response.TrackingWorkflowInstance[0].UserEvents); }
                                            //Update the instance with the collections.
                                            response.TrackingWorkflowInstance[0].ActivityEvents = activityEventRecords.ToArray();
                                            response.TrackingWorkflowInstance[0].WorkflowEvents = workflowEventRecords.ToArray();
                                            response.TrackingWorkflowInstance[0].UserEvents = userEventRecords.ToArray();
                                            //Cleaup for next instance.
                                            activityEventRecords = null;
                                            workflowEventRecords = null;
                                            userEventRecords = null;
                                            moreOfAnInstance = false;
                                        }
                                        WriteObject(response.TrackingWorkflowInstance, true);
                                        totalNumber += response.TrackingWorkflowInstance.Length;
                                    }
                                }
                            }
                            //the content of the cookie is different for server vs client.
                            //Either there is more data on the client or more data on the server.
                            clientCookie = new WFSClientSessionCookie();
                            // The cookie reflects the last response fetched. After a normal end
                            // MoreInstances is false; after the MaxResults break it is true, so
                            // the next call with the same variable resumes where this one stopped.
                            // A null or empty last page gives moreData false, with the session ID
                            // saved from the first response.
                            if (response != null && response.TrackingWorkflowInstance.Length > 0)
                            {
                                clientCookie.moreData = response.MoreInstances;
                                clientCookie.sessionID = response.ClientID;
                            }
                            else
                            {
                                clientCookie.moreData = false;
                                clientCookie.sessionID = clientID;
                            }

                            // A first response that is null or empty skips this whole block, so no
                            // cookie is stored and the variable stays cleared.
                            if (clientSessionVariable != null)
                            {
                                base.SessionState.PSVariable.Set(clientSessionVariable, clientCookie);
                            }
                        }
                    }
                    else
                    {
                        // Resume branch: here totalNumber starts at zero and counts only the
                        // instances that this call writes.
                        int totalNumber = 0;

                        // Resumes the server session named in the cookie. No GetWorkflow request
                        // is sent, so the instance, job ID and query option parameters have no
                        // effect on this call.
                        GetNextWorkflowsRequest nextWorkflows = new GetNextWorkflowsRequest(clientCookie.sessionID);
                        nextWorkflows.ClientID = clientCookie.sessionID;

                        GetWorkflowResponse response = null;

                        do
                        {
                            // At least one page is always fetched, because the do-while tests
                            // MoreInstances only after the body has run.
                            response = client.GetNextWorkflows(nextWorkflows);

                            //Handle the boundary condition, and also allow the long running task to end.
                            if (response == null || response.TrackingWorkflowInstance.Length == 0)
                            {
                                break;
                            }

                            if (response.MoreOfAnInstance == true)
                            {
                                moreOfAnInstance = true;
                                //There is more data coming for the same instance. If first time, create the collections.
                                if (activityEventRecords == null) { activityEventRecords = new List<ActivityEventNotificationRecord>(); }
                                if (workflowEventRecords == null) { workflowEventRecords = new List<WorkflowEventNotificationRecord>(); }
                                if (userEventRecords == null) { userEventRecords = new List<UserEventNotificationRecord>(); }

                                //Update the events with the list.
                                if (response.TrackingWorkflowInstance[0].ActivityEvents != null)
                                {
                                    activityEventRecords.AddRange(response.TrackingWorkflowInstance[0].ActivityEvents);
                                }
                                if (response.TrackingWorkflowInstance[0].WorkflowEvents != null)
                                {
                                    workflowEventRecords.AddRange(response.TrackingWorkflowInstance[0].WorkflowEvents);
                                }
                                if (response.TrackingWorkflowInstance[0].UserEvents != null)
                                {
                                    userEventRecords.AddRange(response.TrackingWorkflowInstance[0].UserEvents);
                                }
                            }
                            else
                            {
                                if (moreOfAnInstance == true)
                                {
                                    //last part of many before. Make sure the collections are updates before written to CLI
                                    if (response.TrackingWorkflowInstance[0].ActivityEvents != null)
                                    { activityEventRecords.AddRange(response.TrackingWorkflowInstance[0].ActivityEvents); }
                                    if (response.TrackingWorkflowInstance[0].WorkflowEvents != null)
                                    { workflowEventRecords.AddRange(response.TrackingWorkflowInstance[0].WorkflowEvents); }
                                    if (response.TrackingWorkflowInstance[0].UserEvents != null)
                                    { userEventRecords.AddRange(response.TrackingWorkflowInstance[0].UserEvents); }
                                    //Update the instance with the collections.
                                    response.TrackingWorkflowInstance[0].ActivityEvents = activityEventRecords.ToArray();
                                    response.TrackingWorkflowInstance[0].WorkflowEvents = workflowEventRecords.ToArray();
                                    response.TrackingWorkflowInstance[0].UserEvents = userEventRecords.ToArray();
                                    //Cleaup for next instance.
                                    activityEventRecords = null;
                                    workflowEventRecords = null;
                                    userEventRecords = null;
                                    moreOfAnInstance = false;
                                }
                                WriteObject(response.TrackingWorkflowInstance, true);
                                totalNumber += response.TrackingWorkflowInstance.Length;
                            }

                            // Checked after each page. With MaxResults 5 and pages of 3, the total
                            // reaches 3 and then 6, and the loop stops while the server still has
                            // more, leaving a cookie with moreData true for the next call. When
                            // MoreInstances is false, the loop condition ends paging anyway.
                            if (maxResults != null
                                && totalNumber >= maxResults.GetValueOrDefault()
                                && maxResults != null
                                && response.MoreInstances == true)
                            {
                                break;
                            }

                        } while (response.MoreInstances == true);

                        clientCookie = new WFSClientSessionCookie();
                        // Same cookie rule as the first-call branch, except that a null or empty
                        // last page falls back to the session ID from the incoming cookie.
                        if (response != null && response.TrackingWorkflowInstance.Length > 0)
                        {
                            clientCookie.moreData = response.MoreInstances;
                            clientCookie.sessionID = response.ClientID;
                        }
                        else
                        {
                            clientCookie.moreData = false;
                            clientCookie.sessionID = nextWorkflows.ClientID;
                        }

                        if (clientSessionVariable != null)
                        {
                            base.SessionState.PSVariable.Set(clientSessionVariable, clientCookie);
                        }
                    }

                    //Close the channel.
                    ((IChannel)client).Close();
                    #endregion
                }
            }
            // Reached only when the finished-session return above was not taken.
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        #endregion

        #region Helper
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }

    /// <summary>
    /// Paging state kept in the session variable between calls: sessionID names the server session,
    /// and moreData tells whether GetNextWorkflows has more pages for it. A cookie with moreData
    /// false makes the next call return without output rather than start a new query.
    /// </summary>
    public class WFSClientSessionCookie
    {
        public bool moreData;
        public Guid sessionID = Guid.Empty;
    }
}
