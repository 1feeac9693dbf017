/*
 * Exposes one workflow runtime as a WCF service and routes each operation to the runtime's
 * internal communication service, its runtime data store service, its file storage service, the
 * security helper or the operating system's task scheduler. Deployment spans four calls on one WCF
 * session (DeployWorkflowBegin, PassMoreBytes, GetMissingRefAssemblies, DeployWorkflowEnd), and
 * the half-built request lives in an AssemblyExtension that is keyed by session ID and attached to
 * the instance context. Results too large for the client's message size are cached whole under a
 * fresh client GUID, and the matching GetNext or GetMore call hands them out in slices and drops
 * the cache entries after the last slice. Runtime events reach subscribed clients through three
 * handlers, each of which pushes its notification from a thread-pool thread. Most operations first
 * call InitializeWorkflowEnvironment, which resolves the runtime services once from the hosting
 * context.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Xml;
using System.ServiceProcess;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Threading;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Services.Extensions;
using Obrotro.WorkflowStudio.Services.WWFServices;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.Security;
using System.Configuration;
using Obrotro.WorkflowStudio.Services.WCFServiceTypes.Properties;
using Obrotro.WorkflowStudio.Common;
using System.Globalization;
using System.ServiceModel.Description;

namespace Obrotro.WorkflowStudio.Services.WCFServiceTypes
{
    /// <summary>
    /// With InstanceContextMode.Single, one object serves every call from every client, so the
    /// paging dictionaries, the resolved runtime services and the static extension field are shared
    /// by all callers. Only the client GUID handed out by a paged call, or the WCF session ID used
    /// by the deploy calls, keeps one caller's entries apart from another's.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WCFWorkflowService:IWCFWorkflowService,IWorkflowEventClient
    {
        #region Fields

        /// <summary>
        /// This is the session key used whenever OperationContext.Current is null, which happens
        /// when the class is called directly rather than through a WCF host. All deploy calls made
        /// that way share this single key, so they must run one deployment at a time.
        /// </summary>
        private const string TEST_SESSION_ID = "UnitTestSessionId";

        /// <summary>
        /// myServiceName is matched against runtime descriptors in IsRequestForMe, names the
        /// scheduled tasks created by ScheduleWorkflow, and is passed to the certificate check in
        /// DeployWorkflowBegin.
        /// </summary>
        private string myServiceName;
        /// <summary>
        /// myServiceID is handed to the InternalCommService constructor and to the security
        /// helper's Initialize. The value -1 also makes CleanUpRuntime clear the file storage
        /// service.
        /// </summary>
        private int myServiceID;
        /// <summary>
        /// The four runtime service fields stay null until the first call of
        /// InitializeWorkflowEnvironment fills them from the host's WorkflowRuntimeExtension.
        /// </summary>
        private WorkflowRuntime workflowRuntime;
        private InternalCommService internalCommService;
        private FileWorkflowStorageService workflowStorageService;
        private RuntimeDataStorageService dataStoreService;
        /// <summary>
        /// The paging caches come in pairs that share the same client GUID key: one dictionary
        /// holds the full result and the other holds the cursor. The dataset cursor is the next
        /// byte offset, the deployed-workflow and history cursors are the count of items already
        /// sent, and the tracking cursor is a WorkflowIndexes value whose recordIndex is the last
        /// record sent.
        /// </summary>
        private Dictionary<Guid, byte[]> allDatasetDict;
        private Dictionary<Guid, int> datasetIndexDict;
        private Dictionary<Guid, GetWorkflowResponse> allWorkflowsDict;
        private Dictionary<Guid, WorkflowIndexes> workflowIndexDict;
        private Dictionary<Guid, GetDeployedWorkflowResponse> allDeployedWorkflowsDict;
        private Dictionary<Guid, int> deployedWorkflowIndexDict;
        private Dictionary<Guid, GetDeploymentHistoryResponse> allWorkflowDeploymentHistoryDict;
        private Dictionary<Guid, int> workflowDeploymentHistoryIndexDict;
        /// <summary>
        /// This field is set only by SetInternalSecurityHelper. GetWorkflowRuntime and the
        /// security-role operations dereference it directly, while GetRuntimeConfigInfo treats null
        /// as meaning there is no hosted configuration to read.
        /// </summary>
        private InternalSecurityHelper internalSecurityService;
        /// <summary>
        /// The field is static, so the extension survives between calls. When the service is
        /// hosted, each deploy call reloads it from the current instance context. Without a host it
        /// is the only link between DeployWorkflowBegin and the calls that follow it.
        /// </summary>
        private static AssemblyExtension extension;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The constructor only creates empty paging dictionaries and stores the name and ID. The
        /// runtime services are not resolved here, because they come from the WCF host's
        /// OperationContext, which exists only while an operation is running.
        /// </summary>
        public WCFWorkflowService(string svcName, int svcID)
        {
            allDatasetDict = new Dictionary<Guid, byte[]>();
            datasetIndexDict = new Dictionary<Guid, int>();
            allWorkflowsDict = new Dictionary<Guid, GetWorkflowResponse>();
            workflowIndexDict = new Dictionary<Guid, WorkflowIndexes>();
            allDeployedWorkflowsDict = new Dictionary<Guid, GetDeployedWorkflowResponse>();
            deployedWorkflowIndexDict = new Dictionary<Guid, int>();
            allWorkflowDeploymentHistoryDict = new Dictionary<Guid, GetDeploymentHistoryResponse>();
            workflowDeploymentHistoryIndexDict = new Dictionary<Guid, int>();

            myServiceName = svcName;
            myServiceID = svcID;
            internalSecurityService = null;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The helper is stored first and then initialized with this service's name and ID. Passing
        /// null leaves the field null, and no initialization happens.
        /// </summary>
        public void SetInternalSecurityHelper(InternalSecurityHelper ish)
        {
            internalSecurityService = ish;
            if (internalSecurityService != null)
            {
                internalSecurityService.Initialize(myServiceName, myServiceID);
            }
        }

        /// <summary>
        /// The Windows account of the current call. A call that carries no security (Mono hosts the
        /// endpoints without Windows authentication) comes from the anonymous logon.
        /// </summary>
        private static WindowsIdentity CallerIdentity
        {
            get
            {
                // The property returns null when the incoming message carries no security
                // properties, and otherwise returns the Windows identity from the service security
                // context. It reads OperationContext.Current without a check, so CallerName and
                // CallerSID may only be read during a hosted call.
                return OperationContext.Current.IncomingMessageProperties.Security == null ? null : OperationContext.Current.ServiceSecurityContext.WindowsIdentity;
            }
        }

        private static string CallerName
        {
            // When there is no identity, the fixed anonymous-logon account name is reported, so
            // DeployedBy_Name and the data store calls always receive a non-null string.
            get { return CallerIdentity == null ? "NT AUTHORITY\\ANONYMOUS LOGON" : CallerIdentity.Name; }
        }

        private static string CallerSID
        {
            // When there is no identity, the fixed SID string paired with the anonymous name above
            // is returned. Otherwise the SID of the caller's user account is returned in its
            // string form.
            get { return CallerIdentity == null ? "S-1-5-7" : CallerIdentity.User.ToString(); }
        }

        /// <summary>
        /// The method returns true only when both the runtime's server name equals this machine's
        /// name and its service name equals myServiceName, using ordinal, case-sensitive string
        /// equality. For example, a runtime on this machine under a different service name gives
        /// false, and ForwardGetSecurityRoleAssignments then forwards the request to that service
        /// over a named pipe.
        /// </summary>
        protected bool IsRequestForMe(GALRETIAWorkflowRuntime runtime)
        {
            bool ret = false;

            if (runtime.ServerName == System.Environment.MachineName && runtime.ServiceName == myServiceName)
            {
                ret = true;
            }
            return ret;
        }

        public string GetWCFName
        {
            get
            {
                return myServiceName;
            }
        }

        /// <summary>
        /// The null check on internalCommService makes the body run once per service object. The
        /// method needs a hosted call, because it reads OperationContext.Current.Host to find the
        /// WorkflowRuntimeExtension that owns the runtime. Later calls return at once.
        /// </summary>
        public void InitializeWorkflowEnvironment()
        {
            if (internalCommService == null)
            {
                TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

                WorkflowRuntimeExtension workflowRuntimeExtension = OperationContext.Current.Host.Extensions.Find<WorkflowRuntimeExtension>();
                workflowRuntime = workflowRuntimeExtension.WorkflowRuntime;

                ExternalDataExchangeService dataExchangeService = workflowRuntime.GetService<ExternalDataExchangeService>();
                // The same runtime may already hold an InternalCommService, for example one added
                // by another service object. That service is reused rather than added a second
                // time to the ExternalDataExchangeService.
                internalCommService = (InternalCommService)dataExchangeService.GetService(typeof(InternalCommService));
                if (internalCommService == null)
                {
                    internalCommService = new InternalCommService(workflowRuntime,myServiceID);
                    dataExchangeService.AddService(internalCommService);
                }

                // Either of these may stay null if the runtime has no such service.
                // GetMissingRefAssemblies checks the storage service, and GetRuntimeConfigInfo and
                // SetRuntimeConfigInfo check the data store before using it.
                workflowStorageService = workflowRuntime.GetService<FileWorkflowStorageService>();
                dataStoreService = workflowRuntime.GetService<RuntimeDataStorageService>();

                // register for event notifications
                internalCommService.GALRETIAClientWorkflowEvent += new EventHandler<ClientBoundWorkflowEventArgs>(internalCommService_CTXClientWorkflowEvent);
                // These subscriptions sit inside the run-once guard, so each handler is attached
                // once. Attaching them on every call would deliver each event to a client once per
                // call made.
                internalCommService.GALRETIAClientActivityEvent += new EventHandler<ClientBoundActivityEventArgs>(internalCommService_CTXClientActivityEvent);
                internalCommService.GALRETIAClientUserEvent += new EventHandler<ClientBoundUserEventArgs>(internalCommService_CTXClientUserEvent);

                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            }
        }

        /// <summary>
        /// The handler queues the work and returns at once, so the runtime thread that raised the
        /// event never waits for the client's callback round trip. The queued work copies the event
        /// fields into a notification record, adds the job ID looked up from the data store, and
        /// pushes the record to the subscriber's callback. The enter and exit traces wrap only the
        /// queuing step.
        /// </summary>
        void internalCommService_CTXClientActivityEvent(object sender, ClientBoundActivityEventArgs e)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1556);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            ThreadPool.QueueUserWorkItem(delegate(object ignore)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5023, e.Data.ExecutionStatus, e.Data.SourceWFInstanceId);

                ActivityEventNotificationRecord rec = new ActivityEventNotificationRecord();
                rec.EventDateTime = e.Data.EventDateTime;
                rec.EventOrder = e.Data.EventOrder;
                rec.SourceWFInstanceId = e.Data.SourceWFInstanceId;
                rec.ExecutionStatus = e.Data.ExecutionStatus;
                rec.ContextGuid = e.Data.ContextGuid;
                rec.ParentContextGuid = e.Data.ParentContextGuid;
                rec.QualifiedName = e.Data.QualifiedName;
                Guid invokingWfId = Guid.Empty;
                // The job ID comes from the data store by workflow instance ID. The invoking
                // workflow ID is also returned, but this record does not use it.
                rec.SourceJobId = dataStoreService.GetWorkflowInstanceJobData(e.Data.SourceWFInstanceId, out invokingWfId);
                EventNotificationRequest enr = new EventNotificationRequest(rec);
                try
                {
                    // The callback is sent on a thread-pool thread, so an exception here cannot
                    // reach the runtime. An aborted channel unsubscribes the client, so later
                    // events skip it. Any other failure is only traced, and the client stays
                    // subscribed.
                    e.ClientCallback.EventNotification(enr);
                }
                catch (CommunicationObjectAbortedException)
                {
                    internalCommService.UnSubscribeClient(e.ClientCallback);
                    TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, 4800);
                }
                catch (Exception exc)
                {
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME,TraceEventType.Error,exc,1002);
                }
            });


            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1556);
        }

        /// <summary>
        /// Workflow-level events follow the same queue-and-push path as activity events. The record
        /// carries the workflow event kind, its exception and its error message in place of the
        /// activity fields.
        /// </summary>
        void internalCommService_CTXClientWorkflowEvent(object sender, ClientBoundWorkflowEventArgs e)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1555);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            ThreadPool.QueueUserWorkItem(delegate(object ignore)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5022, e.Data.WorkflowEvent, e.Data.SourceWFInstanceId);

                WorkflowEventNotificationRecord rec = new WorkflowEventNotificationRecord();
                rec.EventDateTime = e.Data.EventDateTime;
                rec.EventOrder = e.Data.EventOrder;
                rec.SourceWFInstanceId = e.Data.SourceWFInstanceId;
                rec.WorkflowEvent = e.Data.WorkflowEvent;
                rec.WorkflowException = e.Data.WorkflowException;
                rec.ErrorMsg = e.Data.ErrorMsg;
                Guid invokingWfId = Guid.Empty;
                rec.SourceJobId = dataStoreService.GetWorkflowInstanceJobData(e.Data.SourceWFInstanceId, out invokingWfId);
                EventNotificationRequest enr = new EventNotificationRequest(rec);
                try
                {
                    e.ClientCallback.EventNotification(enr);
                }
                catch (CommunicationObjectAbortedException)
                {
                    internalCommService.UnSubscribeClient(e.ClientCallback);
                    TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, 4800);
                }
                catch (Exception exc)
                {
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, exc, 1002);
                }               
            });

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1555);
        }

        /// <summary>
        /// User events follow the same queue-and-push path. The record carries the data name and
        /// value, along with the qualified name of the source.
        /// </summary>
        void internalCommService_CTXClientUserEvent(object sender, ClientBoundUserEventArgs e)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1555);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            ThreadPool.QueueUserWorkItem(delegate(object ignore)
            {
                UserEventNotificationRecord rec = new UserEventNotificationRecord();
                rec.EventDateTime = e.Data.EventDateTime;
                rec.EventOrder = e.Data.EventOrder;
                rec.SourceWFInstanceId = e.Data.SourceWFInstanceId;
                rec.DataName = e.Data.DataName;
                rec.DataValue = e.Data.DataValue;
                rec.QualifiedName = e.Data.QualifiedName;
                Guid invokingWfId = Guid.Empty;
                rec.SourceJobId = dataStoreService.GetWorkflowInstanceJobData(e.Data.SourceWFInstanceId, out invokingWfId);
                EventNotificationRequest enr = new EventNotificationRequest(rec);
                try
                {
                    e.ClientCallback.EventNotification(enr);
                }
                catch (CommunicationObjectAbortedException)
                {
                    internalCommService.UnSubscribeClient(e.ClientCallback);
                    TraceHelper.TraceWarning(SourceNameConstants.RUNTIME, 4800);
                }
                catch (Exception exc)
                {
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, exc, 1002);
                }
            });

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1555);
        }

        /// <summary>
        /// The method builds the runtime list from the data store's local runtimes and then sets
        /// each entry's status from the Windows service registered under that entry's service name.
        /// The AD-roles flag comes from this service's own security helper but is applied to every
        /// listed runtime.
        /// </summary>
        public GetWorkflowRuntimeResponse GetWorkflowRuntime()
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1505);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            GALRETIAWorkflowRuntime[] runtimes = dataStoreService.GetLocalRuntimes();

            // Now, call each runtime to determine the service status
            //
            ServiceController sc;
            foreach (GALRETIAWorkflowRuntime runtime in runtimes)
            {
                try
                {
                    sc = new ServiceController(runtime.ServiceName);
                    // The ServiceControllerStatus value is cast directly, so RuntimeStatus must
                    // use the same numeric values for the statuses to line up.
                    runtime.ServiceStatus = (RuntimeStatus)sc.Status;

                    // see if this runtime's using AD security roles
                    if (internalSecurityService.UsingADSecurityRoles)
                    {
                        runtime.RuntimeFlags |= RuntimeFlags.UsingADRoles;
                    }
                }

                catch (Exception exc)
                {
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Warning, exc,4316);
                    // If ServiceController or its Status query throws, for example because no
                    // service is installed under that name, the runtime is reported as Stopped.
                    // Because the flag is set after the status, it is also left unset in that
                    // case.
                    runtime.ServiceStatus = RuntimeStatus.Stopped;
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.TraceEvent(SourceNameConstants.RUNTIME, TraceEventType.Stop, 1505, Trace.CorrelationManager.ActivityId.ToString());

            return new GetWorkflowRuntimeResponse(runtimes);
        }

        /// <summary>
        /// This is the first call of a deployment. It opens a session entry holding the request,
        /// which the later calls on the same WCF session extend and finally register. The
        /// certificate check runs before any session state is created, so a rejected key identifier
        /// leaves nothing behind. AddSession uses Dictionary.Add, so a second Begin on the same
        /// session before DeployWorkflowEnd throws.
        /// </summary>
        public void DeployWorkflowBegin(DeployWorkflowRequest deployWorkflowRequest)
        {
            Guid activityId = Guid.NewGuid();
            // This activity ID is stored with the session. PassMoreBytes, GetMissingRefAssemblies
            // and DeployWorkflowEnd each restore it into the correlation manager, so every trace
            // line of one deployment carries the same ID.
            Trace.CorrelationManager.ActivityId = activityId;

            if (OperationContext.Current != null)
            {
                // Hosted calls log the start event with the activity ID, while direct calls log a
                // different start event without it. DeployWorkflowEnd makes the same choice for
                // the matching stop event.
                TraceHelper.TraceEvent(SourceNameConstants.RUNTIME, TraceEventType.Start, 1511, activityId);
            }
            else
            {
                TraceHelper.TraceEvent(SourceNameConstants.RUNTIME, TraceEventType.Start, 1509);
            }

            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // check if the password encryption thumbprint is available here since the "AddSession" calls below
            // create extension objects needed for this operation
            if (deployWorkflowRequest.PasswordEncryptionKeyIdentifier != null &&
                deployWorkflowRequest.PasswordEncryptionKeyIdentifier.Length > 0 &&
                CertificateHelper.CanThisThumbprintBeDecrypted(deployWorkflowRequest.PasswordEncryptionKeyIdentifier,myServiceName)==false)
            {
                // The check only applies when a key identifier is supplied, so a null or empty
                // identifier skips it. Otherwise the deployment fails when CertificateHelper
                // reports that the thumbprint cannot be decrypted for this service.
                throw new CryptographicException(Resources.ERROR_CERTIFICATE_NOT_AVAILABLE);
            }

            bool addToHost = false;
            string sessionId = TEST_SESSION_ID;
            if (OperationContext.Current == null)
            {
                // if using test harness, OperationContext.Current is null since the WCF service is not hosted
                addToHost = true;
                // A direct call always gets a fresh extension, so any session left over from an
                // earlier direct deployment is discarded rather than colliding with
                // TEST_SESSION_ID.
                extension = new AssemblyExtension();
                sessionId = TEST_SESSION_ID;
            }
            else
            {
                // With a single instance context, this one extension holds the sessions of every
                // client, and the session ID separates them.
                extension = OperationContext.Current.InstanceContext.Extensions.Find<AssemblyExtension>();

                // find existing deploy extension
                if (extension == null)
                {
                    addToHost = true;
                    extension = new AssemblyExtension();
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5054);
                }
                // Every later deploy call looks up its state under this WCF session ID. The whole
                // sequence must therefore arrive over the same session-bearing channel.
                sessionId = OperationContext.Current.SessionId;

                // should create new instance or re-use?
                if (addToHost)
                {
                    OperationContext.Current.InstanceContext.Extensions.Add(extension);
                }
            }

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5055, sessionId);

            // setup our session object to receive further deploy commands
            extension.AddSession(sessionId, deployWorkflowRequest, activityId);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        /// <summary>
        /// This call appends one chunk of uploaded bytes to the session's request. A name with the
        /// "RefAssembly:" prefix, compared without regard to case, goes to the reference-assembly
        /// store. Any other name is matched in AddToAssembly against Assembly, XAML or Rules. If no
        /// extension is found, the chunk is dropped after the enter trace.
        /// </summary>
        public void PassMoreBytes(PassMoreBytesRequest passMoreBytesRequest)
        {
            string sessionId = TEST_SESSION_ID;
            if (OperationContext.Current != null)
            {
                extension = OperationContext.Current.InstanceContext.Extensions.Find<AssemblyExtension>();
                sessionId = OperationContext.Current.SessionId;
            }

            if (extension!=null)
            {
                // GetSessionActivityID indexes the dictionary directly, so a session that never
                // called DeployWorkflowBegin makes this throw KeyNotFoundException.
                Trace.CorrelationManager.ActivityId = extension.GetSessionActivityID(sessionId);
            }

            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            if (extension != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5056,passMoreBytesRequest.Name);

                // give the extension all the info
                if (passMoreBytesRequest.Name.StartsWith("RefAssembly:", StringComparison.OrdinalIgnoreCase))
                {
                    // Reference chunks must come after GetMissingRefAssemblies, which registers
                    // each missing name. AddToRefAssembly indexes by name, so a name that was not
                    // returned as missing throws KeyNotFoundException.
                    extension.AddToRefAssembly(sessionId, passMoreBytesRequest);
                }
                else
                {
                    extension.AddToAssembly(sessionId, passMoreBytesRequest);
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        public GetMissingRefAssembliesResponse GetMissingRefAssemblies()
        {
            // this is the first step in all the deployment pathways... 

            // we get the assembly and/or XAML/rules to our local bin directory
            // then, we load the assembly or workflow
            // now, we check references needed
            // we bounce back the list of missing references
            // wait for their reply with the missing references with a call to DeployWorkflowEnd

            // do some basic checks, taking different action based on the presence of fields
            // basic things checked here: path vs. array
            //
            // also, depending on environment - InSecureMode means there's no ability to store the received assembly in the data store
            //
            bool testMode = true;
            // These defaults describe a direct call. The block below switches to the WCF session
            // ID and clears testMode only when a host context exists.
            string sessionId = TEST_SESSION_ID;

            bool localPath = false;
            DeployWorkflowRequest dpRequest = null;

            if (OperationContext.Current != null)
            {
                extension = OperationContext.Current.InstanceContext.Extensions.Find<AssemblyExtension>();
                sessionId = OperationContext.Current.SessionId;
                testMode = false;
            }

            if (extension != null)
            {
                Trace.CorrelationManager.ActivityId = extension.GetSessionActivityID(sessionId);

                // retrieve current request being build for this session id
                dpRequest = extension.GetSessionRequest(sessionId);
            }

            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            AssemblyName fullAssemblyName = null;
            bool bXAMLOnlyWorkflow = false;
            string workFlowFilePath = "";

            // A session with no stored request stops the deployment. The exception is traced and
            // then thrown without a parameter name.
            if (dpRequest == null)
            {
                ArgumentNullException exception = new ArgumentNullException();
                TraceHelper.TraceException(SourceNameConstants.RUNTIME,TraceEventType.Error,exception,1002);
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                throw exception;
            }

            // A non-empty WorkflowFilePath means the caller named a file this machine can already
            // read, and it is used in place rather than stored. The localPath flag records that
            // for DeployWorkflowEnd, which passes it to RegisterDeployedWorkflow.
            if (dpRequest.WorkflowFilePath != null && dpRequest.WorkflowFilePath.Length > 0)
            {
                // don't store the file, just use it - likely we're in "unsecure" mode
                workFlowFilePath = dpRequest.WorkflowFilePath;
                localPath = true;

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5057,workFlowFilePath);

                // The check ignores case and uses the current culture, so "Flow.DLL" counts as an
                // assembly. Any other extension, including a XAML file, is taken as XAML.
                if (dpRequest.WorkflowFilePath.EndsWith(".dll", true, null)==true)
                {
                    // get the actual strong name for the assembly (PublicKey and Version)
                    // this method is being called to make sure the stronge name is right, as noted below
                    fullAssemblyName = AssemblyName.GetAssemblyName(dpRequest.WorkflowFilePath);

                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5058, fullAssemblyName);
                }
                else
                {
                    // this is a XAML file
                    // mark it as XAMLOnly, and deal with this lower in the routine
                    bXAMLOnlyWorkflow = true;                   
                }
            }
            else
            {
                // The storage service is required only for uploaded bytes during a hosted call. A
                // local path never reaches this check.
                if (testMode == false && workflowStorageService == null)
                {
                    InvalidProgramException exception = new InvalidProgramException(Resources.ERR_NO_STORAGE_SERVICE);
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, exception, 1002);
                    TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                    throw exception;
                }

                if (testMode == true)
                {
                    workFlowFilePath = @"T:\FA\Research_Development BU\Workflow Studio\Enterprise\Version 1.0\Bin\Debug\TestSequentialWorkflows.dll";
                }

                Guid wfid = Guid.NewGuid();

                // store the assembly with the right name in the runtimes' Workflows directory
                // note: the "fullAssemblyName" variable is retrieving the full strong name for the assembly...
                // with the correct version and public key...
                //
                if (dpRequest.WorkflowAssembly != null && dpRequest.WorkflowXAML == null)
                {
                    // store the assembly
                    workFlowFilePath = workflowStorageService.StoreWorkflow(dpRequest.WorkflowAssembly, dpRequest.WorkflowName, out fullAssemblyName);

                    // StoreWorkflow writes the uploaded assembly under the runtime's workflow
                    // directory and returns its path along with the full strong name. When both
                    // assembly and XAML bytes were sent, XAML wins and nothing is stored. When
                    // neither was sent, the path and name keep their defaults.
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5059, fullAssemblyName.FullName, workFlowFilePath);
                }
                else if (dpRequest.WorkflowXAML != null)
                {
                    // not storing workflow assembly - it's XAML
                    bXAMLOnlyWorkflow = true;
                }
            }

            // update extension
            extension.UpdateRequest(sessionId, fullAssemblyName == null ? null : fullAssemblyName.FullName, workFlowFilePath, bXAMLOnlyWorkflow, localPath);

            // UpdateRequest has just written the strong name, file path, XAML flag and local flag
            // into the session's request. DeployWorkflowEnd reads them back from there instead of
            // receiving them again from the client.
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5060);

            // The list stays empty for a XAML-only workflow. The client then has no reference
            // assemblies to upload and may go straight to DeployWorkflowEnd.
            List<string> missingAssemblyRefs = new List<string>();

            // this temp assembly helps us get the assemblies referenced without tons of exceptions
            Dictionary<string, string> refAssemblyDictionary = new Dictionary<string, string>();
            // A XAML-only workflow is no assembly: it has no references to read.
            if (!bXAMLOnlyWorkflow)
            {
                // Create an AppDomain, set up as this one (Mono's service runner gives a new domain its own base otherwise)
                AppDomain deployWfAppDomain = AppDomain.CreateDomain("DeployWorkflowAppDomain", null, AppDomain.CurrentDomain.SetupInformation);

                // Get the full name of the AssemblyHelper DLL
                string assemblyHelperFullname = "AssemblyHelper, Version=1.0.0.0, Culture=neutral, PublicKeyToken=05286a06b159024b";
                // The workflow assembly and everything it references are loaded inside the child
                // domain through a proxy to AssemblyHelper. Unloading that domain in finally
                // releases them even when the helper throws, so this service's own domain never
                // keeps the deployed assembly loaded. Because the child copies this domain's setup
                // information, it can resolve the helper by the strong name given above.
                try
                {

                    // Create an instance of the AssemblyHelper inside the AppDomain
                    AssemblyHelper helper = (AssemblyHelper)deployWfAppDomain.CreateInstanceAndUnwrap(
                        assemblyHelperFullname,
                        typeof(AssemblyHelper).FullName
                        );

                    // Call the GetAllReferenceNames method to get the names of all the assemblies the deployed assembly references
                    refAssemblyDictionary = helper.GetAllReferenceAssemblyInfo(workFlowFilePath);
                }
                finally
                {
                    AppDomain.Unload(deployWfAppDomain);
                }
            }

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5061, refAssemblyDictionary.Count);

            // tracing in a separate loop
            foreach (KeyValuePair<string, string> kvp in refAssemblyDictionary)
            {
                // Unresolved references are traced in their own pass, before the pass below
                // collects them.
                if (kvp.Value == null)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5506,kvp.Key);
                }
            }

            foreach (KeyValuePair<string,string> kvp in refAssemblyDictionary)
            {
                // In the dictionary the helper returns, a null value marks a reference it could
                // not resolve. Only those names are sent back for upload.
                if (kvp.Value == null)
                {
                    // this reference assembly is not to be found in the GAC - need to return this one in the missing references...
                    missingAssemblyRefs.Add(kvp.Key); 
                }
            }

            foreach(string refAssemblyName in missingAssemblyRefs)
            {
                // Each missing name is registered with null bytes. AddToRefAssembly can then
                // append chunks under it, and PlaceRefAssemblies skips any name whose bytes never
                // arrived.
                extension.AddSessionRefAssembly(sessionId, refAssemblyName);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return new GetMissingRefAssembliesResponse(missingAssemblyRefs);
        }



        /// <summary>
        /// This is the last deploy call. It turns the session's request into one deployment record
        /// holding a single unscheduled schedule entry. It writes the uploaded reference assemblies
        /// to the cache directory, stores any rules and records the caller. It then registers the
        /// record with the data store, which fills in the IDs. Finally it removes the session and
        /// returns the completed record as a one-element array.
        /// </summary>
        public DeployWorkflowResponse DeployWorkflowEnd()
        {
            DeployWorkflowRequest request = null;
            Guid activityId = Guid.Empty;

            // find out if we're in test mode - OperationContext is null... 
            string sessionId = TEST_SESSION_ID;
            if (OperationContext.Current != null)
            {
                extension = OperationContext.Current.InstanceContext.Extensions.Find<AssemblyExtension>();
                sessionId = OperationContext.Current.SessionId;
            }

            if (extension != null)
            {
                activityId = extension.GetSessionActivityID(sessionId);
                Trace.CorrelationManager.ActivityId = activityId;

                // retrieve current request being build for this session id
                request = extension.GetSessionRequest(sessionId);
            }

            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            // populate some info in the deployment instance
            CTXWFDeploymentInstance deploymentInstance = new CTXWFDeploymentInstance();
            CTXWFDeploymentInstance[] retDepInstances = new CTXWFDeploymentInstance[1];

            // create a schedule object
            CTXWFScheduleInstance[] scheduleInstances = new CTXWFScheduleInstance[1];
            // The placeholder schedule gets a new job ID, and Scheduled and Disabled are both
            // false. This placeholder marks the workflow as deployed but not yet scheduled.
            CTXWFScheduleInstance schedule = new CTXWFScheduleInstance();
            scheduleInstances[0] = schedule;
            schedule.JobId = Guid.NewGuid();
            schedule.Scheduled = false;
            schedule.Disabled = false;
            deploymentInstance.ScheduledWorkflowInstance = scheduleInstances;

            AssemblyName fullAssemblyName = null;

            if (request == null)
            {
                // Without a stored request, the exception is thrown before the session is removed,
                // so the session's entries stay in the extension.
                ArgumentNullException exception = new ArgumentNullException();
                TraceHelper.TraceException(SourceNameConstants.RUNTIME,TraceEventType.Error,exception,1002);
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                throw exception;
            }

            // Only the first runtime of the request is used. Any other runtimes listed are ignored
            // here.
            deploymentInstance.WorkflowRuntime = request.WorkflowRuntime[0];
            // A XAML-only workflow has no assembly name: it is known by its workflow name.
            fullAssemblyName = request.XAMLOnlyWorkflow ? null : new AssemblyName(request.AssemblyStrongName);
            deploymentInstance.WorkflowStrongName = fullAssemblyName == null ? request.WorkflowName : fullAssemblyName.FullName;
            deploymentInstance.WorkflowPath = request.WorkflowFilePath;
            deploymentInstance.WorkflowName = request.WorkflowName;

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5062, deploymentInstance.WorkflowStrongName,deploymentInstance.WorkflowPath);

            // write ref assemblies to disk
            string refAssemblyPath = ConfigurationManager.AppSettings["AssemblyCacheDirectory"];
            // A missing or whitespace-only AssemblyCacheDirectory setting selects a fixed folder
            // under CommonApplicationData. Any other value is passed through
            // Helpers.GetDefaultPath.
            if (refAssemblyPath == null || refAssemblyPath.Trim().Length == 0)
            {
                refAssemblyPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Obrotro\\Workflow Studio\\Workflows\\WorkflowSupportFiles\\";
            }
            else
            {
                refAssemblyPath = Helpers.Helpers.GetDefaultPath(refAssemblyPath);
            }

            if (!Directory.Exists(refAssemblyPath))
            {
                // CreateDirectory also creates any missing parent folders, so a nested cache path
                // works on the first deployment.
                Directory.CreateDirectory(refAssemblyPath);
            }

            if (!refAssemblyPath.EndsWith(Path.DirectorySeparatorChar.ToString(),StringComparison.OrdinalIgnoreCase))
            {
                // PlaceRefAssemblies joins the directory, the file name and ".dll" with no
                // separator of its own. For example, "C:\Cache" becomes "C:\Cache\", so a
                // reference named "Helper, ..." lands in "C:\Cache\Helper.dll".
                refAssemblyPath = refAssemblyPath +  Path.DirectorySeparatorChar.ToString();
            }

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5063, refAssemblyPath);

            extension.PlaceRefAssemblies(sessionId, refAssemblyPath);

            // store the rules with a GUID so they can be found quickly
            Guid rulesGuid = Guid.NewGuid();
            // A XAML-only workflow's file is its XAML, not an assembly.
            if (request.XAMLOnlyWorkflow==true)
            {
                // For a XAML-only workflow the stored file is XAML. It moves to XAMLPath and
                // WorkflowPath is cleared. ScheduleWorkflow and RunScheduledWorkflow test
                // WorkflowPath first, so they then take their XAML branch.
                deploymentInstance.XAMLPath = deploymentInstance.WorkflowPath;
                deploymentInstance.WorkflowPath = "";
            }

            if (request.WorkflowRules != null)
            {
                // The rules are stored under a fresh GUID, and the storage service returns the
                // path saved as RulesPath. Without rules, RulesPath stays unset and no rules
                // reader is opened at start time.
                deploymentInstance.RulesPath = workflowStorageService.StoreWorkflowRules(request.WorkflowRules, request.WorkflowName, rulesGuid);
            }

            // get deployment caller identity and store it - SPN and SID
            deploymentInstance.DeployedBy_Name = CallerName;
            deploymentInstance.DeployedBy_SID = CallerSID;

            // The data store fills in the deployment ID and other fields through the ref
            // parameter. The session is removed afterwards, so the same WCF session can start
            // another deployment; AddSession would otherwise throw on the leftover key.
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5064);

            // send the deployed instance into the data store - it will fill in the GUID
            dataStoreService.RegisterDeployedWorkflow(ref deploymentInstance, request.LocalPath);

            // return the corrected deployed instance - we have the GUID and other fields filled in
            retDepInstances[0] = deploymentInstance;

            // now, remove the session associated up
            extension.RemoveSessionId(sessionId);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceEvent(SourceNameConstants.RUNTIME, TraceEventType.Stop, 1511, activityId);
            }
            else
            {
                TraceHelper.TraceEvent(SourceNameConstants.RUNTIME, TraceEventType.Stop, 1509);
            }

            return new DeployWorkflowResponse(retDepInstances);
        }

        /// <summary>
        /// A request with RunImmediately false registers the job and replaces its OS scheduled
        /// task, and the result names only the job. A request with RunImmediately true also looks
        /// up the deployment, builds XML readers for the workflow and its rules, and records the
        /// instance in the data store. It then starts the workflow through the internal
        /// communication service. Either way the caller's name and SID are passed to the data
        /// store's ScheduleWorkflow.
        /// </summary>
        public StartWorkflowResponse  ScheduleWorkflow(ScheduleWorkflowRequest scheduleWorkflowRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1512);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            GALRETIAWorkflowInstance[] startedWorkflows = new GALRETIAWorkflowInstance[1];
            GALRETIAWorkflowInstance startedWorkflow = null;
            string callerName = CallerName;
            string callerSID = CallerSID;

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5065, scheduleWorkflowRequest.WorkflowStrongName,scheduleWorkflowRequest.DeploymentInstanceId);

            // register workflow job with data store
            Guid dataStoreJobId = Guid.Empty;
            // The data store returns the job ID and, through the ref parameter, a deployment ID.
            // That deployment ID overwrites the request's DeploymentInstanceId, and the
            // immediate-run lookup below uses it.
            Guid jobId = dataStoreService.ScheduleWorkflow(scheduleWorkflowRequest, callerName, callerSID, ref dataStoreJobId);

            scheduleWorkflowRequest.DeploymentInstanceId = dataStoreJobId;

            if (scheduleWorkflowRequest.RunImmediately == false)
            {
                //
                // Deployment and scheduling operation
                //
            
                // remove old task in scheduled tasks
                Helpers.SchedHelper.Win10Scheduler.DeleteScheduledTask(myServiceName, jobId);

                if (scheduleWorkflowRequest.ScheduleInfoBytes != null && scheduleWorkflowRequest.ScheduleInfoBytes.Length > 0)
                {
                    // create new scheduled task in scheduler with new ID
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5066);
                    // The task is named by the job ID's string form. The job ID is also what
                    // RunScheduledWorkflow looks a deployment up by.
                    Helpers.SchedHelper.Win10Task task = new Helpers.SchedHelper.Win10Task(jobId.ToString());
                    task.ScheduleTask(myServiceName, jobId, scheduleWorkflowRequest.ScheduleInfoBytes);
                }

                // marked as a schedule operation...
                startedWorkflow = new GALRETIAWorkflowInstance();
            }
            else
            {
                // 
                // Execution operation
                //

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5067, scheduleWorkflowRequest.WorkflowStrongName, scheduleWorkflowRequest.DeploymentInstanceId);

                // create request to runtime for the workflow...
                GetDeployedWorkflowRequest getWorkflowRequest = new GetDeployedWorkflowRequest();
                DeployedWorkflowsInRuntime[] remoteRuntimes = new DeployedWorkflowsInRuntime[1];
                DeployedWorkflowsInRuntime remoteRuntime1 = new DeployedWorkflowsInRuntime();
                remoteRuntime1.WorkflowRuntime = scheduleWorkflowRequest.WorkflowRuntime[0];
                // The deployment ID is added to the lookup only when it is non-empty. Otherwise
                // the data store can match only on the strong name and workflow name set below.
                if (scheduleWorkflowRequest.DeploymentInstanceId != Guid.Empty)
                {
                    remoteRuntime1.DeployedWorkflowId = new Guid[1];
                    remoteRuntime1.DeployedWorkflowId[0] = scheduleWorkflowRequest.DeploymentInstanceId;
                }
                remoteRuntime1.WorkflowStrongName = new string[1];
                remoteRuntime1.WorkflowStrongName[0] = scheduleWorkflowRequest.WorkflowStrongName;
                remoteRuntime1.WorkflowName = new string[1];
                remoteRuntime1.WorkflowName[0] = scheduleWorkflowRequest.WorkflowName;
                remoteRuntimes[0] = remoteRuntime1;
                getWorkflowRequest.Workflows = remoteRuntimes;

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5068, scheduleWorkflowRequest.WorkflowStrongName, scheduleWorkflowRequest.DeploymentInstanceId);

                // request workflow assembly and XAML from data store
                GetDeployedWorkflowResponse getWorkflowResponse = dataStoreService.GetDeployedWorkflow(getWorkflowRequest,0);

                // A null response or a null instance array means nothing matched, for example a
                // valid ID whose assembly was undeployed. The start is refused after tracing the
                // workflow name.
                if (getWorkflowResponse == null ||
                    getWorkflowResponse.DeployedWorkflowInstance == null)
                {
                    // this message will catch the case of: GUID is right, but assembly was undeployed...
                    TraceHelper.TraceError(SourceNameConstants.RUNTIME, 4319, scheduleWorkflowRequest.WorkflowName);

                    throw new ApplicationException("Deployed workflow not found in the data store.");
                }

                XmlReader workflowReader = null;
                XmlReader rulesReader = null;

                // get the XAML/activity info 
                if (getWorkflowResponse.DeployedWorkflowInstance[0].RulesPath != null && getWorkflowResponse.DeployedWorkflowInstance[0].RulesPath.Length > 0)
                {
                    rulesReader = XmlReader.Create(new FileStream(getWorkflowResponse.DeployedWorkflowInstance[0].RulesPath,
                        FileMode.Open, FileAccess.Read));
                }

                // A non-empty WorkflowPath marks an assembly workflow. The runtime is given a
                // short XAML activation document, built from a resource template with the class
                // name, the namespace and the strong name filled in. For example,
                // "Sample.Flows.Approval" splits at its last dot into namespace "Sample.Flows" and
                // class "Approval". A name with no dot gives -1, and Substring(0, -1) throws, so
                // names must be namespace-qualified.
                if (getWorkflowResponse.DeployedWorkflowInstance[0].WorkflowPath != null && getWorkflowResponse.DeployedWorkflowInstance[0].WorkflowPath.Length > 0)
                {
                    // OOB workflow - create minimal XAML/assembly generate object here...
                    string XamlOnly = getWorkflowResponse.DeployedWorkflowInstance[0].WorkflowName;
                    int lastIndex = XamlOnly.LastIndexOf('.');
                    string nameSpace = XamlOnly.Substring(0, lastIndex);
                    string justClassName = XamlOnly.Substring(lastIndex + 1);
                    string dummyXamlForActivation = string.Format(CultureInfo.InvariantCulture, Resources.XamlForActivation,
                                                         justClassName, nameSpace, getWorkflowResponse.DeployedWorkflowInstance[0].WorkflowStrongName);

                    // setup XMLreader for dynamic workflow instance creation
                    workflowReader = XmlReader.Create(new StringReader(dummyXamlForActivation));
                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5507, dummyXamlForActivation);
                }
                else if (getWorkflowResponse.DeployedWorkflowInstance[0].XAMLPath != null && getWorkflowResponse.DeployedWorkflowInstance[0].XAMLPath.Length > 0)
                {
                    // normal XAML workflow...
                    workflowReader = XmlReader.Create(new FileStream(getWorkflowResponse.DeployedWorkflowInstance[0].XAMLPath,
                        FileMode.Open, FileAccess.Read));
                }

                // A caller may choose the instance ID. Only an empty ID is replaced with a new
                // GUID.
                if (scheduleWorkflowRequest.WorkflowInstanceId == Guid.Empty)
                {
                    scheduleWorkflowRequest.WorkflowInstanceId = Guid.NewGuid();
                }

                // add workflow instance ID to the data store here so it can get used when constructing the tracking profile
                dataStoreService.AddWorkflowInstance(jobId, scheduleWorkflowRequest.WorkflowInstanceId, scheduleWorkflowRequest.ParentInstanceId);

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5069, getWorkflowResponse.DeployedWorkflowInstance[0].WorkflowName,scheduleWorkflowRequest.WorkflowInstanceId);

                // trace out the parameters, if available
                if (scheduleWorkflowRequest.WorkflowParameterDictionary != null)
                {
                    foreach (KeyValuePair<string, object> kvp in scheduleWorkflowRequest.WorkflowParameterDictionary.ObjectDictionary)
                    {
                        TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,5508,kvp.Key,kvp.Value.ToString());
                    }
                }

                // The instance is started from the XML readers. The returned object is then given
                // its runtime and job ID below so the caller can track it.
                startedWorkflow = internalCommService.StartWorkflow(workflowReader, rulesReader,
                    scheduleWorkflowRequest.WorkflowInstanceId, scheduleWorkflowRequest.WorkflowParameterDictionary);
            }

            // return workflow instance IDs here
            startedWorkflow.WorkflowRuntime = scheduleWorkflowRequest.WorkflowRuntime[0];
            startedWorkflow.JobId = jobId;
            startedWorkflows[0] = startedWorkflow;

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1512);

            return new StartWorkflowResponse(startedWorkflows);
        }

        /// <summary>
        /// This call runs one occurrence of a scheduled job. The deployment is found by job ID
        /// alone, and each run gets a new instance ID recorded with no parent. The run's parameters
        /// come from the deployment's first scheduled entry. Unlike ScheduleWorkflow, it neither
        /// logs a caller nor creates anything in the scheduler.
        /// </summary>
        public StartWorkflowResponse RunScheduledWorkflow(RunScheduledWorkflowRequest scheduleRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME,1557);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            InitializeWorkflowEnvironment();

            // create request to runtime for the workflow...
            GetDeployedWorkflowRequest getWorkflowRequest = new GetDeployedWorkflowRequest();
            DeployedWorkflowsInRuntime[] remoteRuntimes = new DeployedWorkflowsInRuntime[1];
            DeployedWorkflowsInRuntime remoteRuntime1 = new DeployedWorkflowsInRuntime();
            remoteRuntime1.WorkflowRuntime = scheduleRequest.WorkflowRuntime[0];
            // An empty job ID leaves the lookup with only the runtime to match on.
            if (scheduleRequest.JobId != Guid.Empty)
            {
                remoteRuntime1.JobId = new Guid[1];
                remoteRuntime1.JobId[0] = scheduleRequest.JobId;
            }

            remoteRuntimes[0] = remoteRuntime1;
            getWorkflowRequest.Workflows = remoteRuntimes;

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5068, "", scheduleRequest.JobId);

            // request workflow assembly and XAML from data store
            GetDeployedWorkflowResponse getWorkflowResponse = dataStoreService.GetDeployedWorkflow(getWorkflowRequest,0);

            // get the workflow reader info 
            XmlReader workflowReader = null;
            // This is the same choice as in ScheduleWorkflow: a non-empty WorkflowPath gets a
            // generated activation XAML, and otherwise the stored XAML file is read.
            if (getWorkflowResponse.DeployedWorkflowInstance[0].WorkflowPath != null && getWorkflowResponse.DeployedWorkflowInstance[0].WorkflowPath.Length > 0)
            {
                // OOB workflow - create minimal XAML/assembly generate object here...
                string XamlOnly = getWorkflowResponse.DeployedWorkflowInstance[0].WorkflowName;
                int lastIndex = XamlOnly.LastIndexOf('.');
                string nameSpace = XamlOnly.Substring(0, lastIndex);
                string justClassName = XamlOnly.Substring(lastIndex+1);
                string dummyXamlForActivation = string.Format(CultureInfo.InvariantCulture, Resources.XamlForActivation,
                                                     justClassName, nameSpace, getWorkflowResponse.DeployedWorkflowInstance[0].WorkflowStrongName);

                // setup XMLreader for dynamic workflow instance creation
                workflowReader = XmlReader.Create(new StringReader(dummyXamlForActivation));
                TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5507,dummyXamlForActivation);
            }
            else if (getWorkflowResponse.DeployedWorkflowInstance[0].XAMLPath != null && getWorkflowResponse.DeployedWorkflowInstance[0].XAMLPath.Length > 0)
            {
                // normal XAML workflow...
                workflowReader = XmlReader.Create(new FileStream(getWorkflowResponse.DeployedWorkflowInstance[0].XAMLPath,
                    FileMode.Open, FileAccess.Read));
            }

            XmlReader rulesReader = null;
            // get the rule info    
            if (getWorkflowResponse.DeployedWorkflowInstance[0].RulesPath != null && getWorkflowResponse.DeployedWorkflowInstance[0].RulesPath.Length > 0)
            {
                rulesReader = XmlReader.Create(new FileStream(getWorkflowResponse.DeployedWorkflowInstance[0].RulesPath,
                    FileMode.Open, FileAccess.Read));
            }

            // Every run gets its own instance ID, and it is recorded before the start so the
            // tracking profile can resolve its job. The parent is recorded as Guid.Empty.
            Guid workflow_id = Guid.NewGuid();
            // add workflow instance ID to the data store here so it can get used when constructing the tracking profile
            dataStoreService.AddWorkflowInstance(scheduleRequest.JobId, workflow_id, Guid.Empty);

            // get the parameters for this scheduled run
            StringObjectDictionary runParameters = null;
            // When the deployment has no scheduled entry, runParameters stays null and the
            // workflow starts without parameters.
            if (getWorkflowResponse.DeployedWorkflowInstance[0].ScheduledWorkflowInstance != null && 
                getWorkflowResponse.DeployedWorkflowInstance[0].ScheduledWorkflowInstance.Length > 0)
            {
                runParameters = getWorkflowResponse.DeployedWorkflowInstance[0].ScheduledWorkflowInstance[0].WorkflowParameterDictionary;
            }

            GALRETIAWorkflowInstance[] startedWorkflows = new GALRETIAWorkflowInstance[1];
            GALRETIAWorkflowInstance startedWorkflow = internalCommService.StartWorkflow(workflowReader,
                rulesReader, workflow_id, runParameters);
            startedWorkflow.WorkflowRuntime = scheduleRequest.WorkflowRuntime[0];
            startedWorkflows[0] = startedWorkflow;

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1557);

            return new StartWorkflowResponse(startedWorkflows);
        }

        /// <summary>
        /// The data store drops the registration and returns the file paths that belonged to it.
        /// Each path is then deleted through the storage service, in that order, so the files go
        /// only after the data store has let go of them.
        /// </summary>
        public void UndeployWorkflow(UndeployWorkflowRequest undeployWorkflowRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1573);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();
            string callerName = CallerName;
            string callerSID = CallerSID;

            // remove the workflow from the runtime store and get the paths where the data resides to remove it...
            List<string> undeployedWorkflows =
                dataStoreService.UnregisterDeployedWorkflow(undeployWorkflowRequest,callerName,callerSID);

            // remove each workflow from the file system
            foreach (string workflowPath in undeployedWorkflows)
            {
                workflowStorageService.RemoveWorkflow(workflowPath);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1573);
        }

        /// <summary>
        /// The data store removes the schedule and fills scheduledTaskList with the job IDs whose
        /// OS tasks must also go, and each of those tasks is then deleted. With RevokeIfLastJob,
        /// every returned deployment left with no scheduled entries is also undeployed. The
        /// response is then trimmed to the deployments that remain.
        /// </summary>
        public DeployWorkflowResponse RemoveWorkflowSchedule(RemoveWorkflowScheduleRequest scheduleRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME,1558);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();
            string callerName = CallerName;
            string callerSID = CallerSID;

            // create the job ID list to remove scheduled tasks
            List<Guid> scheduledTaskList = new List<Guid>();

            // remove the schedule in question from the data store
            DeployWorkflowResponse dwr = dataStoreService.UnScheduleWorkflow(scheduleRequest, callerName, callerSID,ref scheduledTaskList);

            // remove all the scheduled tasks from the Win10 scheduler
            foreach (Guid scheduledId in scheduledTaskList)
            {
                // Tasks are deleted under the service name of the request's first runtime, not
                // under myServiceName, so that runtime must be the one that created them.
                Helpers.SchedHelper.Win10Scheduler.DeleteScheduledTask(scheduleRequest.WorkflowRuntime[0].ServiceName, scheduledId);
            }

            // this flag means we're doing an undeploy "all at once" operation 
            // get just the deployment instances and the runtime to undeploy...
            if (scheduleRequest.RevokeIfLastJob == true && dwr != null && dwr.WFDeployment != null && dwr.WFDeployment.Length > 0)
            {
                List<Guid> undeployedWFGuids = new List<Guid>();

                // go over each one and undeploy
                // some of the undeploy calls might fail due to multiple threads asking for the same information
                //
                foreach (CTXWFDeploymentInstance deploymentInstance in dwr.WFDeployment)
                {
                    // if there are no scheduled jobs, then undeploy; otherwise...
                    if (!(deploymentInstance.ScheduledWorkflowInstance != null && deploymentInstance.ScheduledWorkflowInstance.Length > 0))

                    {
                        // undeploy call - there's no more jobs, so just the deployment instance, not the job, is required
                        UndeployWorkflowRequest uwr = new UndeployWorkflowRequest();
                        uwr.DeploymentInstanceId = deploymentInstance.DeploymentInstanceId;
                        undeployedWFGuids.Add(deploymentInstance.DeploymentInstanceId);
                        uwr.WorkflowRuntime = scheduleRequest.WorkflowRuntime;
                        // Undeploying goes through the public UndeployWorkflow in the same
                        // process. It repeats that method's tracing, and its
                        // InitializeWorkflowEnvironment call does nothing after the first.
                        UndeployWorkflow(uwr);
                    }
                }

                // see if we need to modify the deployment instance array before sending it back to the client
                // if the counts are the same, then it means all the deployment instances were removed, so set the 
                // deployment instance to null and return that...
                //
                // if not, then set up a new array without the removed deployment instances
                //
                if (dwr.WFDeployment.Length == undeployedWFGuids.Count)
                {
                    // All deployments were undeployed, so null is returned. For example, 3
                    // returned deployments with 3 undeployed gives nothing left to report.
                    dwr = null;
                }
                else if (undeployedWFGuids.Count > 0)
                {
                    // Some deployments remain, and they are copied into a shorter array in their
                    // original order. For example, 3 deployments with 1 undeployed gives an array
                    // of 2. If none was undeployed, dwr is returned unchanged.
                    CTXWFDeploymentInstance[] retDepInstances = new CTXWFDeploymentInstance[dwr.WFDeployment.Length - undeployedWFGuids.Count];
                    int i = 0;
                    foreach (CTXWFDeploymentInstance deploymentInstance in dwr.WFDeployment)
                    {
                        if (undeployedWFGuids.Contains(deploymentInstance.DeploymentInstanceId) == false)
                        {
                            retDepInstances[i] = deploymentInstance;
                            i++;
                        }
                    }
                    dwr.WFDeployment = retDepInstances;
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME,1558);

            // send back what remains that's not been removed
            return dwr;
        }

        /// <summary>
        /// The data store records the enabled or disabled state and returns the affected job IDs.
        /// Each of those OS tasks is then disabled or enabled to match Disable, under the service
        /// name of the request's first runtime. A null list leaves the scheduler untouched.
        /// </summary>
        public void EnableWorkflowSchedule(EnableWorkflowScheduleRequest enableRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1575);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();
            string callerName = CallerName;
            string callerSID = CallerSID;

           List<Guid> scheduledTaskList = dataStoreService.EnableWorkflowSchedule(enableRequest, callerName, callerSID);

            if (scheduledTaskList != null && enableRequest!=null)
            {
                foreach (Guid scheduledId in scheduledTaskList)
                {
                    if (enableRequest.Disable==true)
                    {
                        Helpers.SchedHelper.Win10Scheduler.DisableScheduledTask(enableRequest.WorkflowRuntime[0].ServiceName, scheduledId);
                    }
                    else
                    {
                        Helpers.SchedHelper.Win10Scheduler.EnableScheduledTask(enableRequest.WorkflowRuntime[0].ServiceName, scheduledId);
                    }
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1575);
        }

        public GetRunningWFCountResponse GetRunningWorkflowCount()
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1559);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // The count comes straight from the internal communication service for this runtime.
            // Nothing is cached, so each call gives the current value.
            int wfCount = internalCommService.GetRunningWFCount(); 
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME,5034,wfCount);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1559);

            return new GetRunningWFCountResponse(wfCount);
        }

        public void CleanUpRuntime()
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1572);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // esp. called before service is uninstalled - clean up the data that's in the cache...
            if (myServiceID == -1)
            {
                workflowStorageService.CleanUpRuntime();
            }

            dataStoreService.CleanUpRuntime();

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1572);
        }

        public StopWorkflowResponse StopWorkflow(StopWorkflowRequest stopWorkflowRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1560);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
            
            if (OperationContext.Current!=null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // Terminate ends each instance with the request's message. Otherwise each instance is
            // aborted. The response returns the request's own instance list; it does not confirm
            // the outcome of each stop.
            if (stopWorkflowRequest.Terminate==true)
            {
                foreach(GALRETIAWorkflowInstance wfinstance in stopWorkflowRequest.WorkflowInstance)
                {
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5012, "Terminating", wfinstance.WorkflowInstanceId);

                    internalCommService.TerminateWorkflow(wfinstance.WorkflowInstanceId, stopWorkflowRequest.TerminateMessage);
                }
            }
            else
            {
                foreach(GALRETIAWorkflowInstance wfinstance in stopWorkflowRequest.WorkflowInstance)
                {
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5012, "Aborting", wfinstance.WorkflowInstanceId);

                    internalCommService.AbortWorkflow(wfinstance.WorkflowInstanceId);
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1560);
            return new StopWorkflowResponse(stopWorkflowRequest.WorkflowInstance);
        }

        public SuspendWorkflowResponse SuspendWorkflow(SuspendWorkflowRequest suspendWorkflowRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1561);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current!=null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // Each listed instance is suspended with the same message. As with StopWorkflow and
            // ResumeWorkflow, the reply echoes the input list.
            foreach(GALRETIAWorkflowInstance wfinstance in suspendWorkflowRequest.WorkflowInstance)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5013, wfinstance.WorkflowInstanceId, suspendWorkflowRequest.SuspendMessage);

                internalCommService.SuspendWorkflow(wfinstance.WorkflowInstanceId, suspendWorkflowRequest.SuspendMessage);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1561);
            return new SuspendWorkflowResponse(suspendWorkflowRequest.WorkflowInstance);
        }

        public ResumeWorkflowResponse ResumeWorkflow(ResumeWorkflowRequest resumeWorkflowRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1562);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            foreach(GALRETIAWorkflowInstance wfinstance in resumeWorkflowRequest.WorkflowInstance)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5012,"Resuming",wfinstance.WorkflowInstanceId);

                internalCommService.ResumeWorkflow(wfinstance.WorkflowInstanceId);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1562);

            return new ResumeWorkflowResponse(resumeWorkflowRequest.WorkflowInstance);
        }

        /// <summary>
        /// The method fills in job data on tracking instances before they go to the client. Each
        /// instance with a non-empty ID gets its job ID and invoking instance ID from the data
        /// store. When a job is found, the SourceJobId of every event is cleared, so the job ID is
        /// carried once on the instance instead of on each event.
        /// </summary>
        void AddJobInfoToTrackingWorkflowInstance(GALRETIATrackingWorkflowInstance[] trackingInstances)
        {
            if (trackingInstances == null || trackingInstances.Length == 0)
            {
                return;
            }

            Guid invokingWfId;
            foreach(GALRETIATrackingWorkflowInstance trackingInstance in trackingInstances)
            {
                if (trackingInstance.WorkflowInstanceId != Guid.Empty)
                {
                    // sometimes, tracking data was requested without actually requesting jobs, schedules etc. in the same call...
                    // in that case, the jobId doesn't get set
                    
                    // hopefully, the request for the data store is fast...
                    Guid jobId = Guid.Empty;

                    // The out parameter sets invokingWfId on every pass, so the assignment below
                    // never reads a value left from an earlier instance.
                    jobId = dataStoreService.GetWorkflowInstanceJobData(trackingInstance.WorkflowInstanceId, out invokingWfId);

                    if (jobId != Guid.Empty)
                    {
                        trackingInstance.JobId = jobId;

                        if (trackingInstance.WorkflowEvents != null)
                        {
                            foreach(WorkflowEventNotificationRecord rec in trackingInstance.WorkflowEvents)
                            {
                                rec.SourceJobId = Guid.Empty;
                            }
                        }

                        if (trackingInstance.ActivityEvents != null)
                        {
                            foreach (ActivityEventNotificationRecord actRec in trackingInstance.ActivityEvents)
                            {
                                actRec.SourceJobId = Guid.Empty;
                            }
                        }
                    }

                    trackingInstance.InvokingWorkflowInstanceId = invokingWfId;
                }
            }
        }

        /// <summary>
        /// The method first gathers every instance ID to fetch, either given directly or expanded
        /// from job IDs (optionally with child jobs), into one dictionary. It then asks the runtime
        /// for them through a single request. If the copied result fits the client's message size
        /// it is returned whole. Otherwise it is cached under a new client GUID and the first slice
        /// is returned, which may be a trimmed part of one large instance.
        /// </summary>
        public GetWorkflowResponse GetWorkflow(GetWorkflowRequest getWorkflowRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1563);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // maintain a dictionary of the actual IDs to be retrieved from the data store - this acts as the "master 
            // list" of IDs to retrive from the data store, instead of just passing long lists of GUIDs around that
            // get changed between the WCF service calls... There's no need for a sorted list, as the original order
            // is well maintained in the tables of the SQL store...
            Dictionary<Guid, Guid> allWorkflowIds = new Dictionary<Guid, Guid>();
            GALRETIAWorkflowRuntime returnedRuntime = null;

            // walk through the entire list of input workflows, tracking the jobs and workflow IDs into the 
            // complete list of IDs to get data for from the data store
            foreach (WorkflowsInRuntime workflowInRuntime in getWorkflowRequest.Workflows)
            {
                // Only the first entry's runtime is kept. The rebuilt request below sends every
                // collected ID under that one runtime.
                if (returnedRuntime == null)
                {
                    returnedRuntime = workflowInRuntime.WorkflowRuntime;
                }

                // find all the actual workflow instance IDs to get data from the data store...

                // start with the "instance ID" requested items list, if any exist...
                if (workflowInRuntime.WorkflowInstanceIds != null)
                {
                    foreach (Guid workflowInstanceId in workflowInRuntime.WorkflowInstanceIds)
                    {
                        // there should be just one entry in the shared data store table for each instance ID, so there's
                        // no need to check for existing keys...
                        Guid invokingWfId;
                        // Each instance ID is stored with its job ID. Because the dictionary uses
                        // Add, an instance ID listed twice, or also reached through one of the job
                        // IDs, throws ArgumentException.
                        Guid jobId = dataStoreService.GetWorkflowInstanceJobData(workflowInstanceId, out invokingWfId);

                        // enter this instance ID (and its associated job ID here) - we need to hang onto the job ID to 
                        // get proper tracking profile treatment later in the workflow service...
                        allWorkflowIds.Add(workflowInstanceId, jobId);
                    }
                }

                // go over the job IDs in the request - get all the workflow instances associated with it, and put them
                // on the "master" data store list to get from the data store...
                if (workflowInRuntime.JobIds != null)
                {
                    foreach (Guid jobId in workflowInRuntime.JobIds)
                    {
                        // Every instance of the job, and of its child jobs when IncludeChildJobs
                        // is set, is added with its own job ID. The same duplicate rule applies.
                        Dictionary<Guid, Guid> wfInstanceIds = dataStoreService.GetWorkflowJobAndChildren(jobId, getWorkflowRequest.IncludeChildJobs);

                        // enter each workflow instance's job ID into "master" data store ID list...
                        foreach (KeyValuePair<Guid, Guid> keyValuePair in wfInstanceIds)
                        {
                            allWorkflowIds.Add(keyValuePair.Key, keyValuePair.Value);
                        }
                    } 
                }
            }

            // If the first entry asked for jobs and nothing came back, the jobs have no instances,
            // and null is returned. A request that listed no instance IDs and no job IDs goes on
            // with an empty ID array.
            if (allWorkflowIds.Count == 0 &&
                getWorkflowRequest.Workflows[0].JobIds != null && getWorkflowRequest.Workflows[0].JobIds.Length > 0)
            {
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1563);
                return null;
            }

            List<WorkflowsInRuntime> wfInRuntimeList = new List<WorkflowsInRuntime>();
            WorkflowsInRuntime wfInRuntime = new WorkflowsInRuntime();
            wfInRuntime.WorkflowRuntime = returnedRuntime;

            // the returned workflow runtime should've been set above during the iteration of the workflow info...
            wfInRuntimeList.Add(wfInRuntime);

            // The array order follows the dictionary's enumeration. The caller's request object is
            // then changed, with its Workflows replaced by this single entry.
            wfInRuntime.WorkflowInstanceIds = new Guid[allWorkflowIds.Count];
            int arrayIndex = 0;
            foreach (KeyValuePair<Guid, Guid> keyvaluePair in allWorkflowIds)
            {
                wfInRuntime.WorkflowInstanceIds[arrayIndex] = keyvaluePair.Key;
                arrayIndex++;
            }
            getWorkflowRequest.Workflows = wfInRuntimeList.ToArray();

            // data--->client
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5014);
            GetWorkflowResponse originalResponse = internalCommService.GetWorkflow(getWorkflowRequest);
            // The runtime's response is copied, so the paging below never changes the object the
            // runtime returned. A null response stays null and ends the call.
            GetWorkflowResponse orgResponse = CopyGetWorkflowResponse(originalResponse);
            if (orgResponse == null)
            {
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1563);
                return null;
            }

            if (getWorkflowRequest.MaxClientMessageSize <= 0)
            {
                // A zero or negative size from the client is replaced with 65536 bytes. Every size
                // test below compares against this value.
                getWorkflowRequest.MaxClientMessageSize = 65536;
            }

            // Size is the byte length of the response serialized by DataContractSerializer, which
            // is an estimate of the message body only. If the whole response fits, it goes back in
            // one piece with no cache entry.
            if (GetRecordSize(typeof(GetWorkflowResponse), orgResponse) <= getWorkflowRequest.MaxClientMessageSize)
            {
                // get tracking workflow's JobId field by interrogating runtime data store
                AddJobInfoToTrackingWorkflowInstance(orgResponse.TrackingWorkflowInstance);

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5015,orgResponse.TrackingWorkflowInstance.Length);
                
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1563);
                return orgResponse;// return the response received from the workflow runtime
            }

            // save a copy of the full reply from the workflow.. for later use
            // as this is called on a service-wide level, only have one copy of the saved info
            // current code picks a similar GUID for pulling the data...
            // and then cleans the data up after it's truly gone...
            Guid clientID = Guid.NewGuid();
            // A second copy is cached because orgResponse is about to be trimmed:
            // BuildPartialRecord replaces the event arrays on the instance it is given. The cached
            // copy holds separate instance objects, so it keeps every event for later
            // GetNextWorkflows calls.
            allWorkflowsDict.Add(clientID, CopyGetWorkflowResponse(orgResponse));

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5017,clientID);

            List<GALRETIATrackingWorkflowInstance> trackingInstanceList = new List<GALRETIATrackingWorkflowInstance>();
            // iteratively increase the list of tracking profiles until the max client message size
            // is reached, or there are no more tracking instances

            long currentSize = 0;
            // Records are added while their running total stays within the limit, and the first
            // record that would overflow ends the slice. For example, with a 65536 limit and sizes
            // 30000, 30000 and 10000, the first two fit (60000) and the third would make 70000.
            // The sum covers each record on its own, without the wrapper.
            for (int i = 0; currentSize <= getWorkflowRequest.MaxClientMessageSize && i < orgResponse.TrackingWorkflowInstance.Length; i++)
            {
                currentSize += GetRecordSize(typeof(GALRETIATrackingWorkflowInstance), orgResponse.TrackingWorkflowInstance[i]);
                if (currentSize <= getWorkflowRequest.MaxClientMessageSize)
                {
                    trackingInstanceList.Add(orgResponse.TrackingWorkflowInstance[i]);
                }
            }

            GALRETIATrackingWorkflowInstance[] retTrackingInstance = null;
            bool moreBytes = false;
            WorkflowIndexes indexes;
            if (trackingInstanceList.Count > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5016,0,trackingInstanceList.Count - 1,clientID);
                // recordIndex holds the last record sent, and -1 on each event index means no
                // record is partly sent. For example, 2 records sent gives recordIndex 1, and the
                // next call resumes at record 2. If every record fit, the next call finds
                // recordIndex at the last record and returns null.
                indexes = new WorkflowIndexes(trackingInstanceList.Count - 1, -1, -1, -1,getWorkflowRequest.MaxClientMessageSize);
                workflowIndexDict.Add(clientID, indexes);
                retTrackingInstance = trackingInstanceList.ToArray();
            }
            else
            {
                // unable to fit even one tracking profile instance into the maxmessagesize...
                // set up the indexes to know how to step through this full tracking profile instance
                moreBytes = true;
                // Even the first record alone exceeds the limit. BuildPartialRecord cuts it down
                // to the events that fit and moves the event indexes forward, and MoreOfAnInstance
                // tells the client that more of this instance follows.
                retTrackingInstance = new GALRETIATrackingWorkflowInstance[1];
                indexes = new WorkflowIndexes(0, -1, -1, -1, getWorkflowRequest.MaxClientMessageSize);
                // This returns false when the record is null or its bare fields alone reach the
                // limit. No piece can be sent then, so the call gives null.
                if (BuildPartialRecord(ref orgResponse.TrackingWorkflowInstance[0],ref indexes) == false)
                {
                    // the message size is too small to even fit the basic tracking profile instance
                    // won't be able to report this one, and others in the list
                    TraceHelper.TraceError(SourceNameConstants.RUNTIME,4335,getWorkflowRequest.MaxClientMessageSize);
                    TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                    TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1563);
                    return null;
                }

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5106, 0, clientID);
                retTrackingInstance[0] = orgResponse.TrackingWorkflowInstance[0];
                workflowIndexDict.Add(clientID, indexes);
            }

            // get tracking profile instance JobId fields
            AddJobInfoToTrackingWorkflowInstance(retTrackingInstance);

            GetWorkflowResponse ret = new GetWorkflowResponse(retTrackingInstance);
            ret.ClientID = clientID;
            // MoreInstances is always true on the paged path. The client keeps calling
            // GetNextWorkflows with this ClientID until a call returns null or clears the flag.
            ret.MoreInstances = true;
            ret.MoreOfAnInstance = moreBytes;

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return ret;
        }

        /// <summary>
        /// This call resumes the paging started by GetWorkflow for a ClientID. Each call works on a
        /// fresh copy of the cached full response, so trimming a record never alters the cache.
        /// Either it continues a record that is partly sent or it starts a new batch after the last
        /// record sent. It then saves the advanced cursor or, after the final piece, removes both
        /// cache entries.
        /// </summary>
        public GetWorkflowResponse GetNextWorkflows(GetNextWorkflowsRequest request)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            if (request == null)
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"a null input request parameter");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1563);
                return null;
            }

            Guid useClientID = request.ClientID;
            GetWorkflowResponse response;
            if (!allWorkflowsDict.TryGetValue(useClientID, out response))
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"not finding client ID" + useClientID + "in the response dictionary");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1563);
                return null;
            }

            WorkflowIndexes wfIndexes;
            if (!workflowIndexDict.TryGetValue(useClientID, out wfIndexes))
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"not finding client ID" + useClientID + "in the index dictionary");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1563);
                return null;
            }

            // make a copy of the working list so we can modify it...
            GetWorkflowResponse copyResponse = CopyGetWorkflowResponse(response);

            // Paging is finished when the last record has been sent and no record is partly sent.
            // This case returns null rather than an empty response.
            if ( wfIndexes.recordIndex == copyResponse.TrackingWorkflowInstance.Length - 1 &&
                wfIndexes.workflowEventIndex == -1 && wfIndexes.userEventIndex == -1 && wfIndexes.activityEventIndex == -1)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5018,"having no more tracking workflow instances to return");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1563);
                return null;
            }
            // remainingRecords counts the current record as well, and the value is used only for
            // tracing.
            int remainingRecords = copyResponse.TrackingWorkflowInstance.Length - wfIndexes.recordIndex;

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME,5019,remainingRecords,useClientID);

            // build the ret tracking instance, and update the index saved for this client ID
            GALRETIATrackingWorkflowInstance[] retTrackingInstance = null;
            // If any event index is not -1, a record is partly sent. That record's next piece is
            // built at the same recordIndex, and recordIndex does not move until all of its events
            // are out.
            bool moreBytes = false;

            // is this a request to get a partial tty that's too big for one GetNextWorkflows request?
            // then give them the next "partial" piece...
            if (wfIndexes.workflowEventIndex != -1 || wfIndexes.userEventIndex != -1 || wfIndexes.activityEventIndex != -1)
            {
                // don't increment the record index until all possible event entries are returned...

                // build up the partial record
                if (BuildPartialRecord(ref copyResponse.TrackingWorkflowInstance[wfIndexes.recordIndex],
                    ref wfIndexes) == false)
                {
                    TraceHelper.TraceError(SourceNameConstants.RUNTIME,4335, wfIndexes.maxMessageSize);
                    TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                    TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1563);
                    return null;
                }

                // BuildPartialRecord resets all three indexes to -1 once the record's last
                // activity event is placed. In that case this piece completes the record, and the
                // next call goes on to the following record.
                if (wfIndexes.workflowEventIndex != -1 || wfIndexes.userEventIndex != -1 || wfIndexes.activityEventIndex != -1)
                {
                    moreBytes = true;
                }
                else
                {
                    moreBytes = false;
                }

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5107,wfIndexes.recordIndex,useClientID);

                retTrackingInstance = new GALRETIATrackingWorkflowInstance[1];
                retTrackingInstance[0] = copyResponse.TrackingWorkflowInstance[wfIndexes.recordIndex];

            }
            else
            {
                // no, just need a whole set of records... have more than one left to return...
                wfIndexes.recordIndex = wfIndexes.recordIndex + 1;
                // recordIndex was moved just above from the last record sent to the first unsent
                // one. The batch is filled with the same greedy rule as in GetWorkflow.
                List<GALRETIATrackingWorkflowInstance> trackingInstanceList = new List<GALRETIATrackingWorkflowInstance>();
                // iteratively increase the list of tracking profiles until the max client message size
                // is reached, or there are no more tracking instances

                long currentSize = 0;
                for (int i = wfIndexes.recordIndex; currentSize <= wfIndexes.maxMessageSize && i < copyResponse.TrackingWorkflowInstance.Length; i++)
                {
                    currentSize += GetRecordSize(typeof(GALRETIATrackingWorkflowInstance), copyResponse.TrackingWorkflowInstance[i]);
                    if (currentSize <= wfIndexes.maxMessageSize)
                    {
                        trackingInstanceList.Add(copyResponse.TrackingWorkflowInstance[i]);
                    }
                }

                if (trackingInstanceList.Count > 0)
                {
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5016, wfIndexes.recordIndex,wfIndexes.recordIndex + trackingInstanceList.Count - 1,useClientID);
                    // recordIndex moves to the last record included. For example, a batch starting
                    // at 3 with 4 records that fit covers records 3 to 6, and recordIndex becomes
                    // 6.
                    wfIndexes.recordIndex = wfIndexes.recordIndex + (trackingInstanceList.Count - 1);
                    retTrackingInstance = trackingInstanceList.ToArray();
                    moreBytes = false;
                }
                else
                {
                    // Not even the next record fits by itself, so it is sent in pieces. Its event
                    // indexes start from -1, because completing the previous record reset them.
                    moreBytes = true;
                    retTrackingInstance = new GALRETIATrackingWorkflowInstance[1];

                    // build up the partial record
                    if (BuildPartialRecord(ref copyResponse.TrackingWorkflowInstance[wfIndexes.recordIndex],
                        ref wfIndexes) == false)
                    {
                        TraceHelper.TraceError(SourceNameConstants.RUNTIME,4335, wfIndexes.maxMessageSize);
                        TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                        TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1563);
                        return null;
                    }

                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5106, wfIndexes.recordIndex,useClientID);

                    retTrackingInstance[0] = copyResponse.TrackingWorkflowInstance[wfIndexes.recordIndex];
                }
            }

            GetWorkflowResponse ret = new GetWorkflowResponse(retTrackingInstance);
            ret.ClientID = useClientID;

            // return job info for tracking workflow instance - check dataStore...
            AddJobInfoToTrackingWorkflowInstance(ret.TrackingWorkflowInstance);

            // update/remove list of outstanding requests
            if (wfIndexes.recordIndex != copyResponse.TrackingWorkflowInstance.Length - 1 ||
                wfIndexes.workflowEventIndex != -1 || wfIndexes.userEventIndex != -1 || wfIndexes.activityEventIndex != -1)
            {   // add more to a ret?
                // WorkflowIndexes is a struct, so wfIndexes is a copy taken from TryGetValue.
                // Without this write-back, the advanced cursor would be lost and the next call
                // would send the same slice again.
                workflowIndexDict[useClientID] = wfIndexes;
                ret.MoreInstances = true;
                ret.MoreOfAnInstance = moreBytes;
            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5020, useClientID);
                // The final piece has been sent, so both entries for this ClientID are removed. A
                // later call with the same ID finds nothing and returns null.
                allWorkflowsDict.Remove(useClientID);
                workflowIndexDict.Remove(useClientID);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return ret;
        }

        
        /// <summary>
        /// The data store returns every deployed workflow that matches the request. If there are
        /// none, or the whole response fits the limit, it goes back directly. Otherwise the
        /// response is cached under a new client GUID, and the first slice goes back with
        /// MoreInstances set for GetNextDeployedWorkflows to continue.
        /// </summary>
        public GetDeployedWorkflowResponse GetDeployedWorkflow(GetDeployedWorkflowRequest getDeployedWorkflowRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1564);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current!=null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5070);
 
            // get all the deployed workflows - and update the data store to reflect their IDs
            GetDeployedWorkflowResponse allDeployedWorkflows = 
                dataStoreService.GetDeployedWorkflow(getDeployedWorkflowRequest,0/* get all workflows */);

            if (getDeployedWorkflowRequest.MaxClientMessageSize <= 0)
            {
                getDeployedWorkflowRequest.MaxClientMessageSize = 65536;
            }

            // A null instance array is checked before sizing and counts as fitting, so an empty
            // result never reaches the paging loop.
            if (allDeployedWorkflows.DeployedWorkflowInstance == null ||
                GetRecordSize(typeof(GetDeployedWorkflowResponse), allDeployedWorkflows) <= getDeployedWorkflowRequest.MaxClientMessageSize)
            {
                int numRetReturns = 0;
                if (allDeployedWorkflows.DeployedWorkflowInstance != null)
                {
                    numRetReturns = allDeployedWorkflows.DeployedWorkflowInstance.Length;
                }

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5071,numRetReturns);

                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1564);
                return allDeployedWorkflows;
            }

            // save a copy of the full reply from the workflow.. for later use
            // as this is called on a service-wide level, only have one copy of the saved info
            // current code picks a similar GUID for pulling the data...
            // and then cleans the data up after it's truly gone...
            Guid clientID = Guid.NewGuid();
            // The data store's response object is cached as it is, not copied. The paging code
            // only reads from it.
            allDeployedWorkflowsDict.Add(clientID, allDeployedWorkflows);

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5072, clientID);

            List<CTXWFDeploymentInstance> deployedInstanceList = new List<CTXWFDeploymentInstance>();
            // iteratively increase the list of deployment instance until the max client message size
            // is reached, or there are no more deployed instances

            long currentSize = 0;
            for (int i=0; currentSize <= getDeployedWorkflowRequest.MaxClientMessageSize && i < allDeployedWorkflows.DeployedWorkflowInstance.Length; i++)
            {
                currentSize += GetRecordSize(typeof(CTXWFDeploymentInstance), allDeployedWorkflows.DeployedWorkflowInstance[i]);
                if (currentSize <= getDeployedWorkflowRequest.MaxClientMessageSize)
                {
                    deployedInstanceList.Add(allDeployedWorkflows.DeployedWorkflowInstance[i]);
                }
            }

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5073,0, deployedInstanceList.Count - 1,clientID);

            // The cursor stores the count already sent, which is also the index of the next item
            // to send. For example, if 5 items fit, the next call starts at index 5. If none fit,
            // the error is traced and an empty array goes out with the cursor at 0, so the next
            // call retries the same item with its own limit.
            deployedWorkflowIndexDict.Add(clientID, deployedInstanceList.Count);
            CTXWFDeploymentInstance[] retDeploymentInstance = deployedInstanceList.ToArray();

            if (deployedInstanceList.Count == 0)
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME, 4336, clientID,getDeployedWorkflowRequest.MaxClientMessageSize);
            }

            GetDeployedWorkflowResponse ret = new GetDeployedWorkflowResponse(retDeploymentInstance);
            ret.ClientID = clientID;
            ret.MoreInstances = true;
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return ret;
        }


        /// <summary>
        /// This call continues a deployed-workflow paging for a ClientID, using the limit given in
        /// this call, which may differ from the first. It sends the items that fit from the saved
        /// cursor onward, then advances the cursor or drops both entries after the last item.
        /// </summary>
        public GetDeployedWorkflowResponse GetNextDeployedWorkflows(GetNextDeployedWorkflowsRequest request)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current!=null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            if (request == null)
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"a null input request parameter");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1564);
                return null;
            }

            if (request.MaxClientMessageSize <= 0)
            {
                request.MaxClientMessageSize = 65536;
            }

            Guid useClientID = request.ClientID;
            GetDeployedWorkflowResponse deployedWf;
            if (!allDeployedWorkflowsDict.TryGetValue(useClientID, out deployedWf))
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"not finding client ID" + useClientID + "in the deployed workflow dictionary");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1564);
                return null;
            }

            int lastIndex;
            if (!deployedWorkflowIndexDict.TryGetValue(useClientID, out lastIndex))
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"not finding client ID" + useClientID + "in the index dictionary");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1564);
                return null;
            }

            // A cursor equal to the length means everything was sent, and null ends the sequence.
            if (lastIndex == deployedWf.DeployedWorkflowInstance.Length)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5018,"having no more deployed workflow instances to return");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1564);
                return null;
            }

            int remainingWf = deployedWf.DeployedWorkflowInstance.Length - lastIndex;

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME,5074,remainingWf,useClientID);

            List<CTXWFDeploymentInstance> deployedInstanceList = new List<CTXWFDeploymentInstance>();
            // iteratively increase the list of deployment instance until the max client message size
            // is reached, or there are no more deployed instances

            long currentSize = 0;
            for (int i = lastIndex; currentSize <= request.MaxClientMessageSize && i < deployedWf.DeployedWorkflowInstance.Length; i++)
            {
                currentSize += GetRecordSize(typeof(CTXWFDeploymentInstance), deployedWf.DeployedWorkflowInstance[i]);
                if (currentSize <= request.MaxClientMessageSize)
                {
                    deployedInstanceList.Add(deployedWf.DeployedWorkflowInstance[i]);
                }
            }

            // If no item fits, an error is traced and an empty array goes out. The cursor does not
            // move and MoreInstances stays true, so the client can retry with a larger limit.
            if (deployedInstanceList.Count == 0)
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME, 4336, useClientID,request.MaxClientMessageSize);
            }

            CTXWFDeploymentInstance[] retDeploymentInstance = deployedInstanceList.ToArray();

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5073,lastIndex,lastIndex + deployedInstanceList.Count - 1, useClientID);

            GetDeployedWorkflowResponse ret = new GetDeployedWorkflowResponse(retDeploymentInstance);

            // update/remove list of outstanding requests
            if (lastIndex + deployedInstanceList.Count != deployedWf.DeployedWorkflowInstance.Length)
            {
                // add more to a ret?
                deployedWorkflowIndexDict[useClientID] = lastIndex + deployedInstanceList.Count;
                // For example, with 12 items and the cursor at 5: if 4 fit, the cursor becomes 9
                // and MoreInstances is set; if 7 fit, 5 + 7 equals 12, so both entries are removed
                // and MoreInstances keeps its default.
                ret.MoreInstances = true;
            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5075, useClientID);
                allDeployedWorkflowsDict.Remove(useClientID);
                deployedWorkflowIndexDict.Remove(useClientID);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return ret;
        }


        /// <summary>
        /// The data store's dataset document is turned into its XML text and serialized as a string
        /// with BinaryFormatter, so the client must join every chunk before deserializing. If the
        /// bytes fit the limit they are sent in one response. Otherwise they are cached under a new
        /// client GUID and sent in chunks of the limit minus 200 bytes, with GetMoreOfDataset
        /// returning the rest.
        /// </summary>
        public GetDatasetResponse GetDataset(GetDatasetRequest getDatasetRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME,1579);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current!=null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            if (getDatasetRequest == null)
            {
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1579);
                return null;
            }

            if (getDatasetRequest.MaxClientMessageSize <= 0)
            {
                getDatasetRequest.MaxClientMessageSize = 65536;
            }

            // get all the dataset configuration - return a XML string
            XmlDataDocument allDataset = dataStoreService.GetDataset(getDatasetRequest.Configuration);

            if (allDataset == null)
            {
                GetDatasetResponse resp = new GetDatasetResponse(null);
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1579);
                return resp;
            }

            MemoryStream memoryStream = new MemoryStream();
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Serialize(memoryStream, allDataset.OuterXml);
            memoryStream.Position = 0;
            byte[] allDatasetBytes = new byte[memoryStream.Length];
            // ToArray copies the whole stream whatever its position. The array allocated on the
            // line above is replaced by this copy.
            allDatasetBytes = memoryStream.ToArray();

            // The whole-result test compares against the full limit, while chunks hold 200 bytes
            // less. For example, 65500 bytes with a 65536 limit go out whole, even though a chunk
            // would hold 65336.
            if (allDatasetBytes.Length <= getDatasetRequest.MaxClientMessageSize)
            {
                GetDatasetResponse resp = new GetDatasetResponse(allDatasetBytes);
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1579);
                return resp;
            }

            // save a copy of the full reply from the workflow.. for later use
            // as this is called on a service-wide level, only have one copy of the saved info
            // current code picks a similar GUID for pulling the data...
            // and then cleans the data up after it's truly gone...
            Guid clientID = Guid.NewGuid();
            allDatasetDict.Add(clientID, allDatasetBytes);

            // return requisite part of the byte array
            int newIndex = 0;
            // The total is known to exceed the limit, so the first chunk is always exactly the
            // limit minus 200 bytes. For example, a 65536 limit gives a 65336-byte chunk.
            byte[] intermediateDataset = new byte[getDatasetRequest.MaxClientMessageSize - 200];
            for (int i = 0; i < (getDatasetRequest.MaxClientMessageSize - 200); i++)
            {
                intermediateDataset[i] = allDatasetBytes[i];
                newIndex += 1;
            }
            // The stored index is the offset of the first byte not yet sent.
            datasetIndexDict.Add(clientID, newIndex);

            GetDatasetResponse ret = new GetDatasetResponse(intermediateDataset);
            ret.ClientID = clientID;
            ret.MoreBytes = true;

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return ret;
        }
        /// <summary>
        /// This call copies the next chunk of the cached bytes for a ClientID. The chunk is the
        /// smaller of this call's limit minus 200 and the bytes remaining. For example, 150000
        /// bytes with a 65536 limit arrive as 65336, 65336 and 19328 bytes, and when the offset
        /// reaches 150000 both entries are removed.
        /// </summary>
        public GetDatasetResponse GetMoreOfDataset(GetNextDatasetRequest request)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current!=null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            if (request == null)
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"a null input request parameter");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1579);
                return null;
            }

            if (request.MaxClientMessageSize <= 0)
            {
                request.MaxClientMessageSize = 65536;
            }

            Guid useClientID = request.ClientID;
            byte[] wholeDataset;
            if (!allDatasetDict.TryGetValue(useClientID, out wholeDataset))
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"not finding client ID" + useClientID + "in the dataset dictionary");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1579);
                return null;
            }

            int index;
            if (!datasetIndexDict.TryGetValue(useClientID, out index))
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"not finding client ID" + useClientID + "in the index dictionary");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1579);
                return null;
            }

            // An offset equal to the total means everything was sent, and null ends the sequence.
            if (index == wholeDataset.Length)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5018,"having no more dataset bytes to return");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1579);
                return null;
            }

            // The chunk size comes from this call's limit, so a client may change its limit
            // between calls.
            long retSize = request.MaxClientMessageSize - 200;

            int remainingData = wholeDataset.Length - index;

            if (remainingData < retSize)
            {
                retSize = remainingData;
            }

            byte[] intermediateDataset = new byte[retSize];

            // return requisite part of the byte array
            int traveler = 0;
            // Bytes are copied one at a time from the saved offset. The local index ends up
            // pointing past the last byte copied, which is the value stored below.
            while (traveler < retSize)
            {
                intermediateDataset[traveler] = wholeDataset[index];
                traveler += 1;
                index += 1;
            }

            GetDatasetResponse ret = new GetDatasetResponse(intermediateDataset);
            ret.ClientID = useClientID;

            // remove list of outstanding requests
            if (index != wholeDataset.Length)
            {
                // add more to a ret?
                datasetIndexDict[useClientID] = index;
                ret.MoreBytes = true;
            }
            else
            {
                allDatasetDict.Remove(useClientID);
                datasetIndexDict.Remove(useClientID);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return ret;
        }


        /// <summary>
        /// This follows the same paging scheme as GetDeployedWorkflow, applied to deployment
        /// history records. The cursor in workflowDeploymentHistoryIndexDict counts the records
        /// already sent, and GetNextWorkflowDeploymentHistories continues from it.
        /// </summary>
        public GetDeploymentHistoryResponse GetWorkflowDeploymentHistory(GetDeploymentHistoryRequest getDeploymentHistoryRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1565);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current!=null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5076);
 
            // get all the deployed workflows - and update the data store to reflect their IDs
            GetDeploymentHistoryResponse allHistory = 
                dataStoreService.GetDeploymentHistory(getDeploymentHistoryRequest,0/* get all workflows */);

            if (getDeploymentHistoryRequest.MaxClientMessageSize <= 0)
            {
                getDeploymentHistoryRequest.MaxClientMessageSize = 65536;
            }

            if (allHistory.DeployedWorkflowHistoryInstance == null ||
                GetRecordSize(typeof(GetDeploymentHistoryResponse), allHistory) <= getDeploymentHistoryRequest.MaxClientMessageSize)
            {
                int numRetReturns = 0;
                if (allHistory.DeployedWorkflowHistoryInstance != null)
                {
                    numRetReturns = allHistory.DeployedWorkflowHistoryInstance.Length;
                }

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5077,numRetReturns);
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1565);
                return allHistory;
            }

            // save a copy of the full reply from the workflow.. for later use
            // as this is called on a service-wide level, only have one copy of the saved info
            // current code picks a similar GUID for pulling the data...
            // and then cleans the data up after it's truly gone...
            Guid clientID = Guid.NewGuid();
            allWorkflowDeploymentHistoryDict.Add(clientID, allHistory);

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5078, clientID);

            List<CTXWFDeploymentHistoryInstance> deployedInstanceList = new List<CTXWFDeploymentHistoryInstance>();
            // iteratively increase the list of deployment instance until the max client message size
            // is reached, or there are no more deployed instances

            long currentSize = 0;
            for (int i=0; currentSize <= getDeploymentHistoryRequest.MaxClientMessageSize && i < allHistory.DeployedWorkflowHistoryInstance.Length; i++)
            {
                currentSize += GetRecordSize(typeof(CTXWFDeploymentHistoryInstance), allHistory.DeployedWorkflowHistoryInstance[i]);
                if (currentSize <= getDeploymentHistoryRequest.MaxClientMessageSize)
                {
                    deployedInstanceList.Add(allHistory.DeployedWorkflowHistoryInstance[i]);
                }
            }

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5079,0, deployedInstanceList.Count - 1,clientID);

            // As with deployed workflows, the cursor is the count sent. If nothing fits, an empty
            // array goes out with the cursor at 0.
            workflowDeploymentHistoryIndexDict.Add(clientID, deployedInstanceList.Count);
            CTXWFDeploymentHistoryInstance[] retDeploymentInstance = deployedInstanceList.ToArray();

            if (deployedInstanceList.Count == 0)
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME, 4337, clientID,getDeploymentHistoryRequest.MaxClientMessageSize);
            }

            GetDeploymentHistoryResponse ret = new GetDeploymentHistoryResponse(retDeploymentInstance);
            ret.ClientID = clientID;
            ret.MoreInstances = true;
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return ret;
        }


        /// <summary>
        /// This call continues history paging in the same way as GetNextDeployedWorkflows, using
        /// this call's limit. The cursor advances by the count sent, or both entries are dropped
        /// after the last record.
        /// </summary>
        public GetDeploymentHistoryResponse GetNextWorkflowDeploymentHistories(GetNextDeploymentHistoryRequest request)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current!=null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            if (request == null)
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"a null input request parameter");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1565);
                return null;
            }

            if (request.MaxClientMessageSize <= 0)
            {
                request.MaxClientMessageSize = 65536;
            }

            Guid useClientID = request.ClientID;
            GetDeploymentHistoryResponse historyWf;
            if (!allWorkflowDeploymentHistoryDict.TryGetValue(useClientID, out historyWf))
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"not finding client ID" + useClientID + "in the deployment history dictionary");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1565);
                return null;
            }

            int lastIndex;
            if (!workflowDeploymentHistoryIndexDict.TryGetValue(useClientID, out lastIndex))
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME,4302,"not finding client ID" + useClientID + "in the index dictionary");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1565);
                return null;
            }

            if (lastIndex == historyWf.DeployedWorkflowHistoryInstance.Length)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5018, "having no more deployment history records to return");
                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1565);
                return null;
            }

            int remainingWf = historyWf.DeployedWorkflowHistoryInstance.Length - lastIndex;

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME,5080,remainingWf,useClientID);

            List<CTXWFDeploymentHistoryInstance> deployedInstanceList = new List<CTXWFDeploymentHistoryInstance>();
            // iteratively increase the list of deployment instance until the max client message size
            // is reached, or there are no more deployed instances

            long currentSize = 0;
            for (int i = lastIndex; currentSize <= request.MaxClientMessageSize && i < historyWf.DeployedWorkflowHistoryInstance.Length; i++)
            {
                currentSize += GetRecordSize(typeof(CTXWFDeploymentHistoryInstance), historyWf.DeployedWorkflowHistoryInstance[i]);
                if (currentSize <= request.MaxClientMessageSize)
                {
                    deployedInstanceList.Add(historyWf.DeployedWorkflowHistoryInstance[i]);
                }
            }

            // If nothing fits, the cursor stays put and MoreInstances stays true, so a retry with
            // a larger limit can continue.
            if (deployedInstanceList.Count == 0)
            {
                TraceHelper.TraceError(SourceNameConstants.RUNTIME, 4337, useClientID,request.MaxClientMessageSize);
            }

            CTXWFDeploymentHistoryInstance[] retDeploymentInstance = deployedInstanceList.ToArray();

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5079,lastIndex,lastIndex + deployedInstanceList.Count - 1, useClientID);

            GetDeploymentHistoryResponse ret = new GetDeploymentHistoryResponse(retDeploymentInstance);

            // update/remove list of outstanding requests
            if (lastIndex + deployedInstanceList.Count != historyWf.DeployedWorkflowHistoryInstance.Length)
            {
                // add more to a ret?
                workflowDeploymentHistoryIndexDict[useClientID] = lastIndex + deployedInstanceList.Count;
                ret.MoreInstances = true;
            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5081, useClientID);
                allWorkflowDeploymentHistoryDict.Remove(useClientID);
                workflowDeploymentHistoryIndexDict.Remove(useClientID);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return ret;
        }


        /// <summary>
        /// The requested level name is matched without regard to case and turned into an
        /// EventTypeFilter. Each level from Critical to Verbose also includes ActivityTracing, so
        /// activity start and stop events keep flowing. A name that matches none of the branches
        /// leaves the filter null. The listener, file count, filter and file name are then passed
        /// to TraceHelper for this trace source.
        /// </summary>
        public void UpdateRuntimeLogging(UpdateRuntimeLoggingRequest request)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1576);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current!=null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // other option would be to detect the various change items, and change the launcher as needed
            // then, after the change, return back the current launcher and listener info
            //
            // the problem is that multiple calls to this method will cause multiple listeners to be created...
            // this seems a better way to want this done...
            EventTypeFilter filterSetting = null;

            // Off, ActivityTracing and All are used as they are, without adding ActivityTracing.
            if (String.Compare(request.NewSourceLevel, "Off", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterSetting = new EventTypeFilter(SourceLevels.Off);
            }
            else if (String.Compare(request.NewSourceLevel, "Critical", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterSetting = new EventTypeFilter(SourceLevels.Critical | SourceLevels.ActivityTracing);
            }
            else if (String.Compare(request.NewSourceLevel, "Error", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterSetting = new EventTypeFilter(SourceLevels.Error | SourceLevels.ActivityTracing);
            }
            else if (String.Compare(request.NewSourceLevel, "Warning", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterSetting = new EventTypeFilter(SourceLevels.Warning | SourceLevels.ActivityTracing);
            }
            else if (String.Compare(request.NewSourceLevel, "Information", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterSetting = new EventTypeFilter(SourceLevels.Information | SourceLevels.ActivityTracing);
            }
            else if (String.Compare(request.NewSourceLevel, "Verbose", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterSetting = new EventTypeFilter(SourceLevels.Verbose | SourceLevels.ActivityTracing);
            }
            else if (String.Compare(request.NewSourceLevel, "ActivityTracing", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterSetting = new EventTypeFilter(SourceLevels.ActivityTracing);
            }
            else if (String.Compare(request.NewSourceLevel, "All", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterSetting = new EventTypeFilter(SourceLevels.All);
            }

            if (request.ListenerName == null || request.ListenerName.Length == 0)
            {
                // A missing or empty listener name falls back to this fixed listener name.
                request.ListenerName = "XMLLISTENER";
            }

            // set the filter setting here since we're not using .Net enum on the WCF boundary...
            TraceHelper.UpdateListenerProperties(SourceNameConstants.RUNTIME, request.ListenerName,
                       request.NewNumOfFiles, null, filterSetting, request.NewFileName);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1576);
        }

        public GetSecurityRolesResponse GetSecurityRoles(GetSecurityRolesRequest request)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1566);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // Role lookup is left entirely to the security helper, which SetInternalSecurityHelper
            // must have set.
            GetSecurityRolesResponse ret = internalSecurityService.GetSecurityRoles(request);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1566);
            return ret;
        }

        /// <summary>
        /// For each runtime in the request, the method either recognizes this service or forwards a
        /// request to another service on the same machine. Runtimes on other machines are skipped.
        /// Each local forward's result is gathered, and a forward that throws is ignored so the
        /// others still count. The return value says whether this service was one of the targets,
        /// and response is left null when no forwarded call returned anything.
        /// </summary>
        protected bool ForwardGetSecurityRoleAssignments(GetSecurityRoleAssignmentsRequest getRequest, out GetSecurityRoleAssignmentsResponse response)
        {
            bool foundRequestedRuntime = false;
            response = null;
            List<GALRETIARoleAssignmentInfo> assignmentList = new List<GALRETIARoleAssignmentInfo>();

            foreach (GALRETIAWorkflowRuntime runtimeParam in getRequest.WorkflowRuntime )
            {
                if (IsRequestForMe(runtimeParam) == false)
                {
                    if (runtimeParam.ServerName == System.Environment.MachineName)
                    {
                        try
                        {
                            // The forwarded copy names only the target runtime. The receiving
                            // service finds itself through IsRequestForMe and answers locally
                            // instead of forwarding the request on again.
                            GetSecurityRoleAssignmentsRequest getConcreteRequest = new GetSecurityRoleAssignmentsRequest(getRequest);
                            getConcreteRequest.WorkflowRuntime = new GALRETIAWorkflowRuntime[1];
                            getConcreteRequest.WorkflowRuntime[0] = runtimeParam;

                            NetNamedPipeBinding cbinding = new NetNamedPipeBinding();
                            string baseAddressString = string.Format(CultureInfo.InvariantCulture, "net.pipe://localhost/{0}/", runtimeParam.ServiceName);
                            EndpointAddress cendPoint = new EndpointAddress(baseAddressString);
                            ChannelFactory<IWCFWorkflowService> channelFactory = new ChannelFactory<IWCFWorkflowService>(cbinding, cendPoint);
                            IWCFWorkflowService wcfChannel = channelFactory.CreateChannel();

                            GetSecurityRoleAssignmentsResponse roleAssignmentsResponse = wcfChannel.GetSecurityRoleAssignments(getConcreteRequest);

                            if (roleAssignmentsResponse != null)
                            {
                                assignmentList.AddRange(roleAssignmentsResponse.RoleAssignments);
                            }
                        }
                        catch (Exception)
                        {
                            // ignore any error...
                        }
                    }
                }
                else
                {
                    foundRequestedRuntime = true;
                }
            }

            if (assignmentList.Count > 0)
            {
                GALRETIARoleAssignmentInfo[] retArray = new GALRETIARoleAssignmentInfo[assignmentList.Count];
                assignmentList.CopyTo(retArray);

                response = new GetSecurityRoleAssignmentsResponse(retArray);
            }

            return foundRequestedRuntime;
        }

        /// <summary>
        /// When this service is among the targets, its own assignments are added after any
        /// forwarded ones. When it is not, only the forwarded result is returned, which may be
        /// null. For example, 3 forwarded assignments and 2 local ones give an array of 5, with the
        /// forwarded ones first.
        /// </summary>
        public GetSecurityRoleAssignmentsResponse GetSecurityRoleAssignments(GetSecurityRoleAssignmentsRequest request)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1567);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // see if the data store client has asked for assignments on other machines - forward the request to those guys 
            // Only when a pipe WCF-thread sends us the GetRoleAssignments call...
            GetSecurityRoleAssignmentsResponse otherAssignments = null;
            if (ForwardGetSecurityRoleAssignments(request, out otherAssignments))
            {
                // otherwise, ask the local runtime only
                GetSecurityRoleAssignmentsResponse response = internalSecurityService.GetSecurityRoleAssignments(request);
                if (otherAssignments != null)
                {
                    // walk through the list of returned attributes... and add...
                    GALRETIARoleAssignmentInfo[] newList = new GALRETIARoleAssignmentInfo[otherAssignments.RoleAssignments.Length+response.RoleAssignments.Length];
                    // The forwarded entries fill the array from index 0, and the local entries
                    // follow at the offset equal to their count.
                    otherAssignments.RoleAssignments.CopyTo(newList, 0);
                    response.RoleAssignments.CopyTo(newList, otherAssignments.RoleAssignments.Length);
                    GetSecurityRoleAssignmentsResponse retResponse = new GetSecurityRoleAssignmentsResponse(newList);

                    otherAssignments = retResponse;
                }

                else
                {
                    otherAssignments = response;
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1567);
            return otherAssignments;
        }

    
        public AddSecurityRoleAssignmentResponse AddSecurityRoleAssignment(AddSecurityRoleAssignmentRequest request)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1568);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
            
            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // Adding and removing role assignments are left to the security helper, with no
            // forwarding to other runtimes.
            AddSecurityRoleAssignmentResponse ret = internalSecurityService.AddSecurityRoleAssignment(request);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
           TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1568);
            return ret;
        }

        public RemoveSecurityRoleAssignmentResponse RemoveSecurityRoleAssignment(RemoveSecurityRoleAssignmentRequest request)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1569);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            RemoveSecurityRoleAssignmentResponse ret = internalSecurityService.RemoveSecurityRoleAssignment(request);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1569);
            return ret;
        }

        /// <summary>
        /// The method reads the tracking and persistence settings from the app configuration into
        /// the info object. The value "Use" is compared without regard to case. XML tracking is
        /// enabled by any value at all, and that value is its path. SQL persistence takes priority
        /// over file persistence. Event-log tracking is on unless the setting says DontUse.
        /// </summary>
        private void GetTrackingServiceInfoFromAppConfig(ref GALRETIARuntimeConfigInfo info)
        {
            NameValueCollection configManager = ConfigurationManager.AppSettings;

            // get Use keys

            // first: check for SQL tracking
            string usage = configManager["SqlTrackingService0"];
            if (usage != null && String.Compare(usage, "Use", StringComparison.OrdinalIgnoreCase) == 0)
            {
                string connectStr = "";
                if (configManager["SqlTrackingDBConnection0"] != null)
                {
                    connectStr = configManager["SqlTrackingDBConnection0"];
                }
                else
                {
                    // Without its own connection setting, SQL tracking uses a fixed connection
                    // string to a local tracking database with integrated security.
                    connectStr = "Initial Catalog=WorkflowTrackingStore;Data Source=localhost;Integrated Security=SSPI;";
                }

                info.UseSQLTracking = true;
                info.SqlTrackingConnectionString = connectStr;
            }

            // second: check for XML tracking
            usage = configManager["XMLTrackingService"];
            if (usage != null)
            {
                info.UseXMLTracking = true;
                info.XMLTrackingPath = Helpers.Helpers.GetDefaultPath(usage);
            }

            // check for persistence
            usage = configManager["SqlPersistenceService0"];
            if (usage != null && String.Compare(usage, "Use", StringComparison.OrdinalIgnoreCase) == 0)
            {   // use sql based persistence
                string connectStr = "";
                if (configManager["SqlPersistenceDBConnection0"] != null)
                {
                    connectStr = configManager["SqlPersistenceDBConnection0"];
                }
                else
                {
                    connectStr = "Initial Catalog=WorkflowPersistenceStore;Data Source=localhost;Integrated Security=SSPI;";
                }
                info.UseSQLPersistence = true;
                info.SqlPersistenceConnectionString = connectStr;
            }
            else    // not persisting - check for file persistence
            {
                usage = configManager["FilePersistenceService0"];
                if (usage != null && String.Compare(usage, "Use", StringComparison.OrdinalIgnoreCase) == 0)
                {   // use file based persistence
                    // not checked or null - use a default value...

                    usage = configManager["FilePersistenceDirectory"];
                    // A missing or empty directory setting replaces the computed path with a fixed
                    // folder under CommonApplicationData.
                    string fullPath = Helpers.Helpers.GetDefaultPath(usage);

                    if (usage == null || usage.Length == 0)
                    {
                        fullPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Obrotro\\Workflow Studio\\Persisted Workflows\\";
                    }
                    // The file persistence path is stored in the SQL connection string field, and
                    // UseSQLPersistence is left false for this case.
                    info.SqlPersistenceConnectionString = fullPath;
                }
            }

            // third: check for NT event log tracking
            usage = configManager["EventLogTrackingService0"];
            // A missing key also turns the flag on. For example, a missing key or "Use" gives
            // true, while "dontuse" gives false.
            if (usage == null || String.Compare(usage, "DontUse", StringComparison.OrdinalIgnoreCase) != 0)
            {   // set the flag so UI knows the user wants it active
                // not used by WCF service, though, just as a flag to client GUIs...
                info.UseEventLogTracking = true;
            }
        }

        /// <summary>
        /// The configuration is assembled from two optional sources. App settings are read only
        /// when a security helper is set, and certificates are added only when requested and the
        /// data store is available. Otherwise the corresponding fields keep their defaults.
        /// </summary>
        public GetRuntimeConfigInfoResponse GetRuntimeConfigInfo(GetRuntimeConfigInfoRequest request)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1570);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            GALRETIARuntimeConfigInfo configInfo = new GALRETIARuntimeConfigInfo();

            // in the "test harness" UI, this stuff is all null due to the way it's created for testing...
            if (internalSecurityService != null)
            {
                GetTrackingServiceInfoFromAppConfig(ref configInfo);
            }

            if (dataStoreService != null && request.GetCertificateInfo == true)
            {
                // get the certificates for display if requested...
                configInfo.Certificates = dataStoreService.GetRuntimeCertificates();
            }

            GetRuntimeConfigInfoResponse ret = new GetRuntimeConfigInfoResponse(configInfo);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1570);
            return ret;
        }


        public SetRuntimeConfigInfoResponse SetRuntimeConfigInfo(SetRuntimeConfigInfoRequest request)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1571);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            if (request.RuntimeConfigInfo != null &&
                request.RuntimeConfigInfo.SecurityRoleStore != null &&
                request.RuntimeConfigInfo.SecurityRoleStore.Length > 0)
            {
                // Only a non-empty role store replaces the helper's current store. A null or empty
                // value leaves it unchanged.
                internalSecurityService.SecurityRoleStore = request.RuntimeConfigInfo.SecurityRoleStore;
            }

            if (request.RuntimeConfigInfo != null && dataStoreService!=null)
            {
                // InfoIncluded is a set of bit flags. The add flag is tested first, so a request
                // carrying both flags adds certificates and removes none.
                if ((request.RuntimeConfigInfo.InfoIncluded & GALRETIARuntimeConfigInfo.RuntimeConfigInfoType.AddCertificates) != 0)
                {
                    // currently only support adding certificates - not editing them (and certs were read-only from the first place)
                    dataStoreService.AddCertificate(request.RuntimeConfigInfo.Certificates);
                }
                else if((request.RuntimeConfigInfo.InfoIncluded & GALRETIARuntimeConfigInfo.RuntimeConfigInfoType.RemoveCertificates) != 0)
                {
                    // support removal of certificates - specifying one or more in the Certificate array
                    // remove without deleting the key containers on the destination machine
                    // i.e. - don't clean up/delete the source if the source is on the same machine
                    foreach (GALRETIARuntimeCertificateInfo rtinfo in request.RuntimeConfigInfo.Certificates)
                    {
                        // Each listed certificate is removed separately. The true argument is the
                        // mode described in the comment above, which keeps the key containers.
                        dataStoreService.RemoveCertificate(rtinfo,true);
                    }
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1571);
            return new SetRuntimeConfigInfoResponse();
        }

        public void SubscribeForEvents(SubscribeForEventsRequest subscribeForEventsRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME,1510);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // The callback channel is taken from the current call, so subscribing needs a hosted
            // duplex call. The three event handlers later push notifications through this same
            // channel until it is unsubscribed or found aborted.
            internalCommService.SubscribeForEvents(
                OperationContext.Current.GetCallbackChannel<IWorkflowEventClientCallback>(),
                subscribeForEventsRequest.TrackingProfileDictionary);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1510);           
        }

        public void UnsubscribeForEvents(SubscribeForEventsRequest unsubscribeForEventsRequest)
        {
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, 1510);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            if (OperationContext.Current!=null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5021, CallerName);
            }

            InitializeWorkflowEnvironment();

            // Unsubscribing uses the same request type and the current call's callback channel.
            // The client is identified by that channel rather than by any ID in the request.
            internalCommService.UnsubscribeForEvents(
                OperationContext.Current.GetCallbackChannel<IWorkflowEventClientCallback>(),
                unsubscribeForEventsRequest.TrackingProfileDictionary);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, 1510);
        }

        /// <summary>
        /// The whole file is read into memory and the assembly is loaded from the bytes, so the
        /// file is not locked after loading. FileShare.Read lets other readers open the file at the
        /// same time. Convert.ToInt32 throws OverflowException for a file longer than int.MaxValue
        /// bytes.
        /// </summary>
        Assembly GetAssemblyFromFile(string workflowFile)
        {

            Assembly workflowAssembly = null;

            byte[] assemblyBytes = null;  
            using (FileStream fs = File.Open(workflowFile, 
                  FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                BinaryReader br = new BinaryReader(fs);
                br.BaseStream.Position = 0;
                assemblyBytes = br.ReadBytes(Convert.ToInt32(br.BaseStream.Length));
                br.Close();
            }

            if (assemblyBytes != null)
            {
                workflowAssembly = Assembly.Load(assemblyBytes);
            }

            return workflowAssembly;
        }

        // Helper methods based on DataContractSerializer
        private long GetRecordSize(Type givenType, object givenObject)
        {
            // The object is serialized to memory with DataContractSerializer for the given type,
            // and the stream's length is taken as its size. The number is the XML body size only,
            // and every paging limit above is compared against it.
            long retSize = 0;

            MemoryStream memStream = new MemoryStream();
            DataContractSerializer dcSerializer = new DataContractSerializer(givenType);
            dcSerializer.WriteObject(memStream, givenObject);
            retSize = memStream.Length;
            memStream.Close();

            return retSize;
        }

        /// <summary>
        /// The method cuts one oversized tracking instance down to a piece that fits the limit. It
        /// takes out the event arrays, checks the bare record, and then refills workflow events,
        /// then user events, then activity events, each starting after its saved index. All three
        /// share one remaining budget. It changes fullRecord and indexes in place and returns false
        /// only when not even the bare record fits.
        /// </summary>
        private bool BuildPartialRecord(ref GALRETIATrackingWorkflowInstance fullRecord, ref WorkflowIndexes indexes)
        {
            if (fullRecord == null)
            {
                return false;
            }

            // create lists to iterate over...
            List<ActivityEventNotificationRecord> activityEvents = new List<ActivityEventNotificationRecord>();
            List<WorkflowEventNotificationRecord> wfEvents = new List<WorkflowEventNotificationRecord>();
            List<UserEventNotificationRecord> userEvents = new List<UserEventNotificationRecord>();

            if (fullRecord.ActivityEvents != null)
            {
                activityEvents.AddRange(fullRecord.ActivityEvents);
            }

            if (fullRecord.WorkflowEvents != null)
            {
                wfEvents.AddRange(fullRecord.WorkflowEvents);
            }

            if (fullRecord.UserEvents != null)
            {
                userEvents.AddRange(fullRecord.UserEvents);
            }

            // clear out the events...
            fullRecord.ActivityEvents = null;
            // The arrays are cleared so the size measured next is the record without any events.
            // It also means a kind that is not reached in this piece goes out as null.
            fullRecord.WorkflowEvents = null;
            fullRecord.UserEvents = null;

            // check the size of the basic tty...
            long partialSize = GetRecordSize(typeof(GALRETIATrackingWorkflowInstance), fullRecord);

            // if it can't even handle the bare bones tracking instance, give up
            if (partialSize >= indexes.maxMessageSize)
            {
                // A bare record that exactly equals the limit also fails, because the test uses
                // greater-or-equal.
                return false;
            }

            // not bigger than max message, so...
            // walk through the index data to build entries until it won't fit any more...
            long remainingSize = 0;
            List<WorkflowEventNotificationRecord> wfEventList = new List<WorkflowEventNotificationRecord>();
            // For example, with a limit of 1000, a bare record of 400 and workflow events of 250
            // each starting from -1: the first makes 650, the second makes 900, and the third
            // would make 1150. So two events are sent and workflowEventIndex becomes 1.
            for (int i = indexes.workflowEventIndex + 1; remainingSize + partialSize <= indexes.maxMessageSize && i < wfEvents.Count; i++)
            {
                remainingSize += GetRecordSize(typeof(WorkflowEventNotificationRecord), wfEvents[i]);
                if (remainingSize + partialSize <= indexes.maxMessageSize)
                {
                    wfEventList.Add(wfEvents[i]);
                }
            }
            // save the wf event index 
            indexes.workflowEventIndex = indexes.workflowEventIndex + wfEventList.Count;
            fullRecord.WorkflowEvents = wfEventList.ToArray();

            // if this is true, it means we have more wf events to go before the user/activity events... so, keep going
            if (indexes.workflowEventIndex < wfEvents.Count-1)
            {
                // Workflow events remain, so the user and activity arrays stay null in this piece.
                // The next call resumes at the first unsent workflow event.
                return true;
            }

            // ok, next, do the user event list...
            List<UserEventNotificationRecord> userEventList = new List<UserEventNotificationRecord>();

            // User events spend whatever budget the workflow events left. A record with no user
            // events has a Count minus 1 of -1, which the -1 index does not fall below, so the
            // code moves on to activity events.
            for (int i = indexes.userEventIndex + 1; remainingSize + partialSize <= indexes.maxMessageSize && i < userEvents.Count; i++)
            {
                remainingSize += GetRecordSize(typeof(UserEventNotificationRecord), userEvents[i]);
                if (remainingSize + partialSize <= indexes.maxMessageSize)
                {
                    userEventList.Add(userEvents[i]);
                }
            }
            // save the user event index
            indexes.userEventIndex = indexes.userEventIndex + userEventList.Count;
            fullRecord.UserEvents = userEventList.ToArray();

            // if this is true, it means we have more user events to go before the activity events... so, keep going
            if (indexes.userEventIndex < userEvents.Count-1)
            {
                // User events remain, so activity events wait for a later piece.
                return true;
            }

            // walk though the rest - the last - the activity event list...
            List<ActivityEventNotificationRecord> activityEventList = new List<ActivityEventNotificationRecord>();

            for (int i = indexes.activityEventIndex + 1; remainingSize + partialSize <= indexes.maxMessageSize && i < activityEvents.Count; i++)
            {
                remainingSize += GetRecordSize(typeof(ActivityEventNotificationRecord), activityEvents[i]);
                if (remainingSize + partialSize <= indexes.maxMessageSize)
                {
                    activityEventList.Add(activityEvents[i]);
                }
            }
            // save the last kind of event indeces...
            indexes.activityEventIndex = indexes.activityEventIndex + activityEventList.Count;
            fullRecord.ActivityEvents = activityEventList.ToArray();

            // ok, in this case, everything has finally fit in to the indexes and max record size
            if (indexes.activityEventIndex == activityEvents.Count-1)
            {
                // The last activity event has been placed, so all three indexes return to -1. The
                // callers take that as meaning the record is complete and move on to the next
                // record.
                indexes.workflowEventIndex = -1;
                indexes.userEventIndex = -1;
                indexes.activityEventIndex = -1;
            }
            
            return true;
        }

        /// <summary>
        /// The method makes a copy that the paging code can trim without touching the source. The
        /// response and each tracking instance are new objects with their fields copied, and the
        /// runtimes are rebuilt through the copy constructor. The event arrays are new arrays but
        /// hold the same event record objects, so replacing an array on the copy leaves the
        /// source's arrays as they were.
        /// </summary>
        private GetWorkflowResponse CopyGetWorkflowResponse(GetWorkflowResponse response)
        {
            if (response == null)
            {
                return null;
            }

            // copy the info we need rather than actually "copying" the objects... they're just data...
            GetWorkflowResponse retVal = new GetWorkflowResponse();
            retVal.ClientID = response.ClientID;
            retVal.MoreInstances = response.MoreInstances;
            retVal.MoreOfAnInstance = response.MoreOfAnInstance;

            // if the response to copy has a set of tracking info, build a copy of that
            if (response.TrackingWorkflowInstance != null)
            {
                retVal.TrackingWorkflowInstance = new GALRETIATrackingWorkflowInstance[response.TrackingWorkflowInstance.Length];
                for (int i = 0; i < response.TrackingWorkflowInstance.Length; i++)
                {
                    retVal.TrackingWorkflowInstance[i] = new GALRETIATrackingWorkflowInstance();
                    retVal.TrackingWorkflowInstance[i].WorkflowInstanceId = response.TrackingWorkflowInstance[i].WorkflowInstanceId;
                    retVal.TrackingWorkflowInstance[i].Initialized = response.TrackingWorkflowInstance[i].Initialized;
                    retVal.TrackingWorkflowInstance[i].InvokingWorkflowInstanceId = response.TrackingWorkflowInstance[i].InvokingWorkflowInstanceId;
                    retVal.TrackingWorkflowInstance[i].JobId = response.TrackingWorkflowInstance[i].JobId;
                    retVal.TrackingWorkflowInstance[i].WorkflowStatus = response.TrackingWorkflowInstance[i].WorkflowStatus;
                    retVal.TrackingWorkflowInstance[i].WorkflowDefinition = response.TrackingWorkflowInstance[i].WorkflowDefinition;
                    retVal.TrackingWorkflowInstance[i].WorkflowDefinitionUpdated = response.TrackingWorkflowInstance[i].WorkflowDefinitionUpdated;
                    retVal.TrackingWorkflowInstance[i].WorkflowType = response.TrackingWorkflowInstance[i].WorkflowType;
                    // do one off calls...
                    retVal.TrackingWorkflowInstance[i].WorkflowRuntime = new GALRETIAWorkflowRuntime(response.TrackingWorkflowInstance[i].WorkflowRuntime);

                    // do the invoked Workflows list...
                    if (response.TrackingWorkflowInstance[i].InvokedWorkflows != null)
                    {
                        retVal.TrackingWorkflowInstance[i].InvokedWorkflows = new WorkflowsInRuntime[response.TrackingWorkflowInstance[i].InvokedWorkflows.Length];
                        for (int j = 0; j < response.TrackingWorkflowInstance[i].InvokedWorkflows.Length; j++)
                        {
                            retVal.TrackingWorkflowInstance[i].InvokedWorkflows[j] = new WorkflowsInRuntime();
                            // When InvokedWorkflows is set, each entry's JobIds and
                            // WorkflowInstanceIds are read without a null check, so both arrays
                            // must be present.
                            retVal.TrackingWorkflowInstance[i].InvokedWorkflows[j].JobIds = new Guid[response.TrackingWorkflowInstance[i].InvokedWorkflows[j].JobIds.Length];
                            response.TrackingWorkflowInstance[i].InvokedWorkflows[j].JobIds.CopyTo(retVal.TrackingWorkflowInstance[i].InvokedWorkflows[j].JobIds, 0);
                            retVal.TrackingWorkflowInstance[i].InvokedWorkflows[j].WorkflowInstanceIds = new Guid[response.TrackingWorkflowInstance[i].InvokedWorkflows[j].WorkflowInstanceIds.Length];
                            response.TrackingWorkflowInstance[i].InvokedWorkflows[j].WorkflowInstanceIds.CopyTo(retVal.TrackingWorkflowInstance[i].InvokedWorkflows[j].WorkflowInstanceIds, 0);
                            retVal.TrackingWorkflowInstance[i].InvokedWorkflows[j].WorkflowRuntime = new GALRETIAWorkflowRuntime(response.TrackingWorkflowInstance[i].InvokedWorkflows[j].WorkflowRuntime);
                        }
                    }

                    // an instance read without its tracking data has no event arrays; those stay null
                    if (response.TrackingWorkflowInstance[i].ActivityEvents != null)
                    {
                        retVal.TrackingWorkflowInstance[i].ActivityEvents = new ActivityEventNotificationRecord[response.TrackingWorkflowInstance[i].ActivityEvents.Length];
                        response.TrackingWorkflowInstance[i].ActivityEvents.CopyTo(retVal.TrackingWorkflowInstance[i].ActivityEvents, 0);
                    }
                    if (response.TrackingWorkflowInstance[i].WorkflowEvents != null)
                    {
                        retVal.TrackingWorkflowInstance[i].WorkflowEvents = new WorkflowEventNotificationRecord[response.TrackingWorkflowInstance[i].WorkflowEvents.Length];
                        response.TrackingWorkflowInstance[i].WorkflowEvents.CopyTo(retVal.TrackingWorkflowInstance[i].WorkflowEvents, 0);
                    }
                    if (response.TrackingWorkflowInstance[i].UserEvents != null)
                    {
                        retVal.TrackingWorkflowInstance[i].UserEvents = new UserEventNotificationRecord[response.TrackingWorkflowInstance[i].UserEvents.Length];
                        response.TrackingWorkflowInstance[i].UserEvents.CopyTo(retVal.TrackingWorkflowInstance[i].UserEvents, 0);
                    }
                }
            }


            return retVal;
        }
        #endregion Methods

        #region Nested Types

        /// <summary>
        /// This is a paging cursor for GetWorkflow and GetNextWorkflows. It is a value type, so
        /// each read from workflowIndexDict gives a copy that must be written back after it
        /// changes. An event index of -1 means no event of that kind from the current record has
        /// been sent yet.
        /// </summary>
        struct WorkflowIndexes
        {
            #region Public Fields

            /// <summary>
            /// the saved index of which tracking profile instance from the full response 
            /// we're sending to our client...  
            /// </summary>
            public int recordIndex;

            /// <summary>
            /// if a given tracking profile instance is > max message size, the following
            /// information is used to step through the profile instance for dispatching to
            /// the GUI - it needs the index (i.e. the counter) into activity data 
            /// </summary>
            public int activityEventIndex;

            /// <summary>
            /// counter index pointer into the workflow event data
            /// </summary>
            public int workflowEventIndex;

            /// <summary>
            /// counter index pointer into the user event data...
            /// </summary>
            public int userEventIndex;

            /// <summary>
            /// maximum message size 
            /// </summary>
            public long maxMessageSize;

            #endregion Public Fields

            #region Constructors

            /// <summary>
            /// the constructor for this struct
            /// </summary>
            public WorkflowIndexes(int recIndex, int actIndex, int wkfIndex, int userIndex, long maxSize)
            {
                recordIndex = recIndex;
                activityEventIndex = actIndex;
                workflowEventIndex = wkfIndex;
                userEventIndex = userIndex;
                maxMessageSize = maxSize;
            }

            #endregion Constructors
        }
        /// <summary>
        /// This extension holds the deploy sessions attached to the WCF instance context, in three
        /// dictionaries keyed by session ID. They map each session to its request being built, to
        /// its activity ID for tracing, and to a map from reference-assembly name to its uploaded
        /// bytes. A null byte value means the name was requested but nothing has arrived yet.
        /// </summary>
        class AssemblyExtension : IExtension<InstanceContext>
        {
            #region Fields

            Dictionary<string, DeployWorkflowRequest> sessionDictionary;
            Dictionary<string, Guid> sessionIDDictionary;
            Dictionary<string,Dictionary<string, byte[]>> sessionRefAssemblyDictionary;

            #endregion Fields

            #region Methods

            void IExtension<InstanceContext>.Attach(InstanceContext owner)
            {
            }

            void IExtension<InstanceContext>.Detach(InstanceContext owner)
            {
                // Detaching clears only the request dictionary. The activity IDs and reference
                // bytes stay on the object.
                sessionDictionary = null;
            }

            /// <summary>
            /// The dictionaries are created on first use. Both inserts use Add, so a session ID
            /// that is already present throws ArgumentException.
            /// </summary>
            public void AddSession(string sessionId, DeployWorkflowRequest deployWorkflowRequest,Guid activityId)
            {
                if (sessionDictionary==null)
                {
                    sessionDictionary = new Dictionary<string, DeployWorkflowRequest>();
                }

                if (sessionDictionary!=null)
                {
                    sessionDictionary.Add(sessionId, deployWorkflowRequest);
                }

                if (sessionIDDictionary == null)
                {
                    sessionIDDictionary = new Dictionary<string, Guid>();
                }

                if (sessionIDDictionary != null)
                {
                    sessionIDDictionary.Add(sessionId, activityId);
                }
            }

            /// <summary>
            /// The chunk is appended to the array chosen by Name (Assembly, XAML or Rules, ignoring
            /// case), and any other name is ignored. The target array must already be non-null from
            /// the Begin request. For example, 40000 existing bytes plus a 20000-byte chunk give a
            /// new 60000-byte array, and every append copies the whole buffer again.
            /// </summary>
            public void AddToAssembly(string sessionId, PassMoreBytesRequest passMoreBytesRequest)
            {
                DeployWorkflowRequest request  = sessionDictionary[sessionId];

                if (request != null)
                {
                    // store the byte array for the incoming data...
                    if (string.Compare(passMoreBytesRequest.Name, "Assembly", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        int firstLen = request.WorkflowAssembly.Length;
                        int secondLen = passMoreBytesRequest.ByteArray.Length;
                        byte[] newByteArray = new byte[firstLen + secondLen];
                        request.WorkflowAssembly.CopyTo(newByteArray, 0);
                        passMoreBytesRequest.ByteArray.CopyTo(newByteArray, firstLen);
                        request.WorkflowAssembly = newByteArray;
                    }
                    else if (string.Compare(passMoreBytesRequest.Name, "XAML", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        int firstLen = request.WorkflowXAML.Length;
                        int secondLen = passMoreBytesRequest.ByteArray.Length;
                        byte[] newByteArray = new byte[firstLen + secondLen];
                        request.WorkflowXAML.CopyTo(newByteArray, 0);
                        passMoreBytesRequest.ByteArray.CopyTo(newByteArray, firstLen);
                        request.WorkflowXAML = newByteArray;
                    }
                    else if (string.Compare(passMoreBytesRequest.Name, "Rules", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        int firstLen = request.WorkflowRules.Length;
                        int secondLen = passMoreBytesRequest.ByteArray.Length;
                        byte[] newByteArray = new byte[firstLen + secondLen];
                        request.WorkflowRules.CopyTo(newByteArray, 0);
                        passMoreBytesRequest.ByteArray.CopyTo(newByteArray, firstLen);
                        request.WorkflowRules = newByteArray;
                    }
                }

            }

            /// <summary>
            /// The values worked out in GetMissingRefAssemblies are stored on the session's
            /// request, and DeployWorkflowEnd reads them back.
            /// </summary>
            public void UpdateRequest(string sessionId, string assemblyStrongName, string path, bool xamlOnly, bool localPath)
            {
                DeployWorkflowRequest request = sessionDictionary[sessionId];

                if (request != null)
                {
                    request.AssemblyStrongName = assemblyStrongName;
                    request.XAMLOnlyWorkflow = xamlOnly;
                    request.WorkflowFilePath = path;
                    request.LocalPath = localPath;
                }
            }

            public DeployWorkflowRequest GetSessionRequest(string sessionId)
            {
                // The indexer throws KeyNotFoundException for an unknown session ID rather than
                // returning null. The callers' null checks only catch a request that was stored as
                // null.
                return sessionDictionary[sessionId];
            }

            public Guid GetSessionActivityID(string sessionId)
            {
                return sessionIDDictionary[sessionId];
            }

            public void RemoveSessionId(string sessionId)
            {
                // Dictionary.Remove returns false for a missing key without throwing, so removing
                // a session that is only partly set up is harmless.
                sessionDictionary.Remove(sessionId);

                if (sessionRefAssemblyDictionary != null)
                {
                    sessionRefAssemblyDictionary.Remove(sessionId);
                }

                sessionIDDictionary.Remove(sessionId);
            }

            /// <summary>
            /// The outer dictionary and this session's inner dictionary are created on first use.
            /// The name is then added with null bytes, so a name registered twice for the same
            /// session throws ArgumentException.
            /// </summary>
            public void AddSessionRefAssembly(string sessionId, string refAssemblyName)
            {
                if (sessionRefAssemblyDictionary == null)
                {
                    sessionRefAssemblyDictionary = new Dictionary<string, Dictionary<string,byte[]>>();

                    Dictionary<string, byte[]> refAssemblyByteDictionary = new Dictionary<string, byte[]>();
                    sessionRefAssemblyDictionary.Add(sessionId, refAssemblyByteDictionary );
                }

                if (sessionRefAssemblyDictionary != null)
                {
                    Dictionary<string, byte[]> refAssemblyByteDictionary = null;
                    if (sessionRefAssemblyDictionary.ContainsKey(sessionId))
                    {
                        refAssemblyByteDictionary = sessionRefAssemblyDictionary[sessionId];
                    }
                    else
                    {
                        refAssemblyByteDictionary = new Dictionary<string, byte[]>();
                        sessionRefAssemblyDictionary.Add(sessionId, refAssemblyByteDictionary);
                    }

                    if (refAssemblyByteDictionary != null)
                    {
                        refAssemblyByteDictionary.Add(refAssemblyName, null);
                    }
                }
            }

            public void AddToRefAssembly(string sessionId, PassMoreBytesRequest passMoreBytesRequest)
            {

                Dictionary<string, byte[]> refDictionary = sessionRefAssemblyDictionary[sessionId];

                string assemblyName = passMoreBytesRequest.Name.Substring("RefAssembly:".Length);

                if (refDictionary==null)
                {
                    return;
                }

                // The first chunk finds null and starts from zero length. Each later chunk is
                // copied in after the bytes already stored.
                byte[] oldByteArray = refDictionary[assemblyName];
                int firstLen = 0;
                if (oldByteArray!= null)
                {
                    firstLen = oldByteArray.Length;
                }
                int secondLen = passMoreBytesRequest.ByteArray.Length;
                byte[] newByteArray = new byte[firstLen + secondLen];
                if (oldByteArray != null)
                {
                    oldByteArray.CopyTo(newByteArray, 0);
                }
                passMoreBytesRequest.ByteArray.CopyTo(newByteArray, firstLen);

                refDictionary[assemblyName] = newByteArray;
            }

            /// <summary>
            /// Each reference assembly with uploaded bytes is written into the cache directory as
            /// its simple name plus ".dll", and File.WriteAllBytes overwrites any file already
            /// there. Names whose bytes never arrived, or arrived empty, are skipped.
            /// </summary>
            public void PlaceRefAssemblies(string sessionId, string assemblyPath)
            {
                // if there's no ref assemblies, exit now...
                if (sessionRefAssemblyDictionary == null || sessionRefAssemblyDictionary.Count == 0)
                {
                    return;
                }

                Dictionary<string, byte[]> refDictionary = sessionRefAssemblyDictionary[sessionId];

                if (refDictionary == null)
                {
                    return;
                }

                Dictionary<string, byte[]>.Enumerator refAssemblies = refDictionary.GetEnumerator();
                while (refAssemblies.MoveNext())
                {
                    if (refAssemblies.Current.Value != null)
                    {
                        if (refAssemblies.Current.Value.Length > 0)
                        {
                                string refFileName = refAssemblies.Current.Key;
                                refFileName = refFileName.Substring(0, refFileName.IndexOf(','));
                                // need full path to the file...
                                string assemblyName = assemblyPath + refFileName + ".dll";
                            File.WriteAllBytes(assemblyName, refAssemblies.Current.Value);
                        }
                    }
                }
            }


            #endregion Methods
        }
        #endregion Nested Types
    }
}
