/*
 * Registers a PowerShell snap-in and defines two cmdlets. Get-DeployedWorkflow opens a WCF channel
 * to each runtime it is given. It sends one filter request built from its parameters, pages
 * through the results by client ID, and then narrows them on the client by deployer and deployment
 * date before writing them to the pipeline. Approve-Workflow copies every DLL from a built
 * project's bin subfolder into an OPC package in an output folder, then digitally signs all
 * package parts. Each cmdlet starts a trace activity in BeginProcessing, stops it in
 * EndProcessing, and brackets each ProcessRecord call with TraceEnter and TraceExit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Management.Automation;
using System.ServiceModel;
using System.ComponentModel;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Cmdlets.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// RunInstaller(true) makes the class visible to installer tooling, which registers the snap-in
    /// under the Name and Vendor strings below. Those strings come from EnglishOnly, so they do not
    /// change with the UI culture.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class ObrotroWorkflowStudioCorePSSnapIn : PSSnapIn
    {
        public override string Name
        {
            get { return EnglishOnly.Core_PSSnapIn_Name; }
        }

        public override string Vendor
        {
            get { return EnglishOnly.Core_PSSnapIn_Vendor; }
        }

        public override string VendorResource
        {
            // Joins the snap-in name and vendor with EnglishOnly.COMMA_CHAR into one
            // resource-reference string; DescriptionResource below uses the same joining pattern.
            get { return EnglishOnly.Core_PSSnapIn_Name + EnglishOnly.COMMA_CHAR + EnglishOnly.Core_PSSnapIn_Vendor; }
        }

        public override string Description
        {
            // Unlike Name and Vendor, the description comes from the localizable Resources class.
            get { return Resources.CORE_PSSNAPIN_DESCRIPTION; }
        }

        public override string DescriptionResource
        {
            get { return EnglishOnly.Core_PSSnapIn_Name + EnglishOnly.COMMA_CHAR + Resources.CORE_PSSNAPIN_DESCRIPTION; }
        }

        public override string[] Formats
        {
            get
            {
                // A new one-element array is built on each call, so callers cannot change a shared
                // list of format files.
                string[] formatsFile = { EnglishOnly.Core_PSSnapIn_Format_File };
                return formatsFile;
            }
        }
    }

    // Get-DeployedWorkflow

    /// <summary>
    /// <para type="synopsis">Gets deployed workflow(s)</para>
    /// <para type="description">Gets the workflows deployed on one or more workflow runtimes, optionally filtered by deployment, job, name, deployer and deployment date.</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "DeployedWorkflow")]
    public class GetDeployedWorkflowCommand : Cmdlet, IDisposable
    {
        private GALRETIAWorkflowRuntime[] workflowRT;
        private GALRETIAWorkflowInstance[] workflowInstance;
        private CTXWFDeploymentInstance[] deploymentInstance;
        private string[] wfDeploymentID;
        private string[] jobID;
        private string[] workflowStrongName;
        private string[] workflowName;
        private bool includeSchedule;
        private bool onlyScheduledWorkflows;
        private bool includeDeleted;
        private bool onlyDeletedWorkflows;
        private string[] deployedBy;
        private string deployedAfter;
        private string deployedBefore;
        private string[] deployedOn;

        /// <summary>
        /// Mandatory and pipeline-bound. ProcessRecord runs once per bound record and queries every
        /// runtime in that record's array.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("wfrt")]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRT; }
            set { workflowRT = value; }
        }

        [Alias("wi")]
        [Parameter()]
        [ValidateNotNullOrEmpty]
        public GALRETIAWorkflowInstance[] WorkflowInstance
        {
            get { return workflowInstance; }
            set { workflowInstance = value; }
        }

        [Alias("wdi")]
        [ValidateNotNullOrEmpty]
        [Parameter()]
        public CTXWFDeploymentInstance[] DeploymentInstance
        {
            get { return deploymentInstance; }
            set { deploymentInstance = value; }
        }

        /// <summary>
        /// Each string is turned into a Guid with new Guid(string), so a string in the wrong format
        /// throws FormatException and stops the record. This list wins over JobID and
        /// DeploymentInstance when several are given.
        /// </summary>
        [Alias("did")]
        [Parameter()]
        [ValidateNotNullOrEmpty]
        public string[] WorkflowDeploymentID
        {
            get { return wfDeploymentID; }
            set { wfDeploymentID = value; }
        }

        [Parameter()]
        [ValidateNotNullOrEmpty]
        [Alias("jid")]
        public string[] JobID
        {
            get { return jobID; }
            set { jobID = value; }
        }

        [ValidateNotNullOrEmpty]
        [Parameter()]
        [Alias("wsn")]
        public string[] WorkflowStrongName
        {
            get { return workflowStrongName; }
            set { workflowStrongName = value; }
        }

        /// <summary>
        /// A name with no '.' is sent to the service as name + DOT_CHAR + name; for example,
        /// "Order" becomes "Order" + DOT_CHAR + "Order".
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter()]
        [Alias("wn")]
        public string[] WorkflowName
        {
            get { return workflowName; }
            set { workflowName = value; }
        }

        [Alias("is")]
        [Parameter()]
        public SwitchParameter IncludeSchedule
        {
            get { return includeSchedule; }
            set { includeSchedule = value; }
        }

        [Alias("osw")]
        [Parameter()]
        public SwitchParameter OnlyScheduledWorkflows
        {
            get { return onlyScheduledWorkflows; }
            set { onlyScheduledWorkflows = value; }
        }

        [Parameter()]
        [Alias("idel")]
        public SwitchParameter IncludeDeleted
        {
            get { return includeDeleted; }
            set { includeDeleted = value; }
        }

        [Alias("odw")]
        [Parameter()]
        public SwitchParameter OnlyDeletedWorkflows
        {
            get { return onlyDeletedWorkflows; }
            set { onlyDeletedWorkflows = value; }
        }

        /// <summary>
        /// The service does not apply DeployedBy, DeployedAfter, DeployedBefore or DeployedOn.
        /// ProcessRecord applies them to the collected results.
        /// </summary>
        [Alias("dpby")]
        [ValidateNotNullOrEmpty]
        [Parameter()]
        public string[] DeployedBy
        {
            get { return deployedBy; }
            set { deployedBy = value; }
        }

        /// <summary>
        /// Parsed with DateTime.Parse in the current culture, so the same text can mean a different
        /// date on a machine with other regional settings.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter()]
        [Alias("da")]
        public string DeployedAfter
        {
            get { return deployedAfter; }
            set { deployedAfter = value; }
        }

        [Alias("dpb")]
        [ValidateNotNullOrEmpty]
        [Parameter()]
        public string DeployedBefore
        {
            get { return deployedBefore; }
            set { deployedBefore = value; }
        }

        [Parameter()]
        [Alias("do")]
        [ValidateNotNullOrEmpty]
        public string[] DeployedOn
        {
            get { return deployedOn; }
            set { deployedOn = value; }
        }

        /// <summary>
        /// The trace source must be initialized before StartActivity, and EndProcessing stops the
        /// same activity event.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, TraceEvent.GetDeployedWorkflowCommand);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, TraceEvent.GetDeployedWorkflowCommand);
            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // The binder normally rejects a null value for this mandatory, validated parameter. If
            // it is null, this guard reports a non-terminating error and the record is skipped.
            if (WorkflowRuntime == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NORUNTIME_GETDPLOYEDWF, ErrorCategory.InvalidArgument, null));
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            // The channel generator overwrites this value for each runtime, and the value is then
            // placed on that runtime's first request and on its paging requests.
            long maxMessageSize = 0;
            WCFChannelGenerator channelGenerator = new WCFChannelGenerator();

            foreach (GALRETIAWorkflowRuntime runtime in WorkflowRuntime)
            {
                // The generator sets maxMessageSize through out, and every request to this runtime
                // carries it. When no channel can be made, the runtime is skipped without an
                // error.
                IWCFWorkflowService service = channelGenerator.GetWorkflowServiceChannel(runtime.ServerName, runtime.ServiceName, out maxMessageSize);
                if (service == null)
                    continue;

                GetDeployedWorkflowRequest request = new GetDeployedWorkflowRequest();
                // The list always holds exactly the current runtime, so the workflows array has
                // one slot and the inner loop builds a single filter.
                List<GALRETIAWorkflowRuntime> runtimes = new List<GALRETIAWorkflowRuntime>();
                runtimes.Add(runtime);
                DeployedWorkflowsInRuntime[] workflows = new DeployedWorkflowsInRuntime[runtimes.Count];
                int workflowIndex = 0;

                foreach (GALRETIAWorkflowRuntime targetRuntime in runtimes)
                {
                    DeployedWorkflowsInRuntime filter = new DeployedWorkflowsInRuntime();
                    filter.WorkflowRuntime = targetRuntime;

                    // The ID filters are mutually exclusive, in this order of precedence:
                    // deployment IDs, then job IDs, then the IDs taken from DeploymentInstance
                    // objects. For example, passing both -did and -jid sends only the deployment
                    // IDs.
                    if (WorkflowDeploymentID != null && WorkflowDeploymentID.Length > 0)
                    {
                        filter.DeployedWorkflowId = new Guid[WorkflowDeploymentID.Length];
                        for (int i = 0; i < WorkflowDeploymentID.Length; i++)
                            filter.DeployedWorkflowId[i] = new Guid(WorkflowDeploymentID[i]);
                    }
                    else if (JobID != null && JobID.Length > 0)
                    {
                        filter.JobId = new Guid[JobID.Length];
                        for (int i = 0; i < JobID.Length; i++)
                            filter.JobId[i] = new Guid(JobID[i]);
                    }
                    else if (DeploymentInstance != null)
                    {
                        filter.DeployedWorkflowId = new Guid[DeploymentInstance.Length];
                        for (int i = 0; i < DeploymentInstance.Length; i++)
                            filter.DeployedWorkflowId[i] = DeploymentInstance[i].DeploymentInstanceId;
                    }

                    // The strong names are copied into a new array, so the request never shares
                    // the parameter array.
                    if (WorkflowStrongName != null && WorkflowStrongName.Length > 0)
                    {
                        filter.WorkflowStrongName = new string[WorkflowStrongName.Length];
                        for (int i = 0; i < WorkflowStrongName.Length; i++)
                            filter.WorkflowStrongName[i] = WorkflowStrongName[i];
                    }

                    if (WorkflowName != null && WorkflowName.Length > 0)
                    {
                        filter.WorkflowName = new string[WorkflowName.Length];
                        for (int i = 0; i < WorkflowName.Length; i++)
                        {
                            string name = WorkflowName[i];
                            if (name.IndexOf('.') == -1)
                                name = name + EnglishOnly.DOT_CHAR + name;
                            filter.WorkflowName[i] = name;
                        }
                    }

                    workflows[workflowIndex] = filter;
                    workflowIndex++;
                }

                request.Workflows = workflows;
                // IncludeDeleted also turns on IncludeSchedule, even when -IncludeSchedule was not
                // passed.
                if (IncludeSchedule)
                    request.IncludeSchedule = true;
                if (OnlyScheduledWorkflows)
                    request.ScheduledOnlyWorkflows = true;
                if (IncludeDeleted)
                {
                    request.IncludeDeleted = true;
                    request.IncludeSchedule = true;
                }
                if (OnlyDeletedWorkflows)
                    request.DeletedOnlyWorkflows = true;
                request.MaxClientMessageSize = maxMessageSize;

                GetDeployedWorkflowResponse response = service.GetDeployedWorkflow(request);
                // When the first response is null or empty, nothing is written for this runtime
                // and it goes straight to closing the channel; paging is not attempted.
                if (response != null && response.DeployedWorkflowInstance != null && response.DeployedWorkflowInstance.Length > 0)
                {
                    List<CTXWFDeploymentInstance> instances = new List<CTXWFDeploymentInstance>(response.DeployedWorkflowInstance);

                    if (response.MoreInstances)
                    {
                        // Paging repeats GetNextDeployedWorkflows with the same ClientID until a
                        // response says there are no more instances or comes back null. A page
                        // whose instance array is null adds nothing but does not end the loop on
                        // its own.
                        GetNextDeployedWorkflowsRequest nextRequest = new GetNextDeployedWorkflowsRequest(response.ClientID);
                        nextRequest.ClientID = response.ClientID;
                        nextRequest.MaxClientMessageSize = maxMessageSize;
                        while (response != null && response.MoreInstances)
                        {
                            response = service.GetNextDeployedWorkflows(nextRequest);
                            if (response != null && response.DeployedWorkflowInstance != null)
                                instances.AddRange(response.DeployedWorkflowInstance);
                        }
                    }

                    // The client-side filters run in sequence, and each one replaces the list with
                    // its survivors, so the filters combine as AND.
                    if (DeployedBy != null && DeployedBy.Length > 0)
                    {
                        List<string> deployers = new List<string>();
                        foreach (string deployer in DeployedBy)
                            deployers.Add(deployer.ToLower(CultureInfo.CurrentCulture));

                        List<CTXWFDeploymentInstance> filtered = new List<CTXWFDeploymentInstance>();
                        foreach (CTXWFDeploymentInstance instance in instances)
                        {
                            // Both sides are lowercased with the current culture, so matching on
                            // deployer names ignores case.
                            if (deployers.Contains(instance.DeployedBy_Name.ToLower(CultureInfo.CurrentCulture)))
                                filtered.Add(instance);
                        }
                        instances = filtered;
                    }

                    if (DeployedAfter != null && DeployedAfter.Length > 0)
                    {
                        DateTime after = DateTime.Parse(DeployedAfter, CultureInfo.CurrentCulture);
                        List<CTXWFDeploymentInstance> filtered = new List<CTXWFDeploymentInstance>();
                        foreach (CTXWFDeploymentInstance instance in instances)
                        {
                            // CompareTo is negative only when DeployedOn is strictly later than
                            // the parsed value, so an instance deployed at exactly the
                            // DeployedAfter moment is dropped.
                            if (after.CompareTo(instance.DeployedOn) < 0)
                                filtered.Add(instance);
                        }
                        instances = filtered;
                    }

                    if (DeployedBefore != null && DeployedBefore.Length > 0)
                    {
                        DateTime before = DateTime.Parse(DeployedBefore, CultureInfo.CurrentCulture);
                        List<CTXWFDeploymentInstance> filtered = new List<CTXWFDeploymentInstance>();
                        foreach (CTXWFDeploymentInstance instance in instances)
                        {
                            // The check keeps only instances deployed strictly earlier than
                            // DeployedBefore; an instance at exactly that moment is dropped.
                            if (before.CompareTo(instance.DeployedOn) > 0)
                                filtered.Add(instance);
                        }
                        instances = filtered;
                    }

                    if (DeployedOn != null && DeployedOn.Length > 0)
                    {
                        List<CTXWFDeploymentInstance> filtered = new List<CTXWFDeploymentInstance>();
                        foreach (CTXWFDeploymentInstance instance in instances)
                        {
                            // Each instance is matched on calendar day, month and year only,
                            // ignoring the time of day. The break stops an instance from being
                            // added twice when several of the given days match it. The day strings
                            // are parsed again for every instance.
                            foreach (string day in DeployedOn)
                            {
                                DateTime date = DateTime.Parse(day, CultureInfo.CurrentCulture);
                                if (date.Day == instance.DeployedOn.Day
                                    && date.Month == instance.DeployedOn.Month
                                    && date.Year == instance.DeployedOn.Year)
                                {
                                    filtered.Add(instance);
                                    break;
                                }
                            }
                        }
                        instances = filtered;
                    }

                    // With enumerateCollection set to true, each instance goes down the pipeline
                    // as a separate object rather than as one list.
                    WriteObject(instances, true);
                }

                ((ICommunicationObject)service).Close();
            }

            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        /// <summary>
        /// Dispose holds nothing to release; each WCF channel is closed inside the runtime loop.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// <para type="synopsis">Generates approved workflow(s)</para>
    /// <para type="description">Generates approved workflow(s) from a existing workflow project. Require a signing certificate for namespace of workflows in the project. </para>
    /// <para type="link">Add-WFCertificate</para>
    /// <para type="link">New-WFProject</para>
    /// </summary>
    [Cmdlet(VerbsLifecycle.Approve, "Workflow")]
    public class ApproveWorkflowCommand : Cmdlet
    {
        /// <summary>
        /// The relationship type and the signature part URI are shared by every invocation. The
        /// first is attached to each assembly part, and the second names the signature part built
        /// in SignAllParts.
        /// </summary>
        private static string _samplePackageRelationshipType = EnglishOnly.SAMPLE_PACKAGE_LINK;
        private static string _digitalSignatureUri = EnglishOnly.PACKAGE_SIGNATURE;
        private string project;
        private string outputFile;
        private string certificateName;

        /// <summary>
        /// <para type="description">Workflow project file path </para>
        /// </summary>
        [Alias("proj")]
        [Parameter(Mandatory = true)]
        public string Project
        {
            get { return project; }
            set { project = value; }
        }

        /// <summary>
        /// <para type="description">Workflow approved file path</para>
        /// </summary>
        [Alias("out")]
        [Parameter()]
        public string OutputFile
        {
            get { return outputFile; }
            set { outputFile = value; }
        }

        /// <summary>
        /// <para type="description">Signing certificate thum name</para>
        /// </summary>
        [Alias("cert")]
        [Parameter()]
        public string CertificateName
        {
            get { return certificateName; }
            set { certificateName = value; }
        }

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, TraceEvent.ApproveWorkflowCommand);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, TraceEvent.ApproveWorkflowCommand);
            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // Without -OutputFile, the output folder is the project path with APPROVED_WF_FOLDER
            // appended directly. The folder is created before the project is checked, so a bad
            // project path can still leave an empty output folder behind.
            if (OutputFile == null)
                OutputFile = Project + EnglishOnly.APPROVED_WF_FOLDER;
            DirectoryInfo outputFolderInfo = new DirectoryInfo(OutputFile);
            if (!outputFolderInfo.Exists) outputFolderInfo.Create();

            DirectoryInfo folderInfo = new DirectoryInfo(project);
            if (!folderInfo.Exists)
            {
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                throw new InvalidDataException(Resources.ERR_PARAM_PROJECT_APPROVEWF);
            }
            // A project with no BIN_SUBFOLDER is treated as not built, and the command throws a
            // terminating InvalidDataException.
            DirectoryInfo packageFolderInfo = new DirectoryInfo(project + EnglishOnly.BIN_SUBFOLDER);
            if (!packageFolderInfo.Exists)
            {
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                throw new InvalidDataException(Resources.ERR_PARAM_NOTBUILT_APPROVEWF);
            }

            // The package path is the output folder string with APPROVED_WF_ZIPNAME appended
            // directly. FileMode.Create replaces any package already at that path.
            using (Package package = Package.Open(outputFile + EnglishOnly.APPROVED_WF_ZIPNAME, FileMode.Create))
            {                
                // Only files directly in the bin folder that match the wildcard and DLL extension
                // are packaged; subfolders are not searched.
                FileInfo[] fileInfos = packageFolderInfo.GetFiles(EnglishOnly.WILDCARD_CHAR + EnglishOnly.DLL_EXTENSION);
                foreach (FileInfo fileInfo in fileInfos)
                {
                    // Each DLL becomes a part named URI_ASSEMBLY + file name, which CreatePartUri
                    // turns into a valid part URI. Because the files come from one folder, their
                    // names cannot collide.
                    Uri partUri = new Uri(EnglishOnly.URI_ASSEMBLY + fileInfo.Name, UriKind.Relative);
                    Uri resourceRelUri = PackUriHelper.CreatePartUri(partUri);

                    PackagePart part = package.CreatePart(resourceRelUri, System.Net.Mime.MediaTypeNames.Text.Xml);

                    using (FileStream fileStream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read))
                    {
                        CopyStream(fileStream, part.GetStream());
                    }
                    //connect the package to the item package part with a relationship
                    package.CreateRelationship(part.Uri, TargetMode.Internal, _samplePackageRelationshipType);

                }
                package.Flush();
                // Signing happens after Flush so the signature covers the part content already
                // written to the package.
                SignAllParts(package);
            }
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }


        private void SignAllParts(Package package)
        {
            // The signing certificate is stored inside the signature part, so verifying it does
            // not depend on a separate certificate store.
            PackageDigitalSignatureManager dsm = new PackageDigitalSignatureManager(package);
            dsm.CertificateOption = CertificateEmbeddingOption.InSignaturePart;

            List<Uri> toSign = new List<Uri>();
            foreach (PackagePart part in package.GetParts())
            {
                toSign.Add(part.Uri);
            }

            // The signature part's URI is added to the list alongside every existing part before
            // signing.
            Uri signatureUri = PackUriHelper.CreatePartUri(new Uri(_digitalSignatureUri, UriKind.Relative));
            toSign.Add(signatureUri);

            try
            {
                // Without -CertificateName, the Sign overload without a certificate is used, and
                // PackageDigitalSignatureManager chooses the certificate.
                if (CertificateName == null)
                    dsm.Sign(toSign);
                else
                {
                    // The certificate is looked up by name in the CurrentUser store. A null result
                    // is turned into a CryptographicException so that the catch below handles it
                    // the same way as a signing failure.
                    X509Certificate2 certificate = Obrotro.WorkflowStudio.Common.CertificateHelper.GetCertificate(CertificateName, StoreLocation.CurrentUser);
                    if (certificate == null)
                        throw new System.Security.Cryptography.CryptographicException(Resources.ERR_NOCERT_APPROVEWF);
                    dsm.Sign(toSign, certificate);
                }
            }
            catch (System.Security.Cryptography.CryptographicException e)
            {
                // Signing errors are non-terminating. The using block in ProcessRecord still
                // closes the package, so the package file remains on disk without a signature.
                WriteError(new ErrorRecord(e, Resources.ERR_NOCERT_APPROVEWF, ErrorCategory.ObjectNotFound, null));
            }
        }
        /// <summary>
        /// Copies the source in 4096-byte chunks until Read returns 0. Neither stream is closed
        /// here; the caller owns both.
        /// </summary>
        private static void CopyStream(Stream source, Stream target)
        {
            byte[] buf = new byte[0x1000];
            int bytesRead = 0;
            while ((bytesRead = source.Read(buf, 0, 0x1000)) > 0)
                target.Write(buf, 0, bytesRead);
        }

    }

}  //End Namespace
