using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using System.Xml.Serialization;
using Obrotro.WorkflowStudio.WFSDesignerRuntimeHelper;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using System.Windows;
using System.Windows.Threading;
namespace WFSDesignerLibrary
{
    /// <summary>
    /// Runs the snap-in's cmdlets in fresh runspaces, creates, saves and builds project files, and
    /// edits toolbox items in the config files from GetConfigFileMap. It also keeps WCF event
    /// subscriptions.
    /// </summary>
    public class WFSDesignerLib : IDisposable
    {
        private WorkflowEventClientClient proxy;
        /// <summary>
        /// Null until the first subscription is recorded.
        /// </summary>
        private List<SubscriptionInformation> subscriptions = null;
        /// <summary>
        /// Set by the toolbox config methods before loading assemblies; read by
        /// appDomain_AssemblyResolve.
        /// </summary>
        private string currentPath;
        /// <summary>
        /// Serializes assembly loading and toolbox config edits in AddActivitiesToUserConfig and
        /// RemoveActivitiesFromUserConfig.
        /// </summary>
        private readonly object extLock = new object();
        #region "Constructors - Dispose"
        public WFSDesignerLib()
        {
        }
        #endregion

        #region "Runtime Routines"
        /// <summary>
        /// Carries the instance name and the handle to the starter thread, which accepts a single
        /// object.
        /// </summary>
        private class StartExpressRuntimeData
        {
            public string instanceName;
            public EventWaitHandle eventWaitHandle;
            public Exception error;
            public StartExpressRuntimeData(string instanceName, EventWaitHandle eventWaitHandle)
            {
                this.instanceName = instanceName;
                this.eventWaitHandle = eventWaitHandle;
            }
        }

        private void StartExpressRuntimeThreadStart(object data)
        {
            StartExpressRuntimeData startData = data as StartExpressRuntimeData;
            try
            {
                RuntimeHelper.StartExpressRuntime(startData.instanceName);
            }
            catch (Exception e)
            {
                startData.error = e;
            }
            finally
            {
                startData.eventWaitHandle.Set();
            }
        }

        /// <summary>
        /// Starts a local host named by a fresh GUID on a worker thread and waits for that call to
        /// return. It then probes the service until GetWorkflowRuntime answers.
        /// </summary>
        public GALRETIAWorkflowRuntime StartExpressRuntime()
        {
            GALRETIAWorkflowRuntime wfRuntime = null;

            try
            {
                string instanceName = System.Guid.NewGuid().ToString();
                // The handle is manual-reset, so WaitOne passes once Set has been called, even if
                // Set runs before WaitOne.
                EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

                // Create the data object.
                StartExpressRuntimeData data = new StartExpressRuntimeData(instanceName, eventWaitHandle);

                // Create a thread to execute the task, passing in the data object          
                Thread t = new Thread(new ParameterizedThreadStart(StartExpressRuntimeThreadStart));
                t.Start(data);

                // Wait until the thread says we can go.
                eventWaitHandle.WaitOne();
                if (data.error != null)
                {
                    throw data.error;
                }

                // Create runtime
                wfRuntime = new GALRETIAWorkflowRuntime();

                // ServiceName is the same GUID the probe channel below connects to.
                // ServiceUsername holds the current process id as text.
                wfRuntime.ServerName = "";
                wfRuntime.ServiceName = instanceName;
                wfRuntime.WindowsServiceId = -1;
                wfRuntime.ServiceUsername = Process.GetCurrentProcess().Id.ToString();

                //Now, we need to open and close a channel to wait for the service to start
                WCFChannelGenerator generator = new WCFChannelGenerator();
                IWCFWorkflowService proxy = null;
                bool connectSuccess = false;
                int counter = 0;
                // 100 attempts with a 500 ms pause after each EndpointNotFoundException gives
                // about 50 seconds.
                int MAX_RETRIES = 100; // try for 50 seconds

                do
                {
                    TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11014);

                    proxy = generator.GetWorkflowServiceChannel(null, instanceName); // no server name; local machine; and default instance

                    // Try it one more time, then break          
                    try
                    {
                        counter++;
                        TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, 11015);
                        proxy.GetWorkflowRuntime();
                        connectSuccess = true;
                    }
                    catch (System.ServiceModel.EndpointNotFoundException)
                    {
                        // Only an unreachable endpoint is retried. Any other exception is traced
                        // and rethrown at once.
                        Thread.Sleep(500);
                    }
                    catch (System.Exception e)
                    {
                        TraceHelper.TraceException(SourceNameConstants.CMDLETS, TraceEventType.Error, e, (int)MessageCodes.MSG_CMDLETS_GENERAL_ERROR);
                        throw e;
                    }
                }
                while (!connectSuccess && counter < MAX_RETRIES);

                // ok, we have a channel
                ((System.ServiceModel.ICommunicationObject)proxy).Close();
            }

