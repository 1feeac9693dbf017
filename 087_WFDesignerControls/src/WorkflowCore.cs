/*
 * One workflow project is opened for design. The constructor loads the first markup file onto a
 * design surface through a WorkflowLoader; if loading produced a root component, it then creates
 * the workflow view, registers it as a service and adds a glyph provider fed by the two status
 * dictionaries. Designer work goes through GetService, which forwards to the design surface, so
 * service lookups after Dispose find nothing. Component add, remove and rename notifications all
 * become DesignerOrderChanged. Save has the loader write the markup, then writes the code-beside
 * text itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Workflow.ComponentModel.Design;
using System.Xml;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using WFSDesignerLibrary;

namespace WFDesignerControls
{
    /// <summary>
    /// The design session of one workflow project: the design surface loaded by a WorkflowLoader
    /// from the project's markup and code beside, its workflow view, the resolver that holds the
    /// project's code, and the run status (tracking records by activity and by workflow
    /// instance) that the view's status glyphs show.
    /// </summary>
    public class WorkflowCore : IServiceProvider, IDisposable
    {
        /// <summary>
        /// This is the default namespace of workflow markup; RootActivityTypeName takes a root
        /// element in it to be a built-in activity type.
        /// </summary>
        private const string WorkflowNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/workflow";

        private readonly WorkflowProject project;
        /// <summary>
        /// The resolver is created with the core and exposed through ProjectResolver; its cache is
        /// pruned only through PruneProjectResolverCache.
        /// </summary>
        private readonly DotNetProjectResolver projectResolver = new DotNetProjectResolver();
        /// <summary>
        /// The constructor passes these same dictionary instances to the status glyph provider, and
        /// the properties expose them too; because the fields are readonly, those references stay
        /// the ones the provider received.
        /// </summary>
        private readonly Dictionary<string, Queue<ActivityEventNotificationRecord>> activityStatus = new Dictionary<string, Queue<ActivityEventNotificationRecord>>();
        private readonly Dictionary<string, Queue<WorkflowEventNotificationRecord>> workflowStatus = new Dictionary<string, Queue<WorkflowEventNotificationRecord>>();
        /// <summary>
        /// Dispose sets this to null, and GetService checks for that.
        /// </summary>
        private DesignSurface designSurface;
        private WorkflowLoader workflowLoader;
        private WorkflowView workflowView;

        /// <summary>Raised when an activity is added to, removed from or renamed in the workflow.</summary>
        public event EventHandler DesignerOrderChanged;

        /// <summary>
        /// Loads the project's first markup file, whose x:Class is the project's root namespace
        /// and name.
        /// </summary>
        public WorkflowCore(WorkflowProject project, Obrotro.WorkflowStudio.Common.IUserInterfaceService userInterfaceService)
        {
            this.project = project;
            // Only the first markup file the project returns is loaded, with its path made
            // absolute against the project directory; if there are none, the indexing throws
            // before anything is created.
            string xomlFile = Path.Combine(project.ProjectDirectory, project.GetXomlFiles()[0].Path);
            // The root activity type is read from the markup file itself before loading starts,
            // and FullName is passed as the workflow class name.
            this.workflowLoader = new WorkflowLoader(FullName, RootActivityTypeName(xomlFile), xomlFile, this, project, userInterfaceService);
            this.designSurface = new DesignSurface();
            // The root component checked below is present only once this load has succeeded, so
            // every lookup of the host's root must come after it.
            this.designSurface.BeginLoad(this.workflowLoader);

            IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
            // When loading gave no root component, neither a view nor a glyph provider is created;
            // WorkflowView stays null, and DesignerViewControl then adds nothing.
            if (host != null && host.RootComponent != null)
            {
                this.workflowView = new WorkflowView(this.designSurface);
                ((IServiceContainer)GetService(typeof(IServiceContainer))).AddService(typeof(WorkflowView), this.workflowView);
                IDesignerGlyphProviderService glyphService = GetService(typeof(IDesignerGlyphProviderService)) as IDesignerGlyphProviderService;
                if (glyphService != null)
                {
                    glyphService.AddGlyphProvider(new StatusGlyphProvider(this.activityStatus, this.workflowStatus));
                }
            }
            IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (changeService != null)
            {
                // Adds and removes share one handler; renames need their own because the event's
                // argument type differs.
                changeService.ComponentAdded += OnComponentOrderChanged;
                changeService.ComponentRemoved += OnComponentOrderChanged;
                changeService.ComponentRename += OnComponentRename;
            }
        }

        /// <summary>The workflow class: the project's root namespace and name.</summary>
        public string FullName
        {
            // For RootNamespace "Acme" and Name "Flow1" this gives "Acme.Flow1".
            get { return this.project.RootNamespace + "." + this.project.Name; }
        }

        public DesignSurface DesignSurface { get { return this.designSurface; } }
        public WorkflowLoader WorkflowLoader { get { return this.workflowLoader; } }
        public WorkflowView WorkflowView { get { return this.workflowView; } }
        public DotNetProjectResolver ProjectResolver { get { return this.projectResolver; } }

        /// <summary>Tracking records of the current run by activity qualified name.</summary>
        public Dictionary<string, Queue<ActivityEventNotificationRecord>> ActivityStatus { get { return this.activityStatus; } }

        /// <summary>Tracking records of the current run by workflow instance id.</summary>
        public Dictionary<string, Queue<WorkflowEventNotificationRecord>> WorkflowStatus { get { return this.workflowStatus; } }

        /// <summary>Setting it drops the parsed code, which is read again on the next load.</summary>
        public bool PruneProjectResolverCache
        {
            set
            {
                if (value)
                {
                    // Setting false does nothing, and there is no getter.
                    this.projectResolver.PruneCache();
                }
            }
        }

        public object GetService(Type serviceType)
        {
            // This returns null after Dispose, so callers that cast with as get null instead of an
            // exception.
            return (this.designSurface == null) ? null : this.designSurface.GetService(serviceType);
        }

        /// <summary>Writes the markup, rules and code beside back, then the project file.</summary>
        public void Save()
        {
            // Flush makes the loader write the markup. The code-beside text lives in the loader's
            // document and is written here, with the language's extension appended to the full
            // markup file name, so Flow1.xoml gives Flow1.xoml.cs.
            this.workflowLoader.Flush();
            if (this.workflowLoader.CodeBesideDocument != null)
            {
                File.WriteAllText(this.workflowLoader.XomlFile + CodeExtension, this.workflowLoader.CodeBesideDocument.Text);
                // Clearing Modified marks the code beside as saved; Save(string) writes the same
                // text but does not clear it.
                this.workflowLoader.CodeBesideDocument.Modified = false;
            }
            this.project.Save();
        }

        /// <summary>Writes the workflow's markup, and its code beside next to it, to filePath.</summary>
        public void Save(string filePath)
        {
            string xomlFile = this.workflowLoader.XomlFile;
            // The loader writes to its own XomlFile, so it is pointed at filePath for the flush
            // and restored in finally; later saves still go to the project's file even if the
            // flush throws.
            this.workflowLoader.XomlFile = filePath;
            try
            {
                this.workflowLoader.Flush();
            }
            finally
            {
                this.workflowLoader.XomlFile = xomlFile;
            }
            if (this.workflowLoader.CodeBesideDocument != null)
            {
                File.WriteAllText(filePath + CodeExtension, this.workflowLoader.CodeBesideDocument.Text);
            }
        }

        public void ShowDataBindingConnectors(bool show)
        {
            // Each connector method does nothing when there is no root or its designer is not a
            // FreeFormSequentialWorkflowActivityDesigner; Invalidate repaints so the change shows
            // at once.
            FreeFormSequentialWorkflowActivityDesigner designer = RootDesigner();
            if (designer != null)
            {
                designer.ShowDataBindingConnectors = show;
                designer.Invalidate();
            }
        }

        public void HighlightSelectedInputDataBindingConnectors(bool highlight)
        {
            FreeFormSequentialWorkflowActivityDesigner designer = RootDesigner();
            if (designer != null)
            {
                designer.HighlightSelectedInputDataBindingConnectors = highlight;
                designer.Invalidate();
            }
        }

        public void HighlightSelectedOutputDataBindingConnectors(bool highlight)
        {
            FreeFormSequentialWorkflowActivityDesigner designer = RootDesigner();
            if (designer != null)
            {
                designer.HighlightSelectedOutputDataBindingConnectors = highlight;
                designer.Invalidate();
            }
        }

        public void Dispose()
        {
            // The handlers are removed before the surface is disposed, because once designSurface
            // is cleared GetService returns null and the change service can no longer be reached.
            IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (changeService != null)
            {
                changeService.ComponentAdded -= OnComponentOrderChanged;
                changeService.ComponentRemoved -= OnComponentOrderChanged;
                changeService.ComponentRename -= OnComponentRename;
            }
            if (this.workflowView != null)
            {
                // The view is disposed before the surface it was built on; DesignerViewControl
                // only removes the view from its controls, so disposing it is left to this method.
                this.workflowView.Dispose();
                this.workflowView = null;
            }
            if (this.designSurface != null)
            {
                this.designSurface.Dispose();
                this.designSurface = null;
            }
            this.workflowLoader = null;
        }

        private string CodeExtension
        {
            // Any language other than Visual Basic gets .cs.
            get { return (this.project.Language == WorkflowProject.CodeLanguageEnum.VisualBasic) ? ".vb" : ".cs"; }
        }

        private FreeFormSequentialWorkflowActivityDesigner RootDesigner()
        {
            IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
            return (host == null || host.RootComponent == null) ? null : host.GetDesigner(host.RootComponent) as FreeFormSequentialWorkflowActivityDesigner;
        }

        private void OnComponentOrderChanged(object sender, ComponentEventArgs e)
        {
            if (DesignerOrderChanged != null)
            {
                DesignerOrderChanged(this, EventArgs.Empty);
            }
        }

        private void OnComponentRename(object sender, ComponentRenameEventArgs e)
        {
            if (DesignerOrderChanged != null)
            {
                DesignerOrderChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The full name of the markup's root element type: workflow-namespace elements are
        /// System.Workflow.Activities types, clr-namespace ones name their namespace.
        /// </summary>
        public static string RootActivityTypeName(string xomlFile)
        {
            using (XmlReader reader = XmlReader.Create(xomlFile))
            {
                // MoveToContent skips the declaration, comments and whitespace, so the reader sits
                // on the root element.
                reader.MoveToContent();
                string ns = reader.NamespaceURI;
                if (ns == WorkflowNamespace)
                {
                    return "System.Workflow.Activities." + reader.LocalName;
                }
                if (ns.StartsWith("clr-namespace:", StringComparison.Ordinal))
                {
                    // For xmlns "clr-namespace:Acme.Activities;Assembly=Acme" and root element
                    // MyFlow, the text before the first semicolon gives "Acme.Activities.MyFlow".
                    string clrNamespace = ns.Substring("clr-namespace:".Length).Split(';')[0];
                    return clrNamespace + "." + reader.LocalName;
                }
                // Any other namespace, including none, yields the bare element name.
                return reader.LocalName;
            }
        }
    }
}
