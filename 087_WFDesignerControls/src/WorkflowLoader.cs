/*
 * Loads a workflow from markup into a design surface and writes it back, together with its rules
 * file and layout file. The constructor prepares the project: it registers referenced assemblies
 * with the code resolver, parses every code file, and opens the code-beside file in a syntax
 * editor document. Only code-beside projects are accepted there. Once the loader host exists,
 * Initialize registers the designer services and the type provider. PerformLoad then reads the
 * markup and the companion rules, and OnEndLoad restores the saved layout. Flush and PerformFlush
 * serialize the root activity and its rules, and Dispose removes the services Initialize added.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Xml;
using System.Workflow.Runtime.Configuration;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules.Design;
using System.Workflow.Activities.Rules;
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.CSharp;
using ActiproSoftware.SyntaxEditor.Addons.VB;
using System.Reflection;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.WFSResources.Properties;

namespace WFDesignerControls
{
    /// <summary>
    /// The WorkflowLoader implements WorkflowDesignerLoader.  WorkflowLoader is used
    /// to deserialize workflow xoml into an in-memory design time tree.
    /// </summary>
    public sealed class WorkflowLoader : WorkflowDesignerLoader
    {
        #region WorkflowLoader Variables
        /// <summary>
        /// Raw text of the rules file captured at load; SerializeRulesFile writes it back only when
        /// the rules file is missing at save time.
        /// </summary>
        private StringBuilder tempRulesStream = null;
        /// <summary>
        /// An empty value means no file: PerformLoad then deserializes nothing and OnEndLoad skips
        /// the layout.
        /// </summary>
        private string xomlFile = string.Empty;
        /// <summary>
        /// Created in Initialize; null until the loader host exists.
        /// </summary>
        private CustomTypeProvider typeProvider = null;

        // The name of the base class for the workflow 
        private string baseComponentClassName = "";  // e.g. Workflow1

        // The associated workflow activity class name
        private string workflowActivityClassName = ""; // e.g. Activity1

        /// <summary>
        /// Holds only the first error reported by markup deserialization.
        /// </summary>
        private string loaderErrorMessage = "";
        #endregion
        #region WorkflowLoader Public Properties
        public ActiproSoftware.SyntaxEditor.Document CodeBesideDocument
        {
            get { return this.codeBesideDocument; }
        }

        public string XomlFile
        {
            get { return this.xomlFile; }
            set { this.xomlFile = value; }
        }

        public override string FileName
        {
            get { return this.XomlFile; }
        }

        public CustomTypeProvider TypeProvider
        {
            get { return this.typeProvider; }
            set { this.typeProvider = value; }
        }

        public WFSDesignerLibrary.WorkflowProject WorkflowProject
        {
            get { return this.workflowProject; }
        }

        public WorkflowCore WorkflowCore
        {
            get { return this.workflowCore; }
        }

        public string BaseComponentClassName
        {
            get { return this.baseComponentClassName; }
        }

        public String WorkflowActivityClassName
        {
            get { return this.workflowActivityClassName; }
        }

        public Obrotro.WorkflowStudio.Common.IUserInterfaceService UserInterfaceService
        {
            get { return this.userInterfaceService; }
            // Replaces any earlier registration in the host: the old service is removed before the
            // new instance is added. Before a host exists, only the field changes, and Initialize
            // registers that value later.
            set
            {
                this.userInterfaceService = value;
                IDesignerLoaderHost host = this.LoaderHost;
                if (host != null)
                {
                    host.RemoveService(typeof(Obrotro.WorkflowStudio.Common.IUserInterfaceService));
                    host.AddService(typeof(Obrotro.WorkflowStudio.Common.IUserInterfaceService),
                                    this.userInterfaceService
                                   );
                }
            }
        }

        private WFSDesignerLibrary.WorkflowProject workflowProject;
        private WorkflowCore workflowCore;
        private Obrotro.WorkflowStudio.Common.IUserInterfaceService userInterfaceService;
        private ActiproSoftware.SyntaxEditor.Document codeBesideDocument;

        public bool HasLoaderErrors
        {
            get
            {
                return hasLoaderErrors;
            }
        }

        public string LoaderErrorMessage
        {
            get
            {
                return loaderErrorMessage;
            }
        }

        private bool hasLoaderErrors = false;

        public IDesignerLoaderHost DesignerLoaderHost
        {
            get { return this.LoaderHost; }
        }
        #endregion

        #region WorkflowLoader Methods

        /// <summary>
        /// Requires a non-null project and core, and a project whose code type is code-beside;
        /// markup-only and unknown code types throw NotSupportedException. The order matters:
        /// references and code files go into the resolver before the code-beside document is
        /// created and bound to that resolver.
        /// </summary>
        public WorkflowLoader
            (
              string codeFullName, string codeTypeBaseTypeFullName, string xomlFile,
              WorkflowCore workflowCore, WFSDesignerLibrary.WorkflowProject workflowProject,
              Obrotro.WorkflowStudio.Common.IUserInterfaceService userInterfaceService
            )
        {            
            this.workflowCore = workflowCore;
            this.workflowProject = workflowProject;
            this.userInterfaceService = userInterfaceService;
            this.xomlFile = xomlFile;
            this.workflowActivityClassName = codeTypeBaseTypeFullName;
            this.baseComponentClassName = codeFullName;

            if (this.workflowProject.CodeType == WFSDesignerLibrary.WorkflowProject.CodeTypeEnum.XomlCode)
            {
                string codeBesideFile = string.Empty;
                if (this.workflowProject.Language == WFSDesignerLibrary.WorkflowProject.CodeLanguageEnum.CSharp)
                {
                    // The code-beside file keeps the markup extension, e.g. "Workflow1.xoml"
                    // becomes "Workflow1.xoml.cs".
                    codeBesideFile = this.xomlFile + ".cs";
                }
                else if (this.workflowProject.Language == WFSDesignerLibrary.WorkflowProject.CodeLanguageEnum.VisualBasic)
                {
                    codeBesideFile = this.xomlFile + ".vb";
                }
                else
                    throw new NotSupportedException(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.UnidentifiedCodeLanguageMessage);

                //
                // Add mscorlib always.
                //
                this.workflowCore.ProjectResolver.AddExternalReferenceForMSCorLib();

                // A reference that fails to load is logged as a warning and skipped, so one bad
                // reference does not stop the rest from being registered.
                foreach (WFSDesignerLibrary.ProjectAssemblyReference assRef in this.workflowProject.GetReferencedAssemblies())
                {                    
                    try
                    {
                        Assembly a = Assembly.Load(assRef.AssemblyFullName);

                        if (a != null)
                            this.workflowCore.ProjectResolver.AddExternalReference(a); 
                    }

                    catch (Exception e)
                    {
                        // The inner exception's message is appended because load failures often
                        // carry their detail there.
                        String message = e.Message;
                        if (e.InnerException != null && !String.IsNullOrEmpty(e.InnerException.Message))
                        {
                            message +=  " " + e.InnerException.Message;
                        }
                        this.userInterfaceService.AddLogEntryWarning(message);
                        TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, e, 8307);
                    }
                }

                foreach (WFSDesignerLibrary.ProjectCodeFile file in this.workflowProject.GetCodeFiles())
                {
                    string parser = string.Empty;
                    // When file.Path is already absolute, Path.Combine returns it unchanged and
                    // ignores the project directory.
                    string path = Path.Combine(WorkflowProject.ProjectDirectory, file.Path);
                    // The extension test is case-sensitive, so a file named "X.CS" falls to the
                    // NotSupportedException branch and aborts construction.
                    if (file.Name.EndsWith(".cs"))
                    {
                        parser = this.workflowCore.ProjectResolver.SourceProjectContent.LoadForFile(new CSharpSyntaxLanguage(), path);
                    }
                    else if (file.Name.EndsWith(".vb"))
                    {
                        parser = this.workflowCore.ProjectResolver.SourceProjectContent.LoadForFile(new ActiproSoftware.SyntaxEditor.Addons.VB.VBSyntaxLanguage(), path);
                    }
                    else
                        throw new NotSupportedException(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.UnidentifiedCodeLanguageMessage);

                    // Blocks until the background parse of this file finishes, so its types are
                    // known before the code-beside document is loaded.
                    SemanticParserService.WaitForParse(parser);
                }

                this.codeBesideDocument = new ActiproSoftware.SyntaxEditor.Document();

                if (this.workflowProject.Language == WFSDesignerLibrary.WorkflowProject.CodeLanguageEnum.CSharp)
                {
                    this.codeBesideDocument.Language = new CSharpSyntaxLanguage();
                }
                else if (this.workflowProject.Language == WFSDesignerLibrary.WorkflowProject.CodeLanguageEnum.VisualBasic)
                {
                    this.codeBesideDocument.Language = new ActiproSoftware.SyntaxEditor.Addons.VB.VBSyntaxLanguage();
                }
                else
                    throw new NotSupportedException(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.UnidentifiedCodeLanguageMessage);

                // Binds the editor document to the same resolver that was filled above, so members
                // from the references and the parsed files are available to it.
                this.codeBesideDocument.LanguageData = this.workflowCore.ProjectResolver;
                this.codeBesideDocument.LineModificationMarkingEnabled = true;
                this.codeBesideDocument.Outlining.Mode = OutliningMode.Automatic;
                // Loads the code-beside path built at the top of this branch; a missing file
                // surfaces as an exception from the editor document.
                this.codeBesideDocument.LoadFile(codeBesideFile);
            }
            else if (this.workflowProject.CodeType == WFSDesignerLibrary.WorkflowProject.CodeTypeEnum.Xoml)
                throw new NotSupportedException(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.XomlOnlyWorkflowsNotSupportedMessage);
            else
                throw new NotSupportedException(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.UnidentifiedCodeLanguageMessage);
        }

        /// <summary>
        /// Creates a loader without a workflow.
        /// </summary>
        public WorkflowLoader()
        {
        }

        /// <summary>
        /// Called after the loader host is created.
        /// </summary>
        protected override void Initialize()
        {
            // Base initialization runs first; everything below depends on LoaderHost, which is
            // null before the host is attached.
            base.Initialize();
            IDesignerLoaderHost loaderHost = this.LoaderHost;
            if (loaderHost != null)
            {
                // Initialize the class name of the root component
                this.SetBaseComponentClassName(this.baseComponentClassName);

                // Create the type provider
                this.TypeProvider = new CustomTypeProvider(loaderHost, this.WorkflowCore);

                // Add references to the assemblies referenced by the project

                foreach (WFSDesignerLibrary.ProjectAssemblyReference assRef in this.workflowProject.GetReferencedAssemblies())
                {
                    // Here references are added by file path, whereas the constructor loads them
                    // by full assembly name.
                    this.typeProvider.AddAssemblyReference(assRef.Path);
                }

                // Host the services needed for full fidelity designing

                if(
                    (this.workflowProject.CodeType != WFSDesignerLibrary.WorkflowProject.CodeTypeEnum.XomlCode) &&
                    (this.workflowProject.CodeType != WFSDesignerLibrary.WorkflowProject.CodeTypeEnum.Xoml)
                  ) throw new NotSupportedException(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.UnidentifiedCodeLanguageMessage);

                // The type provider is promoted to parent service containers, so the matching
                // removal in Dispose also passes true.
                loaderHost.AddService(typeof(ITypeProvider), this.TypeProvider, true);
                loaderHost.AddService(typeof(IMenuCommandService), new WorkflowMenuCommandService(loaderHost, this));
                loaderHost.AddService(typeof(System.Drawing.Design.IToolboxService), new ToolboxService(loaderHost, this.userInterfaceService));
                loaderHost.AddService(typeof(IMemberCreationService), new MemberCreationService(loaderHost, this));
                loaderHost.AddService(typeof(System.Drawing.Design.IPropertyValueUIService), new PropertyValueUIService());
                loaderHost.AddService(typeof(IEventBindingService), new EventBindingService(loaderHost, this));
                loaderHost.AddService(typeof(IExtendedUIService), new ExtendedUIService(loaderHost));

                if (this.userInterfaceService != null)
                {
                    loaderHost.AddService(typeof(Obrotro.WorkflowStudio.Common.IUserInterfaceService), 
                                           this.userInterfaceService
                                         );
                }
                
                // Provide custom IReferenceService implementation to take care of namespaces
                IReferenceService referenceService = loaderHost.GetService(typeof(IReferenceService)) as IReferenceService;
                // Wraps the host's existing reference service in a proxy and swaps it in, so later
                // lookups of IReferenceService reach the proxy.
                if (referenceService != null)
                {
                    Obrotro.WorkflowStudio.Common.ReferenceServiceProxy proxy =
                        new Obrotro.WorkflowStudio.Common.ReferenceServiceProxy(referenceService);
                    loaderHost.RemoveService(typeof(IReferenceService));
                    loaderHost.AddService(typeof(IReferenceService), proxy);
                }
            }
        }

        /// <summary>
        /// Called when the loader needs to be destroyed.  Removes the services that
        /// were added to the loader host.
        /// </summary>
        public override void Dispose()
        {
            // Removes the services Initialize registered, before base disposal tears down the
            // loader.
            IDesignerLoaderHost loaderHost = this.LoaderHost;
            if (loaderHost != null)
            {
                loaderHost.RemoveService(typeof(IMenuCommandService));
                loaderHost.RemoveService(typeof(System.Drawing.Design.IToolboxService));
                loaderHost.RemoveService(typeof(ITypeProvider), true);
                loaderHost.RemoveService(typeof(IMemberCreationService));
                loaderHost.RemoveService(typeof(System.Drawing.Design.IPropertyValueUIService));
                loaderHost.RemoveService(typeof(IEventBindingService));
                loaderHost.RemoveService(typeof(Obrotro.WorkflowStudio.Common.IUserInterfaceService));
                loaderHost.RemoveService(typeof(IExtendedUIService));
            }
            base.Dispose();
        }

        /// <summary>
        /// Called to obtain a reader to read the file.  The file is created if it does not exist.
        /// </summary>
        /// <param name="filePath">Path to the file being processed.</param>
        /// <returns>TextReader object to read the file indicated.</returns>
        public override TextReader GetFileReader(string filePath)
        {
            // OpenOrCreate makes an empty file when none exists; the reader owns the stream and
            // closes it when disposed.
            return new StreamReader(new FileStream(filePath, FileMode.OpenOrCreate));
        }

        /// <summary>
        /// Called to obtain a writer to write the file.
        /// </summary>
        /// <param name="filePath">Path to the file being processed.</param>
        /// <returns>TextWriter object to write the file.</returns>
        public override TextWriter GetFileWriter(string filePath)
        {
            // FileMode.Create truncates an existing file, so whatever is written replaces the
            // whole previous content.
            return new StreamWriter(new FileStream(filePath, FileMode.Create));
        }

        protected override void OnEndLoad(bool successful, ICollection errors)
        {
            // The base handling runs before the layout is applied to the freshly loaded designers.
            base.OnEndLoad(successful, errors);

            // Load designer initial layout
            if (successful && this.xomlFile.Length > 0)
            {
                // The layout file sits next to the markup under the same base name, e.g.
                // "C:\wf\Workflow1.xoml" gives "C:\wf\Workflow1.layout". The components returned
                // by LoadDesignerLayout are not used.
                String layoutFilePath = Path.Combine(Path.GetDirectoryName(this.xomlFile), Path.GetFileNameWithoutExtension(this.xomlFile) + ".layout");

                if (File.Exists(layoutFilePath))
                {
                    IList transferedComponents = null;
                    using (XmlReader layoutReader = XmlReader.Create(layoutFilePath))
                    {
                        this.LoadDesignerLayout(layoutReader, out transferedComponents);
                    }
                }
            }
        }


        /// <summary>
        /// This method is called when the host decides to load the design mode representation of the document.
        /// </summary>
        /// <param name="serializationManager">The serialization manager object that the loader
        /// should use. Usually loaders pass this object around in calls
        /// to TypeDescriptor.GetConverter(). The TypeDescriptionProvider
        /// implementation uses this object to obtain services.</param>
        protected override void PerformLoad(IDesignerSerializationManager serializationManager)
        {
            // A null result from deserialization, or an empty file name, leaves the designer
            // without a root component.
            base.PerformLoad(serializationManager);

            Activity workflow = null;
            if (!string.IsNullOrEmpty(this.XomlFile))
            {
                workflow = this.DeserializeFromMarkup(this.XomlFile);
            }
            if (null != workflow)
            {
                IDesignerHost designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
                // The root must be added before x:Class is applied and before the host is
                // activated.
                WorkflowLoader.AddWorkflowToDesigner(designerHost, workflow);
                // When the markup supplies x:Class, it overrides the root class name set in
                // Initialize. The baseComponentClassName field is not changed, so saving still
                // writes the constructor's value.
                string className = workflow.GetValue(WorkflowMarkupSerializer.XClassProperty) as string;
                if (className != null)
                {
                    this.SetBaseComponentClassName(className);
                }
                designerHost.Activate();
                // Load the rules
                if(this.xomlFile.Length > 0)
                {
                    // The rules file is read a second time, as plain text, after
                    // DeserializeFromMarkup has already attached the parsed rules; the text is
                    // kept so SerializeRulesFile can restore the file later.
                    string rulesFile = Path.Combine(Path.GetDirectoryName(XomlFile), WorkflowLoader.GetRulesFileName(XomlFile));
                    if (File.Exists(rulesFile))
                    {
                        using (StreamReader reader = new StreamReader(rulesFile))
                        {
                            this.tempRulesStream = new StringBuilder(reader.ReadToEnd());
                            reader.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is called when the host wants to save the design mode representation of the document.
        /// </summary>
        public override void Flush()
        {
            // Saves without a serialization manager; PerformFlush passes that null only to the
            // base implementation.
            this.PerformFlush(null);
        }

        /// <summary>
        /// This method is called when the host decides to save the design mode representation of the document.
        /// </summary>
        /// <param name="serializationManager">The serialization manager object that the loader
        /// should use. Usually loaders pass this object around in calls
        /// to TypeDescriptor.GetConverter(). The TypeDescriptionProvider
        /// implementation uses this object to obtain services.</param>
        protected override void PerformFlush(IDesignerSerializationManager serializationManager)
        {
            base.PerformFlush(serializationManager);

            IDesignerHost designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
            // Nothing is written when the root component is not an Activity.
            Activity workflow = designerHost.RootComponent as Activity;
            if (workflow != null)
            {
                this.SerializeToMarkup(workflow, this.XomlFile);
                // The markup and rules are serialized first. The cached rules text is then written
                // back only if no rules file exists next to the markup.
                this.SerializeRulesFile(this.XomlFile);
            }
        }

        private void SerializeRulesFile(string xomlFileName)
        {
            string rulesFile = Path.Combine(Path.GetDirectoryName(xomlFileName), WorkflowLoader.GetRulesFileName(xomlFileName));
            // The file is never overwritten here: the cached text from load is written only when
            // the rules file is missing and a load actually captured one.
            if (!File.Exists(rulesFile) && this.tempRulesStream != null)
            {
                using (StreamWriter writer = new StreamWriter(rulesFile))
                {
                    writer.Write(this.tempRulesStream.ToString());
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Helper method to take a Activity (Workflow or Custom Activity) and serialize it to Markup
        /// </summary>
        /// <param name="workflow"></param>
        /// <param name="fileName"></param>
        private void SerializeToMarkup(Activity workflow, string fileName)
        {
            // For code-beside projects, x:Class is written from the class name given to the
            // constructor. Markup-only projects keep whatever the activity holds, and any other
            // code type throws before the file is touched.
            if(this.workflowProject.CodeType == WFSDesignerLibrary.WorkflowProject.CodeTypeEnum.XomlCode)
              workflow.SetValue(WorkflowMarkupSerializer.XClassProperty, this.baseComponentClassName);
            else if(this.workflowProject.CodeType != WFSDesignerLibrary.WorkflowProject.CodeTypeEnum.Xoml)
                throw new System.NotSupportedException(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.UnidentifiedCodeLanguageMessage); 


            // XmlWriter.Create overwrites the markup file with the serialized activity tree.
            using (XmlWriter writer = XmlWriter.Create(fileName))
            {
                WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                serializer.Serialize(writer, workflow);
            }
                        
            RuleDefinitions rules = (RuleDefinitions)workflow.GetValue(RuleDefinitions.RuleDefinitionsProperty);

            if (rules != null)
            {
                // Rules are written only when there is at least one condition or rule set, so an
                // empty RuleDefinitions leaves an existing rules file untouched.
                if (rules.Conditions.Count > 0 || rules.RuleSets.Count > 0)
                {
                    WFSDesignerLibrary.ProjectRulesFile projectRulesFile = null; // This is a place holder for the rules file so that we can save the rules in it.
                    List<WFSDesignerLibrary.ProjectRulesFile> rulesFiles = this.workflowProject.GetRulesFiles();
                    string newFileNameForRullesFile;

                    // With no rules file in the project, a new entry named after the markup, e.g.
                    // "Workflow1.rules", is added to the project's files. With one or more, the
                    // first one in the list receives the rules.
                    if (rulesFiles.Count == 0)
                    {
                        newFileNameForRullesFile = WorkflowLoader.GetRulesFileName(fileName);
                        projectRulesFile = new WFSDesignerLibrary.ProjectRulesFile(newFileNameForRullesFile);
                        this.workflowProject.Files.Add(projectRulesFile);
                    }
                    else if (rulesFiles.Count == 1)
                    {
                        projectRulesFile = rulesFiles[0];
                    }
                    else // There are two rule files found in the project. Weird!?
                    {
                        // So now lets just save the rules with the first rules file that we find in the project
                        projectRulesFile = rulesFiles[0];
                    }
                        
                    // The project rules file is resolved against the project directory, while
                    // loading looks for the rules file in the markup's directory.
                    string absolutePath = Path.Combine(this.workflowProject.ProjectDirectory, projectRulesFile.Path);
                    using (XmlWriter writer = XmlWriter.Create(absolutePath))
                    {
                        WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                        serializer.Serialize(writer, rules);
                    }                    
                }
            }
        }

        /// <summary>
        /// Helper method to take a Workflow markup file and stream it into a Activity 
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private Activity DeserializeFromMarkup(string fileName)
        {
            Activity workflow = null;
            DesignerSerializationManager manager = new DesignerSerializationManager();
            // One serialization session covers both the markup and the rules, so both
            // deserializations share one manager.
            using (manager.CreateSession())
            {
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                    workflow = serializer.Deserialize(manager, reader) as Activity;

                    // Deserialization errors do not throw: the loader is flagged, the first
                    // error's message is kept, and the possibly partial activity is still
                    // returned.
                    if (manager.Errors.Count > 0)
                    {
                        this.hasLoaderErrors = true;
                        Exception workflowMarkupError = manager.Errors[0] as Exception;
                        // An error entry that is not an Exception is turned into text with
                        // Convert.ToString and is not traced.
                        this.loaderErrorMessage = workflowMarkupError != null ? workflowMarkupError.Message : Convert.ToString(manager.Errors[0]);
                        if (workflowMarkupError != null)
                            TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, workflowMarkupError, 8309);
                    } 
                }

                // Now lets check if the accompanying rules file exists out there.
                string rulesFile = Path.Combine(Path.GetDirectoryName(fileName), WorkflowLoader.GetRulesFileName(fileName));
                if (File.Exists(rulesFile))
                {
                    using (XmlReader reader = XmlReader.Create(rulesFile))
                    {
                        WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                        RuleDefinitions rules = serializer.Deserialize(manager, reader) as RuleDefinitions;
                        // Rules are attached to the root only when both the rules and the workflow
                        // were deserialized; errors from the rules file are not examined.
                        if (rules != null && workflow != null)
                        {
                            workflow.SetValue(RuleDefinitions.RuleDefinitionsProperty, rules);
                        }
                    }
                }
            }
            return workflow;
        }

        private static string GetRulesFileName(string fileName)
        {
            // Returns only a file name, e.g. "C:\wf\Workflow1.xoml" gives "Workflow1.rules";
            // callers combine it with a directory.
            string path = Path.GetFileNameWithoutExtension(fileName) + ".rules";
            return path;
        }

        /// <summary>
        /// Adds the root activity and all child activities to the Designer
        /// </summary>
        /// <param name="designer"></param>
        /// <param name="workflow"></param>
        private static void AddWorkflowToDesigner(IDesignerHost designer, Activity workflow)
        {
            // The root is added first, so it becomes the design surface's root component; every
            // descendant is then registered under its QualifiedName.
            designer.Container.Add(workflow, workflow.QualifiedName);
            if (workflow is CompositeActivity)
            {
                List<Activity> children = new List<Activity>();
                GetChildActivities(workflow as CompositeActivity, children);
                foreach (Activity child in children)
                {
                    designer.Container.Add(child, child.QualifiedName);
                }
            }
        }

        /// <summary>
        /// Gets all child activities of the composite parameter in a recursive manner
        /// </summary>
        /// <param name="composite"></param>
        /// <param name="children"></param>
        private static void GetChildActivities(CompositeActivity composite, List<Activity> children)
        {
            // Depth-first, pre-order: a Sequence holding A and Parallel(B, C) yields A, Parallel,
            // B, C. Composite children are included as well as their own children.
            foreach (Activity activity in composite.Activities)
            {
                children.Add(activity);
                if (activity is CompositeActivity)
                {
                    GetChildActivities(activity as CompositeActivity, children);
                }
            }
        }

        /// <summary>
        /// A null workflow is ignored. The root is destroyed first, then every descendant in the
        /// same pre-order that was used when adding them.
        /// </summary>
        public void RemoveFromDesigner(IDesignerHost designer, Activity workflow)
        {
            if (workflow != null)
            {
                designer.DestroyComponent(workflow);
                if (workflow is CompositeActivity)
                {
                    List<Activity> children = new List<Activity>();
                    GetChildActivities(workflow as CompositeActivity, children);
                    foreach (Activity child in children)
                    {
                        designer.DestroyComponent(child);
                    }
                }
            }
        }
        #endregion
    }
}
