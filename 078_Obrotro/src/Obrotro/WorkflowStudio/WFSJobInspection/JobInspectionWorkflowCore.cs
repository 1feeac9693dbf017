using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using WFSDesignerLibrary;

namespace Obrotro.WorkflowStudio.WFSJobInspection
{
    /// <summary>
    /// The read-only design session of the inspected job's workflow: the design surface loaded by
    /// a JobInspectionWorkflowLoader from the project's markup, its workflow view, and the run
    /// status (tracking records by activity and by workflow instance) that the status glyphs show.
    /// </summary>
    public class JobInspectionWorkflowCore : IServiceProvider, IDisposable
    {
        private readonly Dictionary<string, Queue<ActivityEventNotificationRecord>> activityStatus = new Dictionary<string, Queue<ActivityEventNotificationRecord>>();
        private readonly Dictionary<string, Queue<WorkflowEventNotificationRecord>> workflowStatus = new Dictionary<string, Queue<WorkflowEventNotificationRecord>>();
        private DesignSurface designSurface;
        private JobInspectionWorkflowLoader workflowLoader;

        /// <summary>
        /// Loads the project's first markup file; the workflow class is the project's root
        /// namespace and name, its base the markup's root activity.
        /// </summary>
        public JobInspectionWorkflowCore(WorkflowProject project)
        {
            string xomlFile = Path.Combine(project.ProjectDirectory, project.GetXomlFiles()[0].Path);
            this.workflowLoader = new JobInspectionWorkflowLoader(project.RootNamespace + "." + project.Name, WFDesignerControls.WorkflowCore.RootActivityTypeName(xomlFile), xomlFile, this, project);
            this.designSurface = new DesignSurface();
            this.designSurface.BeginLoad(this.workflowLoader);

            IDesignerGlyphProviderService glyphService = GetService(typeof(IDesignerGlyphProviderService)) as IDesignerGlyphProviderService;
            if (glyphService != null)
            {
                glyphService.AddGlyphProvider(new WFDesignerControls.StatusGlyphProvider(this.activityStatus, this.workflowStatus));
            }
        }

        public DesignSurface DesignSurface { get { return this.designSurface; } }
        public JobInspectionWorkflowLoader WorkflowLoader { get { return this.workflowLoader; } }

        /// <summary>The root designer's view of the surface (null when nothing was loaded).</summary>
        public WorkflowView WorkflowView
        {
            get { return (this.designSurface == null) ? null : this.designSurface.View as WorkflowView; }
        }

        /// <summary>Tracking records of the inspected run by activity qualified name.</summary>
        public Dictionary<string, Queue<ActivityEventNotificationRecord>> ActivityStatus { get { return this.activityStatus; } }

        /// <summary>Tracking records of the inspected run by workflow instance id.</summary>
        public Dictionary<string, Queue<WorkflowEventNotificationRecord>> WorkflowStatus { get { return this.workflowStatus; } }

        public object GetService(Type serviceType)
        {
            return (this.designSurface == null) ? null : this.designSurface.GetService(serviceType);
        }

        public void Dispose()
        {
            if (this.designSurface != null)
            {
                this.designSurface.Dispose();
                this.designSurface = null;
            }
            this.workflowLoader = null;
        }
    }
}