            catch (System.Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, e, (int)MessageCodes.MSG_DUI_GENERALERROR);
                throw e;
            }
            return wfRuntime;
        }
        #endregion

        #region "Powershell Cmdlets"
        /// <summary>
        /// Stop a runtime instance.
        /// </summary>
        /// <param name="runtime">Runtime instance to stop.</param>
        public void StopExpressRuntime(GALRETIAWorkflowRuntime runtime)
        {

            // Each cmdlet call builds and opens its own runspace with the snap-in loaded.
            Runspace runspace = CreateRunspace();
            runspace.Open();
            // PowerShell.

            using (Pipeline pipeline = runspace.CreatePipeline())
            {
                // now get our results
                Command cmd = new Command("Stop-ExpressRuntime");
                cmd.Parameters.Add("Runtime", runtime);
                cmd.Parameters.Add("Force", true);
                pipeline.Commands.Add(cmd);
                pipeline.Invoke();
            }
            runspace.Close();
        }

        /// <summary>
        /// Get workflow runtime instances.
        /// </summary>
        /// <returns></returns>
        public List<GALRETIAWorkflowRuntime> GetWorkflowRuntimes()
        {
            List<GALRETIAWorkflowRuntime> runtimes = new List<GALRETIAWorkflowRuntime>();

            Runspace runspace = CreateRunspace();
            runspace.Open();

            // PowerShell.
            Collection<PSObject> PSOutput;

            using (Pipeline pipeline = runspace.CreatePipeline())
            {
                // now get our results
                Command cmd = new Command("Get-WorkflowRuntime");
                pipeline.Commands.Add(cmd);

                /// result...
                PSOutput = pipeline.Invoke();
            }
            runspace.Close();

            //cast the results and return the runtimes to the caller.
            foreach (PSObject psObj in PSOutput)
            {
                // WorkflowRuntime
                GALRETIAWorkflowRuntime wfRuntime = psObj.BaseObject as GALRETIAWorkflowRuntime;
                // Output objects of other types are skipped. An empty list means no runtimes were
                // reported.
                if (wfRuntime != null)
                {
                    runtimes.Add(wfRuntime);
                }
            }

            return runtimes;
        }

        /// <summary>
        /// Start a workflow instance, given a workflow.
        /// </summary>
        /// <param name="workflowRuntime">Runtime instance that will host the workflow instance.</param>
        /// <param name="project">Project that contains the workflow definition.</param>
        /// <param name="workflowName">Name of the workflow instance to create.</param>
        /// <param name="desiredInstanceId">Instance id of the workflow instance to create.</param>
        /// <param name="workflowParameters">Parameter values to pass to the workflow instance. Currently used only by Console host runtime.</param>
        /// <returns></returns>
        public GALRETIAWorkflowInstance StartWorkflow(GALRETIAWorkflowRuntime workflowRuntime,
            WorkflowProject project, String workflowName,
            Guid desiredInstanceId,
            Hashtable workflowParameters)
        {
            // The whole output assembly is read into memory and passed as bytes, so the project
            // must have been built first. Convert.ToInt32 throws OverflowException for files over
            // Int32.MaxValue bytes, about 2 GB.
            byte[] workflowAssembly = null;
            using (BinaryReader br = new BinaryReader(File.Open(project.OutputAssemblyFullPath,
                FileMode.Open, FileAccess.Read)))
            {
                br.BaseStream.Position = 0;
                workflowAssembly = br.ReadBytes(Convert.ToInt32(br.BaseStream.Length));
                br.Close();
            }
            // Runspace
            Collection<PSObject> PSOutput;
            GALRETIAWorkflowInstance wfInstance = null;
            Runspace runspace = CreateRunspace();
            runspace.Open();

            // PowerShell.

            using (Pipeline pipeline = runspace.CreatePipeline())
            {
                // now get our results
                Command cmd = new Command("Start-Workflow");
                cmd.Parameters.Add("Name", workflowName);
                // The cmdlet parameters take arrays, so the single runtime or instance is wrapped.
                cmd.Parameters.Add("WorkflowRuntime", new GALRETIAWorkflowRuntime[] { workflowRuntime });

                cmd.Parameters.Add("WorkflowAssembly", workflowAssembly);

                cmd.Parameters.Add("InstanceId", desiredInstanceId);

                // params is passed only when there are values; null and empty are treated alike.
                if (workflowParameters != null && workflowParameters.Count > 0)
                {
                    cmd.Parameters.Add("params", workflowParameters);
                }

                pipeline.Commands.Add(cmd);

                // now get our results
                PSOutput = pipeline.Invoke();
            }

            //cast the results
            if (PSOutput != null && PSOutput.Count > 0)
            {
                // WorkflowRuntime
                wfInstance = PSOutput[0].BaseObject as GALRETIAWorkflowInstance;
            }
            runspace.Close();
            // Only the first output object is used. The result is null when there is no output or
            // that object is not a GALRETIAWorkflowInstance.
            return wfInstance;
        }

        /// <summary>
        /// Subscribe to WF change events.
        /// </summary>
        /// <param name="workflowInstanceId">Guid of the workflow instance</param>
        /// <param name="serviceName">Service endpoint on which the callback will be exposed</param>
        /// <param name="serviceImpl">Implementation of the callback</param>
        /// <param name="server">Server on which the runtime resides</param>
        /// <param name="dispatcher">Dispatcher to be used to invoked the callback</param>
        public void SubscribeToWorkflowEvents(Guid workflowInstanceId, string serviceName, object serviceImpl,
            string server, System.Windows.Threading.Dispatcher dispatcher)
        {
            SubscribeForCallbacks(workflowInstanceId, serviceName, serviceImpl, server, dispatcher);
        }

        /// <summary>
        /// Stop a workflow instance.
        /// </summary>
        /// <param name="workflowInstance">Workflow instance to stop.</param>
        /// <param name="userMessage">Message passed with the request.</param>
        public void StopWorkflow(GALRETIAWorkflowInstance workflowInstance, string userMessage)
        {
            Runspace runspace = CreateRunspace();
            runspace.Open();
            // PowerShell.

            using (Pipeline pipeline = runspace.CreatePipeline())
            {
                // now get our results
                Command cmd = new Command("Stop-Workflow");
                cmd.Parameters.Add("WorkflowInstance", new GALRETIAWorkflowInstance[] { workflowInstance });
                cmd.Parameters.Add("Terminate", true);
                cmd.Parameters.Add("Message", userMessage);
                pipeline.Commands.Add(cmd);
                pipeline.Invoke();
            }
            runspace.Close();
        }

        /// <summary>
        /// Suspend a workflow instance.
        /// </summary>
        /// <param name="workflowInstance">Workflow instance to suspend.</param>
        /// <param name="userMessage">Message passed with the request.</param>
        public void SuspendWorkflow(GALRETIAWorkflowInstance workflowInstance, string userMessage)
        {
            Runspace runspace = CreateRunspace();
            runspace.Open();
            // PowerShell.

            using (Pipeline pipeline = runspace.CreatePipeline())
            {
                // now get our results
                Command cmd = new Command("Suspend-Workflow");
                cmd.Parameters.Add("WorkflowInstance", new GALRETIAWorkflowInstance[] { workflowInstance });
                cmd.Parameters.Add("Message", userMessage);
                pipeline.Commands.Add(cmd);
                pipeline.Invoke();
            }
            runspace.Close();
        }

        /// <summary>
        /// Resume a workflow instance.
        /// </summary>
        /// <param name="workflowInstance">Workflow instance to resume.</param>
        public void ResumeWorkflow(GALRETIAWorkflowInstance workflowInstance)
        {
            Runspace runspace = CreateRunspace();
            runspace.Open();
            // PowerShell.

            using (Pipeline pipeline = runspace.CreatePipeline())
            {
                // now get our results
                Command cmd = new Command("Resume-Workflow");
                cmd.Parameters.Add("WorkflowInstance", new GALRETIAWorkflowInstance[] { workflowInstance });
                pipeline.Commands.Add(cmd);
                pipeline.Invoke();
            }
            runspace.Close();
        }

        #endregion

        #region "Workflow Project"
        /// <summary>
        /// Create a new workflow project.
        /// </summary>
        /// <param name="path">Path of the project directory.</param>
        /// <param name="name">Name of the project.</param>
        /// <param name="codeLanguage">Code language to be used for the project.</param>
        /// <param name="codeType">Code type to be used for the project.</param>
        /// <param name="workflowType">Type of workflow (freeformsequential, sequential, statemachine etc.).</param>
        /// <param name="appConfig">Project config sections.</param>
        /// <returns>Created Project.</returns>
        public WorkflowProject CreateNewWorkflowProject(string path, string name, WorkflowProject.CodeLanguageEnum codeLanguage,
            WorkflowProject.CodeTypeEnum codeType, WorkflowProject.WorkflowTypeEnum workflowType, System.Configuration.Configuration appConfig)
        {
            //Create a project with the passed in information
            WorkflowProject project = new WorkflowProject();
            // Writes the xoml, the optional code files and sn.key into path, which must already
            // exist. Existing files with those names are overwritten.
            project.Name = name;
            project.ProjectDirectory = path;
            project.ProjectFile = name + Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WfsProjectExtension;
            project.Creator = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            project.Language = codeLanguage;
            project.CodeType = codeType;
            project.WorkflowType = workflowType;
            // RootNamespace equals the project name and becomes the namespace of the generated
            // code.
            project.RootNamespace = name;

            //Create the rootactivity of the project
            CompositeActivity rootActivity = null;
            // Only these three types produce a root activity. Any other value leaves rootActivity
            // null, and the Name assignment below throws NullReferenceException.
            if (project.WorkflowType == WorkflowProject.WorkflowTypeEnum.Sequential)
            {
                //Create a generic sequential workflow activity
                rootActivity = new CustomSequentialWorkflowActivity();
            }
            else if (project.WorkflowType == WorkflowProject.WorkflowTypeEnum.FreeFormSequential)
            {
                //Create a generic freeformsequential workflow activity
                rootActivity = new FreeFormSequentialWorkflowActivity();
            }
            else if (project.WorkflowType == WorkflowProject.WorkflowTypeEnum.StateMachine)
            {
                //Create a generic statemachine workflow activity
                rootActivity = new StateMachineWorkflowActivity();
            }

            //Set the name of rootactivity
            rootActivity.Name = project.Name;
            // x:Class is set before serializing so the xoml names the class that SerializeToCode
            // declares.
            if (project.CodeType == WorkflowProject.CodeTypeEnum.XomlCode)
            {
                //Set the property to indicate that we will be using code to represent the workflow (rather than serializing it to disk)
                rootActivity.SetValue(WorkflowMarkupSerializer.XClassProperty, project.RootNamespace + "." + rootActivity.Name);
            }

            //Serialize the rootactivty to a xoml file
            string destxomlfile = Path.Combine(project.ProjectDirectory, rootActivity.Name) + ".xoml";
            XmlWriterSettings xoml_settings = new XmlWriterSettings();
            xoml_settings.Indent = true;
            xoml_settings.IndentChars = "    ";
            xoml_settings.CloseOutput = true;
            using (XmlWriter writer = XmlWriter.Create(destxomlfile, xoml_settings))
            {
                WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                serializer.Serialize(writer, rootActivity);
                writer.Close();
            }
            //Add to the project
            if (project.CodeType == WorkflowProject.CodeTypeEnum.XomlCode)
            {
                //Serialize the inmemory object to a code file
                SerializeToCode(destxomlfile, project, rootActivity);
            }

            //Add a folder for the references of the project
            project.Files.Add(new ProjectFolder(WFSDesignerLibrary.Properties.Resources.References));

            //Add the assemblies based on the config file
            System.Configuration.ConfigurationSectionGroup psectionGroup = appConfig.GetSectionGroup("ProjectSettings");
            // appConfig must contain the ProjectSettings group with a Defaults section, or one of
            // these lookups is null and the next line throws. Every listed assembly is added.
            ProjectDefaultsConfigurationSection section = (ProjectDefaultsConfigurationSection)psectionGroup.Sections["Defaults"];
            foreach (AssemblyConfigurationElement a in section.Assemblies)
            {
                project.AddAssemblyReference(a.AssemblyName, true);
            }

            //Add the root activity file to the project
            project.Files.Add(new ProjectXomlFile(rootActivity.Name + ".xoml"));

            if (project.CodeType == WorkflowProject.CodeTypeEnum.XomlCode)
            {
                if (project.Language == WorkflowProject.CodeLanguageEnum.CSharp)
                {
                    // write out the AssemblyInfo.cs file
                    string assemblyInfoPath = System.IO.Path.Combine(project.ProjectDirectory, "AssemblyInfo.cs");
                    using (StreamWriter sw = new StreamWriter(assemblyInfoPath))
                    {
                        sw.WriteLine("using System;");
                        sw.WriteLine("using System.Reflection;");
                        sw.WriteLine();
                        // "2.0.*" lets the compiler fill in the build and revision numbers.
                        sw.WriteLine("[assembly:AssemblyVersion(\"2.0.*\")]");
                    }
                    project.Files.Add(new ProjectCodeFile("AssemblyInfo.cs"));
                }
                else if (project.Language == WorkflowProject.CodeLanguageEnum.VisualBasic)
                {
                    // write out the AssemblyInfo.vb file
                    string assemblyInfoPath = System.IO.Path.Combine(project.ProjectDirectory, "AssemblyInfo.vb");
                    using (StreamWriter sw = new StreamWriter(assemblyInfoPath))
                    {
                        sw.WriteLine("Imports System");
                        sw.WriteLine("Imports System.Reflection");
                        sw.WriteLine();
                        sw.WriteLine("<Assembly: AssemblyVersion(\"2.0.*\")>");
                    }
                    project.Files.Add(new ProjectCodeFile("AssemblyInfo.vb"));
                }
            }

            //Create and add a strong name key for the project
            CspParameters csp = new CspParameters();
            csp.KeyNumber = (int)KeyNumber.Signature;
            RSACryptoServiceProvider key = new RSACryptoServiceProvider(csp);
            // A newly generated key is not public-only, so the blob is the full key pair that
            // /keyfile needs for signing.
            byte[] keydata = key.ExportCspBlob(!key.PublicOnly);

            string keyPath = System.IO.Path.Combine(project.ProjectDirectory, "sn.key");
            // FileMode.Create overwrites an existing sn.key.
            using (System.IO.FileStream writer = new System.IO.FileStream(keyPath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                writer.Write(keydata, 0, keydata.Length);
                writer.Flush();
                writer.Close();
            }
            //Add this key to the project
            project.Files.Add(new ProjectStrongNameKeyPairFile("sn.key"));

            //Save the project
            SaveWorkflowProject(project);
            return project;
        }

        /// <summary>
        /// Save the workflow project.
        /// </summary>
        /// <param name="workflowProject">Project to save.</param>
        public void SaveWorkflowProject(WorkflowProject workflowProject)
        {
            workflowProject.Save();
        }

        /// <summary>
        /// Open a workflow project.
        /// </summary>
        /// <param name="filePath">Path of the workflow project file.</param>
        /// <returns>Opened workflow project.</returns>
        public WorkflowProject OpenWorkflowProject(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(WorkflowProject));
            WorkflowProject wp = null;
            using (TextReader reader = new StreamReader(filePath))
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTDs are rejected, and no external resources are resolved while reading the
                // project file.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                using (XmlReader xmlReader = XmlReader.Create(reader, readerSettings))
                {
                    wp = (WorkflowProject)serializer.Deserialize(xmlReader);
                }
                reader.Close();
            }

            // The folder and file name come from where the file is opened, not from its content,
            // so a moved project resolves its relative file paths from its new folder.
            wp.ProjectDirectory = System.IO.Path.GetDirectoryName(filePath);
            wp.ProjectFile = System.IO.Path.GetFileName(filePath);
            //Update the paths of the magagged assemblies in the project
            foreach (ProjectAssemblyReference p in wp.GetReferencedAssemblies())
            {
                p.SetValidity();
            }

            return wp;
        }

        /// <summary>
        /// Indentify asembly references that are invalid.
        /// </summary>
        /// <param name="workflowProject">workflow project.</param>
        /// <returns>Invalid project referencs.</returns>
        public List<ProjectAssemblyReference> GetInvalidProjectAssemblyReferences(WorkflowProject workflowProject)
        {
            List<ProjectAssemblyReference> invalidAssemblies = new List<ProjectAssemblyReference>();
            foreach (ProjectAssemblyReference assemblyRef in workflowProject.GetReferencedAssemblies())
            {
                // A reference counts as invalid only when no file exists at its Path.
                if (!System.IO.File.Exists(assemblyRef.Path))
                {
                    invalidAssemblies.Add(assemblyRef);
                }
            }
            return invalidAssemblies;
        }

        /// <summary>
        /// Repair assemlby reference if its invalid.
        /// </summary>
        /// <param name="projectAssemblyReference">Assembly reference to fix.</param>
        /// <returns>whether the reference was fixed.</returns>
        public bool RepairProjectAssemblyReference(ProjectAssemblyReference projectAssemblyReference)
        {
            return true;
        }
        #endregion

        #region "Build"
        public WorkflowCompilerResults BuildProject(WorkflowProject workflowProject)
        {
            //Build a list of embeddedresources
            WorkflowCompilerResults retResults = null;
            WorkflowCompilerParameters param = new WorkflowCompilerParameters();
            param.GenerateExecutable = false;
            param.GenerateInMemory = false;
            param.GenerateCodeCompileUnitOnly = false;
            foreach (ProjectRulesFile r in workflowProject.GetRulesFiles())
            {
                string path = System.IO.Path.Combine(workflowProject.ProjectDirectory, r.Path);
                // Rules files are embedded as resources of the output assembly, not compiled as
                // sources.
                param.EmbeddedResources.Add(path);
            }

            //Prepare the compile parameters to build the project
            string outputAssemblyDirectory = System.IO.Path.GetDirectoryName(workflowProject.OutputAssemblyFullPath);
            // The output folder is created on demand, so a first build works on a fresh project.
            if (!System.IO.Directory.Exists(outputAssemblyDirectory))
            {
                System.IO.Directory.CreateDirectory(outputAssemblyDirectory);
            }
            param.OutputAssembly = workflowProject.OutputAssemblyFullPath;

            //Add the referenced assemblies to the compiler
            foreach (ProjectAssemblyReference r in workflowProject.GetReferencedAssemblies())
            {
                param.ReferencedAssemblies.Add(r.Path);
            }

            //Set the language options for the compiler
            if (workflowProject.Language == WorkflowProject.CodeLanguageEnum.CSharp)
            {
                // These are the language names the workflow compiler accepts. Any other project
                // language leaves LanguageToUse at its default.
                param.LanguageToUse = "CSharp";
            }
            else if (workflowProject.Language == WorkflowProject.CodeLanguageEnum.VisualBasic)
            {
                param.LanguageToUse = "VB";
            }

            //Set the signing option
            string keyPath = System.IO.Path.Combine(workflowProject.ProjectDirectory, workflowProject.GetStrongNameKeyPairFile().Path);
            // The path is quoted so a project folder with spaces stays one compiler argument. The
            // key file path is stored relative to the project folder.
            param.CompilerOptions = "/keyfile:" + "\"" + keyPath + "\"";

            List<String> prjFileList = new List<string>();
            //Add all the xoml files of the project to the compile parameters
            foreach (ProjectXomlFile cb in workflowProject.GetXomlFiles())
            {
                prjFileList.Add(System.IO.Path.Combine(workflowProject.ProjectDirectory, cb.Path));
            }

            //Add all the code files of the project to the compile parameters
            foreach (ProjectCodeFile cb in workflowProject.GetCodeFiles())
            {
                prjFileList.Add(System.IO.Path.Combine(workflowProject.ProjectDirectory, cb.Path));
            }

            //Build the project
            WorkflowCompiler comp = new WorkflowCompiler();
            // Compile errors come back in retResults.Errors rather than as exceptions, so callers
            // must check them.
            retResults = comp.Compile(param, prjFileList.ToArray());

            //Successful compilation
            if (!retResults.Errors.HasErrors)
            {
                //Update the properties of the workflow
                workflowProject.WorkflowParameters.Clear();
                // Parameters are rebuilt and the project saved only after an error-free build. A
                // failed build leaves the previous parameter list and project file unchanged. The
                // output assembly is inspected in a separate AppDomain because an assembly cannot
                // be unloaded on its own. Unloading the domain in finally releases it even when
                // inspection throws.
                AppDomain newDomain = AppDomain.CreateDomain("TypePropertyHelper");
                AssemblyHelper validatorHelper;
                string[] names; string[] types; bool[] isPasswordProperties; bool[] isPrimitives; string[] defaultValues;

                try
                {
                    // The helper's assembly name is built from this library's file version and the
                    // resource token. Both must equal AssemblyHelper's real identity, or
                    // CreateInstanceAndUnwrap fails.
                    validatorHelper = (AssemblyHelper)newDomain.CreateInstanceAndUnwrap("AssemblyHelper" + ", Version=" + FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion +
                    ", Culture=neutral, PublicKeyToken=" + Obrotro.WorkflowStudio.WFSResources.Properties.Resources.PublicKeyToken,
                    typeof(AssemblyHelper).FullName);

                    validatorHelper.GetProperties(workflowProject.OutputAssemblyFullPath,
                        workflowProject.RootNamespace + "." + workflowProject.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public,
                        false, out names, out types, out isPasswordProperties, out isPrimitives, out defaultValues);
                }
                finally
                {
                    if (newDomain != null)
                        AppDomain.Unload(newDomain);
                }

                // The five arrays are read by the same index, so they must all have names' length.
                // Only primitive properties become workflow parameters; all others are skipped.
                if ((names != null) && (types != null) && (isPasswordProperties != null) && (isPrimitives != null) && (defaultValues != null))
                {
                    for (int i = 0; i < names.Length; i++)
                    {
                        if (isPrimitives[i])
                        {
                            WorkflowParameter wp = new WorkflowParameter();
                            wp.Name = names[i];
                            wp.ParamTypeName = types[i];
                            wp.IsPassword = isPasswordProperties[i];
                            wp.DefaultValue = defaultValues[i];
                            workflowProject.WorkflowParameters.Add(wp);
                        }
                    }
                }
                workflowProject.Save();
            }

            return retResults;
        }
        #endregion

        #region "Save As"
        /// <summary>
        /// Save project as.
        /// </summary>
        /// <param name="path">Path to save the project at.</param>
        /// <param name="workflowProject">Project to save.</param>
        /// <returns>Path of the project file saved.</returns>
        public string SaveProjectAs(string path, WorkflowProject workflowProject)
        {
            return this.SaveProjectAs(null, path, workflowProject);
        }

        /// <summary>
        /// Save the project as.
        /// </summary>
        /// <param name="name">Name of the project.</param>
        /// <param name="path">Path to save the project at.</param>
        /// <param name="workflowProject">Project to save.</param>
        /// <returns>Path of the project file sjaved.</returns>
        public string SaveProjectAs(string name, string path, WorkflowProject workflowProject)
        {

            //If name is null, we are doing a normal Save As operation
            //If name is not null, we are saving project template
            bool saveAsProject = true;
            // A null or empty name means a plain copy under the project's own name into path\Name.
            // Any other name gives a renamed copy.
            if (string.IsNullOrEmpty(name))
            {
                saveAsProject = false;
            }

            //Save as local variable to ensure atomic operations
            string savedLocation = "";
            try
            {
                //Determine the name of the project
                if (!saveAsProject)
                {
                    name = workflowProject.Name;
                }

                // CreateDirectory does nothing if the folder already exists. Copied code, xoml and
                // project files then overwrite same-named files there.
                DirectoryInfo createdDirInfo;
                //Create the new project directory
                createdDirInfo = Directory.CreateDirectory(Path.Combine(path, name));

                //Determine the source path of the project file
                string srcPath = Path.Combine(workflowProject.ProjectDirectory, workflowProject.ProjectFile);
                //Determine the destination path of the project file
                string dstPath = Path.Combine(createdDirInfo.FullName, name + Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WfsProjectExtension);

                //Copy the project file to the new location
                File.Copy(srcPath, dstPath, true);
                //Save the path to the saved project location
                savedLocation = dstPath;
                //If we are doing a save as project, we need to replace the project file to be the name it asked
                if (saveAsProject)
                {
                    // Only renamed copies are edited. Every occurrence of the old name is replaced
                    // in the project file and in each copied code, rules and xoml file. Plain
                    // copies are byte-for-byte.
                    this.ReplaceInFile(dstPath, workflowProject.Name, name);
                }

                //Determine the destination path of the project code files
                foreach (ProjectCodeFile p in workflowProject.GetCodeFiles())
                {
                    srcPath = Path.Combine(workflowProject.ProjectDirectory, p.Path);
                    dstPath = p.Path;
                    if (saveAsProject)
                    {
                        // With old name "Order" and new name "Invoice": "Order.xoml" has base name
                        // "Order" and becomes "Invoice.xoml". "Order.xoml.cs" has base name
                        // "Order.xoml", so it takes the Replace branch and becomes
                        // "Invoice.xoml.cs". "Rules\OrderRules.rules" becomes
                        // "Rules\InvoiceRules.rules". In the first branch only the file name and
                        // extension are kept, so that file lands directly in the new project
                        // folder.
                        if (Path.GetFileNameWithoutExtension(dstPath) == workflowProject.Name)
                        {
                            string extn = Path.GetExtension(dstPath);
                            dstPath = name + extn;
                        }
                        else
                        {
                            if (dstPath.Contains(workflowProject.Name))
                                dstPath = dstPath.Replace(workflowProject.Name, name);
                        }
                    }
                    dstPath = Path.Combine(createdDirInfo.FullName, dstPath);
                    if (!Directory.Exists(Path.GetDirectoryName(dstPath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(dstPath));
                    }
                    //Copy the code files in the project to the new location
                    File.Copy(srcPath, dstPath, true);
                    if (saveAsProject)
                    {
                        this.ReplaceInFile(dstPath, workflowProject.Name, name);
                    }
                }

                //Determine the destination path of the project rule files
                foreach (ProjectRulesFile p in workflowProject.GetRulesFiles())
                {
                    srcPath = Path.Combine(workflowProject.ProjectDirectory, p.Path);
                    dstPath = p.Path;
                    if (saveAsProject)
                    {
                        if (Path.GetFileNameWithoutExtension(dstPath) == workflowProject.Name)
                        {
                            string extn = Path.GetExtension(dstPath);
                            dstPath = name + extn;
                        }
                        else
                        {
                            if (dstPath.Contains(workflowProject.Name))
                                dstPath = dstPath.Replace(workflowProject.Name, name);
                        }
                    }
                    dstPath = Path.Combine(createdDirInfo.FullName, dstPath);
                    if (!Directory.Exists(Path.GetDirectoryName(dstPath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(dstPath));
                    }
                    //Copy the rule files in the project to the new location
                    File.Copy(srcPath, dstPath, true);
                    if (saveAsProject)
                    {
                        this.ReplaceInFile(dstPath, workflowProject.Name, name);
                    }
                }

                //Determine the destination path of the project xoml files
                foreach (ProjectXomlFile p in workflowProject.GetXomlFiles())
                {
                    srcPath = Path.Combine(workflowProject.ProjectDirectory, p.Path);
                    dstPath = p.Path;
                    if (saveAsProject)
                    {
                        if (Path.GetFileNameWithoutExtension(dstPath) == workflowProject.Name)
                        {
                            string extn = Path.GetExtension(dstPath);
                            dstPath = name + extn;

                        }
                        else
                        {
                            if (dstPath.Contains(workflowProject.Name))
                                dstPath = dstPath.Replace(workflowProject.Name, name);
                        }
                    }
                    dstPath = Path.Combine(createdDirInfo.FullName, dstPath);
                    if (!Directory.Exists(Path.GetDirectoryName(dstPath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(dstPath));
                    }
                    //Copy the xoml files in the project to the new location
                    File.Copy(srcPath, dstPath, true);
                    if (saveAsProject)
                    {
                        this.ReplaceInFile(dstPath, workflowProject.Name, name);
                    }
                }

                //Determine the destination path of the project strongname key file
                ProjectStrongNameKeyPairFile sKeyFile = workflowProject.GetStrongNameKeyPairFile();
                // The key file is not copied. A new key pair is written under the mapped name, so
                // the copy signs with a different key than the source project.
                srcPath = sKeyFile.Path;
                if (saveAsProject)
                {
                    if (Path.GetFileNameWithoutExtension(srcPath) == workflowProject.Name)
                    {
                        string extn = Path.GetExtension(srcPath);
                        srcPath = name + extn;
                    }
                    else
                    {
                        if (srcPath.Contains(workflowProject.Name))
                            srcPath = srcPath.Replace(workflowProject.Name, name);
                    }
                }

                dstPath = Path.Combine(createdDirInfo.FullName, srcPath);
                if (!Directory.Exists(Path.GetDirectoryName(dstPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(dstPath));
                }
                //Create the new keyfile
                CspParameters csp = new CspParameters();
                csp.KeyNumber = (int)KeyNumber.Signature;
                RSACryptoServiceProvider key = new RSACryptoServiceProvider(csp);
                byte[] keydata = key.ExportCspBlob(!key.PublicOnly);
                //Write the key file content to the location
                using (System.IO.FileStream writer = new System.IO.FileStream(dstPath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    writer.Write(keydata, 0, keydata.Length);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception e)
            {
                // Files copied before the failure stay in the new folder.
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, e, (int)MessageCodes.MSG_DUI_ERROR_WORKFLOWEXPRESS_SAVEASEXCEPTION);
                throw e;
            }
            return savedLocation;
        }
        #endregion

        #region "User Configuration"
        /// <summary>
        /// Add activities for a given assembly. For system assemblies the config file paths should be used.
        /// For others a specified path can be given
        /// </summary>
        /// <param name="path">Path is the arbitrary path. IF not null, strongname is ignored</param>
        /// <param name="strongName">Strongname is used for system assemblies.</param>
        /// <param name="excludedClasses">Classes to be excluded.</param>
        /// <param name="hiddenClasses">Classes to be hidden in the toolbox.</param>
        /// <param name="addForAllUsers"></param>
        public void AddActivitiesToUserConfig(string path, string strongName, string excludedClasses, string hiddenClasses, bool addForAllUsers)
        {
            System.Configuration.Configuration configAllUsers = null;
            System.Configuration.Configuration configUser = null;

            // get the file map. This must be used because the .NET framework doesn't notice
            // when machine.config is relocated, and therefore the search only looks in the
            // application's .config file and properly fails to find machine.config.
            System.Configuration.ExeConfigurationFileMap configFileMap = GetConfigFileMap();

            // now try to open the configuration with our custom configuration file map.
            configAllUsers = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFileMap, System.Configuration.ConfigurationUserLevel.None);
            configUser = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFileMap, System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal);

            // attach assembly resolver...
            System.AppDomain.CurrentDomain.AssemblyResolve += appDomain_AssemblyResolve;

            // Both the machine-wide and the per-user config files must exist; otherwise nothing is
            // written.
            if (!configAllUsers.HasFile || !configUser.HasFile)
            {
                return;
            }

            HashSet<string> excludedClassesHash = new HashSet<string>();
            if (excludedClasses != null)
            {
                // For example, " Foo, BarActivity ,," gives {"foo", "baractivity"}. Names are
                // compared with the lower-cased simple type name, not the full name, so duplicates
                // and case differences collapse.
                string[] classArray = excludedClasses.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string className in classArray)
                {
                    string maxClassName = className.Trim().ToLowerInvariant();
                    excludedClassesHash.Add(maxClassName);
                }
            }

            HashSet<string> hiddenClassesHash = new HashSet<string>();
            if (hiddenClasses != null)
            {
                string[] hiddenClassArray = hiddenClasses.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string hiddenClass in hiddenClassArray)
                {
                    string strippedClassName = hiddenClass.Trim().ToLowerInvariant();
                    hiddenClassesHash.Add(strippedClassName);
                }
            }

            // If a path was passed in, then it was not a product assembly. We could determine
            // what type of assembly it is, but the performance hit here doesn't seem reasonable.
            // Ostensibly, the next assembly resolve could run much faster.
            if ((path != null) && (path.Trim().Length > 0))
            {
                // A non-blank path that does not exist ends the call silently. A blank or null
                // path means strongName is used instead.
                if (!File.Exists(path))
                {
                    return; // early abort; file doesn't exist.
                }
            }

            lock (extLock)
            {
                // This is this library's folder with a trailing separator.
                // appDomain_AssemblyResolve appends the simple name plus ".dll" to it.
                currentPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + System.IO.Path.DirectorySeparatorChar;
                // see if this assembly has any activities to enumerate
                AssemblyHelper helper = new AssemblyHelper();
                string assemblyFullName;
                Assembly workflowActivityAssembly = null;
                try
                {
                    // if a path was passed in, get the assemblyFullName from the assembly itself
                    if ((path != null) && (path.Trim().Length > 0))
                    {
                        assemblyFullName = helper.GetAssemblyFullName(path);
                    }
                    else
                        assemblyFullName = strongName;
                    // A given path is loaded from that file. Otherwise loading is by identity: the name
                    // must resolve through normal probing or through appDomain_AssemblyResolve,
                    // which looks only in currentPath.
                    if ((path != null) && (path.Trim().Length > 0))
                        workflowActivityAssembly = System.Reflection.Assembly.LoadFrom(path);
                    else
                        workflowActivityAssembly = System.Reflection.Assembly.Load(assemblyFullName);
                }
                catch (Exception e)
                {
                    TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, e, (int)MessageCodes.MSG_DUI_GENERALERROR);
                    return;
                }

                if (workflowActivityAssembly != null)
                {
                    List<ToolBoxItemConfigurationElement> toolBoxItems = new List<ToolBoxItemConfigurationElement>();
                    // have an assembly, enum it...
                    foreach (System.Type t in workflowActivityAssembly.GetTypes())
                    {
                        try
                        {
                            // Root workflow types (sequential and state machine) are not offered
                            // as toolbox items. Excluded names are never written. An exception for
                            // one type is traced and only that type is skipped.
                            if (t.IsSubclassOf(typeof(System.Workflow.ComponentModel.Activity)) &&
                                !t.IsSubclassOf(typeof(SequentialWorkflowActivity)) &&
                                !t.IsSubclassOf(typeof(StateMachineWorkflowActivity)) &&
                                !excludedClassesHash.Contains(t.Name.ToLowerInvariant()))
                            {
                                ToolBoxItemConfigurationElement tbItem = new ToolBoxItemConfigurationElement();
                                tbItem.Name = t.FullName;
                                tbItem.AssemblyName = workflowActivityAssembly.FullName;
                                AssemblyName asmName = new AssemblyName(workflowActivityAssembly.FullName);
                                tbItem.ToolBoxPath = asmName.Name; // default toolbox location is asmName.

                                // search customAttributes for toolbox path...
                                object[] attribs = t.GetCustomAttributes(true);

                                // The type comparison is exact, so an attribute derived from
                                // ActivityTreePathAttribute is ignored. Only the first match is
                                // used.
                                foreach (Attribute a in attribs)
                                    if (a.GetType() == typeof(ActivityTreePathAttribute))
                                    {
                                        tbItem.ToolBoxPath = ((ActivityTreePathAttribute)a).TreePath;
                                        break;
                                    }

                                tbItem.ShowInToolBox = true;

                                // Either the attribute or the hidden list hides the item. Hidden
                                // items are still written to the config; excluded ones are not.
                                foreach (Attribute a in attribs)
                                    if (a.GetType() == typeof(HideActivityInToolboxOnImportAttribute))
                                    {
                                        tbItem.ShowInToolBox = false;
                                        break;
                                    }

                                // if the activity's name is in the hideOnly list, then set the ShowInToolBox to false.
                                if (hiddenClassesHash.Contains(t.Name.ToLowerInvariant()))
                                    tbItem.ShowInToolBox = false;

                                toolBoxItems.Add(tbItem);
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, (int)MessageCodes.MSG_DUI_GENERALERROR);
                        }
                    }

                    System.Configuration.Configuration config = null;
                    // ConfigurationUserLevel.None maps to the machine-wide file from
                    // GetConfigFileMap; the other choice maps to the per-user file.
                    if (addForAllUsers)
                        config = configAllUsers;
                    else
                        config = configUser;

                    // Wrap in a try/catch in case the config file is invalid (to avoid an .exe crash)
                    ProjectDefaultsConfigurationSection psection = null;
                    try
                    {
                        // Any failure while reading the section leaves psection null, and nothing
                        // is saved.
                        psection = config.GetSection("ProjectSettings/Defaults") as ProjectDefaultsConfigurationSection;
                    }
                    catch (Exception e)
                    {
                        string message = e.Message;
                    }
                    if (psection != null)
                    {
                        foreach (ToolBoxItemConfigurationElement tbItem in toolBoxItems)
                            psection.ToolBoxItems.Add(tbItem);
                        config.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Remove activities from user configuration.
        /// </summary>
        /// <param name="path">Path of the assembly to remove activities from. If not null strongname is ignored.</param>
        /// <param name="strongName">Strongname of the assembly to remove activities from. For system assemblies.</param>
        /// <param name="name">Signifies the type name of the custom activity.</param>
        /// <param name="version">Signifies the version of hte custom activity.</param>
        /// <param name="hideOnly">Signifies whether to hide the activity instead of deleting it.</param>
        public void RemoveActivitiesFromUserConfig(string path, string strongName, string name, string version, bool hideOnly)
        {
            currentPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + System.IO.Path.DirectorySeparatorChar;
            // attach assembly resolver...
            System.AppDomain.CurrentDomain.AssemblyResolve += appDomain_AssemblyResolve;

            lock (extLock)
            {
                if ((path != null) && (path.Trim().Length > 0))
                {
                    AssemblyHelper helper = new AssemblyHelper();
                    try
                    {
                        // A non-blank path replaces strongName with the full name read from that
                        // file. If the name cannot be read, nothing is removed.
                        strongName = helper.GetAssemblyFullName(path);
                    }
                    catch (Exception e)
                    {
                        TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, e, (int)MessageCodes.MSG_DUI_GENERALERROR);
                        return;
                    }
                }

                System.Configuration.Configuration appConfig = null;
                System.Configuration.Configuration userConfig = null;
                System.Configuration.ExeConfigurationFileMap configFileMap = GetConfigFileMap();

                // now try to open the configuration with our custom configuration file map.
                appConfig = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFileMap, System.Configuration.ConfigurationUserLevel.None);
                // Removal is applied to the machine-wide file first and then to the per-user file.
                // Each is changed only when the file exists and its section loads.
                if (appConfig.HasFile)
                {
                    // Wrap in a try/catch in case the config file is invalid (to avoid an .exe crash)
                    ProjectDefaultsConfigurationSection psection = null;
                    try
                    {
                        psection = appConfig.GetSection("ProjectSettings/Defaults") as ProjectDefaultsConfigurationSection;
                    }
                    catch (Exception e)
                    {
                        string message = e.Message;
                    }
                    if (psection != null)
                    {
                        psection.ToolBoxItems.Remove(strongName, name, version, hideOnly);

                        if (appConfig.HasFile)
                        {
                            appConfig.Save();
                        }
                    }
                }
                configFileMap = GetConfigFileMap();

                userConfig = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFileMap, System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal);
                if (userConfig.HasFile)
                {
                    // Wrap in a try/catch in case the config file is invalid (to avoid an .exe crash)
                    ProjectDefaultsConfigurationSection psection = null;
                    try
                    {
                        psection = userConfig.GetSection("ProjectSettings/Defaults") as ProjectDefaultsConfigurationSection;
                    }
                    catch (Exception e)
                    {
                        string message = e.Message;
                    }
                    if (psection != null)
                    {
                        psection.ToolBoxItems.Remove(strongName, name, version, hideOnly);

                        if (userConfig.HasFile)
                        {
                            userConfig.Save();
                        }
                    }
                }
            }
        }

        public ExeConfigurationFileMap GetConfigFileMap()
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            //Folder names for the config files
            string obrotro = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Obrotro;
            string workflowStudio = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio;
            string workflowStudioNoSpace = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudioNoSpace;

            //Get the version of the file
            String version = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
            //User config filename
            string userConfigFileName = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.UserConfigFileName;

            //Path to the programm global app config file
            string appConfigPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            appConfigPath = Path.Combine(appConfigPath, obrotro);
            appConfigPath = Path.Combine(appConfigPath, workflowStudio);
            appConfigPath = Path.Combine(appConfigPath, workflowStudioNoSpace);
            appConfigPath = Path.Combine(appConfigPath, version);
            appConfigPath = Path.Combine(appConfigPath, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.AppConfigFileName);

            //Path to the user config file
            string userConfigPath = Path.Combine(localAppData, obrotro);
            userConfigPath = Path.Combine(userConfigPath, workflowStudio);
            userConfigPath = Path.Combine(userConfigPath, workflowStudioNoSpace);
            userConfigPath = Path.Combine(userConfigPath, version);
            userConfigPath = Path.Combine(userConfigPath, userConfigFileName);

            String roaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            String roamingUserConfigPath = Path.Combine(roaming, obrotro);
            roamingUserConfigPath = Path.Combine(roamingUserConfigPath, workflowStudio);
            roamingUserConfigPath = Path.Combine(roamingUserConfigPath, workflowStudioNoSpace);
            roamingUserConfigPath = Path.Combine(roamingUserConfigPath, version);
            roamingUserConfigPath = Path.Combine(roamingUserConfigPath, userConfigFileName);

            System.Configuration.ExeConfigurationFileMap configFileMap = new System.Configuration.ExeConfigurationFileMap();
            configFileMap.ExeConfigFilename = appConfigPath;
            configFileMap.LocalUserConfigFilename = userConfigPath;
            configFileMap.RoamingUserConfigFilename = roamingUserConfigPath;

            return configFileMap;
        }

        /// <summary>
        /// Resolves any assemblies that are not in the current application folder
        /// NOTE: this handler is hooked in at different points
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public Assembly appDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly fVal = null;
            try
            {
                string strongName = args.Name;

                Regex strongNameRegEx = new Regex(@"(?<name>[^,]+),\s*Version=(?<version>[0-9.]+),\s*Culture=(?<culture>[^,]+),\s*PublicKeyToken=\S+", RegexOptions.IgnoreCase);
                Match strongNameMatch = strongNameRegEx.Match(strongName);

                if (strongNameMatch.Success)
                {
                    string assemblyName = currentPath + strongNameMatch.Groups["name"].Value + ".dll";
                    fVal = Assembly.LoadFrom(assemblyName);  // try current application folder
                }
            }
            catch
            {
                // Returning null tells the runtime this handler could not resolve the name. Load
                // failures never escape the handler.
                fVal = null;
            }
            return fVal;
        }
        #endregion

        //Create a runspace for exectuing powershell
        private Runspace CreateRunspace()
        {
            // The snap-in must be registered on the machine. The warning from AddPSSnapIn is not
            // examined. The caller opens the runspace.
            RunspaceConfiguration config = RunspaceConfiguration.Create();
            PSSnapInException warning;
            config.AddPSSnapIn("Obrotro.WorkflowStudio.Core", out warning);

            Runspace runspace = RunspaceFactory.CreateRunspace(config);

            return runspace;
        }

        #region Events
        /// <summary>
        /// Unsubscribe to workflow events.
        /// </summary>
        public void UnSubscribeToWorkflowEvents(string serviceName, object serviceImpl, string server)
        {
            try
            {
                IWorkflowEventClient proxy = null;
                if (proxy == null)
                {
                    WCFChannelGenerator generator = new WCFChannelGenerator();
                    // A new channel is created just for this request. Failures are traced and not
                    // rethrown.
                    proxy = generator.GetWorkflowTrackingCallbackChannel(server, serviceName, serviceImpl);
                }
                if (proxy == null)
                {
                    return;
                }

                SubscribeForEventsRequest request = new SubscribeForEventsRequest(null);

                //This one seems to work via sending one null subscription to unsubscribe everything
                proxy.UnsubscribeForEvents(request);
            }

            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, e, (int)MessageCodes.MSG_DUI_GENERALERROR);
            }
        }

        /// <summary>
        /// Signature used with Dispatcher.Invoke to run ReSubscribe on the subscriber's thread.
        /// </summary>
        public delegate void ReSubscribeDelegate(SubscriptionInformation info);

        private void SubscribeForCallbacks(Guid instanceId, string serviceName, object serviceImpl,
            string server, System.Windows.Threading.Dispatcher dispatcher)
        {
            IWorkflowEventClient proxy = null;

            try
            {
                proxy = null;
                //First of all, close any old channels that we have open to this endpoint
                if (subscriptions != null)
                {
                    List<SubscriptionInformation> tobeRemoved = new List<SubscriptionInformation>();
                    foreach (SubscriptionInformation info in subscriptions)
                    {
                        try
                        {
                            //if server and service name match, then close the channel
                            if (info.serverName.Equals(server, StringComparison.CurrentCultureIgnoreCase)
                                && info.serviceName.Equals(serviceName, StringComparison.CurrentCultureIgnoreCase))
                            {
                                System.ServiceModel.ICommunicationObject c = info.channel as System.ServiceModel.ICommunicationObject;
                                if (c != null)
                                {
                                    c.Close();
                                }
                                info.channel = null;
                                tobeRemoved.Add(info);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (tobeRemoved != null && tobeRemoved.Count > 0)
                    {
                        SubscriptionInformation[] lst = tobeRemoved.ToArray();
                        //the rest have been closed if you exec here...
                        for (int i = 0; i < lst.Length; i++)
                        {
                            // Entries are removed after the loop because removing from a List
                            // inside its own foreach throws InvalidOperationException.
                            subscriptions.Remove(lst[i]);
                        }
                    }
                }
                if (proxy == null)
                {
                    WCFChannelGenerator generator = new WCFChannelGenerator();
                    proxy = generator.GetWorkflowTrackingCallbackChannel(server, serviceName, serviceImpl);
                }
                if (proxy == null)
                {
                    return;
                }

                // get the default profile from our resources
                string profile = WFSDesignerLibrary.Properties.Resources.DefaultTrackingProfile;    
                // Update the tracking profile to reflect the instanceId we would like to subscribe to
                TrackingProfileDictionary dictionary = new TrackingProfileDictionary();
                // The dictionary maps the one instance id to the default profile text, so each
                // request covers a single instance.
                dictionary.ProfileDictionary.Add(instanceId, profile);

                SubscribeForEventsRequest request = new SubscribeForEventsRequest(null);

                request.TrackingProfileDictionary = dictionary;
                proxy.SubscribeForEvents(request);

                // hook up custom faulted handler for proxies
                System.ServiceModel.ICommunicationObject proxyCommObject = proxy as System.ServiceModel.ICommunicationObject;
                if (proxyCommObject != null)
                {
                    // The handler is attached before the entry is added to the list.
                    // proxyCommObject_Faulted acts on the entry that holds the faulted channel.
                    proxyCommObject.Faulted += new EventHandler(proxyCommObject_Faulted);
                }

                // add to subscription list
                if (subscriptions == null)
                {
                    subscriptions = new List<SubscriptionInformation>();
                }
                SubscriptionInformation subscriptionInfo = new SubscriptionInformation();
                subscriptionInfo.serverName = server;
                subscriptionInfo.serviceImpl = serviceImpl;
                subscriptionInfo.serviceName = serviceName;
                subscriptionInfo.guid = instanceId;
                subscriptionInfo.subscriptionRequest = request;
                subscriptionInfo.dispatcher = dispatcher;
                subscriptionInfo.channel = proxy;
                bool exists = false;
                foreach (SubscriptionInformation info in subscriptions)
                {
                    if (subscriptionInfo.Equals(subscriptions))
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    subscriptions.Add(subscriptionInfo);
                }
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, e, (int)MessageCodes.MSG_DUI_GENERALERROR);
                // do the openasync -- but re-register the callback with our UI service so it will just
                // terminate the OpenService dialog if an error occurs. This should only happen in the
                // case of a server failure.
                IWorkflowEventClientCallback callbackClient = serviceImpl as IWorkflowEventClientCallback;
                if (callbackClient != null)
                {
                    // On failure the callback receives a Terminated event for instanceId, with the
                    // exception message and the current UTC time. A receiver handles it like any
                    // other end of run. No exception leaves this method.
                    EventNotificationRequest err = new EventNotificationRequest(null);
                    WorkflowEventNotificationRecord notification = new WorkflowEventNotificationRecord();
                    notification.SourceWFInstanceId = instanceId;
                    notification.WorkflowEvent = System.Workflow.Runtime.Tracking.TrackingWorkflowEvent.Terminated;
                    notification.ErrorMsg = e.Message;
                    notification.EventDateTime = DateTime.UtcNow;
                    err.EventNotificationRecord = notification;
                    callbackClient.EventNotification(err);
                }
            }
        }

        /// <summary>
        /// Re-subscribe to events through a WF callback service.
        /// </summary>
        /// <param name="info">subscription information</param>
        private void ReSubscribe(SubscriptionInformation info)
        {
            // Opens a fresh channel with the stored server, service, callback and dispatcher.
            // SubscribeForCallbacks drops the old entry for that endpoint first.
            SubscribeForCallbacks(info.guid, info.serviceName, info.serviceImpl, info.serverName, info.dispatcher);
        }

        private void proxyCommObject_Faulted(object sender, EventArgs e)
        {
            TraceHelper.TraceWarning(SourceNameConstants.DUI, (int)MessageCodes.MSG_DUI_ERROR_CALLBACK_WCF_PROXYFAULTED);
            if (subscriptions != null && subscriptions.Count > 0)
            {
                // this is the subscription whose channel faulted.
                SubscriptionInformation lastSub = subscriptions.Find(s => object.ReferenceEquals(s.channel, sender));
                if (lastSub == null)
                {
                    return;
                }
                System.ServiceModel.ICommunicationObject c = lastSub.channel as System.ServiceModel.ICommunicationObject;
                if (c != null)
                {
                    // Close on a faulted WCF channel throws, so the channel is aborted instead.
                    c.Abort();
                }
                // With channel null, SubscribeForCallbacks skips closing this entry and only drops
                // it before opening a new channel.
                lastSub.channel = null;
                // Invoke blocks this handler until ReSubscribe has run on the dispatcher's thread.
                lastSub.dispatcher.Invoke(DispatcherPriority.Normal, new ReSubscribeDelegate(ReSubscribe), lastSub);
            }
        }
        #endregion

        #region HelperFunctions
        private void SerializeToCode(String xomlFileName, WorkflowProject workflowProject, Activity rootActivity)
        {
            // Get the XClass part to use as the Name
            String className = (String)rootActivity.GetValue(WorkflowMarkupSerializer.XClassProperty);
            // The x:Class value is RootNamespace + "." + Name, and both come from the project
            // name. For a project "Order" it is "Order.Order", and the class declared here is
            // "Order". BuildProject reads properties from that same "Order.Order" type.
            String classNameShort = className.Substring(className.LastIndexOf(".") + 1);

            // Just use the project's namespace here...
            String namespaceStr = workflowProject.RootNamespace;

            // Get the root activity's type that we derive from
            String baseClassName = rootActivity.GetType().FullName;

            // Create the compile unit for code serialization
            CodeCompileUnit compileUnit = new CodeCompileUnit();

            // Create the namespace to hold the whole tree
            CodeNamespace ns = new CodeNamespace(namespaceStr);


            // Add the standard set of imports required into the namespace
            ns.Imports.Add(new CodeNamespaceImport("System"));
            ns.Imports.Add(new CodeNamespaceImport("System.Collections"));
            ns.Imports.Add(new CodeNamespaceImport("System.Drawing"));
            ns.Imports.Add(new CodeNamespaceImport("System.ComponentModel"));
            ns.Imports.Add(new CodeNamespaceImport("System.ComponentModel.Design"));
            ns.Imports.Add(new CodeNamespaceImport("System.Workflow.Activities"));
            ns.Imports.Add(new CodeNamespaceImport("System.Workflow.Activities.Rules"));
            ns.Imports.Add(new CodeNamespaceImport("System.Workflow.ComponentModel"));
            ns.Imports.Add(new CodeNamespaceImport("System.Workflow.ComponentModel.Compiler"));
            ns.Imports.Add(new CodeNamespaceImport("System.Workflow.ComponentModel.Design"));
            ns.Imports.Add(new CodeNamespaceImport("System.Workflow.ComponentModel.Serialization"));
            ns.Imports.Add(new CodeNamespaceImport("System.Workflow.Runtime"));

            compileUnit.Namespaces.Add(ns);

            // Create the type from the active root
            CodeTypeDeclaration classDeclaration = new CodeTypeDeclaration(classNameShort);
            // The class is partial and has no members, so it combines with the part the workflow
            // compiler generates from the xoml's x:Class. Renaming it or its namespace breaks that
            // match.
            classDeclaration.BaseTypes.Add(baseClassName);
            classDeclaration.IsPartial = true;
            classDeclaration.Attributes = MemberAttributes.Public;
            ns.Types.Add(classDeclaration);

            // Generate code from the compile unit
            CodeDomProvider codeDomProvider = null;
            String outputFile = "";
            // Only C# and Visual Basic are handled. For any other language the provider stays null
            // and the StreamWriter below gets an empty path, which throws.
            if (workflowProject.Language == WorkflowProject.CodeLanguageEnum.CSharp)
            {
                codeDomProvider = CodeDomProvider.CreateProvider("CSharp");
                outputFile = Path.Combine(Path.GetDirectoryName(xomlFileName), Path.GetFileName(xomlFileName) + ".cs");
            }
            else if (workflowProject.Language == WorkflowProject.CodeLanguageEnum.VisualBasic)
            {
                codeDomProvider = CodeDomProvider.CreateProvider("VisualBasic");
                outputFile = Path.Combine(Path.GetDirectoryName(xomlFileName), Path.GetFileName(xomlFileName) + ".vb");
            }

            CodeGeneratorOptions settings = new CodeGeneratorOptions();
            settings.BlankLinesBetweenMembers = true;
            settings.BracingStyle = "C";
            settings.ElseOnClosing = false;
            settings.IndentString = "    ";

            using (StreamWriter sw = new StreamWriter(outputFile))
            {
                codeDomProvider.GenerateCodeFromNamespace(compileUnit.Namespaces[0], sw, settings);
                sw.Close();
            }

            //Once we've serialized the xoml file, we need to add the code file to the project
            if (workflowProject.Language == WorkflowProject.CodeLanguageEnum.CSharp)
            {
                // This name matches the file written above only because the root activity is named
                // after the project: "Order.xoml" gives "Order.xoml.cs". The IsProjectCodeFile
                // check stops a second call from listing the file twice.
                string fileName = workflowProject.Name + ".xoml.cs";
                if (!workflowProject.IsProjectCodeFile(fileName))
                {
                    workflowProject.Files.Add(new ProjectCodeFile(fileName));
                }
            }
            else if (workflowProject.Language == WorkflowProject.CodeLanguageEnum.VisualBasic)
            {
                string fileName = workflowProject.Name + ".xoml.vb";
                if (!workflowProject.IsProjectCodeFile(fileName))
                {
                    workflowProject.Files.Add(new ProjectCodeFile(fileName));
                }
            }
       }

        private void ReplaceInFile(string filePath, string searchText, string replaceText)
        {
            bool retValue = false;
            int counter = 0;
            // Waits until the file can be opened for reading: up to 10 tries 500 ms apart, about 5
            // seconds. If it never opens, the file is left as it was and no error is raised.
            while (!retValue && counter < 10)
            {
                try
                {
                    using (System.IO.FileStream stream = System.IO.File.OpenRead(filePath))
                    {
                        stream.Close();
                        stream.Dispose();
                        retValue = true;
                    }
                }
                catch (System.IO.IOException)
                {
                    System.Threading.Thread.Sleep(500);
                }
                counter++;
            }

            if (retValue == true)
            {
                StreamReader reader = new StreamReader(filePath);
                string content = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
                // searchText is used as a regular expression pattern, not as literal text. Every
                // match is replaced, including matches inside longer words.
                content = Regex.Replace(content, searchText, replaceText);
                StreamWriter writer = new StreamWriter(filePath);
                writer.Write(content);
                writer.Close();
                writer.Dispose();
            }
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            // Closes only this field's channel. Channels held in subscriptions are not touched
            // here.
            if (proxy != null)
            {
                proxy.Close();
            }
        }
        #endregion
    }
}
