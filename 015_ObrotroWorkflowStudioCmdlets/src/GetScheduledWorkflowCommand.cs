/*
 * Queries one or more workflow runtimes over a WCF channel for their deployed workflows that have
 * schedules. It then narrows the returned schedule instances on the client by user, date and state
 * switches. ProcessRecord handles each runtime in the bound array on its own: it opens a channel
 * and sends one deployed-workflow request, optionally limited to job ids. It pages through any
 * further results by client id, flattens every deployment's schedules into one list and applies
 * each supplied filter in turn. The surviving schedules are written to the pipeline either
 * directly or regrouped under their deployment instances, and BeginProcessing and EndProcessing
 * bracket the whole run with one trace activity.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    #region General Namespaces
    using System.Management.Automation;
    using System.ServiceModel;
    using System;
    using System.Collections.Generic;
    using Obrotro.WorkflowStudio.Helpers;
    using IWCFWorkflowService = Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WorkflowManagementV2_0Channel;
    #endregion

    /// <summary>
    /// Get the scheduled workflows in selected runtime(s)
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "ScheduledWorkflow")]
    public class GetScheduledWorkflowCommand : Cmdlet, IDisposable
    {
        /// <summary>
        /// Backing fields for the cmdlet parameters below. PowerShell sets them through the
        /// properties before ProcessRecord runs, and switch values are stored as plain bools.
        /// </summary>
        private Services.WorkflowContracts.GALRETIAWorkflowRuntime[] workflowRT;
        private string[] jobID;
        private string[] scheduledBy;
        private string scheduledAfter;
        private string scheduledBefore;
        private string[] scheduledOn;
        private bool includeWorkflowDetails;
        private bool onlyEnabled;
        private bool onlyDisabled;
        private bool onlyScheduled;
        private bool onlyUnscheduled;

        #region Input Parameters

        /// <summary>
        /// [REQUIRED] The workflow runtime to query for scheduled workflows on
        /// </summary>
        [Alias("wfrt")]
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public Services.WorkflowContracts.GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRT; }
            set { workflowRT = value; }
        }

        /// <summary>
        /// [OPTIONAL] Get scheduled workflows in the specified jobs
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Alias("jid")]
        [Parameter(Mandatory = false)]
        public String[] JobID
        {
            get { return jobID; }
            set { jobID = value; }
        }

        /// <summary>
        /// [OPTIONAL] Get scheduled workflows that were scheduled by the specified users
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Alias("sby")]
        [Parameter(Mandatory = false)]
        public String[] ScheduledBy
        {
            get { return scheduledBy; }
            set { scheduledBy = value; }
        }

        /// <summary>
        /// [OPTIONAL] Get scheduled workflows that are after the specified date
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Alias("sa")]
        [Parameter(Mandatory = false)]
        public String ScheduledAfter
        {
            get { return scheduledAfter; }
            set { scheduledAfter = value; }
        }

        /// <summary>
        /// [OPTIONAL] Get scheduled workflows that are before the specified date
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Alias("sb")]
        [Parameter(Mandatory = false)]
        public String ScheduledBefore
        {
            get { return scheduledBefore; }
            set { scheduledBefore = value; }
        }

        /// <summary>
        /// [OPTIONAL] Get scheduled workflows that are on the specified dates
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Alias("so")]
        [Parameter(Mandatory = false)]
        public String[] ScheduledOn
        {
            get { return scheduledOn; }
            set { scheduledOn = value; }
        }

        /// <summary>
        /// [OPTIONAL] Include workflow details of the scheduled workflow. 
        /// As a result, only CTXWFDeploymentInstances would be returned on the pipeline. 
        /// </summary>
        [Alias("iwd")]
        [Parameter(Mandatory = false)]
        public SwitchParameter IncludeWorkflowDetails
        {
            // SwitchParameter converts implicitly to and from bool, so the field is true only when
            // the switch is present on the command line.
            get { return includeWorkflowDetails; }
            set { includeWorkflowDetails = value; }
        }

        /// <summary>
        /// [OPTIONAL] Only include scheduled workflows that are enabled
        /// </summary>
        [Alias("oe")]
        [Parameter(Mandatory = false)]
        public SwitchParameter OnlyEnabled
        {
            get { return onlyEnabled; }
            set { onlyEnabled = value; }
        }

        /// <summary>
        /// [OPTIONAL] Only include scheduled workflows that are disabled 
        /// </summary>
        [Alias("od")]
        [Parameter(Mandatory = false)]
        public SwitchParameter OnlyDisabled
        {
            get { return onlyDisabled; }
            set { onlyDisabled = value; }
        }

        /// <summary>
        /// [OPTIONAL] Only include workflows that are scheduled 
        /// </summary>
        [Alias("os")]
        [Parameter(Mandatory = false)]
        public SwitchParameter OnlyScheduled
        {
            get { return onlyScheduled; }
            set { onlyScheduled = value; }
        }

        /// <summary>
        /// [OPTIONAL] Only include scheduled workflows that are unscheduled
        /// </summary>
        [Alias("ou")]
        [Parameter(Mandatory = false)]
        public SwitchParameter OnlyUnscheduled
        {
            get { return onlyUnscheduled; }
            set { onlyUnscheduled = value; }
        }

        #endregion //Input Parameters
        #region Start/End Processing

        /// <summary>
        /// Initializes the cmdlet trace source and opens the activity that EndProcessing stops, so
        /// the two calls must use the same activity id.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(Obrotro.WorkflowStudio.Helpers.LogNameConstants.CmdletLogFile, Obrotro.WorkflowStudio.Helpers.SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1537);
            base.BeginProcessing();
        }

        /// <summary>
        /// Closes the trace activity opened in BeginProcessing once all pipeline input has been
        /// processed.
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1537);
            base.EndProcessing();
        }

        #endregion //Start/End Processing
        #region Process Record

        /// <summary>
        /// Runs once per pipeline record. With pipeline input, WorkflowRuntime holds the runtimes
        /// bound for that record, so a run can contact the same server several times.
        /// </summary>
        protected override void ProcessRecord()
        {
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.CMDLETS);

            // Parameter binding normally rejects null here; this guard writes a non-terminating
            // error and returns without contacting any runtime.
            if (WorkflowRuntime == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(),
                Cmdlets.Properties.Resources.ERR_PARAM_NORUNTIME_GETSCHEDWF,
                ErrorCategory.InvalidArgument, null));

                Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.CMDLETS);
                return;
            }

            // maxsent is filled by the channel generator for each runtime. It is reused as
            // MaxClientMessageSize on the first request and on every paging request for that
            // runtime.
            long maxsent = 0;
            Services.Clients.ChannelGenerator.WCFChannelGenerator wcfchn = new Services.Clients.ChannelGenerator.WCFChannelGenerator();
            foreach (Services.WorkflowContracts.GALRETIAWorkflowRuntime aruntime in WorkflowRuntime)
            {
                IWCFWorkflowService chn = null;
                // A null channel means no connection to that runtime; it is skipped without
                // writing an error, and the loop moves on to the next one.
                chn = wcfchn.GetWorkflowServiceChannel(aruntime.ServerName, aruntime.ServiceName, out maxsent);
                if (chn != null)
                {
                    Services.WorkflowContracts.GetDeployedWorkflowRequest req =
                        new Services.WorkflowContracts.GetDeployedWorkflowRequest();

                    List<Services.WorkflowContracts.GALRETIAWorkflowRuntime> rts =
                        new List<Services.WorkflowContracts.GALRETIAWorkflowRuntime>();
                    rts.Add(aruntime);
                    // The request carries exactly one DeployedWorkflowsInRuntime entry, for the
                    // runtime being processed, so results for each runtime are fetched and written
                    // separately.
                    Services.WorkflowContracts.DeployedWorkflowsInRuntime[] wfs = new Services.WorkflowContracts.DeployedWorkflowsInRuntime[1];
                    Services.WorkflowContracts.DeployedWorkflowsInRuntime awf = new Services.WorkflowContracts.DeployedWorkflowsInRuntime();
                    awf.WorkflowRuntime = aruntime;
                    wfs[0] = awf;
                    req.Workflows = wfs;
                    // IncludeSchedule asks for schedule data on each deployment, and
                    // ScheduledOnlyWorkflows limits the reply to scheduled workflows; all
                    // client-side filters below read that schedule data.
                    req.IncludeSchedule = true;
                    req.ScheduledOnlyWorkflows = true;
                    // Job ids are the only filter sent to the server. Each string goes through the
                    // Guid(string) constructor, which throws FormatException on text that is not a
                    // GUID, so the record ends before any request is sent.
                    if (JobID != null && JobID.Length > 0)
                    {
                        awf.JobId = new Guid[JobID.Length];
                        int cont = 0;
                        foreach (string sjid in JobID)
                        {
                            Guid gid = new Guid(sjid);
                            awf.JobId[cont] = gid;
                            cont++;
                        }
                    }

                    req.MaxClientMessageSize = maxsent;
                    // The response holds the first page of deployed workflow instances for this
                    // runtime.
                    Services.WorkflowContracts.GetDeployedWorkflowResponse resp = chn.GetDeployedWorkflow(req);

                    // A null or empty first response writes nothing for this runtime, but the
                    // channel is still closed below.
                    if (resp != null && resp.DeployedWorkflowInstance != null && resp.DeployedWorkflowInstance.Length > 0)
                    {
                        List<Services.WorkflowContracts.CTXWFDeploymentInstance> depInsts = new List<Services.WorkflowContracts.CTXWFDeploymentInstance>(resp.DeployedWorkflowInstance);
                        // The first response's ClientID names the result set held on the server.
                        // GetNextDeployedWorkflows is called with it until a response is null or
                        // MoreInstances is false, appending each page. For example, pages of 100,
                        // 100 and 40 instances give 240 deployments.
                        if (resp.MoreInstances == true)
                        {
                            Services.WorkflowContracts.GetNextDeployedWorkflowsRequest req1 = new Services.WorkflowContracts.GetNextDeployedWorkflowsRequest(resp.ClientID);
                            req1.ClientID = resp.ClientID;
                            req1.MaxClientMessageSize = maxsent;
                            while (resp != null && resp.MoreInstances == true)
                            {
                                resp = chn.GetNextDeployedWorkflows(req1);
                                if (resp != null && resp.DeployedWorkflowInstance != null)
                                {
                                    depInsts.AddRange(resp.DeployedWorkflowInstance);
                                }
                            }
                        }

                        // Schedules of all deployments are flattened into one list. Each filter
                        // below replaces it with a new list holding only the matches, so the
                        // filters combine as AND and keep the server's order.
                        List<Services.WorkflowContracts.CTXWFScheduleInstance> schedInstances = new List<Services.WorkflowContracts.CTXWFScheduleInstance>();
                        foreach (Services.WorkflowContracts.CTXWFDeploymentInstance fx in depInsts)
                        {
                            foreach (Services.WorkflowContracts.CTXWFScheduleInstance schInst in fx.ScheduledWorkflowInstance)
                            {
                                schedInstances.Add(schInst);
                            }
                        }

                        // User names are compared case-insensitively by lower-casing both sides
                        // with the current culture. A schedule is kept if its ScheduledBy_Name
                        // equals any supplied name.
                        if (ScheduledBy != null && ScheduledBy.Length > 0)
                        {
                            List<string> names = new List<string>();
                            foreach (string aname in ScheduledBy)
                            {
                                names.Add(aname.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture));
                            }

                            List<Services.WorkflowContracts.CTXWFScheduleInstance> tmpsched = new List<Services.WorkflowContracts.CTXWFScheduleInstance>();
                            foreach (Services.WorkflowContracts.CTXWFScheduleInstance csched in schedInstances)
                            {
                                if (names.Contains(csched.ScheduledBy_Name.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture)))
                                {
                                    tmpsched.Add(csched);
                                }
                            }
                            schedInstances = tmpsched;
                        }

                        // The date is parsed with the current culture, so the accepted format
                        // follows the session's locale, and text that does not parse throws
                        // FormatException. The comparison is strict: a schedule at exactly the
                        // parsed instant is dropped. A date with no time part parses to midnight,
                        // so every schedule later that same day passes.
                        if (ScheduledAfter != null && ScheduledAfter.Length > 0)
                        {
                            DateTime filter = System.DateTime.Parse(ScheduledAfter, System.Threading.Thread.CurrentThread.CurrentCulture);

                            List<Services.WorkflowContracts.CTXWFScheduleInstance> tmpsched = new List<Services.WorkflowContracts.CTXWFScheduleInstance>();
                            foreach (Services.WorkflowContracts.CTXWFScheduleInstance csched in schedInstances)
                            {
                                if (filter.CompareTo(csched.ScheduledOn) < 0)
                                {
                                    tmpsched.Add(csched);
                                }
                            }
                            schedInstances = tmpsched;
                        }

                        // Also strict: only schedules earlier than the parsed instant are kept.
                        // Used together with ScheduledAfter, it selects an open interval between
                        // the two instants.
                        if (ScheduledBefore != null && ScheduledBefore.Length > 0)
                        {
                            DateTime filter = System.DateTime.Parse(ScheduledBefore, System.Threading.Thread.CurrentThread.CurrentCulture);

                            List<Services.WorkflowContracts.CTXWFScheduleInstance> tmpsched = new List<Services.WorkflowContracts.CTXWFScheduleInstance>();
                            foreach (Services.WorkflowContracts.CTXWFScheduleInstance csched in schedInstances)
                            {
                                if (filter.CompareTo(csched.ScheduledOn) > 0)
                                {
                                    tmpsched.Add(csched);
                                }
                            }
                            schedInstances = tmpsched;
                        }

                        // Matches on the calendar day only, ignoring the time. A schedule is kept
                        // when its day, month and year equal those of any supplied date, and the
                        // break stops it from being added twice when several dates match. Every
                        // date string is parsed again for each schedule.
                        if (ScheduledOn != null && ScheduledOn.Length > 0)
                        {
                            List<Services.WorkflowContracts.CTXWFScheduleInstance> tmpsched = new List<Services.WorkflowContracts.CTXWFScheduleInstance>();
                            foreach (Services.WorkflowContracts.CTXWFScheduleInstance csched in schedInstances)
                            {
                                foreach (string ssched in ScheduledOn)
                                {
                                    DateTime filter = System.DateTime.Parse(ssched, System.Threading.Thread.CurrentThread.CurrentCulture);
                                    if (filter.Day == csched.ScheduledOn.Day)
                                    {
                                        if (filter.Month == csched.ScheduledOn.Month)
                                        {
                                            if (filter.Year == csched.ScheduledOn.Year)
                                            {
                                                tmpsched.Add(csched);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            schedInstances = tmpsched;
                        }

                        // The four state switches act independently. Setting both OnlyEnabled and
                        // OnlyDisabled, or both OnlyScheduled and OnlyUnscheduled, leaves no
                        // schedules at all.
                        if (onlyEnabled == true)
                        {
                            List<Services.WorkflowContracts.CTXWFScheduleInstance> tmpsched = new List<Services.WorkflowContracts.CTXWFScheduleInstance>();
                            foreach (Services.WorkflowContracts.CTXWFScheduleInstance csched in schedInstances)
                            {
                                if (csched.Disabled == false)
                                {
                                    tmpsched.Add(csched);
                                }
                            }
                            schedInstances = tmpsched;
                        }

                        if (OnlyDisabled == true)
                        {
                            List<Services.WorkflowContracts.CTXWFScheduleInstance> tmpsched = new List<Services.WorkflowContracts.CTXWFScheduleInstance>();
                            foreach (Services.WorkflowContracts.CTXWFScheduleInstance csched in schedInstances)
                            {
                                if (csched.Disabled == true)
                                {
                                    tmpsched.Add(csched);
                                }
                            }
                            schedInstances = tmpsched;
                        }

                        if (OnlyScheduled == true)
                        {
                            List<Services.WorkflowContracts.CTXWFScheduleInstance> tmpsched = new List<Services.WorkflowContracts.CTXWFScheduleInstance>();
                            foreach (Services.WorkflowContracts.CTXWFScheduleInstance csched in schedInstances)
                            {
                                if (csched.Scheduled == true)
                                {
                                    tmpsched.Add(csched);
                                }
                            }
                            schedInstances = tmpsched;
                        }

                        if (OnlyUnscheduled == true)
                        {
                            List<Services.WorkflowContracts.CTXWFScheduleInstance> tmpsched = new List<Services.WorkflowContracts.CTXWFScheduleInstance>();
                            foreach (Services.WorkflowContracts.CTXWFScheduleInstance csched in schedInstances)
                            {
                                if (csched.Scheduled == false)
                                {
                                    tmpsched.Add(csched);
                                }
                            }
                            schedInstances = tmpsched;
                        }

                        // With enumerateCollection set to true, each schedule goes to the pipeline
                        // as a separate object instead of the list going as one object.
                        if (IncludeWorkflowDetails == false)
                        {
                            WriteObject(schedInstances, true);
                        }
                        else
                        {
                            // Regroups the filtered schedules under their deployments. result
                            // lists each deployment once, in the order its first surviving
                            // schedule appears, and depDic collects that deployment's surviving
                            // schedules. Deployments with no surviving schedule are left out. For
                            // example, schedules A1, B1, A2 give result [A, B], with A holding A1
                            // and A2 and B holding B1.
                            List<Services.WorkflowContracts.CTXWFDeploymentInstance> result = new List<Services.WorkflowContracts.CTXWFDeploymentInstance>();
                            Dictionary<Guid, List<Services.WorkflowContracts.CTXWFScheduleInstance>> depDic = new Dictionary<Guid, List<Services.WorkflowContracts.CTXWFScheduleInstance>>();
                            foreach (Services.WorkflowContracts.CTXWFScheduleInstance csched in schedInstances)
                            {
                                bool found = false;
                                // Linear search of depInsts for the deployment with the same
                                // DeploymentInstanceId; the found flag stops the search at the
                                // first match.
                                for (int i = 0; i < depInsts.Count && found == false; i++)
                                {
                                    if (depInsts[i].DeploymentInstanceId.CompareTo(csched.DeploymentInstanceId) == 0)
                                    {
                                        found = true;
                                        if (!(depDic.ContainsKey(csched.DeploymentInstanceId)))
                                        {
                                            result.Add(depInsts[i]);

                                            List<Services.WorkflowContracts.CTXWFScheduleInstance> schedins = new List<Services.WorkflowContracts.CTXWFScheduleInstance>();
                                            schedins.Add(csched);
                                            depDic.Add(csched.DeploymentInstanceId, schedins);
                                        }
                                        else
                                        {
                                            List<Services.WorkflowContracts.CTXWFScheduleInstance> aList = null;
                                            if (depDic.TryGetValue(csched.DeploymentInstanceId, out aList))
                                            {
                                                aList.Add(csched);
                                            }
                                        }
                                    }
                                }
                            }

                            // Replaces each returned deployment's ScheduledWorkflowInstance with
                            // only its filtered schedules. These are the same objects held in
                            // depInsts, so the full schedule arrays from the server are
                            // overwritten in place.
                            foreach (Services.WorkflowContracts.CTXWFDeploymentInstance dep in result)
                            {
                                dep.ScheduledWorkflowInstance = null;
                                List<Services.WorkflowContracts.CTXWFScheduleInstance> dics = null;
                                if (depDic.TryGetValue(dep.DeploymentInstanceId, out dics))
                                {
                                    dep.ScheduledWorkflowInstance = new Services.WorkflowContracts.CTXWFScheduleInstance[dics.Count];
                                    dics.CopyTo(dep.ScheduledWorkflowInstance);
                                }
                            }
                            WriteObject(result, true);
                        }
                    }
                    // Closes this runtime's channel before the loop opens one for the next
                    // runtime.
                    chn.Close();
                }
            }
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.CMDLETS);
        }

        #region Internal Implementation
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
        #endregion // Internal Implementation

        #endregion //Process Record
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion //IDisposable Members
    }
}
