/*
 * Runs the monitor's window, which decides whether notifications go through the Receiver or
 * through the form's own tray icon, starts a timer that asks the controller to refresh while idle,
 * and reacts when a refresh finishes by raising a balloon or showing dialogs. ShowDialogs is the
 * central chain: a no-stores check, the removed-apps dialog, the updates dialog, then the app
 * picker, where each step can stop the chain. The controller's UI state and the Suppress deadline
 * are shared by timer ticks, balloon events and window messages, so the same news is not announced
 * twice within a period. All dialog work ends up on the UI thread.
 */
namespace Dazzle.AppMonitor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;

    using Credentials;

    using DB;

    using Helper;

    using Install;

    using Launcher;

    using Model;

    using ResourceProvider;

    using Control;

    using WpfUi;
    using WpfUi.EditFarms;
    using WpfUi.SecondaryUI;


    /// <summary>
    ///   Main form
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        ///   Background thread that checks for the Receiver going away
        /// </summary>
        private readonly System.Windows.Forms.Timer ReceiverPollTimer;

        /// <summary>
        ///   Time of last Receiver poll
        /// </summary>
        private DateTime ReceiverPollStartupTime;

        /// <summary>
        ///   Refresh timer
        /// </summary>
        private System.Windows.Forms.Timer RefreshTimer;

        /// <summary>
        /// Re-entry guard for the refresh-finished handler. It is set inside the try and cleared in
        /// the finally, so it is true only while one handler run is showing dialogs or a balloon.
        /// </summary>
        private bool ShowingDialogAfterRefresh;
        /// <summary>
        /// Balloon suppression deadline: while DateTime.Now &lt;= Suppress, a finished background
        /// refresh raises no balloon. MinValue means no suppression. Raising a balloon sets it one
        /// RefreshInterval ahead, ignoring or cancelling sets it BubbleSuppressPeriod ahead, and
        /// clicking a Receiver bubble resets it.
        /// </summary>
        private DateTime Suppress = DateTime.MinValue;

        /// <summary>
        /// The single open picker window, or null. It is cleared in PickerClosed. While it is
        /// loaded, it becomes the owner of the removed-apps and updates dialogs so they stay above
        /// it.
        /// </summary>
        private WpfAppPicker ResourcePicker;
        /// <summary>
        /// Null whenever no Configure stores dialog is open. The Closed handler sets it back to
        /// null, so the next open builds a dialog with fresh provider data.
        /// </summary>
        private ConfigureStores configureStoresDialog;

        /// <summary>
        /// Starts without forcing the picker. The picker still opens on load when no apps are
        /// installed.
        /// </summary>
        public MainForm()
            : this(false)
        {
        }

        public MainForm(bool startWithAppPicker)
        {
            this.InitializeComponent();

            this.StartWithAppPicker = startWithAppPicker;

            // Reading Handle creates the window handle, so the Receiver can post messages to this
            // form before it is shown. If registration fails, the form falls back to its own tray
            // icon.
            if (Receiver.Register(this.Handle))
            {
                this.UIModeIsAppReceiver = true;
            }
            else
            {
                this.UIModeIsAppReceiver = false;
            }
        }

        /// <summary>
        /// Has no backing field: the mode is the inverse of the tray icon's visibility. True means
        /// the icon is hidden and balloons go through the Receiver. False means the form's own icon
        /// and balloon tips are used.
        /// </summary>
        private bool UIModeIsAppReceiver
        {
            get
            {
                return !this.notifyIcon1.Visible;
            }

            set
            {
                Tracer.UI.Trace("set UIModeIsAppReceiver to {0}", value);
                this.notifyIcon1.Visible = !value;
            }
        }

        /// <summary>
        /// Read once, at the end of OnLoad.
        /// </summary>
        private bool StartWithAppPicker { get; set; }

        /// <summary>
        /// Read fresh on every access, so it always reflects Controller.State at the time of the
        /// call.
        /// </summary>
        private static IGlobalState MainState
        {
            get
            {
                return Controller.State;
            }
        }

        /// <summary>
        /// Wired to Load in InitializeComponent. Order matters: the timer starts first,
        /// Controller.Load runs before the handler subscribes to its state, and only then may the
        /// picker open for a first run or an explicit request.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // Thread.Name can be assigned only once, so an existing name is kept.
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = "main";
            }

            // The interval is in milliseconds cast to int; for example, a 15-minute
            // RefreshInterval gives 900000. A Forms timer ticks on the UI thread.
            this.RefreshTimer = new System.Windows.Forms.Timer 
                { Interval = (int)Config.RefreshInterval.TotalMilliseconds };
            this.RefreshTimer.Tick += RefreshTimerTick;
            this.RefreshTimer.Start();
            
            // A form started minimized is hidden, so it shows no taskbar button.
            if (FormWindowState.Minimized == this.WindowState)
            {
                this.Hide();
            }

            Controller.Load();

            AppPickerShortcut.CreateOnFirstUse();

            // Runs on whichever thread raises PropertyChanged, which is why the balloon path uses
            // Invoke and ShowDialogs marshals itself. A null property name means all properties
            // changed, so it is handled like IsRefreshInProgress.
            MainState.PropertyChanged += delegate(object obj, PropertyChangedEventArgs propertyChangedEventArgs)
            {
                if (propertyChangedEventArgs.PropertyName != "IsRefreshInProgress" && propertyChangedEventArgs.PropertyName != null)
                {
                    return;
                }
                
                // Acts only once a refresh has finished, not when one starts.
                if (MainState.IsRefreshInProgress)
                {
                    return;
                }

                IList<IResource> removedApps = MainState.GetResourcesSubscribedButRemovedFromProvider();
                IList<IResource> updatedApps = MainState.GetResourcesWithUpdatesAvailable();
                
                bool hasDeletedResrouces = removedApps.Count > 0;
                bool hasUpdatedResources = updatedApps.Count > 0;
                // Nothing removed and nothing updated, so there is nothing to report.
                if (!hasDeletedResrouces && !hasUpdatedResources)
                {
                    return;
                }

                // A change raised while an earlier run is still showing dialogs is dropped, not
                // queued.
                if (this.ShowingDialogAfterRefresh)
                {
                    return;
                }

                try
                {
                    this.ShowingDialogAfterRefresh = true;
                    // With the picker open, the dialogs show at once with the lists just computed.
                    // In background state a balloon is raised instead. Every other state is
                    // ignored.
                    if (MainState.CurrentUiState == UIState.AppPickerWindowOpen)
                    {
                        this.ShowDialogs(false, removedApps, updatedApps);
                    }
                    else if (MainState.CurrentUiState == UIState.Background)
                    {
                        // For example, if Suppress is 10:15 and a refresh finishes at 10:10, no
                        // balloon is raised.
                        if (DateTime.Now <= this.Suppress)
                        {
                            return;
                        }
                        // Pushes Suppress one refresh interval ahead so the next tick's result
                        // cannot stack a second balloon. It moves to DialogOpenFromBubble, which
                        // the balloon click and close handlers and the Receiver bubble message
                        // check before they act.
                        Action makeNotifyBubble = delegate
                                                      {
                                                          this.Suppress = DateTime.Now + Config.RefreshInterval;

                                                          Controller.SetUIState(UIState.DialogOpenFromBubble);

                                                          // When apps were both removed and updated, the
                                                          // deletion text wins.
                                                          string bubbleText = hasDeletedResrouces
                                                                                  ? AMResource.BubbleDeletes
                                                                                  : AMResource.BubbleUpdates;
                                                          
                                                          if (this.UIModeIsAppReceiver)
                                                          {
                                                              Receiver.PopupNewAppsBubble(this.Handle, bubbleText);
                                                          }
                                                          else
                                                          {
                                                              this.notifyIcon1.BalloonTipText = bubbleText;
                                                              // The timeout is 10000 ms.
                                                              this.notifyIcon1.ShowBalloonTip(10000);
                                                          }
                                                      };
                        // Invoke waits until the bubble is raised on the UI thread, so the finally
                        // clears the guard only afterwards.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(makeNotifyBubble);
                        }
                        else
                        {
                            makeNotifyBubble();
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                finally
                {
                    this.ShowingDialogAfterRefresh = false;
                }
            };

            // On a first run with nothing installed, or when asked at startup, the picker opens. A
            // true argument skips the removed-apps and updates dialogs unless the picker is
            // already open.
            var installedAppIds = Installer.InstalledApps.Select(app => app.ObrotroId);

            if (!installedAppIds.Any() || this.StartWithAppPicker)
            {
                this.ShowDialogs(true);
            }
        }

        /// <summary>
        ///   Refresh timer tick
        /// </summary>
        private static void RefreshTimerTick(object sender, EventArgs e)
        {
            // Ticks in any other state are dropped, so no refresh starts while a dialog, balloon
            // or picker holds the UI state. PickerClosed and the early exits in ShowDialogs return
            // to Background.
            if (MainState.CurrentUiState == UIState.Background)
            {
                Controller.RefreshStart();
            }
        }

        private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            // Acts only for a balloon raised by the refresh handler. It extends suppression, so
            // closing the dialogs does not bring the same balloon straight back.
            if (MainState.CurrentUiState == UIState.DialogOpenFromBubble)
            {
                Controller.SetUIState(UIState.BalloonPopupDialogOpened);
                this.Suppress = DateTime.Now + Config.BubbleSuppressPeriod;
                this.ShowDialogs(false);
            }
        }

        /// <summary>
        ///   Show the appropriate dialogs
        /// </summary>
        /// <param name = "userRequestedAppPicker"></param>
        private void ShowDialogs(bool userRequestedAppPicker)
        {
            // Queries both lists fresh, unlike the refresh handler, which passes the lists it
            // already computed.
            this.ShowDialogs(userRequestedAppPicker, MainState.GetResourcesSubscribedButRemovedFromProvider(), MainState.GetResourcesWithUpdatesAvailable());
        }
        
        /// <summary>
        ///   Show the appropriate dialogs
        /// </summary>
        /// <param name = "userRequestedAppPicker"></param>
        private void ShowDialogs(bool userRequestedAppPicker, IList<IResource> deletedResources, IList<IResource> updatedResources)
        {
            // Invoke is synchronous, so callers on other threads wait until the dialogs are shown
            // and handled.
            if (this.InvokeRequired)
            {
                Action call = delegate { this.ShowDialogs(userRequestedAppPicker, deletedResources, updatedResources); };
                this.Invoke(call);
                return;
            }

            // ShowAppPickerWindow sets this state before it creates the picker, so calls made
            // while it holds are ignored.
            if (MainState.CurrentUiState == UIState.ShowingConfirmationDialog)
            {
                return;
            }

            // Leaving Background stops the refresh timer from starting refreshes while dialogs are
            // up. Every early exit below returns to Background only if the state is still
            // BalloonPopupDialogOpened.
            if (MainState.CurrentUiState != UIState.AppPickerWindowOpen)
            {
                // Make sure
                Controller.SetUIState(UIState.BalloonPopupDialogOpened);
            }

            try
            {
                // Configure stores
                if (this.ShowNoStoresMessage(userRequestedAppPicker))
                {
                    if (MainState.CurrentUiState == UIState.BalloonPopupDialogOpened)
                    {
                        Controller.SetUIState(UIState.Background);
                    }
                    return;
                }

                // The removed-apps and updates dialogs run when the picker is already open or when
                // the call is not an explicit request. For example, the tray Refresh item with the
                // picker closed skips both and goes straight to the picker.
                if ((MainState.CurrentUiState == UIState.AppPickerWindowOpen) || (!userRequestedAppPicker))
                {
                    // Removed apps
                    if (this.ShowRemoveDeletedApps(deletedResources))
                    {
                        if (MainState.CurrentUiState == UIState.BalloonPopupDialogOpened)
                        {
                            Controller.SetUIState(UIState.Background);
                        }
                        return;
                    }

                    // Updates
                    if (this.ShowUpdatedApps(userRequestedAppPicker, updatedResources))
                    {
                        if (MainState.CurrentUiState == UIState.BalloonPopupDialogOpened)
                        {
                            Controller.SetUIState(UIState.Background);
                        }
                        return;
                    }
                }

                // Reached only when no step stopped the chain. It activates an existing picker or
                // creates one.
                this.ShowAppPickerWindow();
            }
            catch (Exception e)
            {
                // Logs and rethrows with the original stack, so the caller still sees the failure.
                Tracer.UI.Error(e, "Exception in ShowAppPicker ");
                throw;
            }
        }

        /// <summary>
        /// Returns true when the warning was shown, which stops the chain whether the user chose OK
        /// or Cancel. It returns false when adding stores is not allowed, when the server supplies
        /// the configuration, or when at least one enabled provider exists. OK passes showAppPicker
        /// on, so a save can reopen the picker.
        /// </summary>
        private bool ShowNoStoresMessage(bool showAppPicker)
        {
            if (Config.AllowAddStore == AllowAddStore.No)
            {
                return false;
            }

            if (Config.ConfiguredByMerchandisingServer)
            {
                return false;
            }

            // Validate that enabled providers exist
            var providers = ResourceUtils.GetProviders(MainState, false);

            if (providers.Count == 0)
            {
                var result = System.Windows.MessageBox.Show(AMResource.CannotListAppsNoEnabledProviders, CommonResource.MessageBoxTitle, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);

                if (result == MessageBoxResult.OK)
                {
                    this.ShowConfigureStoresDialog(showAppPicker);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Recomputed on every read: true while no app is installed.
        /// </summary>
        private static bool WelcomeScreenFirstUseMode
        {
            get
            {
                var installedAppIds = Installer.InstalledApps.Select(app => app.ObrotroId);
                return !installedAppIds.Any();
            }
        }

        /// <summary>
        /// A true result stops the chain in ShowDialogs. An empty list returns false at once.
        /// </summary>
        private bool ShowRemoveDeletedApps(IList<IResource> removed)
        {
            if (removed.Count > 0)
            {
                bool appPickerOpen = MainState.CurrentUiState == UIState.AppPickerWindowOpen
                                     || MainState.CurrentUiState == UIState.ShowingConfirmationDialog;
                // The flag is true when neither the picker nor the confirmation state is current.
                var rd = ResourceMessageBox.MakeRemoved(removed, !appPickerOpen);
                // An owner is set only when the picker is loaded, keeping the modal dialog above
                // it.
                if (this.ResourcePicker != null && this.ResourcePicker.IsLoaded)
                {
                    rd.Owner = this.ResourcePicker;
                }
                rd.ShowDialog();

                // item selected
                if (rd.DialogResult == true)
                {
                    // Unsubscribe from each app they checked
                    foreach (var res in removed)
                    {
                        // On OK, every resource in the list passed in is unsubscribed.
                        Controller.Unsubscribe(res);
                    }

                    // Outside the picker, OK ends the chain unless the dialog's checkbox was
                    // checked. Inside the picker, the chain always goes on to the updates dialog.
                    if (!appPickerOpen)
                    {
                        // No further processing
                        if (rd.CheckBoxChecked != true)
                        {
                            return true;
                        }
                    }

                    // Keep processing, but don't suppress
                    return false;
                }
                else
                {
                    // Close/Cancel - suppress processing of the rest
                    this.Suppress = DateTime.Now + Config.BubbleSuppressPeriod;
                    // Any result other than true, false or null, counts as a cancel here.
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Results: OK marks the apps for update and returns the inverse of userRequestedAppPicker;
        /// false extends suppression and returns the same; null stops the chain. For example, a
        /// Refresh request while the picker is open that clicks OK returns false, so ShowDialogs
        /// goes on to reactivate the picker.
        /// </summary>
        private bool ShowUpdatedApps(bool userRequestedAppPicker, IList<IResource> updated)
        {
            if (updated.Count > 0)
            {
                // Disposed in the finally, which works like using with a null check.
                var e = Tracer.UI.Block("Show Update dialog");
                try
                {
                    // Updates - ask if want to update. Whether or not they do, open the Picker if they requested it.
                    var rd = ResourceMessageBox.MakeUpdates(updated);

                    if (this.ResourcePicker != null && this.ResourcePicker.IsLoaded)
                    {
                        rd.Owner = this.ResourcePicker;
                    }

                    rd.ShowDialog();

                    if (rd.DialogResult == true)
                    {
                        // Update - mark for update then open app picker if requested
                        Action call = delegate
                        {
                            foreach (var res in updated)
                            {
                                Controller.MarkForUpdate(res);
                            }

                            Controller.ResumeDownloads();
                        };
                        // Marking and resuming run on a thread-pool thread, so the dialog chain
                        // goes on without waiting for them.
                        call.BeginInvoke(null, null);

                        if (userRequestedAppPicker)
                        {
                            return false;
                        }

                        // Stop processing
                        return true;
                    }

                    if (rd.DialogResult == false) 
                    {                        
                        // Close/Cancel - suppress processing of the rest
                        this.Suppress = DateTime.Now + Config.BubbleSuppressPeriod;
                        
                        if (userRequestedAppPicker)
                        {
                            return false;
                        }

                        // Stop processing
                        return true;
                    }

                    // Stop processing
                    return true;
                }
                finally
                {
                    // Ends the trace block on every exit path, including exceptions from
                    // ShowDialog.
                    if (e != null) e.Dispose();
                }
            }

            // An empty list lets the chain go on.
            return false;
        }

        /// <summary>
        /// Keeps at most one picker: an existing one is restored if minimized and brought to front,
        /// and a new one is built only when the field is null.
        /// </summary>
        private void ShowAppPickerWindow()
        {
            using (Tracer.UI.Block("Show app picker window"))
            {
                if (this.ResourcePicker != null)
                {
                    if (this.ResourcePicker.WindowState == System.Windows.WindowState.Minimized)
                    {
                        this.ResourcePicker.WindowState = System.Windows.WindowState.Normal;
                    }

                    this.ResourcePicker.Activate();
                    return;
                }

                // This state stays until something changes it, at the latest PickerClosed. Until
                // then ShowDialogs returns early.
                Controller.SetUIState(UIState.ShowingConfirmationDialog);
                    // The callback lets the picker open Configure stores without reopening itself
                    // after a save.
                    this.ResourcePicker = new WpfAppPicker(MainState, Config.HideWelcomeScreen, WelcomeScreenFirstUseMode, () => this.ShowConfigureStoresDialog(false));
                    // A modeless WPF window opened from a Forms message loop needs this to receive
                    // keyboard input.
                    ElementHost.EnableModelessKeyboardInterop(this.ResourcePicker);
                    this.ResourcePicker.Closed += this.PickerClosed;
                    this.ResourcePicker.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    // Non-modal, so this returns at once and the picker stays open alongside the
                    // form.
                    this.ResourcePicker.Show();
            }
        }

        /// <summary>
        /// Unhooks, returns to Background so refresh ticks resume, disposes the window and clears
        /// the field so the next request builds a new one. It then requests a full garbage
        /// collection once the picker's references are gone.
        /// </summary>
        private void PickerClosed(object sender, EventArgs e)
        {
            this.ResourcePicker.Closed -= this.PickerClosed;
            Controller.SetUIState(UIState.Background);
            this.ResourcePicker.Dispose();
            this.ResourcePicker = null;
            GC.Collect();
        }

        /// <summary>
        /// After a click the state is already BalloonPopupDialogOpened, so this acts only for a
        /// timeout or a dismissal.
        /// </summary>
        private void notifyIcon1_BalloonTipClosed(object sender, EventArgs e)
        {
            // If the popup was ignored, suppress for a while
            if (MainState.CurrentUiState == UIState.DialogOpenFromBubble)
            {
                Controller.SetUIState(UIState.Background);
                this.Suppress = DateTime.Now + Config.BubbleSuppressPeriod;
            }
        }
        
        /// <summary>
        /// An explicit request: after the store check it goes straight to the picker unless the
        /// picker is already open.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowDialogs(true);
        }

        private void configureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowConfigureStoresDialog(false);
        }

        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unregisters before closing, so the Receiver stops posting to a handle that is about
            // to go away.
            Receiver.UnRegister();
            this.Close();
        }
               
        /// <summary>
        /// Keeps one dialog at a time. A second request only focuses the open one.
        /// </summary>
        private void ShowConfigureStoresDialog(bool showAppPicker)
        {
            // If startup create dialog
            if (this.configureStoresDialog == null)
            {
                // Update installed app state
                Controller.RefreshLocalState();

                // Get providers which are always enabled
                var providers = ResourceUtils.GetProviders(MainState, true);

                // The second argument is computed once, at creation: true if credentials exist in
                // memory or in storage.
                this.configureStoresDialog = new ConfigureStores(providers, CredManager.HasAnyCreds() || CredentialStorage.HasStoredCredentials());

                this.configureStoresDialog.PasswordsCleared += FormPasswordsCleared;
                // Saves the store list, clears disabled and removed stores, and starts a refresh
                // only when the picker is open and UpdateStores returned true. The picker is
                // reopened only when this dialog was opened with showAppPicker.
                this.configureStoresDialog.SaveData += delegate
                                                           {
                                                               using (Tracer.UI.Block("OnSaveData"))
                                                               {
                                                               //requires false to preserve UI state when saving store settings.
                                                               bool enableAppPicker = StoreConfig.UpdateStores(this.configureStoresDialog.AllStores, false);
                                                               Controller.ClearDisabledAndRemovedStores();                                                               

                                                               // If picker open force refresh now
                                                               if (Controller.State.IsAppPickerOpen)
                                                               {
                                                                       if (enableAppPicker)
                                                                       {
                                                                   	Controller.RefreshStart();
                                                                       }
                                                               }

                                                                   // If initiated from empty picker, show the picker again after the update, otherwise exit
                                                                   if (showAppPicker)
                                                               this.ShowDialogs(true);
                                                           }
                                                           };
                // Dropping the reference here is what lets the next request rebuild the dialog.
                this.configureStoresDialog.Closed += delegate
                                                         {
                                                             // When closed set to null to recreate a new one, to reload the data
                                                             this.configureStoresDialog = null;
                                                         };
                // Needed for keyboard input in a modeless WPF window, as with the picker.
                ElementHost.EnableModelessKeyboardInterop(this.configureStoresDialog);
                this.configureStoresDialog.Show();
            }
            else
            {
                // Make sure it's shown
                this.configureStoresDialog.Focus();
            }
        }

        /// <summary>
        /// Wipes in-memory and stored credentials first, then clears the controller state. It
        /// touches no form state, which is why it can be static.
        /// </summary>
        private static void FormPasswordsCleared(object sender, RoutedEventArgs e)
        {
            CredManager.FlushAllCreds();
            CredentialStorage.ScrubAllStoredCredentials();
            Controller.ClearState();
        }

        /// <summary>
        /// Override the window proc debug messages.
        /// </summary>
        /// <param name="m">Message parameter.</param>
        protected override void DefWndProc(ref Message m)
        {
            // Custom messages are handled here, then every message, handled or not, is passed to
            // the base at the end. Exceptions are logged and swallowed so one bad message cannot
            // break the window procedure.
            try
            {
                // Check for Another App Monitor Attempting a Runing (WM_COPYDATA)
                if (m.Msg == 0x4A)
                {
                    bool showCommand;

                    // Process the single allowable command (show command)
                    if (IPC.ProcessMessage(m, out showCommand))
                    {
                        // Shows dialogs only when the message was processed and carried the show
                        // command.
                        if (showCommand)
                        {
                            this.ShowDialogs(true);
                        }
                    }
                }
                else if (m.Msg == Win32.WM_USER + 100)
                {
                    // Receiver menu call
                    if (Config.UsingRadeDeploy)
                    {
                        // RadeDeploy does not use this functionality
                        Receiver.RegisterMenu(false, false);
                    }
                    else
                    {
                        // Passes the download state, so the Receiver menu can reflect it.
                        Receiver.RegisterMenu(MainState.HasDownloads, MainState.DownloadPaused);
                    }
                }
                else if (m.Msg == Win32.WM_USER + 101)
                {
                    // Receiver menu selection
                    int cmd = m.LParam.ToInt32();
                    // The command id arrives in LParam.
                    switch (cmd)
                    {
                        // Same path as the tray Refresh item: an explicit request.
                        case 100:
                            this.ShowDialogs(true);
                            break;
                        case 101:
                            // This is never called any more - it's just stubbed out in the
                            // Receiver menu, which rarely gets updated. Don't pass it any longer.
                            break;
                        case 102:
                            // Config
                            this.ShowConfigureStoresDialog(false);
                            break;
                        case 103:
                            // Quit (not hosting the Receiver in RadeDeploy)
                            Receiver.UnRegister();
                            this.Close();
                            break;
                        case 104:
                            // Pause downloads
                            Controller.PauseDownloads();
                            break;
                        case 105:
                            // Restart downloads
                            Controller.ResumeDownloads();
                            break;
                        // Unknown ids are logged and otherwise ignored.
                        default:
                            Tracer.Controller.Error("Unexpected window message from Receiver param={0}", cmd);
                            break;
                    }
                }
                else if (m.Msg == Win32.WM_USER + 102)
                {
                    // Receiver bubble selection
                    var p = m.LParam.ToInt32();

                    // The bubble outcome arrives in LParam.
                    switch (p)
                    {
                        // A click clears suppression. Dialogs open only if the bubble came from
                        // the refresh flow, that is, the state is still DialogOpenFromBubble.
                        case 1:
                            // Bubble selected - reset suppression
                            this.Suppress = DateTime.MinValue;

                            var showDialog = false;
                            if (MainState.CurrentUiState == UIState.DialogOpenFromBubble)
                            {
                                Controller.SetUIState(UIState.BalloonPopupDialogOpened);
                                showDialog = true;
                            }

                            if (showDialog)
                            {
                                this.ShowDialogs(false);
                            }
                            break;
                        // Mirrors notifyIcon1_BalloonTipClosed for Receiver bubbles, but it
                        // returns to Background whatever the current state is.
                        case 0:
                            // Suppress follow-on balloons
                            this.Suppress = DateTime.Now + Config.BubbleSuppressPeriod;
                            Controller.SetUIState(UIState.Background);
                            break;
                        default:
                            Tracer.Controller.Error("Unexpected bubble message from Receiver param={0}", p);
                            break;
                    }
                }
                else if (m.Msg == Win32.WM_USER + 103)
                {
                    // Receiver exited
                    Tracer.Misc.Trace("Got event - AppReceiver exited");
                    // Showing the form's own tray icon takes over notifications from the Receiver.
                    this.UIModeIsAppReceiver = false;
                    Receiver.UnRegister();
                }
                else if (m.Msg == Win32.WM_USER + 104)
                {
                    // Receiver started
                    this.UIModeIsAppReceiver = true;
                    // Hides the tray icon again and re-registers this window's handle.
                    Receiver.Register(this.Handle);
                }
                else if (m.Msg == Win32.WM_USER + 105)
                {
                    // Quit
                    Receiver.UnRegister();
                    this.Close();
                }
                else if (m.Msg == Win32.WM_USER + 106)
                {
                    // Update config
                    var lParamPtr = m.LParam;

                    // LParam is read as a null-terminated UTF-16 string in this process's memory.
                    // A null or empty result changes nothing.
                    string data = Marshal.PtrToStringUni(lParamPtr);

                    if (!string.IsNullOrEmpty(data))
                    {
                        StoreConfig.ProcessMerchandisingServerConfigUpdate(data);
                        // Same follow-up as a Configure stores save.
                        Controller.ClearDisabledAndRemovedStores();
                    }
                }
                else if (m.Msg == Win32.WM_USER + 107)
                {
                    // Cancel launch
                    var resourceId = (uint)m.LParam.ToInt32();
                    // The int is reinterpreted as uint; for example, -1 becomes 4294967295.
                    Launcher.Program.CancelLaunch(resourceId);
                }
            }
            catch (Exception e)
            {
                Tracer.Misc.Error(e, "Error procesing window message");
            }

            // Runs after every branch, including after a logged exception.
            base.DefWndProc(ref m);
        }

        /// <summary>
        ///   Clean up resources
        /// </summary>
        /// <param name = "disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // notifyIcon1 and contextMenuStrip1 are created inside components, so disposing it
            // releases the tray icon too.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

      #region Windows Form Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // button1
            //
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            //
            // button2
            //
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            //
            // notifyIcon1
            //
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.BalloonTipClosed += this.notifyIcon1_BalloonTipClosed;
            this.notifyIcon1.BalloonTipClicked += this.notifyIcon1_BalloonTipClicked;
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.configureToolStripMenuItem,
            this.quitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            //
            // refreshToolStripMenuItem
            //
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += this.refreshToolStripMenuItem_Click;
            //
            // configureToolStripMenuItem
            //
            this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
            resources.ApplyResources(this.configureToolStripMenuItem, "configureToolStripMenuItem");
            this.configureToolStripMenuItem.Click += this.configureToolStripMenuItem_Click;
            //
            // quitToolStripMenuItem
            //
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            resources.ApplyResources(this.quitToolStripMenuItem, "quitToolStripMenuItem");
            this.quitToolStripMenuItem.Click += this.quitToolStripMenuItem_Click;
            //
            // MainForm
            //
            resources.ApplyResources(this, "$this");
            this.Name = "MainForm";
            this.Load += this.OnLoad;
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Owns the tray icon and its context menu.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// Its Visible property doubles as the store for UIModeIsAppReceiver.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;

    }
}
