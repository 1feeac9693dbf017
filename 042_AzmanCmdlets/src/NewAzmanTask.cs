using System;
using System.Management.Automation;
using Microsoft.Interop.Security.AzRoles;
using Obrotro.WorkflowStudio.Helpers;

namespace AzmanCmdlets
{
    /// <summary>
    /// <para>New-AzmanTask cmdlet creates new Azman Task
    /// usage: 
    ///   New-AzmanTask -TaskName name -Description desc     // a new task is created with the specified name and description.
    ///   New-AzmanTask -Task $taskObject                    // copies the specified task objects
    ///   $taskObject | New-AzmanTask                        // copies the piped task objects
    /// </para>
    /// <para type="description">The New-AzmanTask cmdlet creates a new Task .</para>
    /// </summary>
    /// <remarks> </remarks>
    ///
    [Cmdlet("New", "AzmanTask")] 
    public class NewAzmanTask : AzmanCmdletBase 
    { 
        // cmdlet parameters..
        private string taskName = null;
        private string description = null;
        private System.Management.Automation.PSObject[] task;

        //
        // Parameters..
        //

        /// <summary>
        ///    <para type="description">Task object to copy from.</para> 
        /// </summary>
        [Parameter(Position=0,ValueFromPipeline=true, ValueFromPipelineByPropertyName=true)]
        public System.Management.Automation.PSObject[] Task
        {
            get { return task; }
            set { task = value; }
        }
        /// <summary>
        ///	  <para type="description">name of the task to create.</para> 
        /// </summary>
        [Parameter()]
        public string TaskName
        {
            get { return taskName; }
            set { taskName = value; }
        }

        /// <summary>
        ///    <para type="description">description of the task to create.</para> 
        /// </summary>
        [Parameter()]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        
        #region overrides
        /// <summary>
        /// With no Task, creates TaskName as a role-definition task with the given description.
        /// Otherwise each task object is copied by name, description and role-definition flag, then
        /// by its operations and sub-tasks. Any failure ends the pipeline with a terminating error,
        /// and tasks already submitted stay in place.
        /// </summary>
        protected override void ProcessRecord()
        {
            Impersonator imp = new Impersonator(this.hToken);

            try
            {
                try
                {
                    if (Task == null)
                    {
                        IAzTask azTask = AzmanApp.CreateTask(TaskName, null);
                        azTask.IsRoleDefinition = 1;
                        azTask.Description = description;
                        azTask.Submit(0, null);
                    }
                    else
                    {
                        foreach (PSObject obj in Task)
                        {
                            // BaseObject must be an IAzTask. Anything else throws, and the catch
                            // below turns that into a terminating error.
                            IAzTask origTask = (IAzTask)obj.BaseObject;

                            IAzTask azTask = AzmanApp.CreateTask(origTask.Name, null);
                            azTask.Description = origTask.Description;
                            azTask.IsRoleDefinition = origTask.IsRoleDefinition;
                            // This first Submit saves the task before operations and sub-tasks are
                            // linked. A failure while linking therefore leaves a saved task with
                            // only its name, description and flag.
                            azTask.Submit(0, null);

                            foreach (object op in (System.Array)origTask.Operations)
                            {
                                azTask.AddOperation(op.ToString(), null);
                            }
                            foreach (object name in (System.Array)origTask.Tasks)
                            {
                                azTask.AddTask(name.ToString(), null);
                            }
                            azTask.Submit(0, null);
                        }
                    }
                }
                catch (Exception e)
                {
                    ThrowTerminatingError(new ErrorRecord(e, AzmanCmdlets.Properties.Resources.ERR_FAILNEWTASK_NEWAZTASK, ErrorCategory.InvalidResult, null));
                }
            }
            finally
            {
                if (imp != null)
                    ((IDisposable)imp).Dispose();
            }
        }
        #endregion
    } 

}
