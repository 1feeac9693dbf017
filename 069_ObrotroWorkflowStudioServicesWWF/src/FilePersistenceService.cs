/*
 * Keeps workflow runtime state as files. The save overrides serialise a root activity or a
 * completed context activity in the base class's default form. The load overrides read a file back
 * and restore it. Instance files are named by the current workflow instance id and context files
 * by the activity's context id, so a later load with that id finds the same path. UnloadOnIdle
 * only returns the flag given at construction.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.IO;
    using System.Workflow.ComponentModel;
    using System.Workflow.Runtime;
    using System.Workflow.Runtime.Hosting;

    /// <summary>
    /// Persistence service that keeps each persisted workflow instance in a file of its own in one
    /// folder ("&lt;instance id&gt;.wf"), and each completed context activity beside them
    /// ("&lt;context id&gt;.ctx"). The file of an instance that has completed or terminated is
    /// deleted. The file persistence choice of WorkflowRuntimeExtension
    /// (FilePersistenceDirectory) uses it.
    /// </summary>
    public class FilePersistenceService : WorkflowPersistenceService
    {
        private readonly bool unloadOnIdle;
        private readonly string directory;

        public FilePersistenceService(bool unloadOnIdle, string directory)
        {
            this.unloadOnIdle = unloadOnIdle;
            this.directory = directory;
            // Creates the folder and any missing parents before any save writes into it. A folder
            // that already exists is left as it is.
            Directory.CreateDirectory(directory);
        }

        private string InstanceFile(Guid instanceId)
        {
            return Path.Combine(this.directory, instanceId.ToString() + ".wf");
        }

        private string ContextFile(Guid contextId)
        {
            return Path.Combine(this.directory, contextId.ToString() + ".ctx");
        }

        protected override void SaveWorkflowInstanceState(Activity rootActivity, bool unlock)
        {
            // The id comes from the ambient WorkflowEnvironment of the instance being saved;
            // rootActivity is not used to name the file.
            Guid instanceId = WorkflowEnvironment.WorkflowInstanceId;
            WorkflowStatus status = GetWorkflowStatus(rootActivity);
            if (status == WorkflowStatus.Completed || status == WorkflowStatus.Terminated)
            {
                // File.Delete does not throw for a missing file, so an instance that ends without
                // ever being persisted is handled.
                File.Delete(InstanceFile(instanceId));
                return;
            }
            // WriteAllBytes overwrites the file, so each save replaces the instance's earlier
            // state.
            File.WriteAllBytes(InstanceFile(instanceId), GetDefaultSerializedForm(rootActivity));
        }

        protected override Activity LoadWorkflowInstanceState(Guid instanceId)
        {
            string file = InstanceFile(instanceId);
            if (!File.Exists(file))
            {
                throw new PersistenceException("No persisted state for workflow instance " + instanceId.ToString() + " in " + this.directory);
            }
            return RestoreFromDefaultSerializedForm(File.ReadAllBytes(file), null);
        }

        protected override void SaveCompletedContextActivity(Activity activity)
        {
            // LoadCompletedContextActivity finds this file only if its scopeId equals the context
            // id read here.
            Guid contextId = (Guid)activity.GetValue(Activity.ActivityContextGuidProperty);
            File.WriteAllBytes(ContextFile(contextId), GetDefaultSerializedForm(activity));
        }

        protected override Activity LoadCompletedContextActivity(Guid scopeId, Activity outerActivity)
        {
            string file = ContextFile(scopeId);
            if (!File.Exists(file))
            {
                throw new PersistenceException("No persisted state for context " + scopeId.ToString() + " in " + this.directory);
            }
            return RestoreFromDefaultSerializedForm(File.ReadAllBytes(file), outerActivity);
        }

        protected override void UnlockWorkflowInstanceState(Activity rootActivity)
        {
            // One runtime owns the folder: the files are never locked.
        }

        protected override bool UnloadOnIdle(Activity activity)
        {
            return this.unloadOnIdle;
        }
    }
}
