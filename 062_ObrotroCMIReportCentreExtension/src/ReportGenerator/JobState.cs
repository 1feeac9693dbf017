/*
 * Models a report job's life cycle as state objects. The abstract base makes Cancel, Run and
 * Delete throw InvalidOperationException and makes NextState stay put, so each state overrides
 * only the actions it allows. FinishedState and InitialisedState each have one shared instance,
 * reached through Instance. The generator executable is Genrep.exe, found in the same folder as
 * this assembly; InitialisedState.Run starts it hidden for the job's output directory.
 */
using System;
using System.IO;
using System.Reflection;

#region namespace ReportCentreExtension.ReportGenerator

namespace Obrotro.CMI.ReportCentreExtension.ReportGenerator
{
    #region class JobState

    internal abstract class JobState
    {
        public virtual void Cancel(Job job)
        {
            throw new InvalidOperationException();
        }

        public virtual JobState NextState(Job job)
        {
            return this;
        }

        public virtual int Run(Job job)
        {
            throw new InvalidOperationException();
        }

        public virtual void Delete(Job job)
        {
            throw new InvalidOperationException();
        }

        protected static string LaunchAppName
        {
            get { return "Genrep.exe"; }
        }

        static private string LaunchAppPath
        {
            // For an assembly at dir\ext.dll this gives dir, so LaunchApp becomes dir\Genrep.exe.
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        static internal string LaunchApp
        {
            get { return Path.Combine(LaunchAppPath, LaunchAppName); }
        }

        /// <summary>
        /// Schedules store the full executable path, so they don't depend on the current working
        /// directory.
        /// </summary>
        public static void InitialiseSchedule(ReportSchedule sched)
        {
            sched.ApplicationName = LaunchApp;
        }
    }

    #endregion

    #region class FinishedState

    /// <summary>
    /// Terminal state: NextState returns itself, cancelling fails with JobComplete, and Delete
    /// removes the job's output.
    /// </summary>
    internal class FinishedState: JobState
    {
        private FinishedState()
        {
        }

        public static FinishedState Instance
        {
            get { return c_Instance; }
        }

        public override JobState NextState(Job job)
        {
            return this;
        }

        public override void Cancel(Job job)
        {
            // Can't cancel a finished job.
            throw new Obrotro.CMI.ReportCentre.ReportGenerator.JobCancelException(Obrotro.CMI.ReportCentre.ReportGenerator.JobCancelException.Reason.JobComplete);
        }

        public override void Delete(Job job)
        {
            // Attempt to erase the job output directory.  The
            // exception is simply passed onto our caller.

            try
            {
                // The recursive delete removes the folder and everything in it. A missing folder
                // raises DirectoryNotFoundException, and the bare rethrow passes it up with its
                // stack trace intact.
                Directory.Delete(job.OutputDirectory, true);
            }
            catch (Exception)
            {
                throw;
            }
        }

        static FinishedState c_Instance = new FinishedState();
    }

    #endregion

    #region class InitialisedState

    internal class InitialisedState: JobState
    {
        private InitialisedState()
        {
        }

        public static InitialisedState Instance
        {
            get { return c_Instance; }
        }

        public override JobState NextState(Job job)
        {
            // Don't move out of Initialised state until we've
            // launched the generation app.
            return this;
        }

        public override int Run(Job job)
        {
    		System.Diagnostics.Process RepGen = new System.Diagnostics.Process();
			// The output directory is wrapped in quotes so a path with spaces reaches the
			// generator as one argument.
			RepGen.StartInfo = new System.Diagnostics.ProcessStartInfo (LaunchApp, "\"" + job.OutputDirectory + "\"");
            RepGen.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            RepGen.Start();
            // The returned value is the operating-system process ID of the started generator.
            return RepGen.Id;
        }

        static InitialisedState c_Instance = new InitialisedState();
    }

    #endregion
}

#endregion
