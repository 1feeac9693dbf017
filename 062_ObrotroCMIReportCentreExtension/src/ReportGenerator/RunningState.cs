/*
 * Decides, for a job believed to be running, whether generation is still going by checking that
 * the process id in its status belongs to the launch application, and stops running jobs on
 * cancel. A complete status, or a process that is gone or cannot be inspected, moves the job to
 * finished, first recording a failed status when none was complete yet. Cancel kills the matching
 * process and then deletes the whole output directory, reporting outcomes through
 * JobCancelException.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Obrotro.CMI.ReportCentreExtension.ReportGenerator
{
	using Obrotro.CMI.ReportCentre.GenerateReport.JobStatus;
	using Obrotro.CMI.ReportCentre.ReportGenerator;

	using Localised = Obrotro.CMI.ReportCentreExtension.Localisation.LocalisedString;

	internal class RunningState : JobState
	{
		#region Constructors

		private RunningState()
		{
		}

		#endregion

        #region Instance Property

        /// <summary>
        /// Single shared instance; Job assigns it directly after launching.
        /// </summary>
        public static RunningState Instance
        {
            get
            {
                return c_Instance;
            }
        }

        #endregion

        #region Instance Methods

        public override JobState NextState(Job job)
        {
            try
            {
                if (job.Status.IsComplete)
                    return FinishedState.Instance;

                // Throws ArgumentException when no process with this id is running.
                Process p = Process.GetProcessById(job.Status.ProcessID);

                // Comparing the main module name, case-insensitively, tells the launch application
                // apart from an unrelated process that reuses the id.
                if (p.MainModule.ModuleName.ToUpper().Equals(JobState.LaunchAppName.ToUpper()))
                    return this;

                // Another process owns the id: with no stage reported yet the outcome stays
                // unknown, otherwise the job counts as finished.
                if (job.Status.Stage == Stage.None)
                    return UnknownState.Instance;
                else
                    return FinishedState.Instance;
            }
            catch (InvalidOperationException)
            {
                // Reached when the process cannot be inspected; an incomplete job is recorded as
                // failed for lack of privileges before finishing.
                if (!job.Status.IsComplete)
                {
                    Status status = new Status(Stage.Failed,
                        Localised.Load("ReportCentre_Error_", "$JobsViewTask_InsufficientPrivileges"));
                    new Indicator(job.OutputDirectory).WriteStatus(status);
                }
                return FinishedState.Instance;
            }
            catch (Win32Exception e)
            {
                // ERROR_ACCESS_DENIED
                if (e.NativeErrorCode == 5)
                {
                    if (!job.Status.IsComplete)
                    {
                        Status status = new Status(Stage.Failed,
                            Localised.Load("ReportCentre_Error_", "$JobsViewTask_InsufficientPrivileges"));
                        new Indicator(job.OutputDirectory).WriteStatus(status);
                    }
                    return FinishedState.Instance;
                }

                // ERROR_PARTIAL_COPY
                if (e.NativeErrorCode == 299)
                {
                    // A partial copy leaves the state unknown so a later refresh can decide again;
                    // other Win32 errors propagate out of Refresh.
                    return UnknownState.Instance;
                }

                throw;
            }
            catch (ArgumentException)
            {
                // No process has this id, so an incomplete job is recorded as failed with the
                // stopped message.
                if (!job.Status.IsComplete)
                {
                    Status status = new Status(Stage.Failed,
                        Localised.Load("ReportCentre_Error_", "$JobsViewTask_GenrepStopped"));
                    new Indicator(job.OutputDirectory).WriteStatus(status);
                }
                return FinishedState.Instance;
            }
        }

        public override void Cancel(Job job)
        {
            // Without a status there is nothing to stop, and JobComplete is thrown without
            // touching the directory.
            if (job.Status != null)
            {
                try
                {
                    Process p = null;
                    try
                    {
                        p = Process.GetProcessById(job.Status.ProcessID);
                    }
                    catch (ArgumentException)
                    {
                        try
                        {
                            // The process is gone: refresh so the state reflects the final Status,
                            // then report JobComplete; the finally block still deletes the
                            // directory.
                            job.Refresh();
                        }
                        catch (IndicatorException)
                        {
                        }
                        throw new JobCancelException(JobCancelException.Reason.JobComplete);
                    }

                    try
                    {
                        // Only the launch application is killed; if the id now belongs to another
                        // process it is left alone, but the directory is still deleted.
                        if (JobState.LaunchAppName.ToUpper().Equals(p.MainModule.ModuleName.ToUpper()))
                        {
                            p.Kill();
                            // Waits at most 2000 ms for the exit before the directory is removed.
                            p.WaitForExit(2000);
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // The process exited between lookup and kill, so the status is refreshed
                        // and cancellation carries on to the deletion.
                        try
                        {
                            job.Refresh();
                        }
                        catch (IndicatorException)
                        {
                        }
                    }
                    catch (SystemException e)
                    {
                        // Other failures, including Win32 errors from inspecting or killing,
                        // become ReportDeleteError carrying the cause.
                        throw new JobCancelException(JobCancelException.Reason.ReportDeleteError, e);
                    }
                }
                finally
                {
                    try
                    {
                        // Runs on every path, including JobComplete: the output directory is
                        // removed, which deletes the Status file and so reports Cancelled to
                        // subscribers. A deletion failure replaces any exception thrown above.
                        if (System.IO.Directory.Exists(job.OutputDirectory))
                            System.IO.Directory.Delete(job.OutputDirectory, true);
                    }
                    catch (Exception e)
                    {
                        throw new JobCancelException(JobCancelException.Reason.ReportDeleteError, e);
                    }
                }
            }
            else
                throw new JobCancelException(JobCancelException.Reason.JobComplete);
        }
        /// <summary>
        /// Created eagerly; the private constructor makes this the only instance.
        /// </summary>
        private static RunningState c_Instance = new RunningState();
        #endregion
    }
}
