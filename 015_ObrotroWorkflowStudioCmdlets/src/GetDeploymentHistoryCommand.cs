/*
 * Collects workflow deployment history from one or more workflow runtimes over WCF and writes the
 * matching history entries. For each runtime, it opens a service channel and builds a request with
 * one entry for that runtime. The entry carries one ID selector plus any strong name and workflow
 * name filters. It reads the first page and keeps requesting further pages while the service
 * reports more instances. It then filters the collected entries on the client by performer, date
 * range and calendar day, and closes that runtime's channel. BeginProcessing and EndProcessing
 * bracket the run with a trace activity.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Management.Automation.Host;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Channels;


using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Cmdlets
{
    [Cmdlet("Get", "DeploymentHistory")]
    public class GetDeploymentHistoryCommand: Cmdlet, IDisposable
    {
        /// <summary>
        /// Each runtime is queried separately, and its results are written as soon as they are
        /// collected.
        /// </summary>
        GALRETIAWorkflowRuntime[] workflowRT;
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("wfrt")]
        [ValidateNotNullOrEmpty]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRT; }
            set { workflowRT = value; }
        }

        /// <summary>
        /// Used only when no deployment IDs, job IDs or deployment instances are given. Each
        /// instance's JobId is then sent as a job selector.
        /// </summary>
        GALRETIAWorkflowInstance[] workflowInstance;
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("wi")]
        [ValidateNotNullOrEmpty]
        public GALRETIAWorkflowInstance[] WorkflowInstance
        {
            get { return workflowInstance; }
            set { workflowInstance = value; }
        }

        /// <summary>
        /// Each instance's DeploymentInstanceId is sent as a deployed workflow id. This applies
        /// only when neither deployment ID strings nor job ID strings are given.
        /// </summary>
        CTXWFDeploymentInstance[] deploymentInstance;
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("wdi")]
        [ValidateNotNullOrEmpty]
        public CTXWFDeploymentInstance[] DeploymentInstance
        {
            get { return deploymentInstance; }
            set { deploymentInstance = value; }
        }

        /// <summary>
        /// Each string is parsed into a Guid when the request is built.
        /// </summary>
        string[] wfDeploymentID;
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("did")]
        [ValidateNotNullOrEmpty]
        public string[] WorkflowDeploymentID
        {
            get { return wfDeploymentID; }
            set { wfDeploymentID = value; }
        }

        string[] jobID;
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("jid")]
        [ValidateNotNullOrEmpty]
        public string[] JobID
        {
            get { return jobID; }
            set { jobID = value; }
        }

        string[] workflowStrongName;
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("wsn")]
        [ValidateNotNullOrEmpty]
        public string[] WorkflowStrongName
        {
            get { return workflowStrongName; }
            set { workflowStrongName = value; }
        }

        /// <summary>
        /// A name without the EnglishOnly.DOT_CHAR separator is doubled around it before sending.
        /// For example, "A" becomes "A", then the separator, then "A".
        /// </summary>
        string[] workflowName;
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("wn")]
        [ValidateNotNullOrEmpty]
        public string[] WorkflowName
        {
            get { return workflowName; }
            set { workflowName = value; }
        }

        /// <summary>
        /// Matched case-insensitively on the client, by lowercasing both sides with the current
        /// culture.
        /// </summary>
        string[] performedBy;
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("pby")]
        [ValidateNotNullOrEmpty]
        public string[] PerformedBy
        {
            get { return performedBy; }
            set { performedBy = value; }
        }

        /// <summary>
        /// Parsed with the current culture. Only entries strictly later than this moment are kept.
        /// </summary>
        string performedAfter;
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("pa")]
        [ValidateNotNullOrEmpty]
        public string PerformedAfter
        {
            get { return performedAfter; }
            set { performedAfter = value; }
        }

        /// <summary>
        /// Parsed with the current culture. Only entries strictly earlier than this moment are
        /// kept.
        /// </summary>
        string performedBefore;
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("pb")]
        [ValidateNotNullOrEmpty]
        public string PerformedBefore
        {
            get { return performedBefore; }
            set { performedBefore = value; }
        }

        /// <summary>
        /// Keeps entries whose PerformedOn falls on the same calendar day as any listed date.
        /// </summary>
        string[] performedOn;
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("po")]
        [ValidateNotNullOrEmpty]
        public string[] PerformedOn
        {
            get { return performedOn; }
            set { performedOn = value; }
        }

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);

            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, CmdletEventId.APP_START);

            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, CmdletEventId.APP_START);

            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);
            // Writes a non-terminating error and ends this record without contacting any runtime.
            if (this.WorkflowRuntime == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(Properties.Resources.ERR_PARAM_NORUNTIME_GETDEPLOYHISTORY, EnglishOnly.PROPERTY_NORUNTIME), EnglishOnly.PROPERTY_NORUNTIME, ErrorCategory.InvalidArgument, null));
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            // Set by the channel generator and sent on both the first request and every paging
            // request.
            long maxClientMessageSize;
            WCFChannelGenerator wcfChannelService = new WCFChannelGenerator();
            IWCFWorkflowService workflowServiceChannel = null;

            foreach (GALRETIAWorkflowRuntime workflowRuntime in this.WorkflowRuntime)
            {
                workflowServiceChannel = null;
                workflowServiceChannel = wcfChannelService.GetWorkflowServiceChannel(workflowRuntime.ServerName, workflowRuntime.ServiceName, out maxClientMessageSize);

                // If no channel can be obtained, the runtime is skipped and no error is written.
                if (workflowServiceChannel != null)
                {
                    #region new GetDeploymentHistoryRequest()
                    GetDeploymentHistoryRequest getDeploymentHistoryRequest = new GetDeploymentHistoryRequest();
                    // Each request holds exactly one entry, aimed at the runtime of this loop
                    // pass.
                    DeployedWorkflowsInRuntime[] workflows = new DeployedWorkflowsInRuntime[1];

                    DeployedWorkflowsInRuntime entry = new DeployedWorkflowsInRuntime();
                    entry.WorkflowRuntime = workflowRuntime;

                    // Only one ID selector is sent. Deployment IDs take precedence over job IDs,
                    // then deployment instances, then the jobs of workflow instances. A string that
                    // is not a valid GUID makes new Guid throw a FormatException, which ends the record.
                    if (WorkflowDeploymentID != null && WorkflowDeploymentID.Length > 0)
                    {
                        entry.DeployedWorkflowId = new Guid[WorkflowDeploymentID.Length];
                        int i = 0;
                        foreach (string id in WorkflowDeploymentID)
                        {
                            Guid guid = new Guid(id);
                            entry.DeployedWorkflowId[i] = guid;
                            ++i;
                        }
                    }
                    else if (JobID != null && JobID.Length > 0)
                    {
                        entry.JobId = new Guid[JobID.Length];
                        int i = 0;
                        foreach (string id in JobID)
                        {
                            Guid guid = new Guid(id);
                            entry.JobId[i] = guid;
                            ++i;
                        }
                    }
                    else if (DeploymentInstance != null)
                    {
                        entry.DeployedWorkflowId = new Guid[DeploymentInstance.Length];
                        int i = 0;
                        foreach (var di in DeploymentInstance)
                        {
                            entry.DeployedWorkflowId[i] = di.DeploymentInstanceId;
                            ++i;
                        }
                    }
                    else if (WorkflowInstance != null)
                    {
                        entry.JobId = new Guid[WorkflowInstance.Length];
                        int i = 0;
                        foreach (var wi in WorkflowInstance)
                        {
                            entry.JobId[i] = wi.JobId;
                            ++i;
                        }
                    }

                    // Strong names are copied unchanged and sent with whichever ID selector was
                    // set above.
                    if (WorkflowStrongName != null && WorkflowStrongName.Length > 0)
                    {
                        entry.WorkflowStrongName = new string[WorkflowStrongName.Length];
                        int i = 0;
                        foreach (string name in WorkflowStrongName)
                        {
                            entry.WorkflowStrongName[i] = name;
                            ++i;
                        }
                    }

                    if (WorkflowName != null && WorkflowName.Length > 0)
                    {
                        entry.WorkflowName = new string[WorkflowName.Length];
                        int i = 0;
                        foreach (string name in WorkflowName)
                        {
                            string correctName = name;
                            // IndexOf returns -1 when the name has no separator, which triggers
                            // the doubling below.
                            int firstDot = correctName.IndexOf(EnglishOnly.DOT_CHAR);
                            if (firstDot == -1)
                            {
                                correctName += EnglishOnly.DOT_CHAR + correctName; // case at least app name should be passed.
                            }
                            entry.WorkflowName[i] = correctName;
                            ++i;
                        }
                    }

                    workflows[0] = entry;
                    getDeploymentHistoryRequest.Workflows = workflows;
                    getDeploymentHistoryRequest.MaxClientMessageSize = maxClientMessageSize;
                    #endregion
                    
                    GetDeploymentHistoryResponse deploymentHistoryResponse = workflowServiceChannel.GetWorkflowDeploymentHistory(getDeploymentHistoryRequest);
                    // When the response is null or the first page is empty, nothing is written for
                    // this runtime and no paging happens.
                    if (deploymentHistoryResponse != null && deploymentHistoryResponse.DeployedWorkflowHistoryInstance.Length > 0)
                    {
                        List<CTXWFDeploymentHistoryInstance> dhInstanceList = new List<CTXWFDeploymentHistoryInstance>(deploymentHistoryResponse.DeployedWorkflowHistoryInstance);
                        if (deploymentHistoryResponse.MoreInstances)
                        {
                            // The ClientID from the first response identifies the paging session.
                            // The same request object is reused for every following page.
                            GetNextDeploymentHistoryRequest getNextDeploymentHistoryRequest = new GetNextDeploymentHistoryRequest(deploymentHistoryResponse.ClientID);
                            getNextDeploymentHistoryRequest.ClientID = deploymentHistoryResponse.ClientID;
                            getNextDeploymentHistoryRequest.MaxClientMessageSize = maxClientMessageSize;

                            // Paging stops when a response is null or reports no more instances. A
                            // page with a null array adds nothing but still lets the loop
                            // continue.
                            while (deploymentHistoryResponse != null && deploymentHistoryResponse.MoreInstances)
                            {
                                deploymentHistoryResponse = workflowServiceChannel.GetNextWorkflowDeploymentHistories(getNextDeploymentHistoryRequest);
                                if (deploymentHistoryResponse != null && deploymentHistoryResponse.DeployedWorkflowHistoryInstance != null)
                                {
                                    dhInstanceList.AddRange(deploymentHistoryResponse.DeployedWorkflowHistoryInstance);
                                }
                            }
                        }

                        // The filters run only after all pages are collected. Each one replaces
                        // the list, in order: performer, after, before, then day.
                        if (PerformedBy != null && PerformedBy.Length > 0)
                        {
                            List<String> pBy = new List<String>();
                            foreach (string user in PerformedBy)
                            {
                                pBy.Add(user.ToLower(CultureInfo.CurrentCulture));
                            }
                            List<CTXWFDeploymentHistoryInstance> toReturn = new List<CTXWFDeploymentHistoryInstance>();
                            foreach (CTXWFDeploymentHistoryInstance instance in dhInstanceList)
                            {
                                if (pBy.Contains(instance.PerformedBy_Name.ToLower(CultureInfo.CurrentCulture)))
                                {
                                    toReturn.Add(instance);
                                }
                            }
                            dhInstanceList = toReturn;
                        }

                        if (PerformedAfter != null && PerformedAfter.Length > 0)
                        {
                            // DateTime.Parse throws a FormatException for text the current culture
                            // cannot read, which ends the record.
                            DateTime after = DateTime.Parse(PerformedAfter, CultureInfo.CurrentCulture);
                            
                            List<CTXWFDeploymentHistoryInstance> toReturn = new List<CTXWFDeploymentHistoryInstance>();
                            foreach (CTXWFDeploymentHistoryInstance instance in dhInstanceList)
                            {
                                // A negative CompareTo result means PerformedOn is later than the
                                // bound. An entry at exactly the bound is dropped.
                                if (after.CompareTo(instance.PerformedOn)<0)
                                {
                                    toReturn.Add(instance);
                                }
                            }
                            dhInstanceList = toReturn;
                        }
                        if (PerformedBefore != null && PerformedBefore.Length > 0)
                        {
                            DateTime before = DateTime.Parse(PerformedBefore, CultureInfo.CurrentCulture);

                            List<CTXWFDeploymentHistoryInstance> toReturn = new List<CTXWFDeploymentHistoryInstance>();
                            foreach (CTXWFDeploymentHistoryInstance instance in dhInstanceList)
                            {
                                if (before.CompareTo(instance.PerformedOn) > 0)
                                {
                                    toReturn.Add(instance);
                                }
                            }
                            dhInstanceList = toReturn;
                        }
                        if (PerformedOn != null && PerformedOn.Length > 0)
                        {
                            List<CTXWFDeploymentHistoryInstance> toReturn = new List<CTXWFDeploymentHistoryInstance>();

                            foreach (CTXWFDeploymentHistoryInstance instance in dhInstanceList)
                            {
                                foreach (string test in PerformedOn)
                                {
                                    // The date is parsed again for every history entry. Any time
                                    // part is ignored because only day, month and year are
                                    // compared.
                                    DateTime onDate = DateTime.Parse(test, CultureInfo.CurrentCulture);
                                    if (onDate.Day == instance.PerformedOn.Day && onDate.Month == instance.PerformedOn.Month && onDate.Year == instance.PerformedOn.Year)
                                    {
                                        toReturn.Add(instance);
                                        // The break stops an entry from being added twice when
                                        // listed dates share a day.
                                        break;
                                    }
                                }
                            }

                            dhInstanceList = toReturn;
                        }

                        // The list is enumerated, so each history entry reaches the pipeline as
                        // its own object.
                        WriteObject(dhInstanceList, true);
                    }

                    ((System.ServiceModel.ICommunicationObject)workflowServiceChannel).Close();
                } //if (workflowServiceChannel != null)
            } //foreach (GALRETIAWorkflowRuntime workflowRuntime in this.WorkflowRuntime)

            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        public void Dispose()
        {
            return;
        }

    }
}
