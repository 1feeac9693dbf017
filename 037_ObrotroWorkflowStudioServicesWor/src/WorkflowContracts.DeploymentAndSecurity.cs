/*
 * Defines the message and payload types passed between clients and a WCF workflow service. They
 * cover listing deployed workflows and deployment history, undeploying, enabling or disabling
 * schedules, suspending instances, security roles and role assignments, runtime configuration,
 * access checks, and event notification and subscription. Most classes are plain holders. Their
 * constructors fill in defaults and their copy constructors copy fields one by one, so arrays and
 * nested objects end up shared rather than cloned. The listing responses carry a MoreInstances
 * flag and a ClientID, and the GetNext requests carry a ClientID and a MaxClientMessageSize. The
 * only serialization-time logic is an OnSerializing hook that turns a user event's DataValue into
 * a string.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;




namespace Obrotro.WorkflowStudio.Services.WorkflowContracts
{
	/// <summary>
	/// Its one constructor needs a client id. DataContractSerializer does not require a
	/// parameterless constructor, because it builds the object without running any constructor.
	/// Only the two [DataMember] properties go on the wire; the private fields behind them do not.
	/// </summary>
	[DataContract()]
	public class GetNextDatasetRequest
	{
        
		public GetNextDatasetRequest(Guid clientID)
		{

            this.clientID = clientID;
            // The 65536 (2^16) default applies only when the object is built in code. A
            // deserialized instance gets whatever value the message carries, or 0 if the member is
            // absent, because constructors are skipped.
            maxClientMessageSize = 65536;
		}

		private Guid clientID;

		[DataMember()]
		public Guid ClientID
		{
			get
			{
				return this.clientID;
			}
			set
			{
                
                this.clientID = value;
			}
		}

        /// <summary>
        /// The field is declared long and the property Int64; both are the same 64-bit type, so no
        /// conversion happens between them.
        /// </summary>
        private long maxClientMessageSize;

        [DataMember()]
		public Int64 MaxClientMessageSize
		{
			get
			{
				return this.maxClientMessageSize;
			}
			set
			{
                this.maxClientMessageSize = value;
			}
		}

    }

    /// <summary>
    /// Pairs a single role assignment with an array of runtimes. The constructor stores both
    /// references as given, so later changes the caller makes to the array or the assignment object
    /// show up in this request.
    /// </summary>
    [DataContract()]
    public class AddSecurityRoleAssignmentRequest
    {

        public AddSecurityRoleAssignmentRequest(GALRETIAWorkflowRuntime[] workflowInst,  GALRETIARoleAssignmentInfo assignment)
        {
            this.workflowRuntime = workflowInst;
            this.roleAssignment = assignment;
        }

        private GALRETIAWorkflowRuntime[] workflowRuntime;

        [DataMember()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get
            {
                return this.workflowRuntime;
            }
            set
            {
                this.workflowRuntime = value;
            }
        }

        private GALRETIARoleAssignmentInfo roleAssignment;

        [DataMember()]
        public GALRETIARoleAssignmentInfo RoleAssignment
        {
            get
            {
                return this.roleAssignment;
            }
            set
            {
                this.roleAssignment = value;
            }
        }
    }

    /// <summary>
    /// Returns the role assignments as an array; the constructor stores the caller's array
    /// reference, and null is accepted.
    /// </summary>
    [DataContract()]
    public class AddSecurityRoleAssignmentResponse
    {
        public AddSecurityRoleAssignmentResponse(GALRETIARoleAssignmentInfo[] roleAssignments)
        {
            this.roleAssignments = roleAssignments;
        }

        private GALRETIARoleAssignmentInfo[] roleAssignments;

        [DataMember()]
        public GALRETIARoleAssignmentInfo[] RoleAssignments
        {
            get
            {
                return this.roleAssignments;
            }
            set
            {
                this.roleAssignments = value;
            }
        }
    }

    /// <summary>
    /// Carries the runtimes and deployments to look up plus four boolean filter options and a size
    /// limit. The service side decides how the options combine.
    /// </summary>
    [DataContract()]
    public class GetDeployedWorkflowRequest
    {

        /// <summary>
        /// The parameterless constructor sets all four options to false and leaves Workflows null.
        /// </summary>
        public GetDeployedWorkflowRequest()
        {
            this.includeSchedule = false;
            this.scheduledOnlyWorkflows = false;
            this.includeDeleted = false;
            this.deletedOnlyWorkflows = false;
            this.maxClientMessageSize = 65536;
        }

        /// <summary>
        /// The full constructor takes the four options in this order: include schedule, scheduled
        /// only, include deleted, deleted only. Swapping two bool arguments still compiles, so
        /// check call sites by position.
        /// </summary>
        public GetDeployedWorkflowRequest(DeployedWorkflowsInRuntime[] workflows, bool includeSchedule, bool scheduledOnlyWorkflows, bool includeDeleted, bool deletedOnlyWorkflows)
        {
            this.workflows = workflows;
            this.includeSchedule = includeSchedule;
            this.scheduledOnlyWorkflows = scheduledOnlyWorkflows;
            this.includeDeleted = includeDeleted;
            this.deletedOnlyWorkflows = deletedOnlyWorkflows;
            // The size limit is not a parameter here; a caller that needs a value other than 65536
            // sets MaxClientMessageSize after construction.
            this.maxClientMessageSize = 65536;
        }

        private DeployedWorkflowsInRuntime[] workflows;

        [DataMember()]
        public DeployedWorkflowsInRuntime[] Workflows
        {
            get
            {
                return this.workflows;
            }
            set
            {
                this.workflows = value;
            }
        }

        private bool includeSchedule;

        [DataMember()]
        public bool IncludeSchedule
        {
            get
            {
                return this.includeSchedule;
            }
            set
            {
                this.includeSchedule = value;
            }
        }

        private bool scheduledOnlyWorkflows;

        [DataMember()]
        public bool ScheduledOnlyWorkflows
        {
            get
            {
                return this.scheduledOnlyWorkflows;
            }
            set
            {
                this.scheduledOnlyWorkflows = value;
            }
        }

        private bool includeDeleted;

        [DataMember()]
        public bool IncludeDeleted
        {
            get
            {
                return this.includeDeleted;
            }
            set
            {
                this.includeDeleted = value;
            }
        }

        private bool deletedOnlyWorkflows;

        [DataMember()]
        public bool DeletedOnlyWorkflows
        {
            get
            {
                return this.deletedOnlyWorkflows;
            }
            set
            {
                this.deletedOnlyWorkflows = value;
            }
        }

        private long maxClientMessageSize;

        [DataMember()]
        public Int64 MaxClientMessageSize
        {
            get
            {
                return this.maxClientMessageSize;
            }
            set
            {
                this.maxClientMessageSize = value;
            }
        }
    }

    /// <summary>
    /// Holds the deployment instances found, plus MoreInstances and ClientID members that match the
    /// ClientID carried by GetNextDeployedWorkflowsRequest.
    /// </summary>
    [DataContract()]
    public class GetDeployedWorkflowResponse
    {
        public GetDeployedWorkflowResponse(CTXWFDeploymentInstance[] deployedWorkflowInstance)
        {
            this.deployedWorkflowInstance = deployedWorkflowInstance;
            // The constructor sets MoreInstances to false and leaves ClientID as Guid.Empty. Code
            // that returns a partial result has to set both properties itself after construction.
            this.moreInstances = false;
        }

        private CTXWFDeploymentInstance[] deployedWorkflowInstance;

        [DataMember()]
        public CTXWFDeploymentInstance[] DeployedWorkflowInstance
        {
            get
            {
                return this.deployedWorkflowInstance;
            }
            set
            {
                this.deployedWorkflowInstance = value;
            }
        }

        private bool moreInstances;

        [DataMember()]
        public bool MoreInstances
        {
            get
            {
                return this.moreInstances;
            }
            set
            {
                this.moreInstances = value;
            }
        }

        private Guid clientID;

        [DataMember()]
        public Guid ClientID
        {
            get
            {
                return this.clientID;
            }
            set
            {
                this.clientID = value;
            }
        }
    }

    /// <summary>
    /// Carries the client id from an earlier response plus a size limit for the next batch.
    /// </summary>
    [DataContract()]
    public class GetNextDeployedWorkflowsRequest
    {

        public GetNextDeployedWorkflowsRequest(Guid clientID)
        {
            this.clientID = clientID;
            this.maxClientMessageSize = 65536;
        }

        /// <summary>
        /// This overload lets the caller choose the size limit. The single-argument constructor
        /// fixes it at 65536.
        /// </summary>
        public GetNextDeployedWorkflowsRequest(Guid clientID, long maxSize)
        {
            this.clientID = clientID;
            this.maxClientMessageSize = maxSize;
        }

        private Guid clientID;

        [DataMember()]
        public Guid ClientID
        {
            get
            {
                return this.clientID;
            }
            set
            {
                this.clientID = value;
            }
        }

        private long maxClientMessageSize;

        [DataMember()]
        public Int64 MaxClientMessageSize
        {
            get
            {
                return this.maxClientMessageSize;
            }
            set
            {
                this.maxClientMessageSize = value;
            }
        }
    }
         
	/// <summary>
	/// Marked [Serializable] rather than [DataContract]. When it travels inside a data contract,
	/// the serializer writes all of its fields, here only the public ProfileDictionary.
	/// </summary>
	[Serializable()]
	public class TrackingProfileDictionary
	{
		public TrackingProfileDictionary()
		{
            this.ProfileDictionary = new Dictionary<Guid, string>();
		}

        /// <summary>
        /// Copies the entries into a new dictionary, so adding or removing keys in either object
        /// does not affect the other. The Guid keys and string values are immutable, so sharing
        /// them is harmless. A null source throws when its ProfileDictionary is read.
        /// </summary>
        public TrackingProfileDictionary(TrackingProfileDictionary dictionary)
        {
            this.ProfileDictionary = new Dictionary<Guid, string>(dictionary.ProfileDictionary);
        }

        /// <summary>
        /// A public, writable field. Any code can replace it or set it to null after construction,
        /// so readers should not assume the constructor's dictionary is still there.
        /// </summary>
        public Dictionary<Guid, string> ProfileDictionary;
	}

    /// <summary>
    /// Carries the instances to suspend plus a message. The constructor takes the instances first
    /// but assigns the message first; the order has no effect.
    /// </summary>
    [DataContract()]
    public class SuspendWorkflowRequest
    {
        public SuspendWorkflowRequest(GALRETIAWorkflowInstance[] workflowInstance, string suspendMsg)
        {
            this.suspendMessage = suspendMsg;
            this.workflowInstance = workflowInstance;
        }
        private string suspendMessage;

        [DataMember()]
        public string SuspendMessage
        {
            get
            {
                return this.suspendMessage;
            }
            set
            {
                this.suspendMessage = value;
            }
        }

        private GALRETIAWorkflowInstance[] workflowInstance;

        [DataMember()]
        public GALRETIAWorkflowInstance[] WorkflowInstance
        {
            get
            {
                return workflowInstance;
            }
            set
            {
                workflowInstance = value;
            }
        }
    }

    /// <summary>
    /// Returns an array of workflow instances under the property name Workflow. The constructor
    /// stores the caller's array reference.
    /// </summary>
    [DataContract()]
    public class SuspendWorkflowResponse
    {
        public SuspendWorkflowResponse(GALRETIAWorkflowInstance[] workflow)
        {
            this.workflow = workflow;
        }

        private GALRETIAWorkflowInstance[] workflow;

        [DataMember()]
        public GALRETIAWorkflowInstance[] Workflow
        {
            get
            {
                return this.workflow;
            }
            set
            {
                this.workflow = value;
            }
        }
    }

    /// <summary>
    /// Names a deployment to remove by strong name, name, deployment instance id and the runtimes
    /// it lives on. The parameterless constructor leaves the strings and array null and the id as
    /// Guid.Empty.
    /// </summary>
    [DataContract()]
    public class UndeployWorkflowRequest
    {

        public UndeployWorkflowRequest()
        {

        }

        public UndeployWorkflowRequest(GALRETIAWorkflowRuntime[] workflowRuntime, string workflowStrongName, String workflowName, Guid deploymentInstanceId)
        {
            this.workflowStrongName = workflowStrongName;
            this.workflowName = workflowName;
            this.workflowRuntime = workflowRuntime;
            this.deploymentInstanceId = deploymentInstanceId;
        }

        /// <summary>
        /// Copies through the public properties. The WorkflowRuntime array is shared, not cloned,
        /// so editing one request's array changes the other's.
        /// </summary>
        public UndeployWorkflowRequest(UndeployWorkflowRequest request)
        {
            this.workflowStrongName = request.WorkflowStrongName;
            this.workflowName = request.WorkflowName;
            this.workflowRuntime = request.WorkflowRuntime;
            this.deploymentInstanceId = request.DeploymentInstanceId;
        }

        private string workflowStrongName;

        [DataMember()]
        public string WorkflowStrongName
        {
            get
            {
                return this.workflowStrongName;
            }
            set
            {
                this.workflowStrongName = value;
            }
        }

        private string workflowName;

        [DataMember()]
        public string WorkflowName
        {
            get
            {
                return this.workflowName;
            }
            set
            {
                this.workflowName = value;
            }
        }

        private GALRETIAWorkflowRuntime[] workflowRuntime;

        [DataMember()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get
            {
                return this.workflowRuntime;
            }
            set
            {
                this.workflowRuntime = value;
            }
        }

        private Guid deploymentInstanceId;

        [DataMember()]
        public Guid DeploymentInstanceId
        {
            get
            {
                return this.deploymentInstanceId;
            }
            set
            {
                this.deploymentInstanceId = value;
            }
        }

    }

    /// <summary>
    /// The parameterless constructor sets both fields to null explicitly; this has the same result
    /// as the language defaults.
    /// </summary>
    [DataContract()]
    public class SetRuntimeConfigInfoRequest
    {
        public SetRuntimeConfigInfoRequest()
        {
            this.workflowRuntime = null;
            this.runtimeConfigInfo = null;
        }
        public SetRuntimeConfigInfoRequest( GALRETIAWorkflowRuntime[] runtimes, GALRETIARuntimeConfigInfo configInfo)
        {
            this.workflowRuntime = runtimes;
            this.runtimeConfigInfo = configInfo;
        }

        private GALRETIAWorkflowRuntime[] workflowRuntime;

        [DataMember()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get
            {
                return workflowRuntime;
            }
            set
            {
                workflowRuntime = value;
            }
        }

        private GALRETIARuntimeConfigInfo runtimeConfigInfo;

        [DataMember()]
        public GALRETIARuntimeConfigInfo RuntimeConfigInfo
        {
            get
            {
                return runtimeConfigInfo;
            }
            set
            {
                runtimeConfigInfo = value;
            }
        }
    }
    /// <summary>
    /// Carries no data members; it exists so the operation has a response type. Success is
    /// indicated only by the call returning.
    /// </summary>
    [DataContract()]
    public class SetRuntimeConfigInfoResponse
    {
        public SetRuntimeConfigInfoResponse()
        {
            // no data needed.
        }
    }   

	/// <summary>
	/// Lists referenced assembly names as a string array. The parameterless constructor leaves it
	/// null, which is different from an empty array.
	/// </summary>
	[DataContract()]
	public class GetMissingRefAssembliesResponse
	{
		public GetMissingRefAssembliesResponse()
		{
			this.refAssemblyNames = null;
		}
		/// <summary>
		/// Copies the list into a new array of the same length, so later changes to the list are
		/// not seen here. A null list throws when its Count is read.
		/// </summary>
		public GetMissingRefAssembliesResponse(List<string> nameList)
		{
			this.refAssemblyNames = new String[nameList.Count];
			nameList.CopyTo(this.refAssemblyNames);
		}

		private string[] refAssemblyNames;

		[DataMember()]
		public string[] RefAssemblyNames
		{
			get
			{
				return this.refAssemblyNames;
			}
			set
			{
				this.refAssemblyNames = value;
			}
		}
	}

    /// <summary>
    /// A [Serializable] record of one tracked workflow instance with its public fields. Only the
    /// constructor is defined, and it assigns nothing, so Guids are Guid.Empty, Initialized is
    /// DateTime.MinValue, and the reference fields are null until filled.
    /// </summary>
    [Serializable()]
    public class GALRETIATrackingWorkflowInstance
    {
        public GALRETIATrackingWorkflowInstance()
        {
            // no data needed       
        }
        public Guid WorkflowInstanceId;
        public GALRETIAWorkflowRuntime WorkflowRuntime;
        public DateTime Initialized;
        public Guid InvokingWorkflowInstanceId;
        public Guid JobId;
        public WorkflowStatus WorkflowStatus;
        public string WorkflowDefinition;
        public Boolean WorkflowDefinitionUpdated;
        public String WorkflowType;
        /// <summary>
        /// InvokedWorkflows groups the ids of invoked instances by runtime, using
        /// WorkflowsInRuntime defined further down.
        /// </summary>
        public WorkflowsInRuntime[] InvokedWorkflows;
        public ActivityEventNotificationRecord[] ActivityEvents;
        public WorkflowEventNotificationRecord[] WorkflowEvents;
        public UserEventNotificationRecord[] UserEvents;
    }

    /// <summary>
    /// Holds security-role store and cache settings. The class is [Serializable], so all public
    /// fields, including the nested enum value, are written when it is serialized.
    /// </summary>
    [Serializable()]
    public class GALRETIASecurityRoleSettings
    {
        
        public GALRETIASecurityRoleSettings()
        {
            Flags = GALRETIASecurityRoleSettingsFlags.None;
			this.ServiceAccount = null;
			this.SecurityRoleStore = null;
            // Both cache values default to -1, not 0, and Flags defaults to None. Code that reads
            // these settings should treat -1 as the untouched default.
            this.MaxCacheLifetime = -1;
            this.SecurityLocalCacheInterval = -1;
            this.Details = null;
            this.PublishRuntimes = false;

        }

        /// <summary>
        /// Copies each field one by one, including ConnectionPointContainer, which the default
        /// constructor leaves null. The source's string values are shared, which is harmless since
        /// strings are immutable. A null source throws on its first field read.
        /// </summary>
        public GALRETIASecurityRoleSettings(GALRETIASecurityRoleSettings source)
        {
            this.SecurityRoleStore = source.SecurityRoleStore;
            this.SecurityLocalCacheInterval = source.SecurityLocalCacheInterval;
            this.MaxCacheLifetime = source.MaxCacheLifetime;
            this.ServiceAccount = source.ServiceAccount;
            this.Flags = source.Flags;
            this.Details = source.Details;
            this.PublishRuntimes = source.PublishRuntimes;
            this.ConnectionPointContainer = source.ConnectionPointContainer;

        }

        /// <summary>
        /// Nested inside the settings class, so code outside it names it as
        /// GALRETIASecurityRoleSettings.GALRETIASecurityRoleSettingsFlags. It has no [Flags]
        /// attribute and defines only the values 0 and 1.
        /// </summary>
        public enum GALRETIASecurityRoleSettingsFlags
        {
            None = 0x00000000,
            RefreshNow = 0x00000001
        }

        public string SecurityRoleStore;
        public int SecurityLocalCacheInterval;
        public int MaxCacheLifetime;
        public string ServiceAccount;
        public GALRETIASecurityRoleSettingsFlags Flags;
        public string Details;
        public bool PublishRuntimes;
        public string ConnectionPointContainer;

    }

    /// <summary>
    /// Groups workflow instance ids and job ids under one runtime. Nothing in this type ties the
    /// two arrays to each other by length or position.
    /// </summary>
    [Serializable()]
    public class WorkflowsInRuntime
    {
        public WorkflowsInRuntime()
        {
            // no data needed       
        }
        public Guid[] WorkflowInstanceIds;
        public Guid[] JobIds;
        public GALRETIAWorkflowRuntime WorkflowRuntime;
    }

    /// <summary>
    /// Holds filter values for tracking queries: a status, a type name, a date range and data item
    /// values.
    /// </summary>
    [Serializable()]
    public class GALRETIATrackingQueryOption
    {
        
        public GALRETIATrackingQueryOption()
        {
            // Defaults to WorkflowStatus.Created and an empty type string. The two date bounds
            // stay at DateTime.MinValue because neither constructor sets them.
            this.WorkflowStatus = WorkflowStatus.Created;
            this.WorkflowType = "";
            this.TrackingDataItems = null;
        }

        /// <summary>
        /// TrackingDataItems is copied by reference, so both options share one array and the same
        /// GALRETIATrackingDataItemValue elements. The per-item copy constructor of that type is not
        /// applied here.
        /// </summary>
        public GALRETIATrackingQueryOption(GALRETIATrackingQueryOption queryOption)
        {
            // Every field is copied by value except TrackingDataItems.
            this.StatusMaxDateTime = queryOption.StatusMaxDateTime;
            this.StatusMinDateTime = queryOption.StatusMinDateTime;
            this.WorkflowStatus = queryOption.WorkflowStatus;
            this.WorkflowType = queryOption.WorkflowType;
            this.TrackingDataItems = queryOption.TrackingDataItems;
        }
            
        public DateTime StatusMaxDateTime; 
        public DateTime StatusMinDateTime;
        public WorkflowStatus WorkflowStatus;
        public String WorkflowType;
        public GALRETIATrackingDataItemValue[] TrackingDataItems;
    }

    /// <summary>
    /// Describes one deployed workflow: where it runs, its file paths, who deployed it and when,
    /// and any schedule instances attached.
    /// </summary>
    [Serializable()]
    public class CTXWFDeploymentInstance
    {
        
        public CTXWFDeploymentInstance()
        {
            // All string fields start as empty strings rather than null. This lets code that
            // concatenates or compares them work on a fresh instance without null checks.
            this.DeployedBy_Name = "";
            this.DeployedBy_SID = "";
            this.WorkflowPath = "";
            this.RulesPath = "";
            this.WorkflowStrongName = "";
            this.WorkflowName = "";
            this.XAMLPath = "";
            // Null here means no schedule array has been attached. The field is set explicitly,
            // though null is also the language default.
            this.ScheduledWorkflowInstance = null;
        }

        public GALRETIAWorkflowRuntime WorkflowRuntime;
        public Guid DeploymentInstanceId;
        public string WorkflowStrongName;
        public string WorkflowName;
        public string WorkflowPath;
        public string RulesPath;
        public string XAMLPath;
        /// <summary>
        /// DeployedOn and DeploymentInstanceId are not set by the constructor, so a fresh instance
        /// reads DateTime.MinValue and Guid.Empty.
        /// </summary>
        public DateTime DeployedOn;
        public String DeployedBy_Name;
        public String DeployedBy_SID;
        public CTXWFScheduleInstance[] ScheduledWorkflowInstance;
    }

	/// <summary>
	/// Carries the same runtime/deployment selector as GetDeployedWorkflowRequest, plus a size
	/// limit that both constructors set to 65536.
	/// </summary>
	[DataContract()]
	public class GetDeploymentHistoryRequest
	{
		public GetDeploymentHistoryRequest()
		{
			this.maxClientMessageSize = 65536;
		}

		public GetDeploymentHistoryRequest(DeployedWorkflowsInRuntime[] workflows)
		{
			this.workflows = workflows;
			this.maxClientMessageSize = 65536;
		}

		private DeployedWorkflowsInRuntime[] workflows;

		[DataMember()]
		public DeployedWorkflowsInRuntime[] Workflows
		{
			get
			{
				return this.workflows;
			}
			set
			{
				this.workflows = value;
			}
		}


        /// <summary>
        /// This class declares the field as Int64, where the others use long; the two names refer
        /// to the same type.
        /// </summary>
        private Int64 maxClientMessageSize;

        [DataMember()]
        public Int64 MaxClientMessageSize
        {
            get
            {
                return this.maxClientMessageSize;
            }
            set
            {
                this.maxClientMessageSize = value;
            }
        }
	}

	/// <summary>
	/// Mirrors GetDeployedWorkflowResponse but holds history entries. MoreInstances starts false
	/// and ClientID as Guid.Empty until the caller sets them.
	/// </summary>
	[DataContract()]
	public class GetDeploymentHistoryResponse
	{
		public GetDeploymentHistoryResponse(CTXWFDeploymentHistoryInstance[] deployedWorkflowHistoryInstance)
		{
			this.deployedWorkflowHistoryInstance = deployedWorkflowHistoryInstance;
			this.moreInstances = false;
		}

		private CTXWFDeploymentHistoryInstance[] deployedWorkflowHistoryInstance;

		[DataMember()]
		public CTXWFDeploymentHistoryInstance[] DeployedWorkflowHistoryInstance
		{
			get
			{
				return this.deployedWorkflowHistoryInstance;
			}
			set
			{
				this.deployedWorkflowHistoryInstance = value;
			}
		}

		private bool moreInstances;

		[DataMember()]
		public bool MoreInstances
		{
			get
			{
				return this.moreInstances;
			}
			set
			{
				this.moreInstances = value;
			}
		}

		private Guid clientID;

		[DataMember()]
		public Guid ClientID
		{
			get
			{
				return this.clientID;
			}
			set
			{
				this.clientID = value;
			}
		}
	}

	/// <summary>
	/// Unlike GetNextDeployedWorkflowsRequest, it has only the client-id constructor, so a
	/// different size limit must be set through the property.
	/// </summary>
	[DataContract()]
	public class GetNextDeploymentHistoryRequest
	{

		public GetNextDeploymentHistoryRequest(Guid clientID)
		{
			this.clientID = clientID;
			this.maxClientMessageSize = 65536;
		}


		private Guid clientID;

		[DataMember()]
		public Guid ClientID
		{
			get
			{
				return this.clientID;
			}
			set
			{
				this.clientID = value;
			}
		}


		private Int64 maxClientMessageSize;

		[DataMember()]
		public Int64 MaxClientMessageSize
		{
			get
			{
				return this.maxClientMessageSize;
			}
			set
			{
				this.maxClientMessageSize = value;
			}
		}

	}

    /// <summary>
    /// Selects role assignments on a set of runtimes, with optional account, scope and role values.
    /// Using only the runtime constructor leaves all three strings null.
    /// </summary>
    [DataContract()]
    public class GetSecurityRoleAssignmentsRequest
    {
		/// <summary>
		/// Reads the source's private fields directly, which C# allows within the same class. The
		/// runtime array reference is shared with the source.
		/// </summary>
		public GetSecurityRoleAssignmentsRequest(GetSecurityRoleAssignmentsRequest src)
		{
			this.workflowRuntime = src.workflowRuntime;
			this.account = src.account;
			this.scope = src.scope;
			this.role = src.role;
		}

        public GetSecurityRoleAssignmentsRequest(GALRETIAWorkflowRuntime[] workflowInst)
        {
            this.workflowRuntime = workflowInst;
        }

        private GALRETIAWorkflowRuntime[] workflowRuntime;

        [DataMember()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get
            {
                return this.workflowRuntime;
            }
            set
            {
                this.workflowRuntime = value;
            }
        }

		private string account;

		[DataMember()]
		public string Account
		{
			get
			{
				return this.account;
			}
			set
			{
				this.account = value;
			}
		}

		private string scope;

		[DataMember()]
		public string Scope
		{
			get
			{
				return this.scope;
			}
			set
			{
				this.scope = value;
			}
		}

		private string role;

		[DataMember()]
		public string Role
		{
			get
			{
				return this.role;
			}
			set
			{
				this.role = value;
			}
		}

	}

    /// <summary>
    /// Returns the matching assignments as an array; the constructor stores the reference it is
    /// given.
    /// </summary>
    [DataContract()]
    public class GetSecurityRoleAssignmentsResponse
    {
        public GetSecurityRoleAssignmentsResponse(GALRETIARoleAssignmentInfo[] roleAssignments)
        {
            this.roleAssignments = roleAssignments;
        }

        private GALRETIARoleAssignmentInfo[] roleAssignments;

        [DataMember()]
        public GALRETIARoleAssignmentInfo[] RoleAssignments
        {
            get
            {
                return this.roleAssignments;
            }
            set
            {
                this.roleAssignments = value;
            }
        }
    }

	/// <summary>
	/// Holds a single integer count, set by the constructor. A deserialized instance gets the value
	/// from the message.
	/// </summary>
	[DataContract()]
	public class GetRunningWFCountResponse
	{
		public GetRunningWFCountResponse(int cnt)
		{
			this.count = cnt;
		}

		private int count;

		[DataMember()]
		public int Count
		{
			get
			{
				return this.count;
			}
			set
			{
				this.count = value;
			}
		}
	}

    /// <summary>
    /// Names the runtimes whose roles are requested; the array reference is stored as given.
    /// </summary>
    [DataContract()]
    public class GetSecurityRolesRequest
    {
        public GetSecurityRolesRequest(GALRETIAWorkflowRuntime[] workflowRt)
        {
            this.workflowRuntime = workflowRt;
        }

        private GALRETIAWorkflowRuntime[] workflowRuntime;

        [DataMember()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get
            {
                return this.workflowRuntime;
            }
            set
            {
                this.workflowRuntime = value;
            }
        }

    }

    /// <summary>
    /// The constructor parameter is named rolesInfo, but the value is exposed through the Roles
    /// property.
    /// </summary>
    [DataContract()]
    public class GetSecurityRolesResponse
    {
        public GetSecurityRolesResponse(GALRETIARoleInfo[] rolesInfo)
        {
            this.roles = rolesInfo;
        }

        private GALRETIARoleInfo[] roles;

        [DataMember()]
        public GALRETIARoleInfo[] Roles
        {
            get
            {
                return this.roles;
            }
            set
            {
                this.roles = value;
            }
        }

    }

    /// <summary>
    /// Both constructors set GetCertificateInfo to false, so certificate details are requested only
    /// when a caller sets the property to true.
    /// </summary>
    [DataContract()]
    public class GetRuntimeConfigInfoRequest
    {
        public GetRuntimeConfigInfoRequest()
        {
            this.workflowRuntime = null;
            this.getCertificateInfo = false;
        }

        public GetRuntimeConfigInfoRequest(GALRETIAWorkflowRuntime[] runtimes)
        {
            this.workflowRuntime = runtimes;
            this.getCertificateInfo = false;
        }

        private GALRETIAWorkflowRuntime[] workflowRuntime;

        [DataMember()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get
            {
                return workflowRuntime;
            }
            set
            {
                workflowRuntime = value;
            }
        }

        private Boolean getCertificateInfo;

        [DataMember()]
        public Boolean GetCertificateInfo
        {
            get
            {
                return getCertificateInfo;
            }
            set
            {
                getCertificateInfo = value;
            }
        }
    }
    /// <summary>
    /// Wraps one configuration object; the constructor assigns the field without the this. prefix,
    /// which has the same effect.
    /// </summary>
    [DataContract()]
    public class GetRuntimeConfigInfoResponse
    {
        public GetRuntimeConfigInfoResponse(GALRETIARuntimeConfigInfo config)
        {
            runtimeConfigInfo = config;
        }

        private GALRETIARuntimeConfigInfo runtimeConfigInfo;

        [DataMember()]
        public GALRETIARuntimeConfigInfo RuntimeConfigInfo
        {
            get
            {
                return runtimeConfigInfo;
            }
            set
            {
                runtimeConfigInfo = value;
            }
        }
    }

    /// <summary>
    /// One deployment history entry with six boolean action flags. The constructor sets all six to
    /// false and the strings to empty. PerformedOn, JobId and DeploymentInstanceId keep their
    /// defaults (DateTime.MinValue and Guid.Empty).
    /// </summary>
    [Serializable()]
    public class CTXWFDeploymentHistoryInstance
    {

        public CTXWFDeploymentHistoryInstance()
        {
            this.WorkflowStrongName = "";
            this.WorkflowName = "";
            this.PerformedBy_Name = "";
            this.PerformedBy_SID = "";
            this.Deploy = false;
            this.Revoke = false;
            this.Schedule = false;
            this.Unschedule = false;
            this.Enable = false;
            this.Disable = false;
        }

        public GALRETIAWorkflowRuntime WorkflowRuntime;
        public Guid JobId;
        public Guid DeploymentInstanceId;
        public string WorkflowStrongName;
        public string WorkflowName;
        public DateTime PerformedOn;
        public String PerformedBy_Name;
        public String PerformedBy_SID;
        /// <summary>
        /// Each flag is a separate field. Nothing in this type stops more than one being true at
        /// once.
        /// </summary>
        public bool Deploy;
        public bool Revoke;
        public bool Schedule;
        public bool Unschedule;
        public bool Enable;
        public bool Disable;


    }

	/// <summary>
	/// Wraps one event record. The record is a reference type, as the "as" cast below requires, so
	/// the request shares it with the caller.
	/// </summary>
	[DataContract()]
	public class EventNotificationRequest
	{
		public EventNotificationRequest(EventNotificationRecord eventNotificationRecord)
		{
			this.eventNotificationRecord = eventNotificationRecord;
		}

		private EventNotificationRecord eventNotificationRecord;

		[DataMember()]
		public EventNotificationRecord EventNotificationRecord
		{
			get
			{
				return this.eventNotificationRecord;
			}
			set
			{
				this.eventNotificationRecord = value;
			}
		}

		//
		// Convert the DataValue from UserEvent to string form, since the dataValue 
		// Could be of other type (not supported by XSerializer).
		//

		[OnSerializing()]
		private void ProcessUserDataValueTypes(System.Runtime.Serialization.StreamingContext context)
		{
			// Only user event records are changed. Other records are written unchanged.
			if (this.eventNotificationRecord is UserEventNotificationRecord)
			{
				UserEventNotificationRecord userEvent = this.eventNotificationRecord as UserEventNotificationRecord;
				// The change is made on the shared record object, not on a copy. After this
				// request is serialized, the caller's record also holds the string form of
				// DataValue.
				userEvent.DataValue = userEvent.DataValue.ToString();
			}
		}


	}

	/// <summary>
	/// One request type covers both directions; the Disable flag carries the choice. The
	/// parameterless constructor leaves Disable false, the ids as Guid.Empty, and the strings and
	/// array null.
	/// </summary>
	[DataContract()]
	public class EnableWorkflowScheduleRequest
	{

		public EnableWorkflowScheduleRequest()
		{

		}

		public EnableWorkflowScheduleRequest(GALRETIAWorkflowRuntime[] workflowRuntime, String workflowStrongName, String workflowName, Guid deploymentInstanceId, Guid jobId, bool disable)
		{
			this.workflowStrongName = workflowStrongName;
			this.workflowName = workflowName;
			this.workflowRuntime = workflowRuntime;
			this.deploymentInstanceId = deploymentInstanceId;
			this.jobId = jobId;
			this.disable = disable;
		}

		/// <summary>
		/// Copies through the public properties; the WorkflowRuntime array is shared with the
		/// source request.
		/// </summary>
		public EnableWorkflowScheduleRequest(EnableWorkflowScheduleRequest request)
		{
			this.workflowStrongName = request.WorkflowStrongName;
			this.workflowName = request.WorkflowName;
			this.workflowRuntime = request.WorkflowRuntime;
			this.deploymentInstanceId = request.DeploymentInstanceId;
			// The property is spelled JobID while the field is jobId. The data member name on the
			// wire comes from the property.
			this.jobId = request.JobID;
			this.disable = request.Disable;
		}


		private string workflowStrongName;

		[DataMember()]
		public string WorkflowStrongName
		{
			get
			{
				return this.workflowStrongName;
			}
			set
			{
				this.workflowStrongName = value;
			}
		}

		private string workflowName;

		[DataMember()]
		public string WorkflowName
		{
			get
			{
				return this.workflowName;
			}
			set
			{
				this.workflowName = value;
			}
		}

		private GALRETIAWorkflowRuntime[] workflowRuntime;

		[DataMember()]
		public GALRETIAWorkflowRuntime[] WorkflowRuntime
		{
			get
			{
				return this.workflowRuntime;
			}
			set
			{
				this.workflowRuntime = value;
			}
		}

		private Guid deploymentInstanceId;

		[DataMember()]
		public Guid DeploymentInstanceId
		{
			get
			{
				return this.deploymentInstanceId;
			}
			set
			{
				this.deploymentInstanceId = value;
			}
		}

		private Guid jobId;

		[DataMember()]
		public Guid JobID
		{
			get
			{
				return this.jobId;
			}
			set
			{
				this.jobId = value;
			}
		}

		private bool disable;

		[DataMember()]
		public bool Disable
		{
			get
			{
				return this.disable;
			}
			set
			{
				this.disable = value;
			}
		}


	}

    /// <summary>
    /// Describes one tracked data item as a qualified name, a field name and a value, all held as
    /// strings. The default constructor sets all three to empty strings.
    /// </summary>
    [Serializable()]
    public class GALRETIATrackingDataItemValue
    {
        public GALRETIATrackingDataItemValue()
        {
            this.QualifiedName = "";
            this.FieldName = "";
            this.DataValue = "";
        }

        /// <summary>
        /// Copies the three string references. Strings are immutable, so the copy is independent in
        /// practice. A null source throws.
        /// </summary>
        public GALRETIATrackingDataItemValue(GALRETIATrackingDataItemValue dataItem)
        {
            this.QualifiedName = dataItem.QualifiedName;
            this.FieldName = dataItem.FieldName;
            this.DataValue = dataItem.DataValue;
        }

        public string QualifiedName;
        public string FieldName;
        public string DataValue;
    }

    /// <summary>
    /// Selects deployed workflows on one runtime through four arrays: ids, job ids, strong names
    /// and names. This type does not require the arrays to have matching lengths.
    /// </summary>
    [Serializable()]
    public class DeployedWorkflowsInRuntime
    {
        public DeployedWorkflowsInRuntime()
        {
            // no data needed       
        }
        public Guid[] DeployedWorkflowId;
        public Guid[] JobId;
        public string[] WorkflowStrongName;
        public string[] WorkflowName;
        public GALRETIAWorkflowRuntime WorkflowRuntime;
    }

    /// <summary>
    /// This class has neither [Serializable] nor [DataContract], unlike the other types here. Its
    /// fields are public and use lowercase names.
    /// </summary>
    public class GALRETIAAccessCheckRequest
    {
        public String windowsIdentity;

        public AzmanOpDefs opID;

        public String	scope;

        public GALRETIAAccessCheckRequest()
		{
        }

        /// <summary>
        /// Copies the three fields. The strings are shared, which is harmless, and opID is copied
        /// as a value.
        /// </summary>
        public GALRETIAAccessCheckRequest(GALRETIAAccessCheckRequest src)
		{
			this.windowsIdentity = src.windowsIdentity;
			this.opID = src.opID;
			this.scope = src.scope;
		}
    }

    /// <summary>
    /// Returns the access-check result. Allowed defaults to false and errorMsg to null, because the
    /// constructor sets neither.
    /// </summary>
    [Serializable()]
    public class GALRETIAAccessCheckResponse
    {
        public Boolean Allowed;

        public String errorMsg;

        public GALRETIAAccessCheckResponse()
        {
            // no data needed
        }
    }

    /// <summary>
    /// Carries a tracking profile dictionary for an event subscription.
    /// </summary>
    [DataContract()]
    public class SubscribeForEventsRequest
	{
		public SubscribeForEventsRequest(TrackingProfileDictionary trackingProfileDictionary)
		{
            // The instance built here is replaced by the next assignment. As a result the request
            // holds the caller's dictionary object itself, not a copy, and a null argument leaves
            // the field null.
            this.trackingProfileDictionary = new TrackingProfileDictionary();
            this.trackingProfileDictionary = trackingProfileDictionary;
		}
        
		private TrackingProfileDictionary trackingProfileDictionary;

		[DataMember()]
        public TrackingProfileDictionary TrackingProfileDictionary
		{
			get
			{
                return this.trackingProfileDictionary ;
			}
			set
			{
                this.trackingProfileDictionary = value;
			}
		}

    }

    /// <summary>
    /// Same shape as AddSecurityRoleAssignmentRequest: one assignment paired with the runtimes it
    /// is removed from, both stored by reference.
    /// </summary>
    [DataContract()]
    public class RemoveSecurityRoleAssignmentRequest
    {

        public RemoveSecurityRoleAssignmentRequest(GALRETIAWorkflowRuntime[] workflowInst, GALRETIARoleAssignmentInfo assignment)
        {
            this.workflowRuntime = workflowInst;
            this.roleAssignment = assignment;
        }

        private GALRETIAWorkflowRuntime[] workflowRuntime;

        [DataMember()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get
            {
                return this.workflowRuntime;
            }
            set
            {
                this.workflowRuntime = value;
            }
        }

        private GALRETIARoleAssignmentInfo roleAssignment;

        [DataMember()]
        public GALRETIARoleAssignmentInfo RoleAssignment
        {
            get
            {
                return this.roleAssignment;
            }
            set
            {
                this.roleAssignment = value;
            }
        }
    }

    /// <summary>
    /// Returns an array of assignments in the same shape as the add response; the constructor
    /// stores the caller's array.
    /// </summary>
    [DataContract()]
    public class RemoveSecurityRoleAssignmentResponse
    {
        public RemoveSecurityRoleAssignmentResponse(GALRETIARoleAssignmentInfo[] roleAssignments)
        {
            this.roleAssignments = roleAssignments;
        }

        private GALRETIARoleAssignmentInfo[] roleAssignments;

        [DataMember()]
        public GALRETIARoleAssignmentInfo[] RoleAssignments
        {
            get
            {
                return this.roleAssignments;
            }
            set
            {
                this.roleAssignments = value;
            }
        }
    }
}
