/*
 * Edits the properties of a scheduled task named by TaskName, using SchedHelper.Win10Task. A
 * non-empty File path takes precedence, and in that case nothing is written. Otherwise the
 * TaskBytes content is applied and the byte array returned by the edit is written to the pipeline.
 */
using System;
using System.Management.Automation;
using System.IO;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Cmdlets
{
    [Cmdlet(VerbsCommon.Set, "ScheduleData")]
    public class SetScheduleDataCommand : Cmdlet, IDisposable
    {
        string strFile;
        [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true)]
        public string File
        {
            get { return strFile; }
            set { strFile = value; }
        }
        string taskName;
        [Parameter(Mandatory = false, ValueFromPipeline = false)]
        public string TaskName
        {
            get { return taskName; }
            set { taskName = value; }
        }

        byte[] taskBytes;
        [Parameter(Mandatory = false, ValueFromPipeline = false)]
        public byte[] TaskBytes
        {
            get { return taskBytes; }
            set { taskBytes = value; }
        }
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);

            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, CmdletEventId.IMPORT_WF);

            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, CmdletEventId.IMPORT_WF);

            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);
            // The task object is built from TaskName even when TaskName is null, because every
            // parameter is optional.
            Helpers.SchedHelper.Win10Task task = new Helpers.SchedHelper.Win10Task(TaskName);
            if (File != null && File.Length > 0)
            {
                task.EditTaskProperties(TaskName, File);
            }
            else
            {
                // This branch is taken when File is null or empty, even if TaskBytes is also null.
                byte[] taskResult = task.EditTaskProperties(TaskName, TaskBytes);
                WriteObject(taskResult);
            }
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        public void Dispose()
        {
            return;
        }

    }
}
