/*
 * Decides what a job in an unknown state has become from its status and the process id it names:
 * no status keeps it unknown, a complete status finishes it, and a live process belonging to the
 * launch application promotes it to running. The error handling matches the running state's,
 * except that a partial-copy error keeps the job unknown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Obrotro.CMI.ReportCentreExtension.ReportGenerator
{
	using Obrotro.CMI.ReportCentre.GenerateReport.JobStatus;

	internal class UnknownState : JobState
	{
		#region Constructors

		private UnknownState()
		{
		}

		#endregion

        #region Instance Property

        public static UnknownState Instance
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
                // No status yet, as after a failed read in Job.Refresh, so stay unknown until a
                // later refresh.
                if (job.Status == null)
                    return Instance;

                if (job.Status.IsComplete)
                    return FinishedState.Instance;

                Process p = Process.GetProcessById(job.Status.ProcessID);

                // The case-insensitive module name check separates the launch application from an
                // unrelated process that reuses the id.
                if (p.MainModule.ModuleName.ToUpper().Equals(JobState.LaunchAppName.ToUpper()))
                    return RunningState.Instance;

                if (job.Status.Stage == Stage.None)
                    return UnknownState.Instance;
                else
                    return FinishedState.Instance;
            }
            catch (InvalidOperationException)
            {
                if (!job.Status.IsComplete)
                {
                    Status status = new Status(Stage.Failed,
                        Localisation.LocalisedString.Load("ReportCentre_Error_", "$JobsViewTask_InsufficientPrivileges"));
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
                            Localisation.LocalisedString.Load("ReportCentre_Error_", "$JobsViewTask_InsufficientPrivileges"));
                        new Indicator(job.OutputDirectory).WriteStatus(status);
                    }
                    return FinishedState.Instance;
                }

                // ERROR_PARTIAL_COPY
                if (e.NativeErrorCode == 299)
                {
                    return Instance;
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
                        Localisation.LocalisedString.Load("ReportCentre_Error_", "$JobsViewTask_GenrepStopped"));
                    new Indicator(job.OutputDirectory).WriteStatus(status);
                }
                return FinishedState.Instance;
            }
        }
        /// <summary>
        /// Sole instance, shared by all jobs.
        /// </summary>
        private static UnknownState c_Instance = new UnknownState();
        #endregion
    }
}
