/*
 * Loads a workflow markup (XOML) file into a workflow designer host, together with optional .rules
 * and .layout companion files stored beside it. Initialize sets the host's base class name and
 * registers a type provider. PerformLoad deserializes the markup and the rules, adds the root
 * activity and all nested activities to the host container, and then activates the designer.
 * OnEndLoad applies the saved layout after a successful load, and Dispose removes the type
 * provider again. Serializer errors are recorded in HasLoaderErrors and LoaderErrorMessage instead
 * of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;

using Obrotro.WorkflowStudio.Helpers;
using WFSDesignerLibrary;


namespace Obrotro.WorkflowStudio.WFSJobInspection
{
    /// <summary>
    /// Designer Loader
    /// </summary>
    public class JobInspectionWorkflowLoader : WorkflowDesignerLoader
    {
        /// <summary>
        /// An empty value makes PerformLoad load nothing and makes OnEndLoad skip the layout file.
        /// </summary>
        private string xomlFile = string.Empty;
        // variables for code-separation
        private string baseComponentClassName = "";
        private string workflowActivityClassName = "";

        /// <summary>
        /// Set by DeserializeFromMarkup when the serializer reports errors; the error is recorded
        /// rather than thrown, so callers must check it after loading.
        /// </summary>
        private bool hasLoaderErrors;
        private string loaderErrorMessage = "";

        WorkflowProject workflowProject;
        JobInspectionWorkflowCore workflowCore;

        public string XomlFile
        {
            get { return xomlFile; }
            set { xomlFile = value; }
        }

        public override string FileName
        {
            get { return XomlFile; }
        }

        public WorkflowProject WorkflowProject
        {
            get { return workflowProject; }
        }

        public JobInspectionWorkflowCore WorkflowCore
        {
            get { return workflowCore; }
        }

        public string BaseComponentClassName
        {
            get { return baseComponentClassName; }
        }

        public string WorkflowActivityClassName
        {
            get { return workflowActivityClassName; }
        }

        public bool HasLoaderErrors
        {
            get { return hasLoaderErrors; }
        }

        public string LoaderErrorMessage
        {
            get { return loaderErrorMessage; }
        }

        public JobInspectionWorkflowLoader(
                    string codeFullName, 
                    string codeTypeBaseTypeFullName, 
                    string xomlFile, 
                    JobInspectionWorkflowCore workflowCore, 
                    WorkflowProject workflowProject)
            : base()
        {
            this.workflowCore = workflowCore;
            this.workflowProject = workflowProject;
            this.xomlFile = xomlFile;
            this.workflowActivityClassName = codeTypeBaseTypeFullName;
            // This value goes to SetBaseComponentClassName in Initialize, until PerformLoad sets
            // the x:Class name from the markup on the host.
            this.baseComponentClassName = codeFullName;
        }

        public JobInspectionWorkflowLoader()
            : base()
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            IDesignerLoaderHost slh = this.LoaderHost;
            if (slh != null)
            {
                // setup the baseclass name
                this.SetBaseComponentClassName(baseComponentClassName);

                // add a type provider to the designer
                System.Workflow.ComponentModel.Compiler.TypeProvider typeProvider = new TypeProvider(slh);
                // Promote is true, so the service is also added to the parent service container;
                // Dispose removes it with the same flag.
                slh.AddService(typeof(System.Workflow.ComponentModel.Compiler.ITypeProvider), typeProvider, true);
            }
        }

        // override of DesignerLoader mehtod to clean up loaderhost
        public override void Dispose()
        {
            IDesignerLoaderHost slh = this.LoaderHost;
            if (slh != null)
            {
                slh.RemoveService(typeof(System.Workflow.ComponentModel.Compiler.ITypeProvider), true);
            }
            base.Dispose();
        }

        public override TextReader GetFileReader(string filePath)
        {
            // OpenOrCreate means a missing path produces a new empty file and an empty reader
            // instead of an exception.
            return new StreamReader(new FileStream(filePath, FileMode.OpenOrCreate));
        }

        public override TextWriter GetFileWriter(string filePath)
        {
            // FileMode.Create truncates an existing file, so each write replaces its whole
            // content.
            return new StreamWriter(new FileStream(filePath, FileMode.Create));
        }

        protected override void OnEndLoad(bool successful, System.Collections.ICollection errors)
        {
            base.OnEndLoad(successful, errors);
            //
            // Load the companion file for layout information
            //
            if (successful && xomlFile.Length > 0)
            {
                // Example: Flows\Job.xoml gives Flows\Job.layout. The layout is read only after a
                // successful load, so the activities it positions are already in the designer.
                string companionFileName = Path.Combine(Path.GetDirectoryName(xomlFile), Path.GetFileNameWithoutExtension(xomlFile) + ".layout");
                if (File.Exists(companionFileName))
                {
                    IList designerObjectsLoaded = null;
                    using (XmlReader reader = XmlReader.Create(companionFileName))                        
                    {
                        LoadDesignerLayout(reader, out designerObjectsLoaded);
                    }
                }
            }
        }

        protected override void PerformLoad(IDesignerSerializationManager serializationManager)
        {
            base.PerformLoad(serializationManager);
            System.Workflow.ComponentModel.Activity rootActivity = null;
            // With an empty XomlFile or markup that yields no root activity, nothing is added to
            // the container and the designer is not activated.
            if (!string.IsNullOrEmpty(this.XomlFile))
            {
                rootActivity = this.DeserializeFromMarkup(this.XomlFile);
            }

            if (rootActivity != null)
            {
                // register this activity instance with IDH for persistence
                IDesignerHost designer = (IDesignerHost)this.GetService(typeof(IDesignerHost));
                AddWorkflowToDesigner(designer, rootActivity);

                // m_baseComponentClassName may have changed when editing the .xoml
                string className = rootActivity.GetValue(WorkflowMarkupSerializer.XClassProperty) as string;
                if (className != null)
                {
                    // This overrides the name set in Initialize on the host only; the
                    // baseComponentClassName field keeps the constructor value.
                    this.SetBaseComponentClassName(className);
                }

                // Activation comes last, once the root and every nested activity are in the
                // container.
                designer.Activate();
            }
        }

        public override void Flush()
        {
            // No work is done beyond the base flush, which is called without a serialization
            // manager.
            PerformFlush(null);
        }

        protected override void PerformFlush(IDesignerSerializationManager serializationManager)
        {
            base.PerformFlush(serializationManager);
        }

        private Activity DeserializeFromMarkup(string fileName)
        {
            Activity rootActivity = null;

            DesignerSerializationManager dsm = new DesignerSerializationManager();
            // Both the markup and the rules are read inside one serialization session, which the
            // using block closes; they share its error list.
            using (IDisposable services = dsm.CreateSession())
            {
                // Deserialize the root activity from its XOML file.
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    WorkflowMarkupSerializer ser = new WorkflowMarkupSerializer();
                    rootActivity = ser.Deserialize(dsm, reader) as Activity;
                    // Only the first reported error is stored and traced, and the root activity is
                    // still returned if the serializer produced one.
                    if (dsm.Errors.Count > 0)
                    {
                        WorkflowMarkupSerializationException we = dsm.Errors[0] as WorkflowMarkupSerializationException;
                        hasLoaderErrors = true;
                        loaderErrorMessage = we.Message;
                        TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, we, TraceCode.WFSJobInspectionDesigner_Loader_Error);
                    }

                }

                // If the rule condition XOML file exists, deserialize it.
                string rulesFileName = GetRulesFileName(fileName);
                if (File.Exists(rulesFileName))
                {
                    using (XmlReader rulesReader = XmlReader.Create(rulesFileName))
                    {
                        WorkflowMarkupSerializer serRules = new WorkflowMarkupSerializer();
                        // The rules are attached to the root as its RuleDefinitionsProperty value,
                        // and only when both the rules and the root were deserialized.
                        System.Workflow.Activities.Rules.RuleDefinitions rules = serRules.Deserialize(dsm, rulesReader) as System.Workflow.Activities.Rules.RuleDefinitions;
                        if (rules != null && rootActivity != null)
                            rootActivity.SetValue(System.Workflow.Activities.Rules.RuleDefinitions.RuleDefinitionsProperty, rules);
                    }
                }
            }
            return rootActivity;
        }

        private static string GetRulesFileName(string fileName)
        {
            // Example: Flows\Job.xoml gives Flows\Job.rules. When GetDirectoryName returns null,
            // the ?? fallback leaves only the file name, such as Job.rules.
            string rulesFileName = Path.Combine(Path.GetDirectoryName(fileName) ?? string.Empty, Path.GetFileNameWithoutExtension(fileName) + ".rules");
            return rulesFileName;
        }

        private static void AddWorkflowToDesigner(IDesignerHost designer, Activity workflow)
        {
            // The root is added first under its QualifiedName, then each descendant in the order
            // GetChildActivities collects them.
            designer.Container.Add(workflow, workflow.QualifiedName);

            if (workflow is CompositeActivity)
            {
                List<Activity> children = new List<Activity>();
                // Get all the childrent activities in the activity
                GetChildActivities(workflow as CompositeActivity, children);
                foreach (Activity child in children)
                {
                    designer.Container.Add(child, child.QualifiedName);
                }
            }
        }

        private static void GetChildActivities(CompositeActivity composite, List<Activity> children)
        {
            // Pre-order walk: each activity is appended before its own children. For a root
            // holding A (which holds A1 and A2) and then B, the list is A, A1, A2, B.
            foreach (Activity activity in composite.Activities)
            {
                children.Add(activity);
                if (activity is CompositeActivity)
                {
                    GetChildActivities(activity as CompositeActivity, children);
                }
            }
        }

        public void RemoveFromDesigner(IDesignerHost designer, Activity workflow)
        {
            if (workflow != null)
            {
                // The root is destroyed first and then every descendant, in the same pre-order; a
                // null workflow does nothing.
                designer.DestroyComponent(workflow);

                if (workflow is CompositeActivity)
                {
                    List<Activity> children = new List<Activity>();
                    // Get all the child activities in the activity
                    GetChildActivities(workflow as CompositeActivity, children);
                    foreach (Activity child in children)
                    {
                        designer.DestroyComponent(child);
                    }
                }
            }
        }
    }
}
