using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;

using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// The CommonCmdletFunction Class
    /// </summary>
    /// <remarks>Provides common functionfor the CTXWorkflow Cmdlets</remarks>
    internal static class CommonCmdletFunctions
    {
        /// <summary>
        /// Chunk size in bytes for every array sent to the service. An array shorter than this goes
        /// whole in the begin request. An array of exactly this length or more is split: the first
        /// chunk goes in the begin request and the rest through PassMoreBytes. The
        /// missing-reference loop repeats this value as the literal 15000, so both must change
        /// together.
        /// </summary>
        private const int MaxArrayLength = 15000;

        /// <summary>
        /// Disaggregates an array of GALRETIAWorkflowRuntime into a dictionary.  The key consists of a string representing 
        /// the name of the server hosting a WorkflowRuntime and the value is a list of CTXWorkflowRuntimes hosted on that
        /// server.
        /// </summary>
        /// <param name="runtimes">An array of CTXWorkflowRuntimes.</param>
        /// <param name="serverDictionary">The dictionary of WorkflowRuntimes mapped by host.</param>
        public static void OrientRuntimesByServer(GALRETIAWorkflowRuntime[] runtimes, 
                                                  ref IDictionary<string, IList<GALRETIAWorkflowRuntime>> serverDictionary)
        {
            // Adds to whatever the caller's dictionary already holds and never clears it, so
            // repeated calls merge. A runtime passed twice is listed twice, and key matching
            // follows the dictionary's own comparer.
            IList<GALRETIAWorkflowRuntime> runtimeList;

            // Aggregate the runtimes by host machine name.
            foreach (GALRETIAWorkflowRuntime runtime in runtimes)
            {
                if (!serverDictionary.ContainsKey(runtime.ServerName))
                {
                    runtimeList = new List<GALRETIAWorkflowRuntime>();
                    runtimeList.Add(runtime);
                    serverDictionary.Add(runtime.ServerName, runtimeList);
                }
                else
                {
                    // The key is known to be present here, so TryGetValue always succeeds. The
                    // list it returns is the one stored in the dictionary, so adding to it updates
                    // the entry in place.
                    runtimeList = null;
                    if (serverDictionary.TryGetValue(runtime.ServerName, out runtimeList))
                    {
                        runtimeList.Add(runtime);
                    }
                }
            }

        }

        /// <summary>
        /// Disaggregates an array of GALRETIAWorkflowInstance into a dictionary.  The key consists of a string representing 
        /// the name of the server hosting a WorkflowInstance and the value is a list of CTXWorkflowInatances hosted on that
        /// server.
        /// </summary>
        /// <param name="workflows">An array of CTXWorkflowInstances.</param>
        /// <param name="serverDictionary">The dictionary of WorkflowInstances mapped by host.</param>
        public static void OrientWorkflowsByServer(GALRETIAWorkflowInstance[] workflows,
                                                  ref IDictionary<string, IList<GALRETIAWorkflowInstance>> serverDictionary)
        {
            // Same merging rule as OrientRuntimesByServer, keyed by the server of each workflow's
            // runtime. Each workflow must carry its WorkflowRuntime, since that supplies the key.
            IList<GALRETIAWorkflowInstance> workflowList;

            // Aggregate the workflows by host machine name.
            foreach (GALRETIAWorkflowInstance workflow in workflows)
            {
                if (!serverDictionary.ContainsKey(workflow.WorkflowRuntime.ServerName))
                {
                    workflowList = new List<GALRETIAWorkflowInstance>();
                    workflowList.Add(workflow);
                    serverDictionary.Add(workflow.WorkflowRuntime.ServerName, workflowList);
                }
                else
                {
                    workflowList = null;
                    if (serverDictionary.TryGetValue(workflow.WorkflowRuntime.ServerName, out workflowList))
                    {
                        workflowList.Add(workflow);
                    }
                }
            }
        }

        /// <summary>
        /// Cmdlet helper to put a workflow's file contents into a byte array.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static byte[] PutFileInArray(string filePath)
        {
            // The whole file is read in one call, so it must fit in an int-sized array;
            // Convert.ToInt32 throws OverflowException above Int32.MaxValue bytes. FileShare.Read
            // lets other readers share the file, but the open fails if another handle already has
            // it open for writing.
            byte[] returnedBytes = null;

            using (FileStream fs = File.Open(filePath,
                                            FileMode.Open,
                                            FileAccess.Read,
                                            FileShare.Read))
            {
                BinaryReader reader = new BinaryReader(fs);

                // Position the cursor at the beginning of the stream for reading.
                reader.BaseStream.Position = 0; // Set position at the beginning of the stream

                returnedBytes = reader.ReadBytes(Convert.ToInt32(reader.BaseStream.Length));

                // Closing the reader also closes the underlying stream; the later dispose by the
                // using block has nothing left to release.
                reader.Close();
            }

            return returnedBytes;
        }

        /// <summary>
        /// Writes the bytes to a new file in the temp folder, named by a fresh GUID with the DLL
        /// extension, and returns its full path. The caller owns the file.
        /// </summary>
        public static string PutArrayInFile(byte[] assemblyBytes)
        {
            string filePath = Path.GetTempPath();

            // Add a terminating back-slash if it's not there already.
            if (!filePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                filePath += Path.DirectorySeparatorChar.ToString();
            }

            filePath += Guid.NewGuid().ToString() + EnglishOnly.DLL_EXTENSION;

            File.WriteAllBytes(filePath, assemblyBytes);

            return filePath;
        }

        /// <summary>
        /// This method calls a workflow service proxy to Deploy a workflow to the specified runtime.
        /// </summary>
        /// <param name="proxy">The channel to the workflow services.</param>
        /// <param name="workflowName">The strong name of the workflow.</param>
        /// <param name="runtime">The runtime the workflow will be deployed to.</param>
        /// <param name="wfFilePath">The path to the workflow archive (*.zip)</param>
        /// <param name="workflowAssembly">The workflow *.dll</param>
        /// <param name="workflowXAML">The *.XAML File</param>
        /// <param name="workflowRules">The *.xoml.rules file</param>
        /// <param name="passwordCertificate">Provides the path to a SubjectName if encrypting any text in the configuration files.   Ignored if nothing is found.</param>
        /// <returns><see cref="iWCFWorkflowService.DeployWorkflow"/></returns>

        public static DeployWorkflowResponse DeployAWorkflow(IWCFWorkflowService proxy, 
                                                             string workflowName,
                                                             GALRETIAWorkflowRuntime runtime, 
                                                             string wfFilePath, 
                                                             byte[] workflowAssembly, 
                                                             byte[] workflowXAML, 
                                                             byte[] workflowRules,
                                                             string passwordCertificate)
        {
            // Wraps the single runtime so both overloads share one path. The list overload
            // requires at least one runtime.
            List<GALRETIAWorkflowRuntime> deployList = new List<GALRETIAWorkflowRuntime>();

            deployList.Add(runtime);

            return DeployAWorkflow(proxy, workflowName, deployList,  wfFilePath, workflowAssembly, workflowXAML, workflowRules, passwordCertificate);
        }


        /// <summary>
        /// This method calls a workflow service proxy to Deploy a workflow to the specified runtime.
        /// </summary>
        /// <param name="proxy">The channel to the workflow services.</param>
        /// <param name="workflowName">The strong name of the workflow.</param>
        /// <param name="perServerRuntimes">The runtimes the workflow will be deployed to.</param>
        /// <param name="wfFilePath">The path to the workflow archive (*.zip)</param>
        /// <param name="workflowAssembly">The workflow *.dll</param>
        /// <param name="workflowXAML">The *.XAML File</param>
        /// <param name="workflowRules">The *.xoml.rules file</param>
        /// <param name="passwordCertificate">Provides the path to a SubjectName if encrypting a string.   Ignored if nothing is found.</param>
        /// <returns><see cref="iWCFWorkflowService.DeployWorkflow"/></returns>
        public static DeployWorkflowResponse DeployAWorkflow(IWCFWorkflowService proxy, 
                                                             string workflowName,
                                                             IList<GALRETIAWorkflowRuntime> perServerRuntimes, 
                                                             string wfFilePath,
                                                             byte[] workflowAssembly, 
                                                             byte[] workflowXAML, 
                                                             byte[] workflowRules,
                                                             string passwordCertificate)
        {
            // Each flag marks an array that was cut to MaxArrayLength for the begin request, so
            // its remainder must follow through PassMoreBytes. Calls go on the one proxy in this
            // order: DeployWorkflowBegin, then assembly, XAML and rules chunks, then missing
            // references, then DeployWorkflowEnd. DeployWorkflowEnd closes the sequence and
            // returns the result.
            bool dataTooLarge = false;
            bool xamlTooLarge = false;
            bool rulesTooLarge = false;
            int arrayCounter = 1;

            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // See if we already have a WorkflowDeployment with the specified WF file name on the targeted WF runtime
            // If yes, just return the WFDeployment, note that no backup eviction will happen as we want to record the WFFile being used in the backup.
            // Also only check if we already on what's deployed on the server if the WorkflowRuntime is remote
            if (perServerRuntimes[0].WindowsServiceId != -1)
            {
                // The strong name comes from a non-empty wfFilePath first, then from the assembly
                // bytes. When neither is given, the lookup is skipped.
                // GetAssemblyName reads the manifest without loading the assembly.
                AssemblyName an = null;

                if (wfFilePath != null && wfFilePath.Length > 0)
                {
                    an = AssemblyName.GetAssemblyName(wfFilePath);
                }
                else if (workflowAssembly != null && workflowAssembly.Length > 0)
                {
                    // GetAssemblyName takes only a path, so the bytes are first written to a temp
                    // file.
                    an = AssemblyName.GetAssemblyName(PutArrayInFile(workflowAssembly));
                }

                GetDeployedWorkflowRequest request = new GetDeployedWorkflowRequest();
                DeployedWorkflowsInRuntime[] workflows = new DeployedWorkflowsInRuntime[1];
                DeployedWorkflowsInRuntime workflow = new DeployedWorkflowsInRuntime();

                // Search only for the first runtime because of the replication of a solution across registered
                // workflow runtimes.
                workflow.WorkflowRuntime = perServerRuntimes[0];
                workflow.WorkflowStrongName = new string[1];
                workflow.WorkflowStrongName[0] = an != null ? an.FullName : null;
                workflows[0] = workflow;
                request.Workflows = workflows;
                // The existence check asks for no schedule data.
                request.IncludeSchedule = false;

                GetDeployedWorkflowResponse existingDeployment = an != null ? proxy.GetDeployedWorkflow(request) : null;

                if (existingDeployment != null && existingDeployment.DeployedWorkflowInstance != null)
                {
                    DeployWorkflowResponse response = new DeployWorkflowResponse(existingDeployment.DeployedWorkflowInstance);
                    response.WFDeployment = existingDeployment.DeployedWorkflowInstance;
                    TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                    return response;
                }
            }
          
            // If it doesn't exist, proceed as normal to deploy it
            DeployWorkflowRequest deployRequest = new DeployWorkflowRequest();

            // Migrate the passed information to the Request object.
            deployRequest.WorkflowName = workflowName;
            // All runtimes in the list share this one upload.
            deployRequest.WorkflowRuntime = new GALRETIAWorkflowRuntime[perServerRuntimes.Count];
            perServerRuntimes.CopyTo(deployRequest.WorkflowRuntime, 0);
            deployRequest.WorkflowFilePath = wfFilePath;

            // See if we need to pass the byte array will be split into multiple calls
            if (workflowAssembly!= null && workflowAssembly.Length > 0)
            {
                // Just being safe
                deployRequest.WorkflowFilePath = "";

                // The test is strictly less than, so a 15000-byte assembly takes the chunked path.
                // Example: for 40000 bytes, bytes 0–14999 go here; the loop below then sends 15000
                // bytes from offset 15000 and 10000 bytes from offset 30000.
                if (workflowAssembly.Length < MaxArrayLength)
                {
                    deployRequest.WorkflowAssembly = workflowAssembly;
                }
                else
                {
                    dataTooLarge = true;
                    deployRequest.WorkflowAssembly = new byte[MaxArrayLength];

                    Array.Copy(workflowAssembly, 0, deployRequest.WorkflowAssembly, 0, MaxArrayLength);
                }
            }

            // XAML clears the path even when the array is empty, whereas the assembly check needs
            // at least one byte.
            if (workflowXAML != null)
            {
                // Just being safe
                deployRequest.WorkflowFilePath = "";

                if (workflowXAML.Length < MaxArrayLength)
                {
                    deployRequest.WorkflowXAML = workflowXAML;
                }
                else
                {
                    xamlTooLarge = true;
                    deployRequest.WorkflowXAML = new byte[MaxArrayLength];

                    Array.Copy(workflowXAML, 0, deployRequest.WorkflowXAML, 0, MaxArrayLength);
                }
            }

            // Rules bytes never clear the path, so they can travel alongside a file path.
            if (workflowRules != null)
            {
                if (workflowRules.Length < MaxArrayLength)
                {
                    deployRequest.WorkflowRules = workflowRules;
                }
                else
                {
                    rulesTooLarge = true;
                    deployRequest.WorkflowRules = new byte[MaxArrayLength];

                    Array.Copy(workflowRules, 0, deployRequest.WorkflowRules, 0, MaxArrayLength);
                }
            }

            // Since the file information is still in the deployRequest.WorkflowFilePath, delete these runtime bytes so the file
            // will be used and to reduce the size of the packet being sent.
            if (deployRequest.WorkflowFilePath.Length > 0)
            {
                // A non-empty path survives to here only when no non-empty assembly bytes and no
                // XAML were given. Those arrays are then already null, and the service is left
                // with the path. Any rules bytes are still sent.
                deployRequest.WorkflowAssembly = null;
                deployRequest.WorkflowXAML = null;
            }

            // An empty identifier is not sent, leaving the request's default.
            if (passwordCertificate != null && passwordCertificate.Length > 0)
            {
                deployRequest.PasswordEncryptionKeyIdentifier = passwordCertificate;
            }

            // Call the beginning method and start the deployment, and then pass remaining information.
            proxy.DeployWorkflowBegin(deployRequest);

            // Initialize counter to 1, because we already passed one bytearray in the DeployWorkflowBegin.
            arrayCounter = 1;

            // Chunk n (counter n) starts at MaxArrayLength × n, because chunk 0 went in the begin
            // request. remainTotalBytes is what is left from that offset; each chunk is capped at
            // MaxArrayLength, and the loop stops once the remainder fits. An assembly of exactly
            // 15000 bytes leaves 0 here, so one empty chunk is sent.
            while (dataTooLarge)
            {
                PassMoreBytesRequest bytesRequest = new PassMoreBytesRequest();
                bytesRequest.Name = EnglishOnly.DATAFLAG_ASSEMBLY;
             
                long remainTotalBytes = workflowAssembly.Length - (MaxArrayLength * arrayCounter);

                if (remainTotalBytes <= MaxArrayLength)
                {
                    dataTooLarge = false; // We will stop sending PassMoreBytesRequest again

                    // There is nothing remained in the workflowAssembly
                    if (remainTotalBytes < 0)
                    {
                        remainTotalBytes = workflowAssembly.Length;
                    }
                }
                else
                {
                    remainTotalBytes = MaxArrayLength;
                }

                bytesRequest.ByteArray = new byte[remainTotalBytes];

                Array.Copy(workflowAssembly, (MaxArrayLength*arrayCounter), bytesRequest.ByteArray, 0, remainTotalBytes);

                // Service call to pass more bytes
                proxy.PassMoreBytes(bytesRequest);
                arrayCounter++;
            }

            // Each array restarts its own counter at 1. Every chunk carries a Name flag saying
            // which array it extends.
            arrayCounter = 1;

            // Same chunking as the assembly loop, tagged as XAML.
            while (xamlTooLarge)
            {
                PassMoreBytesRequest bytesRequest = new PassMoreBytesRequest();
                bytesRequest.Name = EnglishOnly.DATAFLAG_XAML;

                long remainTotalBytes = workflowXAML.Length - (MaxArrayLength * arrayCounter);

                if (remainTotalBytes <= MaxArrayLength)
                {
                    xamlTooLarge = false;
                    if (remainTotalBytes < 0)
                    {
                        remainTotalBytes = workflowXAML.Length;
                    }
                }
                else
                {
                    remainTotalBytes = MaxArrayLength;
                }

                bytesRequest.ByteArray = new byte[remainTotalBytes];

                Array.Copy(workflowXAML, (MaxArrayLength * arrayCounter), bytesRequest.ByteArray, 0, remainTotalBytes);

                proxy.PassMoreBytes(bytesRequest);
                arrayCounter++;
            }

            arrayCounter = 1;

            // Same chunking as the assembly loop, tagged as rules.
            while (rulesTooLarge)
            {
                PassMoreBytesRequest bytesRequest = new PassMoreBytesRequest();
                bytesRequest.Name = EnglishOnly.DATAFLAG_RULES;

                long remainTotalBytes = workflowRules.Length - (MaxArrayLength * arrayCounter);

                if (remainTotalBytes <= MaxArrayLength)
                {
                    rulesTooLarge = false;
                    if (remainTotalBytes < 0)
                    {
                        remainTotalBytes = workflowRules.Length;
                    }
                }
                else
                {
                    remainTotalBytes = MaxArrayLength;
                }

                bytesRequest.ByteArray = new byte[remainTotalBytes];

                Array.Copy(workflowRules, (MaxArrayLength * arrayCounter), bytesRequest.ByteArray, 0, remainTotalBytes);

                proxy.PassMoreBytes(bytesRequest);
                arrayCounter++;
            }

            // ***************************************************
            // Handle any missing references
            // ***************************************************
            GetMissingRefAssembliesResponse getMissingRefAssembliesResponse = proxy.GetMissingRefAssemblies();

            // The service is asked only after all workflow chunks are sent. Each name it reports
            // is resolved locally by strong name. Names that cannot be turned into bytes are
            // skipped with no call to the service, leaving only the trace written by
            // GetAssemblyBytes.
            foreach (string refFileName in getMissingRefAssembliesResponse.RefAssemblyNames)
            {
                byte []missingRefAssemblyBytes = GetAssemblyBytes(refFileName);

                // GetAssemblyBytes might return null if it couldn't open the assembly
                if (missingRefAssemblyBytes != null)
                {
                    // First, send the data down, no matter what.
                    bool missingRefTooLarge = true;
                    // No part of a reference goes in a begin request, so the offset is
                    // MaxArrayLength × (counter − 1) and the first chunk starts at 0. Example:
                    // 20000 bytes send 15000 bytes from offset 0, then 5000 bytes from offset
                    // 15000. Each chunk's Name is the reference flag followed by the assembly
                    // name.
                    int missingRefArrayCounter = 1;

                    while (missingRefTooLarge)
                    {
                        PassMoreBytesRequest refBytesRequest = new PassMoreBytesRequest();
                        refBytesRequest.Name = EnglishOnly.DATAFLAG_REFASSEMBLY + refFileName;

                        long remainTotalBytes = missingRefAssemblyBytes.Length - (MaxArrayLength * (missingRefArrayCounter - 1));

                        // This literal is the same bound as MaxArrayLength.
                        if (remainTotalBytes <= 15000)
                        {
                            missingRefTooLarge = false;


                            // There is nothing remained in the array
                            if (remainTotalBytes < 0)
                            {
                                remainTotalBytes = missingRefAssemblyBytes.Length;
                            }
                        }
                        else
                        {
                            remainTotalBytes = MaxArrayLength;
                        }

                        refBytesRequest.ByteArray = new byte[remainTotalBytes];

                        Array.Copy(missingRefAssemblyBytes, (MaxArrayLength * (missingRefArrayCounter - 1)), refBytesRequest.ByteArray, 0, remainTotalBytes);

                        proxy.PassMoreBytes(refBytesRequest);
                        missingRefArrayCounter++;
                    }
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);

            // Finish the deployment, return the result.
            return proxy.DeployWorkflowEnd();
        }

        /// <summary>
        /// Cmdlet method to allow starting a scheduled workflow immediately or with a defined customized schedule.  This method converts the
        /// schedule if created and sent to the workflow services with the appropriate schedule interval.
        /// </summary>
        /// <param name="proxy">The workflow service proxy.</param>
        /// <param name="instanceId">The Workflow Instance ID.</param>
        /// <param name="deploymentInstance">The deployment runtime.</param>
        /// <param name="workflowDeploymentID">The deployment ID.</param>
        /// <param name="parentJobID">The parent job id.</param>
        /// <param name="parentInstanceID">The parent instance id.</param>
        /// <param name="jobID">The job id for this deployment.</param>
        /// <param name="workflowStrongName">The strong name of the workflow.</param>
        /// <param name="runImmediately"></param>
        /// <param name="jobFileName">The name of a file containing the schedule information serialized binary blob.</param>
        /// <param name="scheduleData">The serialized binary blob containing schedule information.</param>
        /// <param name="parameters">A CSV list of host parameters.</param>
        /// <returns>A response object: GALRETIAWorkflowInstance, Integer result code, Correlation GUID.</returns>
        public static StartWorkflowResponse ScheduleAWorkflow(IWCFWorkflowService proxy, 
                                                              Guid instanceId, 
                                                              GALRETIAWorkflowRuntime runtime, 
                                                              CTXWFDeploymentInstance deploymentInstance, 
                                                              Guid workflowDeploymentID, 
                                                              Guid parentJobID, 
                                                              Guid parentInstanceID, 
                                                              Guid jobID, 
                                                              string workflowStrongName, 
                                                              bool runImmediately,
                                                              string jobFileName,
                                                              byte[] scheduleData,
                                                              Dictionary<string, object> parameters)
        {
            // Wraps the single runtime so both overloads share one path.
            List<GALRETIAWorkflowRuntime> runtimeList = new List<GALRETIAWorkflowRuntime>();

            runtimeList.Add(runtime);
            
            return ScheduleAWorkflow(proxy, instanceId, runtimeList, deploymentInstance, workflowDeploymentID, parentJobID, parentInstanceID, jobID, workflowStrongName, runImmediately, jobFileName, scheduleData, parameters);
        }

        /// <summary>
        /// Cmdlet method to allow starting a scheduled workflow immediately or with a defined customized schedule.  This method converts the
        /// schedule if created and sent to the workflow services with the appropriate schedule interval.
        /// </summary>
        /// <param name="proxy">The workflow service proxy.</param>
        /// <param name="instanceId">The Workflow Instance ID.</param>
        /// <param name="deploymentInstance">The deployment runtime.</param>
        /// <param name="workflowDeploymentID">The deployment ID.</param>
        /// <param name="parentJobID">The parent job id.</param>
        /// <param name="parentInstanceID">The parent instance id.</param>
        /// <param name="jobID">The job id for this deployment.</param>
        /// <param name="workflowStrongName">The strong name of the workflow.</param>
        /// <param name="runImmediately"></param>
        /// <param name="jobFileName">The name of a file containing the schedule information serialized binary blob.</param>
        /// <param name="scheduleData">The serialized binary blob containing schedule information.</param>
        /// <param name="parameters">A CSV list of host parameters.</param>
        /// <returns>A response object: GALRETIAWorkflowInstance, Integer result code, Correlation GUID.</returns>
        public static StartWorkflowResponse ScheduleAWorkflow(IWCFWorkflowService proxy,
                                                              Guid instanceId,
                                                              IList<GALRETIAWorkflowRuntime> perServerRuntimes,
                                                              CTXWFDeploymentInstance deploymentInstance,
                                                              Guid workflowDeploymentID,
                                                              Guid parentJobID,
                                                              Guid parentInstanceID,
                                                              Guid jobID,
                                                              string workflowStrongName,
                                                              bool runImmediately,
                                                              string jobFileName,
                                                              byte[] scheduleData,
                                                              Dictionary<string, object> parameters)
        {
            // For every optional argument, Guid.Empty and a null or empty string mean "not given".
            ScheduleWorkflowRequest scheduleRequest = new ScheduleWorkflowRequest();

            scheduleRequest.WorkflowRuntime = new GALRETIAWorkflowRuntime[perServerRuntimes.Count];
            perServerRuntimes.CopyTo(scheduleRequest.WorkflowRuntime, 0);

            scheduleRequest.WorkflowInstanceId = instanceId;
            scheduleRequest.RunImmediately = runImmediately;

            // Figure out what type of request we have here (and also adjust the
            // time interval if we need to...).
            if (deploymentInstance != null)
            {
                // The target is chosen in this order: a deployment record, then a deployment ID,
                // then a strong name. Lower choices are ignored when a higher one is present. With
                // a record, its first scheduled instance supplies the job ID.
                scheduleRequest.DeploymentInstanceId = deploymentInstance.DeploymentInstanceId;

                // If the deployment already has a job, use that ID for this new instance.
                if (deploymentInstance.ScheduledWorkflowInstance != null && deploymentInstance.ScheduledWorkflowInstance.Length > 0)
                {
                    scheduleRequest.JobId = deploymentInstance.ScheduledWorkflowInstance[0].JobId;
                }

                scheduleRequest.WorkflowStrongName = deploymentInstance.WorkflowStrongName;
            }
            else if (workflowDeploymentID != Guid.Empty)
            {
                scheduleRequest.DeploymentInstanceId = workflowDeploymentID;
            }
            else if (workflowStrongName != null && workflowStrongName.Length > 0)
            {
                scheduleRequest.WorkflowStrongName = workflowStrongName;
            }

            // The Job ID can always override one inherited from a deployment record.
            if (jobID != Guid.Empty)
            {
                scheduleRequest.JobId = jobID;
            }

            // Set the Parent information if appropriate.
            if (parentJobID != Guid.Empty)
            {
                scheduleRequest.ParentJobId = parentJobID;
            }

            if (parentInstanceID != Guid.Empty)
            {
                scheduleRequest.ParentInstanceId = parentInstanceID;
            }


            // Bring in the user-defined schedule for this instance

            if (jobFileName != null && jobFileName.Length > 0)
            {
                // The file is read first, and a non-null scheduleData then replaces its content.
                // So the blob argument wins when both are given, even when it is an empty array.
                scheduleRequest.ScheduleInfoBytes = File.ReadAllBytes(jobFileName);
            }

            if (scheduleData != null)
            {
                scheduleRequest.ScheduleInfoBytes = scheduleData;
            }

            // Convert the host parameter array (if any) into something to pass up to the request handler.
            if (parameters != null && parameters.Count > 0)
            {
                // An empty dictionary sends no parameter dictionary, the same as null.
                StringObjectDictionary objects = new StringObjectDictionary();
                objects.ObjectDictionary = parameters;
                scheduleRequest.WorkflowParameterDictionary = objects;
            }


            return proxy.ScheduleWorkflow(scheduleRequest);
        }


        /// <summary>
        /// Method assists in serializing an assembly from its strong name in to an array of bytes.
        /// </summary>
        /// <param name="assemblyStrongName"></param>
        /// <returns></returns>
        public static byte[] GetAssemblyBytes(string assemblyStrongName)
        {
            // Returns null on any failure, traced with its cause: a name not in full strong-name
            // form, a load failure or a serialization failure. Callers must check for null.
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS, assemblyStrongName);

            byte[] returnBytes = null;

            try
            {
                // Match parts of the long strong name
                Regex regex = new Regex(@"(?<name>[^,]+),\s*Version=(?<version>[0-9.]+),\s*Culture=(?<culture>[^,]+),\s*PublicKeyToken=\S+", RegexOptions.IgnoreCase);
                // The name must carry Version, Culture and PublicKeyToken in that order, matched
                // case-insensitively. A simple name fails the match and returns null without any
                // load attempt.
                Match match = regex.Match(assemblyStrongName);

                if (match.Success)
                {
                    // The parsed name and version feed only the trace; the load below uses the
                    // original string. new Version throws on text such as "1..0", which the
                    // pattern accepts, and that lands in the catch.
                    AssemblyName assemblyINQ = new AssemblyName();
                    assemblyINQ.Name = match.Groups["name"].Value;
                    assemblyINQ.Version = new Version(match.Groups["version"].Value);
                    TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11016, assemblyINQ.ToString());

                    // Loads into the current AppDomain, where the assembly stays until the domain
                    // unloads.
                    Assembly assemblyLoaded = Assembly.Load(assemblyStrongName);

                    MemoryStream assemblyStream = new MemoryStream();
                    // The returned bytes are the file contents of the loaded assembly.
                    byte[] assemblyFileBytes = File.ReadAllBytes(assemblyLoaded.Location);
                    assemblyStream.Write(assemblyFileBytes, 0, assemblyFileBytes.Length);
                    assemblyStream.Position = 0;
                    returnBytes = new byte[assemblyStream.Length];
                    returnBytes = assemblyStream.ToArray();
                }
                else
                {
                    returnBytes = null;
                    TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11017, assemblyStrongName);
                }

            }
            catch (Exception e)
            {
                returnBytes = null;
                TraceHelper.TraceException(SourceNameConstants.CMDLETS, System.Diagnostics.TraceEventType.Error, e, 1002);

            }

            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);

            return returnBytes;
        }


    }
}
