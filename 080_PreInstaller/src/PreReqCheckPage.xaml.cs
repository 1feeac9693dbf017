/*
 * Code-behind for the page that lists prerequisite checks for the chosen install type and runs
 * them. The constructor deserializes every set and check from an embedded XML resource.
 * RefreshChecks copies the checks whose IDs the matching set lists into FilteredPreReqChecks,
 * resets them to Pending and starts one BackgroundWorker per check. A shared lock makes the
 * workers run one check at a time, and each completion advances the progress bar.
 * DownloadOrInstall launches the selected check's installer, uninstaller or URL on a worker, then
 * runs every check again once that process exits.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.IO;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Reflection;

using System.ComponentModel;

using System.Threading;
using System.Diagnostics;

using System.Windows.Threading;

namespace PreInstaller
{
    /// <summary>
    /// Interaction logic for PreReqCheckPage.xaml
    /// </summary>
    public partial class PreReqCheckPage : Page
    {
        #region Fields

        /// <summary>
        /// Must equal the Name of a set in PreReqCheckInfo.ListPreReqSets before a refresh.
        /// Otherwise no set is found and RefreshChecks throws, which the Refresh handler swallows.
        /// </summary>
        string installType;

        public static readonly DependencyProperty PreReqCheckInfoProperty =
            DependencyProperty.Register("PreReqCheckInfo", typeof(PreReqChecks), typeof(PreReqCheckPage));
        /// <summary>
        /// The view lists this collection, which is filled by RefreshChecks.
        /// </summary>
        public static readonly DependencyProperty FilteredPreReqChecksProperty =
            DependencyProperty.Register("FilteredPreReqChecks", typeof(ObservableCollection<PreReqCheck>), typeof(PreReqCheckPage));

        public static RoutedUICommand RefreshCommand = new RoutedUICommand("Refresh", "RefreshCommand", typeof(PreReqCheckPage));
        public static RoutedUICommand DownloadOrInstallCommand = new RoutedUICommand("DownloadOrInstall", "DownloadOrInstallCommand", typeof(PreReqCheckPage));

        #endregion

        #region Constructors

        public PreReqCheckPage()
        {
            // Set before InitializeComponent so the XAML bindings resolve against the page's own
            // properties.
            DataContext = this;
            InitializeComponent();
            
            // If no resource has this name the stream is null and the StreamReader constructor
            // throws, so the page cannot be built.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PreInstaller.SetupWFS.xml");

            XmlSerializer s = new XmlSerializer(typeof(PreReqChecks));
            using (TextReader r = new StreamReader(stream))
            {
                PreReqCheckInfo = (PreReqChecks)s.Deserialize(r);
                r.Close();
            }

            FilteredPreReqChecks = new ObservableCollection<PreReqCheck>();
        }

        #endregion

        #region Properties

        public string InstallType
        {
            get { return installType; }
            set { this.installType = value; }
        }

        public PreReqChecks PreReqCheckInfo
        {
            get { return GetValue(PreReqCheckInfoProperty) as PreReqChecks; }
            set { SetValue(PreReqCheckInfoProperty, value); }
        }

        public ObservableCollection<PreReqCheck> FilteredPreReqChecks
        {
            get { return GetValue(FilteredPreReqChecksProperty) as ObservableCollection<PreReqCheck>; }
            set { SetValue(FilteredPreReqChecksProperty, value); }
        }

        #endregion

        #region Events - Events

        /// <summary>
        /// Runs the first round of checks once the page is shown.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshCommand.Execute(null, this);
        }

        private void CheckListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        #region EventHandlers
        /// <summary>
        /// Refresh is allowed only when the list exists and no check in it is Running. Workers call
        /// InvalidateRequerySuggested as they finish so this rule is evaluated again.
        /// </summary>
        private void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;

            if (FilteredPreReqChecks != null)
            {
                foreach (PreReqCheck preReqCheck in FilteredPreReqChecks)
                {
                    if (preReqCheck.CheckStatus == PreReqCheck.Status.Running)
                    {
                        e.CanExecute = false;
                        break;
                    }
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }
        /// <summary>
        /// Any exception from RefreshChecks is swallowed, so a failed refresh leaves the list as
        /// far as it got.
        /// </summary>
        private void RefreshCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                RefreshChecks();
            }
            catch
            {
                // do nothing

            }
        }

        private void DownloadOrInstallCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Launches the selected check's remedy in the same priority order that PreReqCheck.Check
        /// uses to build LinkText. If none applies, FileName stays empty, the start fails on the
        /// worker, and the checks are refreshed anyway.
        /// </summary>
        private void DownloadOrInstallCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                PreReqCheck selectedPreReqCheck = CheckListView.SelectedItem as PreReqCheck;
                if (selectedPreReqCheck != null)
                {
                    ProcessStartInfo processStartInfo = new ProcessStartInfo();

                    if (selectedPreReqCheck.FileFound(selectedPreReqCheck.InstallFile))
                    {
                        processStartInfo.FileName = selectedPreReqCheck.InstallFile;
                    }
                    else if (selectedPreReqCheck.FileFound(selectedPreReqCheck.UninstallFile))
                    {
                        processStartInfo.FileName = selectedPreReqCheck.UninstallFile;
                    }
                    else if (!string.IsNullOrEmpty(selectedPreReqCheck.DownloadURL))
                    {
                        processStartInfo.FileName = selectedPreReqCheck.DownloadURL;
                    }
                    else if (!string.IsNullOrEmpty(selectedPreReqCheck.InstructionsURL))
                    {
                        processStartInfo.FileName = selectedPreReqCheck.InstructionsURL;
                    }

                    if (!string.IsNullOrEmpty(selectedPreReqCheck.FileArguments))
                    {
                        processStartInfo.Arguments = selectedPreReqCheck.FileArguments;
                    }

                    // The process runs and is waited on off the UI thread, and the completed
                    // handler reruns all checks afterwards.
                    BackgroundWorker backgroundWorker = new BackgroundWorker();
                    backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoProcess);
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_DoProcessCompleted);
                    backgroundWorker.RunWorkerAsync(processStartInfo);
                }
            }
            catch
            {
                 //do nothing
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Pushes a nested dispatcher frame that ends once a Background-priority callback runs, so
        /// queued work at higher priority is processed first.
        /// </summary>
        private void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);
            Dispatcher.PushFrame(frame);
        }

        private object ExitFrames(object f)
        {
            ((DispatcherFrame)f).Continue = false;
            return null;
        }

        /// <summary>
        /// Filters, resets and starts the checks. This method must run on the UI thread because it
        /// touches the list view and the progress bar.
        /// </summary>
        private void RefreshChecks()
        {
            #region Filter checks.
            PreReqSet preReqSet = null;
            foreach (PreReqSet preReqSetInfo in PreReqCheckInfo.ListPreReqSets)
            {
                if (preReqSetInfo.Name == installType)
                {
                    preReqSet = preReqSetInfo;
                    break;
                }
            }

            // Checks are added in the set's id order. Every check whose ID matches is added, and
            // an id listed twice adds the same check twice.
            FilteredPreReqChecks.Clear();
            foreach (int id in preReqSet.ListCheckIds)
            {
                foreach (PreReqCheck preReqCheck in PreReqCheckInfo.ListPreReqChecks)
                {
                    if (id == preReqCheck.ID)
                    {
                        preReqCheck.CheckStatus = PreReqCheck.Status.Pending;
                        FilteredPreReqChecks.Add(preReqCheck);
                    }
                }
            }
            #endregion
            if (FilteredPreReqChecks.Count > 0)
            {
                #region Selected first row
                // Selects the first row so that DownloadOrInstall has a target without a click.
                CheckListView.SelectedIndex = 0;
                #endregion
            }

            #region Update Progress
            progressBar.Minimum = 0;
            progressBar.Value = 0;
            // One progress step per check, advanced by each worker's completed handler.
            progressBar.Maximum = FilteredPreReqChecks.Count;
            #endregion

            #region Perform individual checks in background.
            // All workers start at once, but extLock makes them run one check at a time, in an
            // order that is not guaranteed.
            foreach (PreReqCheck preReqCheck in FilteredPreReqChecks)
            {
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                backgroundWorker.RunWorkerAsync(preReqCheck);
            }
            #endregion
        }

        #region EventHandlers
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Checks are serialized, so helper methods never run at the same time. The short sleep
            // happens while the lock is held.
            lock (extLock)
            {
                Thread.Sleep(100);

                PreReqCheck preReqCheck = e.Argument as PreReqCheck;
                // Each check gets its own CheckHelper instance.
                CheckHelper checkHelper = new CheckHelper();
                preReqCheck.Check(checkHelper);
            }
        }

        private object extLock = new object();

        /// <summary>
        /// The BackgroundWorker was started on the UI thread, so this handler runs there and may
        /// touch the progress bar directly.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBar.Value = progressBar.Value + 1;

            CommandManager.InvalidateRequerySuggested();
        }

        #region DoProcess Background
        /// <summary>
        /// Exceptions, such as an empty FileName, are swallowed, so the completed handler still
        /// refreshes the checks.
        /// </summary>
        private void backgroundWorker_DoProcess(object sender, DoWorkEventArgs e)
        {
            try
            {
                ProcessStartInfo processStartInfo = e.Argument as ProcessStartInfo;
                Process process = new Process();
                process.StartInfo = processStartInfo;
                process.Start();
                // WaitForExit blocks only this worker thread.
                if (!process.HasExited)
                {
                    process.WaitForExit();
                }
            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// Reruns all checks so their statuses reflect what the launched process changed.
        /// </summary>
        private void backgroundWorker_DoProcessCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RefreshChecks();
        }
        #endregion

        #endregion
    }
}
