/*
 * Defines the data exchanged with the workflow service: request and response classes marked
 * [DataContract] that expose private fields through [DataMember] properties, and [Serializable]
 * classes with public fields for parameters, runtimes, instances, schedules, roles and tracking
 * event records. Most requests and responses carry arrays of GALRETIAWorkflowRuntime or
 * GALRETIAWorkflowInstance, so one message can address several runtimes or instances at once.
 * Paged reads pair a request holding MaxClientMessageSize with a response holding a ClientID and a
 * flag saying more data remains, and GetNextWorkflowsRequest carries just such a ClientID. Many
 * types offer a copy constructor that assigns field by field, so arrays, dictionaries and
 * connection objects end up shared between the source and the copy rather than duplicated.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Workflow.Runtime.Tracking;
using System.Workflow.ComponentModel;

namespace Obrotro.WorkflowStudio.Services.WorkflowContracts
{
    #region Data Structures
    /// <summary>
    /// Wraps a string-keyed dictionary of arbitrary values in a serializable class;
    /// ScheduleWorkflowRequest and CTXWFScheduleInstance use it for workflow parameters. Because
    /// values are typed object, a message holding this dictionary can only be serialized if each
    /// stored value can be serialized too.
    /// </summary>
    [Serializable]
    public class StringObjectDictionary
    {
        /// <summary>
        /// Both constructors replace this null with a dictionary, so it is only null if a caller
        /// assigns null later or a serialized form carries null.
        /// </summary>
        public Dictionary<string, object> ObjectDictionary = null;

        public StringObjectDictionary()
        {
            // Created at once so a new instance can take entries without a null check.
            ObjectDictionary = new Dictionary<string, object>();
        }

        /// <summary>
        /// Copies the entries into a new Dictionary, so adding or removing keys on the copy leaves
        /// the source untouched, while the object values are the same references in both. A null
        /// argument throws NullReferenceException when ObjectDictionary is read, and a source whose
        /// ObjectDictionary is null makes the Dictionary constructor throw ArgumentNullException.
        /// </summary>
        public StringObjectDictionary(StringObjectDictionary dictionary)
        {
            ObjectDictionary = new Dictionary<string, object>(dictionary.ObjectDictionary);
        }
    }
    

    /// <summary>
    /// Describes one role by name and description with the AzmanOpDefs entries it holds; with no
    /// constructor, all three fields start null.
    /// </summary>
    [Serializable]
    public class GALRETIARoleInfo
    {
        public string RoleName;
        public string RoleDescription;
        public AzmanOpDefs[] RoleOperations;
    }

    /// <summary>
    /// Arrays of this type are what ResumeWorkflowRequest and StopWorkflowRequest send and what the
    /// start, resume and stop responses return, so each instance travels with its own ids and
    /// runtime.
    /// </summary>
    [Serializable]
    //Holds runtime object for WWF calls and workflowInstanceId for WCF Head Calls
    public class GALRETIAWorkflowInstance
    {
        public Guid WorkflowInstanceId;
        public Guid JobId;
        /// <summary>
        /// Holds a whole GALRETIAWorkflowRuntime object, ConnectionInterface field included, so it
        /// is part of what gets serialized with the instance.
        /// </summary>
        public GALRETIAWorkflowRuntime WorkflowRuntime;

    }
    #endregion
    
    #region Runtime Contracts
    /// <summary>
    /// Carries an array of GALRETIAWorkflowRuntime back to the caller; the only constructor takes
    /// that array, which may be null or empty as given.
    /// </summary>
    [DataContract]
    public class GetWorkflowRuntimeResponse
    {
        GALRETIAWorkflowRuntime[] workflowRuntime;

        public GetWorkflowRuntimeResponse(GALRETIAWorkflowRuntime[] workflowRuntime)
        {
            this.workflowRuntime = workflowRuntime;
        }

        [DataMember]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRuntime; }
            set { workflowRuntime = value; }
        }
    }
    #endregion

    #region Resume Workflow
    /// <summary>
    /// Names the instances to resume as an array; since each GALRETIAWorkflowInstance carries its
    /// own runtime, one request can reach instances on different runtimes.
    /// </summary>
    [DataContract]
    public class ResumeWorkflowRequest
    {
        GALRETIAWorkflowInstance[] workflowInstance = null;

        public ResumeWorkflowRequest(GALRETIAWorkflowInstance[] workflowInstance)
        {
            this.workflowInstance = workflowInstance;
        }

        [DataMember]
        public GALRETIAWorkflowInstance[] WorkflowInstance
        {
            get { return workflowInstance; }
            set { workflowInstance = value; }
        }
    }

    /// <summary>
    /// Returns an array of GALRETIAWorkflowInstance, the same shape as StartWorkflowResponse and
    /// StopWorkflowResponse.
    /// </summary>
    [DataContract]
    public class ResumeWorkflowResponse
    {
        GALRETIAWorkflowInstance[] workflow;

        public ResumeWorkflowResponse(GALRETIAWorkflowInstance[] workflow)
        {
            this.workflow = workflow;
        }

        [DataMember]
        public GALRETIAWorkflowInstance[] Workflow
        {
            get { return workflow; }
            set { workflow = value; }
        }
    }
    #endregion 

    #region Pass More Bytes
    /// <summary>
    /// Sends one named block of bytes; the parameterless constructor leaves both Name and ByteArray
    /// null until the properties are set.
    /// </summary>
    [DataContract]
    public class PassMoreBytesRequest
    {
        byte[] byteArray;
        string binaryName;

        public PassMoreBytesRequest()
        {
        }

        /// <summary>
        /// Takes the name first and the bytes second, the reverse of the field order, and stores
        /// the array itself rather than a copy.
        /// </summary>
        public PassMoreBytesRequest(string binaryName, byte[] byteArray)
        {
            this.byteArray = byteArray;
            this.binaryName = binaryName;
        }

        [DataMember]
        public byte[] ByteArray
        {
            get { return byteArray; }
            set { byteArray = value; }
        }

        /// <summary>
        /// The wire name is Name, taken from the property, not binaryName from the field.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return binaryName; }
            set { binaryName = value; }
        }
    }
    #endregion

    #region Get Workflow
    /// <summary>
    /// Asks for tracking data for the listed workflows, filtered by a GALRETIATrackingQueryOption.
    /// The constructor sets IncludeTrackingData to true and MaxClientMessageSize to 65536 and
    /// leaves IncludeChildJobs false. DataContractSerializer does not run constructors when it
    /// rebuilds an object, so on the receiving side these values are whatever the sender
    /// serialized.
    /// </summary>
    [DataContract]
    public class GetWorkflowRequest
    {

        WorkflowsInRuntime[] workflows = null;
        GALRETIATrackingQueryOption queryOption = null;
        bool bIncludeTrackingData;
        /// <summary>
        /// Stays false unless the IncludeChildJobs setter changes it; no constructor parameter
        /// covers it.
        /// </summary>
        bool bIncludeChildJobs = false;
        long maxClientMessageSize;

        public GetWorkflowRequest(WorkflowsInRuntime[] workflows, GALRETIATrackingQueryOption queryOption)
        {
            this.workflows = workflows;
            this.queryOption = queryOption;
            
            // Tracking data is included by default.
            this.bIncludeTrackingData = true;                  
            // 65536 equals 64 × 1024; because the constructor takes no size argument, a caller
            // wanting another limit sets MaxClientMessageSize after construction.
            this.maxClientMessageSize = 65536;
        }

        [DataMember]
        public WorkflowsInRuntime[] Workflows
        {
            get { return workflows; }
            set { workflows = value; }
        }

        [DataMember]
        public GALRETIATrackingQueryOption QueryOption
        {
            get { return queryOption; }
            set { queryOption = value; }
        }

        [DataMember]
        public bool IncludeTrackingData
        {
            get { return bIncludeTrackingData; }
            set { bIncludeTrackingData = value; }
        }
        
        [DataMember]
        public bool IncludeChildJobs
        {
            get { return bIncludeChildJobs; }
            set { bIncludeChildJobs = value; }
        }

        [DataMember]
        public long MaxClientMessageSize
        {
            get { return maxClientMessageSize; }
            set { maxClientMessageSize = value; }
        }
    }

    /// <summary>
    /// Returns one batch of tracked instances. Both constructors set MoreInstances and
    /// MoreOfAnInstance to false, so a response reads as complete until the service sets a flag;
    /// neither constructor sets ClientID, which stays Guid.Empty until assigned.
    /// </summary>
    [DataContract]
    public class GetWorkflowResponse
    {
        GALRETIATrackingWorkflowInstance[] trackingWorkflowInstance;
        bool moreInstances;
        Guid clientID;
        // If moreOfAnInstance is true then a request for next set of instances will get the next portion of the current instance instead of all of the next instance.
        bool moreOfAnInstance;

        /// <summary>
        /// Leaves TrackingWorkflowInstance null rather than an empty array, so readers need a null
        /// check before iterating.
        /// </summary>
        public GetWorkflowResponse()
        {
            trackingWorkflowInstance = null;
            moreInstances = false;
            moreOfAnInstance = false;
        }

        public GetWorkflowResponse(GALRETIATrackingWorkflowInstance[] trackingWorkflowInstance)
        {
            this.trackingWorkflowInstance = trackingWorkflowInstance;
            this.moreInstances = false;
            this.moreOfAnInstance = false;
        }

        [DataMember]
        public GALRETIATrackingWorkflowInstance[] TrackingWorkflowInstance
        {
            get { return trackingWorkflowInstance; }
            set { trackingWorkflowInstance = value; }
        }

        [DataMember]
        public bool MoreInstances
        {
            get { return moreInstances; }
            set { moreInstances = value; }
        }

        [DataMember]
        public Guid ClientID
        {
            get { return clientID; }
            set { clientID = value; }
        }

        [DataMember]
        public bool MoreOfAnInstance
        {
            get { return moreOfAnInstance; }
            set { moreOfAnInstance = value; }
        }
    }

    /// <summary>
    /// Carries nothing but a ClientID, the same Guid type GetWorkflowResponse and
    /// GetDatasetResponse return, so the next portion is identified by that id alone; there is no
    /// parameterless constructor.
    /// </summary>
    [DataContract]
    public class GetNextWorkflowsRequest
    {
        Guid clientID;

        public GetNextWorkflowsRequest( Guid clientID)
        {
           this.clientID = clientID;
        }

        [DataMember]
        public Guid ClientID
        {
            get { return clientID; }
            set { clientID = value; }
        }
    }
    #endregion

    #region Schedule Workflow
    /// <summary>
    /// Describes a workflow to schedule: the target runtimes, the workflow's strong name and name,
    /// deployment, job, parent job, parent instance and instance ids, its parameters and whether it
    /// runs immediately. The ten-argument constructor leaves ScheduleInfoBytes null; only the copy
    /// constructor and the setter fill it.
    /// </summary>
    [DataContract]
    public class ScheduleWorkflowRequest
    {
        GALRETIAWorkflowRuntime[] workflowRuntime;
        string workflowStrongName = null;
        string workflowName = null;
        Guid deploymentInstanceId;
        Guid jobId;
        Guid parentJobId;
        Guid parentInstanceId;
        bool runImmediately;
        StringObjectDictionary workflowParameterDictionary = null;
        Guid workflowInstanceId;
        byte[] scheduleInfoBytes = null;

        public ScheduleWorkflowRequest()
        {
        }

        /// <summary>
        /// The Guid arguments come as deploymentInstanceId, jobId, parentJobId, parentInstanceId;
        /// since all are Guid the compiler cannot catch a swap, and RemoveWorkflowScheduleRequest
        /// takes parentJobId before jobId.
        /// </summary>
        public ScheduleWorkflowRequest(GALRETIAWorkflowRuntime[] workflowRuntime, string workflowStrongName, string workflowName, StringObjectDictionary dictionary, Guid deploymentInstanceId, Guid jobId, Guid parentJobId, 
            Guid parentInstanceId, bool runImmediately, Guid workflowInstanceId)
        {
            this.workflowStrongName = workflowStrongName;
            this.workflowName = workflowName;
            this.workflowRuntime = workflowRuntime;
            this.workflowParameterDictionary = dictionary;
            this.deploymentInstanceId = deploymentInstanceId;
            this.jobId = jobId;
            this.parentJobId = parentJobId;
            this.parentInstanceId = parentInstanceId;
            this.runImmediately = runImmediately;
            this.workflowInstanceId = workflowInstanceId;
        }

        /// <summary>
        /// Copies all eleven fields, ScheduleInfoBytes included; the runtime array, parameter
        /// dictionary and byte array are shared with the source, so changing their contents through
        /// one request shows in the other. Some fields are read through properties and some
        /// directly, with the same result since each property here returns its field unchanged; a
        /// null argument throws NullReferenceException.
        /// </summary>
        public ScheduleWorkflowRequest(ScheduleWorkflowRequest request)
        {
            this.workflowStrongName = request.WorkflowStrongName;
            this.workflowName = request.WorkflowName;
            this.workflowRuntime = request.WorkflowRuntime;
            this.workflowParameterDictionary = request.WorkflowParameterDictionary;
            this.deploymentInstanceId = request.DeploymentInstanceId;
            this.jobId = request.jobId;
            this.parentJobId = request.parentJobId;
            this.parentInstanceId = request.parentInstanceId;
            this.runImmediately = request.RunImmediately;
            this.workflowInstanceId = request.WorkflowInstanceId;
            this.scheduleInfoBytes = request.ScheduleInfoBytes;
        }

        [DataMember]
        public string WorkflowStrongName
        {
            get { return workflowStrongName; }
            set { workflowStrongName = value; }
        }

        [DataMember]
        public string WorkflowName
        {
            get { return workflowName; }
            set { workflowName = value; }
        }

        [DataMember]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRuntime; }
            set { workflowRuntime = value; }
        }

        [DataMember]
        public StringObjectDictionary WorkflowParameterDictionary
        {
            get { return workflowParameterDictionary; }
            set { workflowParameterDictionary = value; }
        }

        [DataMember]
        public Guid DeploymentInstanceId
        {
            get { return deploymentInstanceId; }
            set { deploymentInstanceId = value; }
        }

        [DataMember]
        public Guid JobId
        {
            get { return jobId; }
            set { jobId = value; }
        }

        [DataMember]
        public Guid ParentJobId
        {
            get { return parentJobId; }
            set { parentJobId = value; }
        }

        [DataMember]
        public Guid ParentInstanceId
        {
            get { return parentInstanceId; }
            set { parentInstanceId = value; }
        }

        [DataMember]
        public bool RunImmediately
        {
            get { return runImmediately; }
            set { runImmediately = value; }
        }

        [DataMember]
        public Guid WorkflowInstanceId
        {
            get { return workflowInstanceId; }
            set { workflowInstanceId = value; }
        }

        [DataMember]
        public byte[] ScheduleInfoBytes
        {
            get { return scheduleInfoBytes; }
            set { scheduleInfoBytes = value; }
        }
    }

    /// <summary>
    /// Identifies a scheduled job by JobId and the runtimes to run it on; the parameterless
    /// constructor leaves WorkflowRuntime null and JobId as Guid.Empty.
    /// </summary>
    [DataContract]
    public class RunScheduledWorkflowRequest
    {
        GALRETIAWorkflowRuntime[] workflowRuntime = null;
        Guid jobId;

        public RunScheduledWorkflowRequest()
        {
        }

        /// <summary>
        /// The array named rt is stored through the WorkflowRuntime setter, which keeps the
        /// reference as given.
        /// </summary>
        public RunScheduledWorkflowRequest(GALRETIAWorkflowRuntime[] rt, Guid jobId)
        {
            this.WorkflowRuntime = rt;
            this.jobId = jobId;
        }

        /// <summary>
        /// Copies both fields, sharing the runtime array with the source.
        /// </summary>
        public RunScheduledWorkflowRequest(RunScheduledWorkflowRequest request)
        {
            this.jobId = request.JobId;
            this.WorkflowRuntime = request.WorkflowRuntime;
        }

        [DataMember]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRuntime; }
            set { workflowRuntime = value; }
        }

        [DataMember]
        public Guid JobId
        {
            get { return jobId; }
            set { jobId = value; }
        }
    }

    /// <summary>
    /// Holds one stored schedule: the runtime, its ids, who scheduled it and when, its parameters,
    /// state flags, schedule detail bytes, summary text, next run time and trigger list. Reference
    /// fields other than the two ScheduledBy strings stay null, and ScheduledOn stays
    /// DateTime.MinValue until assigned.
    /// </summary>
    [Serializable]
    public class CTXWFScheduleInstance
    {
        public GALRETIAWorkflowRuntime WorkflowRuntime;
        public Guid DeploymentInstanceId;
        public Guid JobId;
        public Guid ParentJobId;
        public Guid ParentInstanceId;
        public DateTime ScheduledOn;
        public string ScheduledBy_Name;
        public string ScheduledBy_SID;
        public StringObjectDictionary WorkflowParameterDictionary;
        public Guid WorkflowInstanceId;
        public bool Disabled;
        public bool Scheduled;
        public bool Deleted;
        public byte[] ScheduleDetailBytes;
        public string ScheduleSummaryText;
        /// <summary>
        /// Nullable, unlike ScheduledOn, so it can hold no value at all instead of
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? NextScheduledRunTime;
        public GALRETIAScheduleTriggerInfo[] ScheduleTriggerInfo;
        
        public CTXWFScheduleInstance()
        {
            // Empty strings rather than null, so code reading ScheduledBy_Name or ScheduledBy_SID
            // on a fresh instance can call string members without a null check.
            ScheduledBy_Name = "";
            ScheduledBy_SID = "";
            // Deleted, Disabled and Scheduled are already false by default; these lines only make
            // the starting state explicit.
            Deleted = false;
            Disabled = false;
            Scheduled = false;
        }
    }

    /// <summary>
    /// Describes one trigger as two strings and an enabled flag; the empty constructor leaves both
    /// strings null and Enabled false.
    /// </summary>
    [Serializable]
    public class GALRETIAScheduleTriggerInfo
    {
        public string TriggerType;
        public string TriggerDetails;
        public bool Enabled;

        public GALRETIAScheduleTriggerInfo() { }
    }

    /// <summary>
    /// Returns an array of GALRETIAWorkflowInstance; the only constructor takes that array.
    /// </summary>
    [DataContract]
    public class StartWorkflowResponse
    {
        GALRETIAWorkflowInstance[] workflow;
        
        public StartWorkflowResponse(GALRETIAWorkflowInstance[] workflow)
        {
            this.workflow = workflow;
        }

        [DataMember]
        public GALRETIAWorkflowInstance[] Workflow
        {
            get { return workflow; }
            set { workflow = value; }
        }
    }
    #endregion

    #region Workflow Deployment Information
    /// <summary>
    /// Carries a workflow to deploy to one or more runtimes as assembly, XAML and rules byte
    /// arrays, a file path, two flags, an assembly strong name and a key identifier. The
    /// parameterless constructor leaves every field at its default, so AssemblyStrongName is null
    /// there but an empty string from the six-argument constructor; code comparing it with an empty
    /// string sees different results depending on which constructor built the request.
    /// </summary>
    [DataContract]
    public class DeployWorkflowRequest
    {
        string workflowName;
        GALRETIAWorkflowRuntime[] workflowRuntime;
        byte[] workflowAssembly;
        byte[] workflowXAML;
        byte[] workflowRules;
        string workflowFilePath;
        bool xamlOnlyWorkflow;
        bool localPath;
        string assemblyStrongName;
        string passwordEncryptionKeyIdentifier;

        public DeployWorkflowRequest()
        {
        }

        /// <summary>
        /// Sets XAMLOnlyWorkflow and LocalPath to false and AssemblyStrongName to an empty string;
        /// PasswordEncryptionKeyIdentifier is not a parameter and stays null.
        /// </summary>
        public DeployWorkflowRequest(GALRETIAWorkflowRuntime[] workflowRuntime, string workflowName, byte[] assembly, byte[] xaml, byte[] rules, string workflowFilePath)
        {
            this.workflowName = workflowName;
            this.workflowRuntime = workflowRuntime;
            this.workflowAssembly = assembly;
            this.workflowXAML = xaml;
            this.workflowRules = rules;
            this.workflowFilePath = workflowFilePath;
            this.xamlOnlyWorkflow = false;
            this.localPath = false;
            this.assemblyStrongName = "";
        }

        /// <summary>
        /// Copies all ten fields; the three byte arrays and the runtime array are shared with the
        /// source rather than duplicated, and a null argument throws NullReferenceException.
        /// </summary>
        public DeployWorkflowRequest(DeployWorkflowRequest request)
        {
            this.workflowName = request.WorkflowName;
            this.workflowRuntime = request.WorkflowRuntime;
            this.workflowAssembly = request.WorkflowAssembly;
            this.workflowXAML = request.workflowXAML;
            this.workflowRules = request.workflowRules;
            this.workflowFilePath = request.workflowFilePath;
            this.xamlOnlyWorkflow = request.xamlOnlyWorkflow;
            this.localPath = request.localPath;
            this.assemblyStrongName = request.assemblyStrongName;
            this.passwordEncryptionKeyIdentifier = request.passwordEncryptionKeyIdentifier;
        }

        [DataMember]
        public string WorkflowName
        {
            get { return workflowName; }
            set { workflowName = value; }
        }

        [DataMember]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRuntime; }
            set { workflowRuntime = value; }
        }

        [DataMember]
        public byte[] WorkflowAssembly
        {
            get { return workflowAssembly; }
            set { workflowAssembly = value; }
        }

        [DataMember]
        public byte[] WorkflowXAML
        {
            get { return workflowXAML; }
            set { workflowXAML = value; }
        }

        [DataMember]
        public byte[] WorkflowRules
        {
            get { return workflowRules; }
            set { workflowRules = value; }
        }

        [DataMember]
        public string WorkflowFilePath
        {
            get { return workflowFilePath; }
            set { workflowFilePath = value; }
        }

        [DataMember]
        public bool XAMLOnlyWorkflow
        {
            get { return xamlOnlyWorkflow; }
            set { xamlOnlyWorkflow = value; }
        }

        [DataMember]
        public bool LocalPath
        {
            get { return localPath; }
            set { localPath = value; }
        }

        [DataMember]
        public string AssemblyStrongName
        {
            get { return assemblyStrongName; }
            set { assemblyStrongName = value; }
        }

        [DataMember]
        public string PasswordEncryptionKeyIdentifier
        {
            get { return passwordEncryptionKeyIdentifier; }
            set { passwordEncryptionKeyIdentifier = value; }
        }
    }

    /// <summary>
    /// Returns an array of CTXWFDeploymentInstance; the only constructor takes that array.
    /// </summary>
    [DataContract]
    public class DeployWorkflowResponse
    {
        CTXWFDeploymentInstance[] wfDeployment;

        public DeployWorkflowResponse(CTXWFDeploymentInstance[] wfDeployment)
        {
            this.wfDeployment = wfDeployment;
        }

        [DataMember]
        public CTXWFDeploymentInstance[] WFDeployment
        {
            get { return wfDeployment; }
            set { wfDeployment = value; }
        }
    }
    #endregion

    #region Remove Workflow Schedule
    /// <summary>
    /// Identifies a schedule to remove by runtimes, workflow names, deployment id, job id and
    /// parent job id, with a RevokeIfLastJob flag; unlike ScheduleWorkflowRequest it has no parent
    /// instance id.
    /// </summary>
    [DataContract]
    public class RemoveWorkflowScheduleRequest
    {
        GALRETIAWorkflowRuntime[] workflowRuntime;
        string workflowStrongName = null;
        string workflowName = null;
        Guid deploymentInstanceId;
        Guid jobId;
        Guid parentJobId;
        bool revokeIfLastJob;

        public RemoveWorkflowScheduleRequest()
        {
        }

        /// <summary>
        /// The Guid parameters come as deploymentInstanceId, parentJobId, jobId, the opposite job
        /// and parent order from ScheduleWorkflowRequest's constructor; as both are Guid, swapped
        /// arguments still compile.
        /// </summary>
        public RemoveWorkflowScheduleRequest(GALRETIAWorkflowRuntime[] workflowRuntime, string workflowStrongName, string workflowName, Guid deploymentInstanceId, Guid parentJobId, Guid jobId, bool revokeIfLastJob)
        {
            this.workflowStrongName = workflowStrongName;
            this.workflowName = workflowName;
            this.workflowRuntime = workflowRuntime;
            this.deploymentInstanceId = deploymentInstanceId;
            this.jobId = jobId;
            this.parentJobId = parentJobId;
            this.revokeIfLastJob = revokeIfLastJob;
        }

        /// <summary>
        /// Copies all seven fields, sharing the runtime array with the source.
        /// </summary>
        public RemoveWorkflowScheduleRequest(RemoveWorkflowScheduleRequest request)
        {
            this.workflowStrongName = request.WorkflowStrongName;
            this.workflowName = request.WorkflowName;
            this.workflowRuntime = request.WorkflowRuntime;
            this.deploymentInstanceId = request.DeploymentInstanceId;
            this.jobId = request.JobID;
            this.parentJobId = request.parentJobId;
            this.revokeIfLastJob = request.RevokeIfLastJob;
        }

        [DataMember]
        public string WorkflowStrongName
        {
            get { return workflowStrongName; }
            set { workflowStrongName = value; }
        }

        [DataMember]
        public string WorkflowName
        {
            get { return workflowName; }
            set { workflowName = value; }
        }

        [DataMember]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRuntime; }
            set { workflowRuntime = value; }
        }

        [DataMember]
        public Guid DeploymentInstanceId
        {
            get { return deploymentInstanceId; }
            set { deploymentInstanceId = value; }
        }

        /// <summary>
        /// Exposed as JobID and ParentJobID with a capital D, so their data member names differ
        /// from JobId and ParentJobId in ScheduleWorkflowRequest; code mapping one contract to the
        /// other has to match them by hand.
        /// </summary>
        [DataMember]
        public Guid JobID
        {
            get { return jobId; }
            set { jobId = value; }
        }

        [DataMember]
        public Guid ParentJobID
        {
            get { return parentJobId; }
            set { parentJobId = value; }
        }

        [DataMember]
        public bool RevokeIfLastJob
        {
            get { return revokeIfLastJob; }
            set { revokeIfLastJob = value; }
        }

    }
    #endregion

    #region Stop Workflow
    /// <summary>
    /// Names the instances to stop, with a Terminate flag and a TerminateMessage text; the single
    /// constructor takes all three values and there is no parameterless one.
    /// </summary>
    [DataContract]
    public class StopWorkflowRequest
    {
        bool terminate;
        string terminateMessage;
        GALRETIAWorkflowInstance[] workflowInstance = null;

        /// <summary>
        /// The argument terminateMsg is stored in terminateMessage and sent as TerminateMessage.
        /// </summary>
        public StopWorkflowRequest(GALRETIAWorkflowInstance[] workflowInstance, bool terminate, string terminateMsg)
        {
            this.terminate = terminate;
            this.terminateMessage = terminateMsg;
            this.workflowInstance = workflowInstance;
        }

        [DataMember]
        public bool Terminate
        { 
            get { return terminate; }
            set { terminate = value; }
        }

        [DataMember]
        public string TerminateMessage
        {
            get { return terminateMessage; }
            set { terminateMessage = value; }
        }

        [DataMember]
        public GALRETIAWorkflowInstance[] WorkflowInstance
        {
            get { return workflowInstance; }
            set { workflowInstance = value; }
        }
    }

    /// <summary>
    /// Returns an array of GALRETIAWorkflowInstance; the only constructor takes that array.
    /// </summary>
    [DataContract]
    public class StopWorkflowResponse
    {
        GALRETIAWorkflowInstance[] workflow;

        public StopWorkflowResponse(GALRETIAWorkflowInstance[] workflow)
        {
            this.workflow = workflow;
        }

        [DataMember]
        public GALRETIAWorkflowInstance[] Workflow
        {
            get { return workflow; }
            set { workflow = value; }
        }
    }
    #endregion

    #region WFServer Object
    /// <summary>
    /// Identifies a hosting service by server, service name, account and id, with its status, flags
    /// and an IWCFWorkflowService connection field. The parameterless constructor sets the strings
    /// to empty, WindowsServiceId to -1, RuntimeFlags to None and ServiceStatus to Unknown.
    /// </summary>
    [Serializable]
    public class GALRETIAWorkflowRuntime
    {
        public int WindowsServiceId;
        public string ServerName;
        public string ServiceUsername;
        public string ServiceName;
        public IWCFWorkflowService ConnectionInterface = null;
        public RuntimeStatus ServiceStatus;
        public RuntimeFlags RuntimeFlags;
        public GALRETIAWorkflowRuntime()
        {
            this.ServerName = "";
            this.ConnectionInterface = null;
            this.ServiceUsername = "";
            this.ServiceName = "";
            // -1 is set here rather than 0; the copy constructor carries over whatever value the
            // source holds.
            this.WindowsServiceId = -1;
            this.RuntimeFlags = RuntimeFlags.None;
            this.ServiceStatus = RuntimeStatus.Unknown;
        }
        
        /// <summary>
        /// Copies all seven fields; ConnectionInterface is copied by reference, so the copy and the
        /// source hold one and the same connection object.
        /// </summary>
        public GALRETIAWorkflowRuntime(GALRETIAWorkflowRuntime runtime)
        {
            this.ServerName = runtime.ServerName;
            this.ServiceUsername = runtime.ServiceUsername;
            this.ConnectionInterface = runtime.ConnectionInterface;
            this.WindowsServiceId = runtime.WindowsServiceId;
            this.ServiceName = runtime.ServiceName;
            this.ServiceStatus = runtime.ServiceStatus;
            this.RuntimeFlags = runtime.RuntimeFlags;
        }
    }
    #endregion

    #region Events


    /// <summary>
    /// Base for tracking notifications: when an event happened, its order, and the instance and job
    /// it came from. Three subclasses each add the fields for one kind of event.
    /// </summary>
    [Serializable]
    public class EventNotificationRecord
    {
        public DateTime EventDateTime;
        /// <summary>
        /// Stored as supplied; no constructor here computes or checks it.
        /// </summary>
        public Int32 EventOrder;
        public Guid SourceWFInstanceId;
        public Guid SourceJobId;

        public EventNotificationRecord()
        {
        }
        /// <summary>
        /// Copies the four base fields; the subclass copy constructors repeat these assignments
        /// instead of calling this one, so a field added here has to be copied in all four places.
        /// </summary>
        public EventNotificationRecord(EventNotificationRecord eventNotificationRecord)
        {
            this.EventDateTime = eventNotificationRecord.EventDateTime;
            this.EventOrder = eventNotificationRecord.EventOrder;
            this.SourceWFInstanceId = eventNotificationRecord.SourceWFInstanceId;
            this.SourceJobId = eventNotificationRecord.SourceJobId;
        }
    }

    /// <summary>
    /// Adds a TrackingWorkflowEvent with the exception and error text, both kept as strings.
    /// </summary>
    [Serializable]
    public class WorkflowEventNotificationRecord : EventNotificationRecord
    {
        public TrackingWorkflowEvent WorkflowEvent;
        public string WorkflowException;
        public string ErrorMsg;

        public WorkflowEventNotificationRecord()
        {
        }

        public WorkflowEventNotificationRecord(WorkflowEventNotificationRecord workflowEventNotificationRecord)
        {
            this.EventDateTime = workflowEventNotificationRecord.EventDateTime;
            this.EventOrder = workflowEventNotificationRecord.EventOrder;
            this.SourceWFInstanceId = workflowEventNotificationRecord.SourceWFInstanceId;
            this.SourceJobId = workflowEventNotificationRecord.SourceJobId;
            this.WorkflowEvent = workflowEventNotificationRecord.WorkflowEvent;
            this.WorkflowException = workflowEventNotificationRecord.WorkflowException;
            this.ErrorMsg = workflowEventNotificationRecord.ErrorMsg;
        }

        /// <summary>
        /// Has no sourceJobId parameter, so SourceJobId stays Guid.Empty unless set afterwards,
        /// while the copy constructor does copy it.
        /// </summary>
        public WorkflowEventNotificationRecord(
            DateTime eventDateTime,
            Int32 eventOrder,
            Guid sourceWFInstanceId,
            TrackingWorkflowEvent workflowEvent,
            string workflowException,
            string errorMsg
            )
        {
            this.EventDateTime = eventDateTime;
            this.EventOrder = eventOrder;
            this.SourceWFInstanceId = sourceWFInstanceId;
            this.WorkflowEvent = workflowEvent;
            this.WorkflowException = workflowException;
            this.ErrorMsg = errorMsg;
        }

    }

    /// <summary>
    /// Records an activity by qualified name, its context Guid and its parent's, and its
    /// ActivityExecutionStatus.
    /// </summary>
    [Serializable]
    public class ActivityEventNotificationRecord : EventNotificationRecord
    {
        public string QualifiedName;
        public Guid ContextGuid;
        public Guid ParentContextGuid;
        public ActivityExecutionStatus ExecutionStatus;

        public ActivityEventNotificationRecord()
        {
        }

        public ActivityEventNotificationRecord(ActivityEventNotificationRecord activityEventNotificationRecord)
        {
            this.EventDateTime = activityEventNotificationRecord.EventDateTime;
            this.EventOrder = activityEventNotificationRecord.EventOrder;
            this.SourceWFInstanceId = activityEventNotificationRecord.SourceWFInstanceId;
            this.SourceJobId = activityEventNotificationRecord.SourceJobId;
            this.QualifiedName = activityEventNotificationRecord.QualifiedName;
            this.ContextGuid = activityEventNotificationRecord.ContextGuid;
            this.ParentContextGuid = activityEventNotificationRecord.ParentContextGuid;
            this.ExecutionStatus = activityEventNotificationRecord.ExecutionStatus;
        }

        /// <summary>
        /// As in the workflow record, SourceJobId is not a parameter and stays Guid.Empty.
        /// </summary>
        public ActivityEventNotificationRecord(
            DateTime eventDateTime,
            Int32 eventOrder,
            Guid sourceWFInstanceId,
            string qualifiedName,
            Guid contextGuid,
            Guid parentContextGuid,
            ActivityExecutionStatus executionStatus
            )
        {
            this.EventDateTime = eventDateTime;
            this.EventOrder = eventOrder;
            this.SourceWFInstanceId = sourceWFInstanceId;
            this.QualifiedName = qualifiedName;
            this.ContextGuid = contextGuid;
            this.ParentContextGuid = parentContextGuid;
            this.ExecutionStatus = executionStatus;
        }

    }

    /// <summary>
    /// Carries user data by name and value, with a separate DataIsNonSerializable flag set by
    /// whoever builds the record; DataValue is typed object.
    /// </summary>
    [Serializable]
    public class UserEventNotificationRecord : EventNotificationRecord
    {
        public string QualifiedName;
        public Guid ContextGuid;
        public Guid ParentContextGuid;
        public string DataName;
        public object DataValue;
        public bool DataIsNonSerializable;

        public UserEventNotificationRecord()
        {
        }

        /// <summary>
        /// Copies DataValue by reference, so both records point at the same object.
        /// </summary>
        public UserEventNotificationRecord(UserEventNotificationRecord userEventNotificationRecord)
        {
            this.EventDateTime = userEventNotificationRecord.EventDateTime;
            this.EventOrder = userEventNotificationRecord.EventOrder;
            this.SourceWFInstanceId = userEventNotificationRecord.SourceWFInstanceId;
            this.SourceJobId = userEventNotificationRecord.SourceJobId;
            this.QualifiedName = userEventNotificationRecord.QualifiedName;
            this.ContextGuid = userEventNotificationRecord.ContextGuid;
            this.ParentContextGuid = userEventNotificationRecord.ParentContextGuid;
            this.DataName = userEventNotificationRecord.DataName;
            this.DataValue = userEventNotificationRecord.DataValue;
            this.DataIsNonSerializable = userEventNotificationRecord.DataIsNonSerializable;
        }

        /// <summary>
        /// The argument bIsNonSerializable maps to DataIsNonSerializable; SourceJobId is again left
        /// unset.
        /// </summary>
        public UserEventNotificationRecord(
            DateTime eventDateTime,
            Int32 eventOrder,
            Guid sourceWFInstanceId,
            string qualifiedName,
            Guid contextGuid,
            Guid parentContextGuid,
            string dataName,
            object dataValue,
            bool bIsNonSerializable
            )
        {
            this.EventDateTime = eventDateTime;
            this.EventOrder = eventOrder;
            this.SourceWFInstanceId = sourceWFInstanceId;
            this.QualifiedName = qualifiedName;
            this.ContextGuid = contextGuid;
            this.ParentContextGuid = parentContextGuid;
            this.DataName = dataName;
            this.DataValue = dataValue;
            this.DataIsNonSerializable = bIsNonSerializable;
        }

    }

    #endregion

    #region Security

    /// <summary>
    /// Links an account, by name, type and SID, to a role within a named scope; with no constructor
    /// all fields start at their defaults.
    /// </summary>
    [Serializable]
    public class GALRETIARoleAssignmentInfo
    {
        public string RoleName;
        public string AccountName;
        public string ScopeName;
        public AccountType AccountType;
        public string AccountSid;
    }

    #endregion
    
    #region UpdateRuntimeLogging

    /// <summary>
    /// Asks for a change to one named trace source and listener. The parameterless constructor
    /// targets "RuntimeSource" and "XMLLISTENER" and leaves file count, source level and file name
    /// null, so it names what to update without any new value.
    /// </summary>
    [DataContract]
    public class UpdateRuntimeLoggingRequest
    {
        string sourceName;
        string listenerName;
        /// <summary>
        /// uint? so the file count can be left out altogether, a state distinct from 0.
        /// </summary>
        uint? newNumOfFiles;
        string newSourceLevel;
        string newFileName;

        public UpdateRuntimeLoggingRequest()
        {
            sourceName = "RuntimeSource";
            listenerName = "XMLLISTENER";
            newNumOfFiles = null;
            newSourceLevel = null;
            newFileName = null;
        }

        /// <summary>
        /// Takes every field as given; a null sourceName or listenerName is stored as null rather
        /// than falling back to the defaults.
        /// </summary>
        public UpdateRuntimeLoggingRequest(string sourceName, string listenerName, uint? numOfFiles, string newSourceLevel, string newFileName)
        {
            this.sourceName = sourceName;
            this.listenerName = listenerName;
            this.newNumOfFiles = numOfFiles;
            this.newSourceLevel = newSourceLevel;
            this.newFileName = newFileName;
        }

        /// <summary>
        /// Copies all five fields; they are strings or a nullable value, so the copy shares nothing
        /// mutable with the source.
        /// </summary>
        public UpdateRuntimeLoggingRequest(UpdateRuntimeLoggingRequest request)
        {
           this.sourceName = request.sourceName;
           this.listenerName = request.listenerName;
           this.newNumOfFiles = request.newNumOfFiles;
           this.newSourceLevel = request.newSourceLevel;
           this.newFileName = request.newFileName;
        }

        [DataMember]
        public string SourceName
        {
            get { return sourceName; }
            set { sourceName = value; }
        }

        [DataMember]
        public string ListenerName
        {
            get { return listenerName; }
            set { listenerName = value; }
        }

        [DataMember]
        public uint? NewNumOfFiles
        {
            get { return newNumOfFiles; }
            set { newNumOfFiles = value; }
        }

        [DataMember]
        public string NewSourceLevel
        {
            get { return newSourceLevel; }
            set { newSourceLevel = value; }
        }

        [DataMember]
        public string NewFileName
        {
            get { return newFileName; }
            set { newFileName = value; }
        }

    }
    #endregion

    #region Get Dataset

    /// <summary>
    /// Carries a Configuration flag and the same 65536 MaxClientMessageSize as GetWorkflowRequest;
    /// both constructors set that size and the parameterless one sets Configuration to false.
    /// </summary>
    [DataContract]
    public class GetDatasetRequest
    {
        bool config;
        long maxClientMessageSize;

        public GetDatasetRequest()
        {
            this.config = false;
            this.maxClientMessageSize = 65536;
        }
        
        public GetDatasetRequest(bool configuration)
        {
            this.config = configuration;
            this.maxClientMessageSize = 65536;
        }
        
        [DataMember]
        public bool Configuration
        {
            get { return config; }
            set { config = value; }
        }

        [DataMember]
        public long MaxClientMessageSize
        {
            get { return maxClientMessageSize; }
            set { maxClientMessageSize = value; }
        }
    }

    /// <summary>
    /// Returns dataset bytes with a MoreBytes flag and a ClientID; the constructor clears MoreBytes
    /// and never sets ClientID, which stays Guid.Empty until assigned.
    /// </summary>
    [DataContract]
    public class GetDatasetResponse
    {
        byte[] datasetBytes;
        bool moreBytes;
        Guid clientID;

        /// <summary>
        /// Stores the array as given, null included; there is no parameterless constructor.
        /// </summary>
        public GetDatasetResponse(byte[] datasetBytes)
        {
            this.datasetBytes = datasetBytes;
            this.moreBytes = false;
        }

        [DataMember]
        public byte[] DatasetBytes
        {
            get { return datasetBytes; }
            set { datasetBytes = value; }
        }

        [DataMember]
        public bool MoreBytes
        {
            get { return moreBytes; }
            set { moreBytes = value; }
        }

        [DataMember]
        public Guid ClientID
        {
            get { return clientID; }
            set { clientID = value; }
        }
    }


    #endregion
}
