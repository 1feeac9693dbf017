/*
 * Entry point of the monitor process: it refuses to run under the system account, then uses a
 * single-instance controller to split first and later instances. The first instance either marks
 * itself for relaunch when the sandbox asks for it, or starts tracing and the watchdog and runs
 * the Windows Forms loop through _Main. A later instance traces to its own pid-named file and
 * hands its arguments to IPC.SendMessage. Command-line options are parsed by ProcessCommandLine
 * for both cases. After the controller is disposed, Main may start a fresh copy of the executable,
 * and it closes tracing on the way out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Dazzle.Launcher;
using Dazzle.AppMonitor.Helper;
using Dazzle.AppMonitor.Control;
using Dazzle.DB;
using Dazzle.PNAgent;
using Dazzle.ResourceProvider;
using DummyProvider;
using System.Security.Principal;

namespace Dazzle.AppMonitor
{
    static class Program
    {
        /// <summary>
        /// Stays null until _Main builds the form, and is internal so other code in this assembly
        /// can reach the running form.
        /// </summary>
        internal static MainForm mainForm = null;

        /// <summary>
        /// Decided inside the single-instance block but acted on only after that block ends.
        /// </summary>
        private enum RelaunchType
        {
            None = 0,
            /// <summary>
            /// Restarts with the current command line minus the program path.
            /// </summary>
            WithArgs = 1,
            /// <summary>
            /// Restarts with an empty argument string, as chosen after a watchdog forced restart.
            /// </summary>
            WithoutArgs = 2,
        }

        /// <summary>
        /// Windows Forms needs the main thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Utils.SetThreadCulture();

            // running as system?
            try
            {
                // A process running as the system account logs an error and returns before any
                // tracing, instance check or relaunch; if the identity lookup throws, startup
                // carries on.
                if (WindowsIdentity.GetCurrent().IsSystem)
                {
                    Log.Write(EventLogEntryType.Error, AMResource.AttemptToRunAsSystem);
                    return;
                }
            }
            catch (Exception)
            {
                // ignore failure
            }

            // Remains None unless a branch below asks for a restart.
            RelaunchType relaunchType = RelaunchType.None;

            // The relaunch code below runs only after this block ends and the controller has been
            // disposed.
            using (SingleInstanceController controller = new SingleInstanceController())
            {
                if (controller.IsFirstInstance)
                {
                    // if this is a virtual app
                    if (Sandbox.RequireRelaunch())
                    {
                        // CCM already launched us
                        StartTracing(false, args);
                        // No UI is started in this case; the process only marks itself to be
                        // started again with its own arguments.
                        relaunchType = RelaunchType.WithArgs;
                    }
                    else
                    {
                        // Only this branch traces as the primary instance, to the main store under
                        // the name "Dazzle".
                        StartTracing(true, args);

                        try
                        {
                            Tracer.Misc.Trace("First Dazzle instance");
                            // The watchdog is started before the main loop and its ForcedRestart
                            // flag is read only after _Main returns.
                            Watchdog.Start();
                            _Main(args);

                            if (Watchdog.ForcedRestart)
                            {
                                relaunchType = RelaunchType.WithoutArgs;
                            }
                        }
                        catch (Exception ex)
                        {
                            Tracer.Misc.Error(ex, "Main");
                            // The exception message and stack trace are the format arguments of
                            // the log message.
                            Log.Write(EventLogEntryType.Warning, CommonResource.LogMsgUnexpectedExit, new object[] { ex.Message, ex.StackTrace });

                            // The default is the second button, No, so pressing Enter closes
                            // without relaunching.
                            DialogResult res = MessageBox.Show(AMResource.FatalErrorOccured,
                                            CommonResource.MessageBoxTitle,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Stop,
                                            MessageBoxDefaultButton.Button2);
                            if (res == DialogResult.Yes)
                            {
                                relaunchType = RelaunchType.WithArgs;
                            }
                        }
                    }
                }
                else
                {
                    // A later instance traces to a separate file named with its process id rather
                    // than the primary trace.
                    StartTracing(false, args);
                    Tracer.Misc.Trace("Subsequent Dazzle instance");
                    IPC.SendMessage(args);
                }
            }

            if (relaunchType != RelaunchType.None)
            {
                try
                {
                    Tracer.Misc.Trace("Relaunch");
                    // Tracing is closed before the new process starts; the call after this block
                    // closes it again on every path that reaches it.
                    Dazzle.DB.TraceModule.Exit();
                    Relaunch(relaunchType == RelaunchType.WithArgs);
                }
                catch (Exception ex)
                {
                    // A relaunch failure is only traced, and the process then ends normally.
                    Tracer.Misc.Error(ex, "Relaunch");
                }
            }

            Dazzle.DB.TraceModule.Exit();
        }

        /// <summary>
        /// Rebuilds the command line from Environment.GetCommandLineArgs, whose first element is
        /// the program path; for "app.exe -showAppPicker x" prog is "app.exe" and, with withArgs,
        /// Utils.ToArgList receives ["-showAppPicker", "x"]. Process.Start then launches it as a
        /// separate process.
        /// </summary>
        private static void Relaunch(bool withArgs)
        {
            // NB: CCM launched us, so re-launch as such
            string[] myargs = Environment.GetCommandLineArgs();
            string prog = myargs[0];
            string args;
            if (withArgs)
            {
                IList<string> newargs = new List<string>();
                for (int i = 1; i < myargs.Length; i++)
                {
                    newargs.Add(myargs[i]);
                }
                args = Utils.ToArgList(newargs);
            }
            else
            {
                args = "";
            }
            Tracer.Misc.Trace("Relaunch prog={0} args={1}", prog, args);
            Process.Start(prog, args);
        }

        /// <summary>
        /// With a process id of 1234, a non-primary instance traces under AnthemLocalStoreDirectory
        /// plus "\auxtrace" with the name "Dazzle-1234"; any failure is swallowed so startup goes
        /// on without tracing.
        /// </summary>
        private static void StartTracing(bool primaryDazzle, string[] args)
        {
            try
            {
                if (primaryDazzle)
                {
                    Dazzle.DB.TraceModule.Init(Config.AnthemLocalStoreDirectory, "Dazzle", args);
                }
                else
                {
                    string pidString = string.Format("-{0}", Process.GetCurrentProcess().Id);
                    Dazzle.DB.TraceModule.Init(Config.AnthemLocalStoreDirectory + "\\auxtrace", "Dazzle" + pidString, args);
                }
            }
            catch(Exception)
            {
                // ignore failure
            }
        }

        /// <summary>
        /// Writes the started event with "[unknown]" as the account when the identity lookup
        /// throws, so the event is logged either way.
        /// </summary>
        private static void LogProcessAccount()
        {
            string accountName = "[unknown]";
            try
            {
                accountName = WindowsIdentity.GetCurrent().Name;
            }
            catch (Exception ex)
            {
                Tracer.Misc.Error(ex, "Failed to get owner of process");
            }
            Log.Write(EventLogEntryType.Information, CommonResource.LogMsgDazzleStarted, new object[] { accountName });
        }

        /// <summary>
        /// Runs the first instance: logs the account, sets rendering defaults, runs first-run
        /// handling, parses arguments and, unless parsing failed or -exit was given, registers
        /// providers and runs MainForm until it closes.
        /// </summary>
        private static void _Main(string[] args)
        {
            LogProcessAccount();

            // Both calls must come before any window is created; SetCompatibleTextRenderingDefault
            // throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Dazzle.AppMonitor.Helper.FirstRun.OnFirstRun();

            bool showAppPicker;
            bool explicitExit;
            // Passing false as secondInstance means an unknown option ends the whole process
            // through Usage instead of returning false.
            bool success = ProcessCommandLine(args, out showAppPicker, false, out explicitExit);

            if (success && !explicitExit)
            {

                // Provider factories and registry keys are set up before MainForm is built.
                ResourceUtils.RegisterProviderFactory(PNAProviderFactory.Static);
                ResourceUtils.RegisterProviderFactory(TestProviderFactory.Static);

                RegistryProviderConfig.CopyRegistryKeysIfRequired();

                try
                {
                    Tracer.Misc.Trace("Create mainform");
                    mainForm = new MainForm(showAppPicker);

                    // to prevent something randomly taking focus
                    mainForm.WindowState = FormWindowState.Minimized;
                    // The form starts minimized and hidden rather than appearing during startup.
                    mainForm.Visible = false;

                    Tracer.Misc.Trace("Call Application.Run");
                    Application.Run(mainForm);
                }
                catch (Exception ex)
                {
                    Tracer.Misc.Error(ex, "Mainloop");
                    // The rethrow reaches Main, which offers the fatal-error dialog and a possible
                    // relaunch.
                    throw;    // rethrow
                }
                finally
                {
                    // Runs on both normal and exceptional exit, so the receiver and CCM are shut
                    // down before the exit event is logged.
                    Receiver.UnRegister();
                    CCM.Exit();

                    Tracer.Misc.Trace("Application.Run returned, exit program");
                    Log.Write(EventLogEntryType.Information, CommonResource.LogMsgDazzleExited);
                }
            }
        }

        /// <summary>
        /// Runs off the UI thread and blocks until the controller reports it is loaded, then
        /// launches with the controller state.
        /// </summary>
        private static void LaunchApp(string[] args)
        {
            Controller.WaitUntilLoaded();
            Dazzle.Launcher.Program.Launch(Controller.State, args, false);
        }

        /// <summary>
        /// Walks the arguments left to right; options that take values advance i past them. Options
        /// gated by Config.AllowExtendedCommandLine fall through to the unknown branch when that
        /// setting is false. Options handled before an unknown one have already taken effect when
        /// false is returned.
        /// </summary>
        internal static bool ProcessCommandLine(IList<string> args, out bool showAppPicker, bool secondInstance, out bool explicitExit)
        {
            explicitExit = false;
            showAppPicker = false;

            for (int i = 0; i < args.Count; i++)
            {
                if (args[i] == "-launch")      // launch program async to our init - used by shortcuts
                {
                    i++;
                    // Everything after -launch is copied for the app launch and not parsed here;
                    // ["-launch", "app", "x"] gives largs ["app", "x"].
                    string[] largs = new string[args.Count - i];
                    for (int j = i; j < args.Count; j++)
                        largs[j - i] = args[j];

                    Action a = () => { LaunchApp(largs); };
                    // The launch runs asynchronously, so parsing returns true at once and startup
                    // continues while LaunchApp waits for loading.
                    a.BeginInvoke(null, null);
                    return true;
                }
                else if (args[i] == "-dump" && Config.AllowExtendedCommandLine)
                {
                    // A path is taken only when another argument follows, and it is taken whatever
                    // it looks like: "-dump -gc" dumps to the path "-gc".
                    if (i < args.Count - 1)
                    {
                        i++;
                        string path = args[i];
                        Controller.Dump(path);
                    }
                    else
                    {
                        Controller.Dump(null);
                    }
                }
                else if (args[i] == "-nolog" && Config.AllowExtendedCommandLine)
                {
                    // Stops tracing for the rest of the run.
                    TraceModule.Exit();
                }
                else if (args[i] == "-restartlog" && Config.AllowExtendedCommandLine)
                {
                    TraceModule.Exit();
                    // Restarts tracing under the primary directory and name even when called for a
                    // later instance.
                    TraceModule.Init(Config.AnthemLocalStoreDirectory, "Dazzle", args);
                }
                else if (args[i] == "-saveserverresponses" && Config.AllowExtendedCommandLine)
                {
                    Config.LogCalls = true;
                }
                else if (args[i] == "-nosaveserverresponses" && Config.AllowExtendedCommandLine)
                {
                    Config.LogCalls = false;
                }
                else if (args[i] == "-clean")
                {
                    Cleanup.CleanConfig();
                    Cleanup.CleanDirs();
                }
                else if (args[i] == "-rmPrograms")
                {
                    Cleanup.CleanPrograms();
                }
                else if (args[i] == "-rmAllLocalUserFiles")
                {
                    Cleanup.CleanAllLocalUserFiles();
                }
                else if (args[i] == "-standalone" && Config.AllowExtendedCommandLine)
                {
                    Receiver.Debug_PretendNoAR = true;
                }
                else if (args[i] == "-pause")
                {
                    // accepted, no action
                }
                else if (args[i] == "-showAppPicker")
                {
                    // Handed back to _Main, which passes it to the MainForm constructor.
                    showAppPicker = true;
                }
                else if (args[i] == "-exit")
                {
                    // process exit is handled by callers of this method
                    explicitExit = true;
                }
                else if (args[i] == "-tp" && Config.AllowExtendedCommandLine)
                {
                    // -tp swallows every remaining argument, so the loop ends after the test
                    // command.
                    IList<string> testArgs = new List<string>();
                    i++;
                    for (; i < args.Count; i++)
                    {
                        testArgs.Add(args[i]);
                    }
                    Test.ProcessTestCommand(testArgs);
                }
                else if (args[i] == "-poll" && Config.AllowExtendedCommandLine)
                {
                    DBController.DBPoll();
                }
                else if (args[i] == "-msg" && Config.AllowExtendedCommandLine)
                {
                    // Shows the following argument in a message box.
                    i++;
                    string msg = args[i];
                    MessageBox.Show(msg);
                }
                else if (args[i] == "-gc" && Config.AllowExtendedCommandLine)
                {
                    // Forces a full collection and then waits for the finalizers it queued.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                else if (args[i] == "-fakeradeerror" && Config.AllowExtendedCommandLine)
                {
                    Config.FakeStreamingErrors = true;
                }
                else if (args[i] == "-stopfakeradeerror")
                {
                    // Unlike -fakeradeerror, turning the fake errors off is allowed without the
                    // extended command line.
                    Config.FakeStreamingErrors = false;
                }
                else if ((args[i] == "-sub" || args[i] == "-subscribe") && Config.AllowExtendedCommandLine)
                {
                    // The first value is required. The second value and the description are
                    // optional, so "-sub a b" gives resourceId "a", playlistDirectory "b" and desc null.
                    i++;
                    string resourceId = args[i];
                    i++;
                    string playlistDirectory = null;
                    string desc = null;
                    // Up to two further arguments are taken without checking their form, so an
                    // option placed there is read as a directory or description.
                    if (i < args.Count)
                    {
                        playlistDirectory = args[i];
                        i++;
                        if (i < args.Count)
                        {
                            desc = args[i];
                        }
                    }
                    DBController.Subscribe(resourceId, playlistDirectory, desc);
                }
                else if ((args[i] == "-uns" || args[i] == "-unsubscribe") && Config.AllowExtendedCommandLine)
                {
                    i++;
                    string resourceId = args[i];
                    DBController.Unsubscribe(resourceId);
                }
                else if ((args[i] == "-mark" || args[i] == "-markforupdate") && Config.AllowExtendedCommandLine)
                {
                    i++;
                    string resourceId = args[i];
                    DBController.MarkForUpdate(resourceId);
                }
                else if ((args[i] == "-mpl" || args[i] == "-moveplaylist") && Config.AllowExtendedCommandLine)
                {
                    // Takes three positional values in the order resource id, syncs directory,
                    // element.
                    i++;
                    string resourceId = args[i];
                    i++;
                    string syncsDir = args[i];
                    i++;
                    string element = args[i];
                    DBController.MovePlayList(resourceId, syncsDir, element);
                }
                else if ((args[i] == "-cpl" || args[i] == "-copyplaylist") && Config.AllowExtendedCommandLine)
                {
                    i++;
                    string resourceId = args[i];
                    i++;
                    string syncsDir = args[i];
                    DBController.CopyPlayList(resourceId, syncsDir);
                }
                else if ((args[i] == "-cpld" || args[i] == "-createplaylistdirectory") && Config.AllowExtendedCommandLine)
                {
                    i++;
                    string loc = args[i];
                    Controller.CreatePlayListDirectory(loc);
                }
                else if ((args[i] == "-rpld" || args[i] == "-renameplaylistdirectory") && Config.AllowExtendedCommandLine)
                {
                    i++;
                    string orig = args[i];
                    i++;
                    string newName = args[i];
                    Controller.RenamePlaylistDirectory(orig, newName);
                }
                else if ((args[i] == "-dpld" || args[i] == "-deleteplaylistdirectory") && Config.AllowExtendedCommandLine)
                {
                    i++;
                    string elementtoDel = args[i];
                    Controller.DeletePlaylistDirectory(elementtoDel);
                }
                else if (args[i] == "-cprovider" || args[i] == "-createprovider")
                {
                    i++;
                    string name = args[i];
                    i++;
                    string uri = args[i];
                    // The extra arguments to AddNewProvider are fixed values; only name and uri
                    // come from the command line.
                    Controller.AddNewProvider(name, uri, null, true, false, "");
                }
                else if (args[i] == "-dprovider" || args[i] == "-deleteprovider")
                {
                    i++;
                    string url = args[i];
                    DBController.DeleteProvider(url);
                }
                else if (args[i] == "-deleteproviderbyname")
                {
                    i++;
                    string name = args[i];
                    DBController.DeleteProviderByName(name);
                }
                else if (args[i] == "-refresh" && Config.AllowExtendedCommandLine)
                {
                    Controller.RefreshStart();
                }
                // unknown command line opt
                else
                {
                    // A later instance only gets false back; the first instance exits through
                    // Usage, so the return below is never reached there.
                    if(!secondInstance)
                    {
                        Usage(args[i]);
                    }
                    return false;
                }
            }
            // Reached once every argument has been consumed without an unknown option or -launch.
            return true;
        }

        /// <summary>
        /// Traces the offending argument and ends the process with exit code 1 through
        /// Environment.Exit, without returning to the caller.
        /// </summary>
        private static void Usage(string msg)
        {
            Tracer.Misc.Error("Unknown command line argument '{0}'. Exiting", msg);
            Environment.Exit(1);
        }
    }
}
