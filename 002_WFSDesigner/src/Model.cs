/*
 * Holds the designer's state as WPF dependency properties so views can bind to it: the open
 * project, the available runtimes, compile results, the running instance, the window title, the
 * log and the toolbox service. Most operations forward to one WFSDesignerLib instance and store
 * what it returns back into these properties, which is how results reach the UI.
 * OpenWorkflowProject loads the project, replaces the WorkflowCore built from it and derives the
 * title. SetProjectDirtyFlag later adds or removes a trailing asterisk on that title, so the title
 * must already be set. Dispose tears down the core and resets the project, instance, log and
 * title.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Workflow.ComponentModel.Compiler;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.WFSResources.Properties;
using Obrotro.WorkflowStudio.Helpers;
using DAL;
using WFDesignerControls;
using WFSDesignerLibrary;

namespace WFSDesigner
{
    /// <summary>
    /// Derives from DependencyObject so the registered properties raise change notifications for
    /// data binding, and instances keep the thread affinity of any DependencyObject.
    /// </summary>
    public class Model : DependencyObject, IDisposable
    {
        public static readonly DependencyProperty WorkflowProjectProperty =
            DependencyProperty.Register("Project", typeof(WorkflowProject), typeof(Model));

        public static readonly DependencyProperty WorkflowRuntimesProperty =
            DependencyProperty.Register("WorkflowRuntimes", typeof(List<GALRETIAWorkflowRuntime>), typeof(Model));

        public static readonly DependencyProperty CompilerResultsProperty =
            DependencyProperty.Register("CompilerResults", typeof(WorkflowCompilerResults), typeof(Model));

        public static readonly DependencyProperty WorkflowInstanceProperty =
            DependencyProperty.Register("WorkflowInstance", typeof(GALRETIAWorkflowInstance), typeof(Model));

        public static readonly DependencyProperty WorkflowDesignerTitleProperty =
            DependencyProperty.Register("WorkflowDesignerTitle", typeof(String), typeof(Model));

        public static readonly DependencyProperty LogEntriesProperty =
            DependencyProperty.Register("LogEntries", typeof(ObservableCollection<LogEntry>), typeof(Model),
            new PropertyMetadata()
            {
                DefaultValue = new ObservableCollection<LogEntry>()
            });

        public static readonly DependencyProperty ToolboxServiceProperty =
            DependencyProperty.Register("ToolboxService", typeof(ToolboxService), typeof(Model));

        // fields
        private WorkflowCore workflowCore;
        private IMUIInterface muiInterface;
        private DAL.Workflow muiDalWorkflow;

        // props
        public WorkflowProject Project
        {
            get { return (WorkflowProject)GetValue(WorkflowProjectProperty); }
            set { SetValue(WorkflowProjectProperty, value); }
        }

        public List<GALRETIAWorkflowRuntime> WorkflowRuntimes
        {
            get { return (List<GALRETIAWorkflowRuntime>)GetValue(WorkflowRuntimesProperty); }
            set { SetValue(WorkflowRuntimesProperty, value); }
        }

        public WorkflowCompilerResults CompilerResults
        {
            get { return (WorkflowCompilerResults)GetValue(CompilerResultsProperty); }
            set { SetValue(CompilerResultsProperty, value); }
        }

        public GALRETIAWorkflowInstance WorkflowInstance
        {
            get { return (GALRETIAWorkflowInstance)GetValue(WorkflowInstanceProperty); }
            set { SetValue(WorkflowInstanceProperty, value); }
        }

        public String WorkflowDesignerTitle
        {
            get { return (String)GetValue(WorkflowDesignerTitleProperty); }
            set { SetValue(WorkflowDesignerTitleProperty, value); }
        }

        public ObservableCollection<LogEntry> LogEntries
        {
            get { return (ObservableCollection<LogEntry>)GetValue(LogEntriesProperty); }
            set { SetValue(LogEntriesProperty, value); }
        }

        private WFSDesignerLib designerLib = new WFSDesignerLib();

        public ToolboxService ToolboxService
        {
            get { return GetValue(ToolboxServiceProperty) as ToolboxService; }
            set { SetValue(ToolboxServiceProperty, value); }
        }

        /// <summary>
        /// Backed by a plain field, not a dependency property, so replacing the core raises no
        /// change notification. OpenWorkflowProject and Dispose dispose the old core before
        /// dropping it.
        /// </summary>
        public WorkflowCore WorkflowCore
        {
            get { return workflowCore; }
            set { workflowCore = value; }
        }

        public IMUIInterface MUIInterface
        {
            get { return muiInterface; }
            set { muiInterface = value; }
        }

        /// <summary>
        /// Supplies the run-time version that OpenWorkflowProject puts into the title, so it has to
        /// be assigned before that call for the version to appear.
        /// </summary>
        public DAL.Workflow MUIDalWorkflow
        {
            get { return muiDalWorkflow; }
            set { muiDalWorkflow = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Model()
        {
            WorkflowRuntimes = new List<GALRETIAWorkflowRuntime>();

            // Assigns a new collection for this instance rather than keeping the value from the
            // registered metadata.
            LogEntries = new ObservableCollection<LogEntry>();
        }

        /// <summary>
        /// Starts the workflow of the specified type using the specified runtime engine.
        /// </summary>
        public void StartWorkflow(GALRETIAWorkflowRuntime workflowRuntime, WorkflowProject project, String workflowName, Guid desiredInstanceId, Hashtable workflowParameters)
        {
            // Stores the started instance so bindings on WorkflowInstance see it. The runtime,
            // project and parameters are passed to the library unchanged.
            WorkflowInstance = designerLib.StartWorkflow(workflowRuntime, project, workflowName, desiredInstanceId, workflowParameters);
        }

        /// <summary>
        /// Subscribes to events on the provided object for the specified workflow instance.
        /// </summary>
        public void SubscribeToWorkflowEvents(Guid workflowInstanceId, string serviceName, object serviceImpl, string server, Dispatcher dispatcher)
        {
            designerLib.SubscribeToWorkflowEvents(workflowInstanceId, serviceName, serviceImpl, server, dispatcher);
        }

        /// <summary>
        /// Compiles the specified files.
        /// </summary>
        /// <param name="compilerParameters">Reference assemblies and other compiler related properties.</param>
        /// <param name="files">The list of files to compile.</param>
        public void CompileWorkflow(WorkflowCompilerParameters compilerParameters, List<String> files)
        {
            // Compiles the given files directly without going through designerLib, while
            // BuildProject is the project-based path. Both overwrite the same CompilerResults, so
            // the results of the last build are the ones shown.
            WorkflowCompiler workflowCompiler = new WorkflowCompiler();
            CompilerResults = workflowCompiler.Compile(compilerParameters, files.ToArray());
        }

        public void BuildProject()
        {
            CompilerResults = designerLib.BuildProject(Project);
        }

        /// <summary>
        /// Opens the workflow project and sets up the workflow core.
        /// </summary>
        public void OpenWorkflowProject(String filePath, IUserInterfaceService userInterfaceService)
        {
            if (!String.IsNullOrEmpty(filePath))
            {
                // With a null or empty path the current Project is kept, so this call can rebuild
                // the core for a project already held in memory, such as one set by
                // CreateNewWorkflowProject.
                Project = designerLib.OpenWorkflowProject(filePath);
            }

            // The previous core is disposed before it is replaced, so at most one core held by
            // this model is alive at a time.
            if (workflowCore != null)
            {
                workflowCore.Dispose();
                workflowCore = null;
            }

            // Setting up the workflow core
            workflowCore = new WorkflowCore(Project, userInterfaceService);

            // Loader errors are only traced, not thrown, so the method goes on and still updates
            // the title.
            if (workflowCore.WorkflowLoader.HasLoaderErrors)
            {
                // Notify the user, about any loader errors that occur
                Exception workflowLoaderException = new Exception(workflowCore.WorkflowLoader.LoaderErrorMessage);
                TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, workflowLoaderException, 8307);
            }

            // Update the workflow designer title with the workflow name
            if (Project != null)
            {
                // Example: project Orders with run-time version 2.1 gives "Orders (2.1) - "
                // followed by the designer resource text, and without a version it gives "Orders -
                // " and the resource text. If Project is null the title is left unchanged.
                if (null != this.MUIDalWorkflow && false == String.IsNullOrEmpty(this.MUIDalWorkflow.Version))
                {
                    // Run-time workflow version should take precedence over design-time workflow version in Title bar
                    WorkflowDesignerTitle = Project.Name + " (" + MUIDalWorkflow.Version + ")" + " - " + Resources.WorkflowStudioDesigner;
                }
                else
                {
                    WorkflowDesignerTitle = Project.Name + " - " + Resources.WorkflowStudioDesigner;
                }
            }


        }

        /// <summary>
        /// Stop, suspend and resume act on the instance passed in, not on WorkflowInstance, and
        /// none of them changes that property.
        /// </summary>
        public void StopWorkflow(GALRETIAWorkflowInstance workflowInstance, String userMessage)
        {
            designerLib.StopWorkflow(workflowInstance, userMessage);
        }

        public void SuspendWorkflow(GALRETIAWorkflowInstance workflowInstance, String userMessage)
        {
            designerLib.SuspendWorkflow(workflowInstance, userMessage);
        }

        public void ResumeWorkflow(GALRETIAWorkflowInstance workflowInstance)
        {
            designerLib.ResumeWorkflow(workflowInstance);
        }

        public void CreateNewWorkflowProject(String path, String name, WorkflowProject.CodeLanguageEnum codeLanguage, WorkflowProject.CodeTypeEnum codeType, WorkflowProject.WorkflowTypeEnum workflowType, Configuration appConfig)
        {
            // Example: path C:\Flows and name Orders give C:\Flows\Orders as the location passed
            // to the library.
            String confFilePath = Path.Combine(path, name);
            WorkflowProject project = designerLib.CreateNewWorkflowProject(confFilePath, name, codeLanguage, codeType, workflowType, appConfig);

            // Only Project is replaced here. The WorkflowCore and the title still reflect the
            // earlier state until OpenWorkflowProject runs.
            Project = project;
        }

        /// <summary>
        /// Saves the workflow project.
        /// </summary>
        public void SaveWorkflowProject()
        {
            // The dirty flag is cleared only after the save call returns, so if saving throws, the
            // project stays marked dirty.
            designerLib.SaveWorkflowProject(Project);

            SetProjectDirtyFlag(false);
        }

        /// <summary>
        /// Refreshes the list of workflow runtimes if the runtimes list is null.
        /// </summary>
        public void RefreshWorkflowRuntimes(bool forceRefresh)
        {
            // If the runtime cannot be found then add the express runtime
            List<GALRETIAWorkflowRuntime> workflowRuntimes = new List<GALRETIAWorkflowRuntime>();
            // The list is rebuilt when it is missing or empty or when a refresh is forced, and
            // otherwise the existing list is kept. The new list holds at most the express runtime,
            // so a forced refresh with no express runtime leaves an empty list.
            if (WorkflowRuntimes == null || WorkflowRuntimes.Count == 0 || forceRefresh)
            {
                if (Globals.ExpressRuntime != null)
                {
                    workflowRuntimes.Add(Globals.ExpressRuntime);
                }

                WorkflowRuntimes = workflowRuntimes;
            }
        }

        /// <summary>
        /// Refreshes the list of workflow runtimes if the runtimes list is null.
        /// </summary>
        public void RefreshWorkflowRuntimes()
        {
            // Refreshes only when the list is null or empty.
            RefreshWorkflowRuntimes(false);
        }

        /// <summary>
        /// Sets the project dirty flag.
        /// </summary>
        /// <param name="isDirty">True or false.</param>
        public void SetProjectDirtyFlag(bool isDirty)
        {
            // Requires Project and WorkflowDesignerTitle to be set. The EndsWith checks make
            // repeated calls harmless: marking dirty twice still gives one asterisk, and "Orders -
            // Designer" becomes "Orders - Designer*" and then returns to "Orders - Designer" when
            // the flag is cleared.
            Project.IsDirty = isDirty;

            if (isDirty)
            {
                if (!WorkflowDesignerTitle.EndsWith("*"))
                {
                    WorkflowDesignerTitle += "*";
                }
            }
            else
            {
                if (WorkflowDesignerTitle.EndsWith("*"))
                {
                    WorkflowDesignerTitle = WorkflowDesignerTitle.Remove(WorkflowDesignerTitle.Length - 1);
                }
            }
        }

        /// <summary>
        /// Wrapper for SaveProjectAs method.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="path"></param>
        public string SaveProjectAs(string name, string path, WorkflowProject workflowProject)
        {
            // Returns whatever string the library produces for the saved copy. Project itself is
            // not replaced here.
            return designerLib.SaveProjectAs(name, path, workflowProject);
        }

        /// <summary>
        /// Wrapper for SaveProjectAs method.
        /// </summary>
        /// <param name="path"></param>
        public string SaveProjectAs(string path, WorkflowProject workflowProject)
        {
            return designerLib.SaveProjectAs(path, workflowProject);
        }

        public void ClearLogEntries()
        {
            LogEntries.Clear();
        }

        /// <summary>
        /// Releases the core and resets the per-project state. The title falls back to the plain
        /// designer resource text, with no project name or asterisk.
        /// </summary>
        public void Dispose()
        {
            if (workflowCore != null)
            {
                workflowCore.Dispose();
                workflowCore = null;
            }

            LogEntries.Clear();
            WorkflowInstance = null;
            Project = null;
            WorkflowDesignerTitle = Resources.WorkflowStudioDesigner;
            muiDalWorkflow = null;
            muiInterface = null;
        }
    }
}
