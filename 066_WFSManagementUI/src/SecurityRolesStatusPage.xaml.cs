/*
 * Runs the role changes chosen earlier in a security role wizard and logs each outcome in colour
 * into the Status rich text box. When the page loads it shows a progress message and starts a
 * one-second DispatcherTimer. On the first tick, ApplyChanges either adds or removes the wizard's
 * selected directory objects in the selected roles. It does this on every runtime of every
 * selected server, and FindUserInRole and FindGroupInRole decide whether an object is already a
 * member. Initialize must supply the wizard manager before the page loads, because the Loaded
 * handler calls UpdateButtons, which uses it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using UIHelper;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Helpers.UISecurityHelper;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.CustomActivities;

namespace WFSManagementUI
{
    using Runtime = Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Runtime;

    /// <summary>
    /// Interaction logic for RolesStatusPage.xaml
    /// </summary>
    public partial class SecurityRolesStatusPage : Page, IWizardPage, IDisposable
    {

        /// <summary>
        /// Delay in milliseconds (one second) between the page loading and ApplyChanges starting.
        /// </summary>
        private int loadTimerInterval = 1000; // Timer to ensure the progress panel appears before we start our glitchy operation

        private WizardManager wizardManager;
        /// <summary>
        /// Set from extraData in Initialize; supplies the servers, selected roles, selected users,
        /// add/remove mode and main window used by the apply methods.
        /// </summary>
        private SecurityRoleWizard securityRoleWizard; // to access shared state etc
        /// <summary>
        /// Created only in add mode by ApplyChanges, and read by AddRoleAssignments to copy
        /// FullUserName and Password into its own SecurityUtils.
        /// </summary>
        private SecurityUtils globalSecUtil;
        /// <summary>
        /// The four can* flags back the CanGoBack, CanGoNext, CanFinish and CanCancel properties;
        /// EnableProgress sets them.
        /// </summary>
        private bool canGoBack;
        private bool canGoNext;
        private bool canFinish;
        private bool canCancel;
        /// <summary>
        /// Non-null once the page has started loading, which stops a later Loaded event from
        /// applying the changes a second time.
        /// </summary>
        private DispatcherTimer loadTimer;

        public SecurityRolesStatusPage()
        {
            InitializeComponent();
            // Only Back starts enabled; the other flags keep their default of false until
            // EnableProgress runs.
            canGoBack = true;
            this.Loaded += RolesSelectionPage_Loaded;
        }

        /// <summary>
        /// Standard dispose pattern; Dispose(bool) has nothing to release, so both calls are
        /// effectively no-ops.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        // =============================================================================
        // Event Handlers
        // =============================================================================
        /// <summary>
        /// Page load event handler. We have to use this event instead of loading during the Initialize()
        /// so that timers can be added during when a page is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RolesSelectionPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the wizard re-read the button flags as soon as the page appears; throws if
            // Initialize has not stored the wizard manager.
            UpdateButtons();

            // Loaded can fire again, for example after navigating back, so the timer and the apply
            // run are only set up on the first load.
            if (loadTimer == null)
            {
                //now turn on a timer in order to delay applying the changes so that the "please wait" message and cursor is displayed
                loadTimer = new DispatcherTimer();
                // StartLoading does the work on the tick, so the wait cursor and progress text
                // below can be drawn first.
                loadTimer.Tick += StartLoading;
                loadTimer.Interval = TimeSpan.FromMilliseconds(loadTimerInterval);
                loadTimer.Start();
                this.Cursor = Cursors.Wait;
                EnableProgress(true);
            }
        }

        /// <summary>
        /// After delay, this event fires and actually starts the application of changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartLoading(object sender, EventArgs e)
        {
            // Runs synchronously on the UI thread inside the tick handler, so the timer is only
            // stopped after all changes have been applied.
            ApplyChanges();

            // The timer is stopped but not cleared, so loadTimer stays non-null and later Loaded
            // events still skip the setup.
            if (loadTimer != null)
                loadTimer.Stop(); // otherwise it will fire again
                
            // Null clears the page-level cursor override, so the inherited cursor shows again.
            this.Cursor = null;
        }

        /// <summary>
        /// Add a line to the RichTextBox. No production in the wpf rich text box and need to find our own line endings
        /// </summary>
        /// <param name="outputType"></param>
        /// <param name="line"></param>
        public void AddLine(int outputType, string line)
        {
            // Each line is its own paragraph; a zero margin removes the default paragraph spacing
            // so lines sit directly under each other.
            Paragraph paragraph = new Paragraph();
            paragraph.Margin = new Thickness(0);
            // Output types: 0 plain, 1 bold, 2 red, 3 green; any other value adds an empty
            // paragraph.
            switch (outputType)
            {
                case 0: // Normal text
                    paragraph.Inlines.Add(new Run(line));
                    break;
                case 1: // Bold
                    paragraph.Inlines.Add(new Bold(new Run(line)));
                    break;
                case 2: // Red normal
                    paragraph.Foreground = new SolidColorBrush(Colors.Red);
                    paragraph.FontWeight = FontWeights.Normal;
                    paragraph.Inlines.Add(new Run(line));
                    break;
                case 3: // Green normal
                    paragraph.Foreground = new SolidColorBrush(Colors.Green);
                    paragraph.FontWeight = FontWeights.Normal;
                    paragraph.Inlines.Add(new Run(line));
                    break;
            }

            // Appends at the end of the document, so lines keep the order in which they were
            // output.
            Status.Document.Blocks.Add(paragraph);

            Status.ScrollToEnd(); // Position cursor after last inserted text
        }

        /// <summary>
        /// Called by the wizard when the user clicks next
        /// </summary>
        public void SaveState()
        {
            // Not used here
        }

        /// <summary>
        /// Called when next/back button is clicked or after SaveState()
        /// </summary>
        /// <param name="wizard"></param>
        public void Initialize(WizardManager wizard, object extraData)
        {
            // Only the first call stores the wizard and its shared state; later calls from
            // back/next navigation are ignored.
            if (wizardManager == null)
            {
                wizardManager = wizard;
                // Throws InvalidCastException if extraData is not a SecurityRoleWizard.
                securityRoleWizard = (SecurityRoleWizard)extraData;
            }
        }

        /// <summary>
        /// Should/can we show the back button
        /// </summary>
        ///
        public bool CanGoBack
        {
            get
            {
                return canGoBack;
            }
        }

        /// <summary>
        /// Are we ready to goto the next page?
        /// </summary>
        public bool CanGoNext
        {
            get
            {
                // Always false on this page, because EnableProgress clears it in both states.
                return canGoNext;
            }
        }

        /// <summary>
        /// True if we can cancel the wizard
        /// </summary>
        public bool CanCancel
        {
            get
            {
                return canCancel;
            }
        }

        /// <summary>
        /// True if it is safe to show the finish button.
        /// </summary>
        public bool CanFinish
        {

            get
            {
                return canFinish;
            }
        }

        /// <summary>
        /// Handles outputting one or many lines of text to the main form.
        /// </summary>
        /// <param name="outputType"></param>
        /// <param name="item"></param>
        private void OutputMessage(int outputType, object item)
        {
            // Accepts either a list of lines or a single string; any other type adds nothing but
            // still pumps events.
            if (item is List<string>)
            {
                List<string> stringList = (List<string>)item;
                foreach (string line in stringList)
                {
                    AddLine(outputType, line);
                }
            }

            if (item is string)
            {
                string line = (string)item;
                AddLine(outputType, line);
            }

            // Called after every message so the window can repaint while the role loops run on the
            // UI thread.
            WPFHelpers.DoEvents();
        }

        /// <summary>
        /// Pulls the DC part out of an ADsPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static String ParseDCPart(String path)
        {
            String dcPart = "";

            int startPos_DC = path.IndexOf("DC=", StringComparison.OrdinalIgnoreCase);
            if (startPos_DC > 0)
            {
                int endPos_DC = path.IndexOf(',', startPos_DC);
                if (endPos_DC > 0)
                    dcPart = path.Substring(startPos_DC + 3, endPos_DC - startPos_DC - 3);
                else
                    dcPart = path.Substring(startPos_DC + 3);
            }

            return dcPart;
        }

        /// <summary>
        /// Pulls the CN part out of an ADsPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static String ParseCNPart(String path)
        {
            String cnPart = "";

            int startPos_CN = path.IndexOf("CN=", StringComparison.OrdinalIgnoreCase);
            if (startPos_CN > 0)
            {
                int endPos_CN = path.IndexOf(',', startPos_CN);
                if (endPos_CN > 0)
                    cnPart = path.Substring(startPos_CN + 3, endPos_CN - startPos_CN - 3);
                else
                    cnPart = path.Substring(startPos_CN + 3);
            }

            return cnPart;
        }

        /// <summary>
        /// Returns the first role user that matches the directory object, or null. LDAP paths are
        /// matched on domain and name; every path is then tried against a suffix match.
        /// </summary>
        private static User FindUserInRole(Role roleObject, ADObject userObject)
        {
            foreach (User user in roleObject.Users)
            {
                String testName = user.Name.Replace(@"\", @"/");

                String ADsPath = userObject.ADsPath;

                // Process LDAP
                if (ADsPath.StartsWith(@"LDAP", StringComparison.OrdinalIgnoreCase))
                {
                    // format is domain\username
                    String targetNetBIOSName = ParseDCPart(ADsPath); // domain name
                    String targetUserNameCN = ParseCNPart(ADsPath); // username

                    String[] userDomainName = testName.Split('/');

                    if (userDomainName.Count() == 2) // ust be domain/user
                    {
                        bool domainMatch = false;
                        bool userMatch = false;
                        if (String.Compare(targetNetBIOSName, userDomainName[0], StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            domainMatch = true;
                        }

                        if (String.Compare(targetUserNameCN, userDomainName[1], StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            userMatch = true;
                        }

                        if (domainMatch && userMatch)
                            return user;
                    }
                }

                // The suffix test runs whether or not the LDAP test failed. For BUILTIN names only
                // the "/name" tail is compared, since the path will not carry BUILTIN.
                if (testName.StartsWith("BUILTIN", StringComparison.OrdinalIgnoreCase))
                {
                    if (ADsPath.EndsWith(testName.Substring(testName.LastIndexOf("/", StringComparison.OrdinalIgnoreCase)), true, CultureInfo.CurrentUICulture))
                        return user;
                }
                else
                {
                    if (ADsPath.EndsWith(testName, true, CultureInfo.CurrentUICulture))
                        return user;
                }
            }

            return null;
        }

        /// <summary>
        /// Same matching rules as FindUserInRole, applied to the role's groups; returns the first
        /// matching group or null.
        /// </summary>
        private static Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Group FindGroupInRole(Role roleObject, ADObject groupObject)
        {
            foreach (Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Group Group in roleObject.Groups)
            {
                String testName = Group.Name.Replace(@"\", @"/");

                String ADsPath = groupObject.ADsPath;

                // Process LDAP
                if (ADsPath.StartsWith(@"LDAP", StringComparison.OrdinalIgnoreCase))
                {
                    // format is domain\Groupname
                    String targetNetBIOSName = ParseDCPart(ADsPath); // domain name
                    String targetUserNameCN = ParseCNPart(ADsPath); // Groupname

                    String[] GroupDomainName = testName.Split('/');

                    if (GroupDomainName.Count() == 2) // ust be domain/Group
                    {
                        bool domainMatch = false;
                        bool userMatch = false;

                        if (String.Compare(targetNetBIOSName, GroupDomainName[0], StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            domainMatch = true;
                        }

                        if (String.Compare(targetUserNameCN, GroupDomainName[1], StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            userMatch = true;
                        }

                        if (domainMatch && userMatch)
                            return Group;
                    }
                }
                if (testName.StartsWith("BUILTIN", StringComparison.OrdinalIgnoreCase))
                {
                    if (ADsPath.EndsWith(testName.Substring(testName.LastIndexOf("/", StringComparison.OrdinalIgnoreCase)), true, CultureInfo.CurrentUICulture))
                        return Group;
                }
                else
                {
                    if (ADsPath.EndsWith(testName, true, CultureInfo.CurrentUICulture))
                        return Group;
                }
            }

            return null;
        }

        /// <summary>
        /// The same directory object is checked against both the role's users and its groups, so a
        /// selected group counts as present too.
        /// </summary>
        private static bool ExistsInRole(Role roleObject, ADObject userObject)
        {
            User user = FindUserInRole(roleObject, userObject);
            if (user != null)
                return true;

            Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Group group = FindGroupInRole(roleObject, userObject);
            if (group != null)
                return true;

            return false;
        }

        private bool IsSelectedRole(string roleName)
        {
            // Case-insensitive linear search of the wizard's SelectedRoles using the current UI
            // culture.
            foreach (string s in securityRoleWizard.SelectedRoles)
            {
                if (string.Compare(s, roleName, true, CultureInfo.CurrentUICulture) == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Adds the selected users to the selected security roles
        /// </summary>
        private void AddRoleAssignments()
        {
            try
            {
                List<string> errorStrings;
                SecurityUtils securityUtils;
                string statusString;

                errorStrings = new List<string>();
                // A fresh SecurityUtils for this run, given the credentials gathered on
                // globalSecUtil, on which ApplyChanges ran TestSelectedObjects first.
                securityUtils = new SecurityUtils(securityRoleWizard.MainWindow);

                securityUtils.FullUserName = globalSecUtil.FullUserName;
                securityUtils.Password = globalSecUtil.Password;

                foreach (DAL.Server server in securityRoleWizard.Servers)
                {
                    // The helper is cleared and refreshed for one server name at a time, and
                    // Servers[0] below is read as that server.
                    UISecurityHelper.Instance.Clear(true);
                    errorStrings = UISecurityHelper.Instance.RefreshServers(true, server.Name);
                    // A non-empty list from RefreshServers holds errors; they are printed in red
                    // and that server's runtimes are skipped.
                    if (errorStrings.Count == 0)
                    {
                        foreach (Runtime runtime in UISecurityHelper.Instance.Servers[0].Runtimes)
                        {
                            // errorStrings is reused as scratch for each status line; one bold
                            // header is written per server and runtime pair.
                            errorStrings.Clear();
                            statusString = string.Format(CultureInfo.InvariantCulture, Properties.Resources.ApplySecurityUpdatesMessage,
                                        server.Name,
                                        runtime.Name);

                            errorStrings.Add(statusString);
                            OutputMessage(1, statusString);

                            foreach (Role role in runtime.Roles)
                            {
                                if (IsSelectedRole(role.Name))
                                {
                                    foreach (ADObject userObject in securityRoleWizard.SelectedUsers)
                                    {
                                        // Objects already in the role are not re-added; a red
                                        // "already exists" line is written instead.
                                        if (!ExistsInRole(role, userObject))
                                        {
                                            // AddUser reports failure through the returned list; a
                                            // non-empty list is printed as plain text, and an
                                            // empty one is treated as success and reported in
                                            // green.
                                            errorStrings = securityUtils.AddUser(role, new ADObject[] { userObject }, true);
                                            if (errorStrings.Count > 0)
                                            {
                                                OutputMessage(0, errorStrings);
                                            }
                                            else
                                            {
                                                errorStrings.Clear();
                                                statusString = String.Format(CultureInfo.InvariantCulture, Properties.Resources.SuccessfullyAddedUserToRoleMessage, userObject.Name, role.Name);
                                                errorStrings.Add(statusString);
                                                OutputMessage(3, statusString);
                                            }
                                        }
                                        else
                                        {
                                            errorStrings.Clear();
                                            statusString = String.Format(CultureInfo.InvariantCulture, Properties.Resources.UserAlreadyExistsInRoleMessage, userObject.Name, role.Name);
                                            errorStrings.Add(statusString);
                                            OutputMessage(2, statusString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        OutputMessage(2, errorStrings);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run, including the remaining servers; it is traced
                // as critical and its message shown in red.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Critical, ex, EventID.LogonError);
                List<string> errorStrings;
                errorStrings = new List<string>();
                errorStrings.Add(ex.Message);
                OutputMessage(2, errorStrings);
            }
        }
        /// <summary>
        /// Removes selected Users from the selected security roles
        /// </summary>
        private void RemoveRoleAssignments()
        {
            try
            {
                List<string> errorStrings;
                SecurityUtils securityUtils;
                string statusString;

                errorStrings = new List<string>();
                // Unlike the add path, no credentials are copied onto this SecurityUtils.
                securityUtils = new SecurityUtils(securityRoleWizard.MainWindow);

                foreach (DAL.Server server in securityRoleWizard.Servers)
                {
                    UISecurityHelper.Instance.Clear(true);
                    errorStrings = UISecurityHelper.Instance.RefreshServers(true, server.Name);
                    if (errorStrings.Count == 0)
                    {
                        foreach (Runtime runtime in UISecurityHelper.Instance.Servers[0].Runtimes)
                        {
                            errorStrings.Clear();
                            statusString = string.Format(CultureInfo.InvariantCulture, Properties.Resources.ApplySecurityUpdatesMessage,
                                        server.Name,
                                        runtime.Name);

                            errorStrings.Add(statusString);
                            OutputMessage(1, statusString);

                            foreach (Role role in runtime.Roles)
                            {
                                if (IsSelectedRole(role.Name))
                                {
                                    foreach (ADObject userObject in securityRoleWizard.SelectedUsers)
                                    {
                                        // Only objects found in the role are removed; others
                                        // produce a red "doesn't exist" line.
                                        if (ExistsInRole(role, userObject))
                                        {
                                            // Resolves the role entry to remove, trying users
                                            // first and then groups; since ExistsInRole returned
                                            // true, one of the two lookups finds it.
                                            Principal userObject2 = FindUserInRole(role, userObject);
                                            if (userObject2 == null)
                                            {
                                                userObject2 = FindGroupInRole(role, userObject);
                                            }

                                            // Failures are caught per object, so one failed
                                            // removal is reported in red and the loop carries on
                                            // with the next object.
                                            try
                                            {
                                                securityUtils.RemoveUser(role, userObject2);

                                                statusString = String.Format(CultureInfo.InvariantCulture, Properties.Resources.SuccessfullyRemovedUserMessage, userObject.Name, role.Name);
                                                errorStrings.Add(statusString);
                                                OutputMessage(3, statusString);
                                            }
                                            catch (Exception ex)
                                            {
                                                errorStrings.Clear();
                                                statusString = String.Format(CultureInfo.InvariantCulture, Properties.Resources.FailedToRemoveUserMessage, userObject.Name, ex.Message);
                                                errorStrings.Add(statusString);
                                                OutputMessage(2, statusString);
                                            }
                                        }
                                        else
                                        {
                                            errorStrings.Clear();
                                            statusString = String.Format(CultureInfo.InvariantCulture, Properties.Resources.UserDoesntExistInRole, userObject.Name, role.Name);
                                            errorStrings.Add(statusString);
                                            OutputMessage(2, statusString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        OutputMessage(2, errorStrings);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-object try, such as a failed refresh call, end the run as
                // in AddRoleAssignments.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Critical, ex, EventID.LogonError);
                List<string> errorStrings;
                errorStrings = new List<string>();
                errorStrings.Add(ex.Message);
                OutputMessage(2, errorStrings);
            }
        }

        /// <summary>
        /// Turns on/off the progress pane and controls
        /// </summary>
        /// <param name="enable"></param>
        private void EnableProgress(bool enable)
        {
            // Next is never offered; during work only Cancel is enabled, and afterwards Finish and
            // Back are enabled and Cancel is not.
            canGoNext = false;
            if (enable)
            {
                //Disable the status transition buttons.
                canFinish = false;
                canGoBack = false;

                canCancel = true;

                ProgressText.Text = Properties.Resources.ApplyingSecurityUpdatesPleaseWait;

            }
            else
            {
                //Re-enable the Status Transition buttons
                canFinish = true;
                canGoBack = true;

                canCancel = false;

                ProgressText.Text = Properties.Resources.FinishedApplyingUpdates;
            }

            // The wizard manager is told to refresh so the new flag values show on its buttons.
            UpdateButtons();
        }

        private void ApplyChanges()
        {
            WPFHelpers.DoEvents(); // lets the main form actually update

            //Turn on the "please wait dialog".
            EnableProgress(true);

            // Add mode first builds globalSecUtil and tests the selected objects, because
            // AddRoleAssignments reads credentials from it; remove mode does neither.
            if (securityRoleWizard.IsAddMode)
            {
                globalSecUtil = new SecurityUtils(securityRoleWizard.MainWindow);
                globalSecUtil.TestSelectedObjects(securityRoleWizard.SelectedUsers, false); // false == don't test server
                AddRoleAssignments();
            }
            else
            {
                RemoveRoleAssignments();
            }

            //restore the default cursor
            this.Cursor = null;
            // Switches the page to its finished state, enabling Finish and Back, after all servers
            // have been processed.
            EnableProgress(false);
        }

        private void UpdateButtons()
        {
            wizardManager.UpdateButtonStates();
        }

    }


}
