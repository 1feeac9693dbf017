/*
 * Tracks one report generation job whose files live in its own directory under the configured jobs
 * root, moving it through shared state objects (initialised, unknown, running, finished) that
 * decide what Run, Cancel, Delete and each refresh mean. A new job writes its specification into a
 * fresh output directory and asks its state to start generation, while an existing one is rebuilt
 * from a directory by loading that specification. Refresh reads the job's status and lets the
 * current state pick the next one. A single static file watcher, shared by every job under one
 * lock, turns changes to Status files into StateChanged events for the subscribed job.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Obrotro.CMI.ReportCentreExtension.ReportGenerator
{
    using Obrotro.CMI.ReportCentre.Configuration;
    using Obrotro.CMI.ReportCentre.GenerateReport.JobStatus;
    using Obrotro.CMI.ReportCentre.Interface;
    using Obrotro.CMI.ReportCentre.Interface.ReportGenerator;
    using Obrotro.CMI.ReportCentre.ReportGenerator;

    internal class Job : IJob
	{
		#region Constants
		/// <summary>
		/// Name of the results file in the output directory that Render feeds to the report type
		/// when no rendered report exists yet.
		/// </summary>
		private const string c_DataFileName = "Results.xml";
		#endregion

        #region Private Members
        /// <summary>
        /// Job directory, empty for a job built from a specification until Run creates one;
        /// SpecificationFileName is built from it, so it must be set before the specification is
        /// read or written.
        /// </summary>
        protected string m_Directory = string.Empty;
        protected ReportSpecification m_Specification;
        protected string m_Name;
        /// <summary>
        /// Last status read by Refresh; null before the first successful read or after a read
        /// fails.
        /// </summary>
        protected Status m_Status;
        /// <summary>
        /// Current state object; the states are shared singletons, so it holds no per-job data.
        /// </summary>
        protected JobState m_State = InitialisedState.Instance;
        /// <summary>
        /// Handlers for this job only, guarded by the static lock; it becomes null again when the
        /// job completes or its Status file is deleted.
        /// </summary>
        private StateChangedHandler m_StateChanged;
        /// <summary>
        /// Process id returned by the state's Run when this instance launched generation; zero
        /// otherwise.
        /// </summary>
        private int m_GenRepProcessID;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds a job that has not run yet; it has no directory or name until Run is called.
        /// </summary>
        public Job(ReportSpecification spec)
		{
			m_State = InitialisedState.Instance;
			m_Specification = spec;
		}

        /// <summary>
        /// Rebuilds a job from an existing directory, whose last path segment becomes the name; a
        /// specification that fails to load throws, which Enumerate relies on to skip the
        /// directory.
        /// </summary>
        public Job(string dir)
        {
            m_Directory = dir;
            m_Name = Path.GetFileName(m_Directory);
            // Throws if this job is not valid.
            try
            {
                m_Specification = ReportSpecification.Load(SpecificationFileName);
            }
            catch (Exception)
            {
                throw;
            }

            // Starts as unknown so that Refresh lets the unknown state work out from the status
            // whether generation is still running or finished.
            m_State = UnknownState.Instance;
            // Refresh this job, and throw if we have a problem.
            try
            {
                // An unreadable status still leaves the job constructed, with a null status and
                // unknown state, since Refresh sets both before rethrowing.
                Refresh();
            }
            catch (IndicatorException)
            {
                // Can not throw here, as subsequent jobs will not be constructed (constructor has thrown)
            }
        }
		#endregion

		#region IJob Methods
        /// <summary>
        /// Creates the output directory, stores the specification there, has the current state
        /// launch generation and keeps the returned process id, then moves to running and reads the
        /// first status.
        /// </summary>
        public void Run()
        {
            // Create the output directory for this job
            m_Directory = ReportSpecification.CreateOutputDir();
            m_Name = Path.GetFileName(m_Directory);

			// Create the specification file, using same format as ReportSpecification
            using (Stream str = new FileStream(SpecificationFileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                ReportSpecification.Serialize(str, m_Specification);
            }
            
			// Run genrep as per spec, set to running
			m_GenRepProcessID = m_State.Run(this);
            // Set before Refresh so that the running state, not the initial one, judges the first
            // status read.
            m_State = RunningState.Instance;
            // Refresh this job, and throw if we have a problem.
            try
            {
                // If no status can be read yet the IndicatorException is swallowed; Refresh has
                // already left the job unknown with no status.
                Refresh();
            }
            catch (IndicatorException)
            {
            }
        }

		/// <summary>
		/// Render the specified report and return the located report file name
		/// </summary>
		/// <param name="format">Report format</param>
		/// <returns>Filename found in report directory</returns>
		/// <exception cref="FileNotFoundException">No file found</exception>
		public string Render(IReportFormat format)
		{
			// Each format has its own subdirectory, e.g. output directory Jobs\A with
			// DirectoryName Html gives Jobs\A\Html, which is searched for Report.*.
			string sReportDir = Path.Combine(OutputDirectory, format.DirectoryName);
            string[] files = new string[0];
			if (!Directory.Exists(sReportDir))
            {
                Directory.CreateDirectory(sReportDir);
            }

            if (Directory.Exists(sReportDir))
            {
                files = Directory.GetFiles(sReportDir, "Report.*");
                // Rendering happens only when no report file exists, so a second call for the same
                // format reuses the earlier output; the report type writes from Results.xml into
                // the output directory, after which the folder is searched again.
                if (files.Length == 0)
                {
                    using (Stream strReportData = new FileStream(
                        Path.Combine(OutputDirectory, c_DataFileName), FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // Generate report.
                        this.Specification.ReportType.Render(strReportData, OutputDirectory, format);
                    }

                    // Search again.
                    files = Directory.GetFiles(sReportDir, "Report.*");
                }
            }

            if (files.Length == 0)
            {
                // Rendering produced no Report.* file, so the format directory is reported as the
                // file name.
                throw new FileNotFoundException(string.Empty, sReportDir);
            }

            // With several matches, the first entry returned by GetFiles is used.
            return files[0];
		}

        public Status Status
        {
            get { return m_Status; }
        }

        /// <summary>
        /// With an empty m_Directory, as before Run, this is just the bare specification file name.
        /// </summary>
        protected string SpecificationFileName
        {
            get { return Path.Combine(m_Directory, StorageRoot.SpecificationFileName); }
        }

        public void Cancel()
        {
            m_State.Cancel(this);
        }

        IStatus IJob.Status
        {
            get { return m_Status; }
        }

        /// <summary>
        /// Reads the current status, stamps the launched process id onto it, and lets the state
        /// choose the next state; a failed read clears the status, resets to unknown and rethrows
        /// the IndicatorException to the caller.
        /// </summary>
        public void Refresh()
        {
            // can throw.
            try
            {
                m_Status = GetCurrentStatus();
                // A process id of zero means this instance did not launch generation, so the id
                // already in the status is kept.
                if (m_Status != null && m_GenRepProcessID != 0)
                    m_Status.ProcessID = m_GenRepProcessID;
                m_State = m_State.NextState(this);
            }
            catch (IndicatorException)
            {
                // status could not be found the output.dir, meaning still running
                m_Status = null;
                m_State = UnknownState.Instance;
                throw;
            }
        }

        /// <summary>
        /// The first subscriber hooks this job to the shared watcher and enables it; removing the
        /// last one unhooks it, though raising events stays enabled for other jobs. A new delegate
        /// of the same method and target compares equal, so the -= lines remove the earlier
        /// subscription.
        /// </summary>
        public event StateChangedHandler StateChanged
        {
            add
            {
                // The lock is static, so subscriptions and event handling of all jobs are
                // serialized against one another.
                lock (c_Lock)
                {
                    bool fFirst = (m_StateChanged == null);

                    m_StateChanged += value;

                    // If the static constructor failed, c_Watcher is null and handlers are stored
                    // but never invoked by this class.
                    if (fFirst && c_Watcher != null)
                    {
                        c_Watcher.Changed += new FileSystemEventHandler(OnStatusFileChanged);
                        c_Watcher.Deleted += new FileSystemEventHandler(OnStatusFileChanged);
                        c_Watcher.EnableRaisingEvents = true;
                    }
                }
            }

            remove
            {
                lock (c_Lock)
                {
                    m_StateChanged -= value;

                    if (m_StateChanged == null && c_Watcher != null)
                    {
                        c_Watcher.Changed -= new FileSystemEventHandler(OnStatusFileChanged);
                        c_Watcher.Deleted -= new FileSystemEventHandler(OnStatusFileChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a watcher thread for every job subscribed to the shared watcher, so each call
        /// first checks that the event concerns a file named Status, in any case, directly in this
        /// job's directory.
        /// </summary>
        private void OnStatusFileChanged(object source, FileSystemEventArgs e)
        {
            if (string.Compare(Path.GetFileName(e.Name), "Status", true) != 0)
                return;

            string dir = Path.GetDirectoryName(e.FullPath);

            if (string.Compare(m_Directory, dir, true) != 0)
                return;

            switch (e.ChangeType)
            {
                case WatcherChangeTypes.Changed:
                    {
                        StateChangedHandler handlersCopy = null;

                        lock (c_Lock)
                        {
                            if (m_StateChanged != null)
                            {
                                handlersCopy = m_StateChanged;

                                // Pre-decrement gives three attempts (retries 2, 1, 0), sleeping
                                // 100 ms after each failed read while holding the shared lock; if
                                // all fail, Status is null and handlers are told of a null status.
                                for (int retries = 3; --retries >= 0; )
                                {
                                    try
                                    {
                                        Refresh();
                                        break;
                                    }
                                    catch (IndicatorException)
                                    {
                                        Thread.Sleep(100);
                                    }
                                }

                                // Once the job is complete no further changes are reported:
                                // handlers are dropped and the job is unhooked, but the copy taken
                                // above still receives this final notification.
                                if (Status != null && Status.IsComplete)
                                {
                                    m_StateChanged = null;

                                    c_Watcher.Changed -= new FileSystemEventHandler(OnStatusFileChanged);
                                    c_Watcher.Deleted -= new FileSystemEventHandler(OnStatusFileChanged);
                                }
                            }
                        }

                        // Only notify the delegates after we have unlocked.
                        if (handlersCopy != null)
                        {
                            StateChangedEventArgs ev = new StateChangedEventArgs(StateChangedEventArgs.StateChangeAction.StatusChanged, Status);
                            // Invoking outside the lock means a slow handler does not hold up
                            // other jobs' events and subscriptions.
                            handlersCopy(this, ev);
                        }

                        break;
                    }

                // A deleted Status file, as when Cancel removes the directory, ends the
                // subscription and reports Cancelled to the handlers.
                case WatcherChangeTypes.Deleted:
                    {
                        StateChangedHandler handlersCopy = null;

                        lock (c_Lock)
                        {
                            if (m_StateChanged != null)
                            {
                                handlersCopy = m_StateChanged;
                                m_StateChanged = null;

                                c_Watcher.Changed -= new FileSystemEventHandler(OnStatusFileChanged);
                                c_Watcher.Deleted -= new FileSystemEventHandler(OnStatusFileChanged);
                            }
                        }

						// Only notify the delegates after we have unlocked.
						if (handlersCopy != null)
						{
							handlersCopy(this, StateChangedEventArgs.Cancelled);
						}

						break;
                    }
            }
        }

		/// <summary>
		/// This genrep method does not return a data object... Use the Render() functions and acccess the filenames.
		/// </summary>
        public void Display()
		{
			// Opens the report already rendered for the specification's own format without
			// rendering one; no match throws with the searched pattern as file name, and the first
			// match is started with its path in quotes.
			string sReportDir  = Path.Combine(OutputDirectory, Specification.Format.DirectoryName);
			string[] aFileList = Directory.GetFiles(sReportDir, "Report.*");

			if (aFileList.Length == 0)
			{
				throw new FileNotFoundException("", Path.Combine(sReportDir, "Report.*"));
			}

			// Execute the file and use the assigned application.
			Process objProcess = new Process();
			objProcess.StartInfo.FileName = "\"" + aFileList[0] + "\"";
			objProcess.Start();
		}

		/// <summary>
		/// Renders the report in the given format and opens it.
		/// </summary>
		/// <param name="format"></param>
		public void Display(IReportFormat format)
		{
			// Execute the file and use the assigned application.
			Process objProcess = new Process();
			// Renders first when needed; here the path is passed without quotes.
			objProcess.StartInfo.FileName = Render(format);
			objProcess.Start();
		}

        /// <summary>
        /// Deletes this job.
        /// </summary>
        public void Delete()
        {
            // What deletion does depends on the current state object.
            m_State.Delete(this);
        }

        protected Status GetCurrentStatus()
        {
            // Status is read fresh from the job directory on each call; a failed read surfaces as
            // the IndicatorException that Refresh catches.
            return new Indicator(OutputDirectory).ReadStatus();
        }

        public void Attach(ReportSchedule sched)
        {
            // The schedule goes to a static JobState method; nothing of this job is used.
            JobState.InitialiseSchedule(sched);
        }

        public string OutputDirectory { get { return m_Directory; } }

        public ReportSpecification Specification { get { return m_Specification; } }

        public string Name { get { return m_Name; } }
        #endregion
        #region Static members
        /// <summary>
        /// Makes sure the jobs root exists and sets up the shared watcher for files named Status in
        /// any job subdirectory, reporting file name and last write changes; any failure leaves
        /// c_Watcher null and StateChanged silent.
        /// </summary>
        static Job()
        {
            try
            {
                string path = Settings.Instance.StorageRoot.JobsRoot;
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                c_Watcher = new FileSystemWatcher(path, "Status");
                c_Watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
                c_Watcher.IncludeSubdirectories = true;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Read from settings on every access, so Enumerate follows the current setting while the
        /// watcher stays on the root seen at type initialisation.
        /// </summary>
        protected static string RootFolder { get { return Settings.Instance.StorageRoot.JobsRoot; } }

        /// <summary>
        /// Static method: create &amp; start a new Job which will run an instance of a
        /// report with the specified arguments.
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static Job Run(ReportSpecification spec)
        {
            // Construct then Run, so the job has its directory and first status before being
            // returned.
            Job job = new Job(spec);

            job.Run();

            return job;
        }

        /// <summary>
        /// Static method: enumerate all (existing) Jobs on the system.
        /// </summary>
        /// <returns></returns>
        public static CollectionOfJob Enumerate()
        {
            CollectionOfJob col = new CollectionOfJob();
			if (System.IO.Directory.Exists(RootFolder))
            {
                // Only subdirectories holding a specification file are tried; any that throw
                // during construction are left out, and a root that does not exist yields an empty
                // collection.
                foreach (string dir in System.IO.Directory.GetDirectories(RootFolder))
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(dir, StorageRoot.SpecificationFileName)))
                    {
                        // Only returns valid jobs, invalid ones are excluded.
                        try
                        {
                            Job j = new Job(dir);
                            col.Add(j);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return col;
        }
        #endregion

        #region Member variables
        /// <summary>
        /// One watcher for all jobs; null if the static constructor failed.
        /// </summary>
        private static FileSystemWatcher c_Watcher = null;
        /// <summary>
        /// Guards every job's handler list and the watcher subscriptions.
        /// </summary>
        private static object c_Lock = new object();
        #endregion
    }
}
