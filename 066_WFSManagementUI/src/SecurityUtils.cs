/*
 * Lets an administrator pick directory users or groups and adds them as members of a workflow
 * role. SelectUsers shows the Windows object picker and returns the chosen objects. AddUser turns
 * each chosen object into an NT4-style trustee name and a SID, makes sure the trustee has an Admin
 * store role assignment, and then adds a User or Group principal to the role. When an object can't
 * be read with the current login, PromptIfRequired asks for credentials and stores them in
 * FullUserName, Password, Domain and UserName. AddUser then reuses these to rebind. When
 * threadSafeMode is true, the prompt, cursor changes, message boxes and command requery are
 * skipped, and failures are reported only in the returned list.
 */
namespace WFSManagementUI
    {
        using System;
        using System.Collections.Generic;
        using System.Globalization;
        using System.Windows;
        using System.Windows.Controls;
        using System.Windows.Documents;
        using System.Windows.Input;
        using System.Windows.Shapes;
        using System.DirectoryServices;
        using System.Runtime.InteropServices;
        using System.Xml.Serialization;

        using UIHelper;
        using Obrotro.WorkflowStudio.CustomActivities.Editors;
        using Obrotro.WorkflowStudio.Helpers.UISecurityHelper;

        using System.Diagnostics.Contracts;

        /// <summary>
        /// Keeps the main window for cursor changes and store access, together with the credentials
        /// captured by the most recent prompt. The credentials persist across calls on the same
        /// instance.
        /// </summary>
        internal class SecurityUtils
        {
            private MainWindowClass mainWindow;
            public SecurityUtils(MainWindowClass mainWindow)
            {
                this.mainWindow = mainWindow;
            }

            #region Public Methods
            /// <summary>
            /// Builds two scope descriptions, wraps them with the init info in ObjectPickerWrapper
            /// and shows the dialog owned by parentWindow's window handle. Returns the selected
            /// objects. Returns null when nothing is returned or when any exception occurs, since
            /// the catch block is empty.
            /// </summary>
            public Obrotro.WorkflowStudio.CustomActivities.Editors.ADObject[] SelectUsers(Window parentWindow)
            {
                try
                {
                    List<DSOP_SCOPE_INIT_INFO> mScopes = new List<DSOP_SCOPE_INIT_INFO>();

                    DSOP_SCOPE_INIT_INFO mScope;
                    mScope = new DSOP_SCOPE_INIT_INFO();
                    // The native structure must report its own marshalled size in cbSize, so this
                    // is computed from the managed layout rather than fixed.
                    mScope.cbSize = (uint)(Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO)));

                    mScope.flType = 0x7;
                    mScope.flScope = 0xE1;

                    mScope.FilterFlags.Uplevel.flBothModes = 0x2AF;

                    mScope.FilterFlags.flDownlevel = 0x801F7FF7;

                    mScope.pwzADsPath = null;
                    mScope.pwzDcName = null;
                    mScope.hr = 0;

                    mScopes.Add(mScope);


                    mScope = new DSOP_SCOPE_INIT_INFO();
                    mScope.cbSize = (uint)(Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO)));

                    mScope.flType = 0x78;
                    mScope.flScope = 0xE0;

                    mScope.FilterFlags.Uplevel.flBothModes = 0x2AF;

                    mScope.FilterFlags.flDownlevel = 0x801F7FF7;

                    mScope.pwzADsPath = null;
                    mScope.pwzDcName = null;
                    mScope.hr = 0;

                    mScopes.Add(mScope);

                    DSOP_INIT_INFO info;
                    info = new DSOP_INIT_INFO();
                    info.cbSize = (uint)Marshal.SizeOf(info);
                    info.pwzTargetComputer = null;
                    // This count must match the number of scopes in mScopes, which is handed to
                    // the wrapper along with this info.
                    info.cDsScopeInfos = (uint)mScopes.Count;
                    info.flOptions = 0x3;
                    // No extra attributes are requested, so no attribute name array is supplied.
                    info.cAttributesToFetch = 0;
                    info.apwzAttributeNames = new IntPtr();

                    ADObject[] value = null;

                    // init the picker
                    ObjectPickerWrapper wrappedPicker = new ObjectPickerWrapper(info, mScopes);

                    // show the dialog box, the current window would need to be set as the owner of the dialog
                    IntPtr owner = new System.Windows.Interop.WindowInteropHelper(parentWindow).Handle;

                    // show the object picker
                    value = wrappedPicker.ShowObjectPicker(owner);
                    // A null result drops through to the final return null, so callers can't tell
                    // a cancelled picker from a failure.
                    if (value != null)
                    {
                        return value;
                    }
                }
                catch
                {
                }
                return null;
            }

            public string FullUserName
            {
                get;
                set;
            }
            public string UserName
            {
                get;
                set;
            }
            public string Password
            {
                get;
                set;
            }
            public string Domain
            {
                get;
                set;
            }

            /// <summary>
            /// Reading a property forces the entry to bind to the directory. Any exception, not
            /// only a COMException, is reported as true, and a successful read returns false.
            /// </summary>
            public static bool TestForAccessViolation(DirectoryEntry adObject)
            {
                bool accessViolationOccurred = false;
                try
                {
                    // Note that the result value is not used. We are just causing a COMException to 
                    // be thrown, if an error occurs - so no need to clutter code with unnecessary
                    // test of value.
                    object result = adObject.Properties["distinguishedName"];
                }
                catch
                {
                    accessViolationOccurred = true;
                }

                return accessViolationOccurred;
            }

            /// <summary>
            /// Returns the text before the last backslash: "CORP\alice" gives "CORP", and "A\B\c"
            /// gives "A\B". A name with no backslash, or with one only at position 0 such as
            /// "\alice", gives "".
            /// </summary>
            public static string ParseDomainFromFullUserName(string fullName)
            {
                string domain = "";

                int index = fullName.LastIndexOf("\\", StringComparison.OrdinalIgnoreCase);
                if (index > 0)
                {
                    domain = fullName.Substring(0, index);
                }

                return domain;
            }

            /// <summary>
            /// Returns the text after the last backslash: "CORP\alice" gives "alice". With no
            /// backslash, or with one only at position 0, the whole input is returned, so "\alice"
            /// stays "\alice".
            /// </summary>
            public static string ParseFullUserName(string fullName)
            {
                string userName = "";

                int index = fullName.LastIndexOf("\\", StringComparison.OrdinalIgnoreCase);
                if (index > 0)
                {
                    userName = fullName.Substring(index + 1);
                }
                else
                {
                    userName = fullName;
                }
                return userName;
            }

            public static string ParseDCPart(string path)
            {
                string domain = "";

                int index = path.IndexOf("DC=", StringComparison.OrdinalIgnoreCase);
                if (index > 0)
                {
                    // The search starts at the "DC=" match, so a comma found here always lies
                    // after it and endIndex is greater than 0 whenever one exists.
                    int endIndex = path.IndexOf(',', index);
                    if (endIndex > 0)
                    {
                        domain = path.Substring(index + 3, endIndex - (index + 3));
                    }
                    else
                    {
                        domain = path.Substring(index + 3);
                    }
                }

                return domain;
            }

            /// <summary>
            /// Stops at the first object whose bind fails, so at most one credential prompt is
            /// shown per call.
            /// </summary>
            public void TestSelectedObjects(List<ADObject> selectedObjects, bool threadSafeMode)
            {
                foreach (ADObject selectedObject in selectedObjects)
                {
                    DirectoryEntry adObject = new DirectoryEntry(selectedObject.ADsPath);

                    bool cancelled = this.PromptIfRequired(adObject, threadSafeMode);

                    if (cancelled)
                    {
                        break;
                    }
                }
            }
            /// <summary>
            /// Returns true when the entry could not be read and false otherwise, leaving the
            /// stored credentials untouched in the false case. On failure, Domain and UserName are
            /// re-split from FullUserName in both modes. In thread-safe mode that value is whatever
            /// an earlier prompt or caller left.
            /// </summary>
            public bool PromptIfRequired(DirectoryEntry adObject, bool threadSafeMode)
            {
                bool accessViolationOccurred = false;
                if (true == SecurityUtils.TestForAccessViolation(adObject))
                {
                    if (false == threadSafeMode)
                    {
                        // need to login to Domain
                        string targetName = SecurityUtils.ParseDCPart(adObject.Path);
                        string promptTitleForCredentials = String.Format(CultureInfo.InvariantCulture,
                            WFSManagementUI.Properties.Resources.CredentialsPrompt,
                            new object[] { targetName });
                        // The dialog title comes from the CredentialsPrompt resource with the
                        // path's first DC value, such as "corp", inserted.
                        SelbeVel.WFStudio.CredentialManager.Credentials credential = SelbeVel.WFStudio.CredentialManager.CredentialManager.Connect(promptTitleForCredentials, targetName, (System.Windows.Forms.Form)null, (SelbeVel.WFStudio.CredentialManager.OnSuccess)null);
                        // If reading the returned credential throws, the empty catch keeps the
                        // earlier FullUserName and Password.
                        try
                        {
                            this.FullUserName = credential.UserId;
                            this.Password = credential.Password;
                        }
                        catch { }
                    }
                    // Falls back to an empty string when no name has been stored yet, so Domain
                    // and UserName both become "".
                    this.Domain = SecurityUtils.ParseDomainFromFullUserName(this.FullUserName ?? String.Empty);
                    this.UserName = SecurityUtils.ParseFullUserName(this.FullUserName ?? String.Empty);

                    accessViolationOccurred = true;
                }

                return accessViolationOccurred;
            }

            /// <summary>
            /// Works in two passes. The first resolves every selected object to a trustee name,
            /// class name and SID. The second creates missing Admin store assignments and adds each
            /// principal to selectedRole. Returns the collected failure messages; the list is empty
            /// when selectedObjects is null or nothing failed.
            /// </summary>
            public List<string> AddUser(Role selectedRole, ADObject[] selectedObjects, bool threadSafeMode)
            {
                List<string> addFailures = new List<string>();
                // These three lists are always appended together, so index i in each refers to the
                // same selected object.
                List<string> trusteeStrings = new List<string>();
                List<string> objectTypes = new List<string>();
                List<string> securityIDStrings = new List<string>();

                if (null == selectedObjects)
                {
                    return addFailures;
                }

                try
                {
                    foreach (ADObject selectedObject in selectedObjects)
                    {
                        // Get object, and check for bind failure where a domain credential prompt may be required.
                        DirectoryEntry adObject = new DirectoryEntry(selectedObject.ADsPath);

                        // trusteeString is the end result needed to add the user as a role member.
                        string trusteeString = "";
                        string distinguishedName = "";
                        string securityIDString = "";

                        // Paths of the WinNT provider are resolved locally; all other paths go
                        // through the domain name translation branch below.
                        if (adObject.Path.StartsWith("WinNT", StringComparison.OrdinalIgnoreCase))
                        {
                            if ((false == adObject.Path.StartsWith("WinNT://NT AUTHORITY", StringComparison.OrdinalIgnoreCase))
                                && (true == adObject.Properties.Contains("objectSid")))
                            {
                                securityIDString = SecurityRolesResultViewControl.GetSIDString(adObject);
                                trusteeString = SecurityRolesResultViewControl.GetName(securityIDString);
                            }
                            else
                            {
                                // determine Trustee by first parsing computer name from full path
                                int endIndex = adObject.Path.LastIndexOf("/", StringComparison.OrdinalIgnoreCase);
                                int startIndex = adObject.Path.LastIndexOf("/", (endIndex - 1), StringComparison.OrdinalIgnoreCase);
                                if ((endIndex - startIndex) == 1)
                                    startIndex = endIndex;
                                trusteeString = adObject.Path.Substring(startIndex + 1);
                                // replace / with "\"
                                trusteeString = trusteeString.Replace("/", "\\");
                                System.Security.Principal.NTAccount exampleAccount = new System.Security.Principal.NTAccount(trusteeString);

                                if ((null != exampleAccount))
                                {
                                    // An account name that can't be mapped to a SID throws here.
                                    // The outer catch turns that into one failure message and ends
                                    // the whole call, skipping the remaining objects.
                                    securityIDString = exampleAccount.Translate(typeof(System.Security.Principal.SecurityIdentifier)).Value;
                                }
                            }
                        }
                        else
                        {
                            // A true result means the bind failed, so the entry is given the
                            // stored credentials before its properties are read again.
                            bool cancelled = this.PromptIfRequired(adObject, threadSafeMode);
                            if (cancelled)
                            {
                                adObject.Username = this.FullUserName;
                                adObject.Password = this.Password;
                            }
                            // When distinguishedName can't be read, trusteeString stays empty and
                            // the object is silently skipped by the check below.
                            if ((null != adObject.Properties["distinguishedName"]) && (null != adObject.Properties["distinguishedName"].Value))
                            {
                                distinguishedName = adObject.Properties["distinguishedName"].Value.ToString();
                                securityIDString = SecurityRolesResultViewControl.GetSIDString(adObject);
                                // Converts the RFC 1779 distinguished name to NT4 form, such as
                                // "CORP\alice", through the global catalog. The explicit
                                // credentials are used only when the earlier bind failed.
                                ActiveDs.NameTranslateClass translateName = new ActiveDs.NameTranslateClass();
                                if (cancelled)
                                {
                                    translateName.InitEx((int)ActiveDs.ADS_NAME_INITTYPE_ENUM.ADS_NAME_INITTYPE_GC, "", this.UserName, this.Domain, this.Password);
                                }
                                else
                                {
                                    translateName.Init((int)ActiveDs.ADS_NAME_INITTYPE_ENUM.ADS_NAME_INITTYPE_GC, "");
                                }
                                translateName.Set((int)ActiveDs.ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_1779, distinguishedName);
                                trusteeString = translateName.Get((int)ActiveDs.ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_NT4);
                            }
                        }

                        // Objects that produced no trustee name are left out of all three lists.
                        if (false == String.IsNullOrEmpty(trusteeString))
                        {
                            trusteeStrings.Add(trusteeString);
                            objectTypes.Add(selectedObject.ClassName);
                            securityIDStrings.Add(securityIDString);
                        }
                    }

                    Cursor saveCursor = Cursors.Arrow;
                    
                    // check to see if invoked in thread safe mode
                    if (false == threadSafeMode)
                    {
                        saveCursor = mainWindow.Cursor;
                        mainWindow.Cursor = Cursors.Wait;
                        UIHelper.WPFHelpers.DoEvents();
                    }

                    try
                    {
                        for (int i = 0; i < trusteeStrings.Count; i++)
                        {
                            // Check to see if we need to create a new User on the WorkflowStore
                            DAL.User newUser = null;
                            try
                            {
                                bool exists = false;
                                // Check to see if User exists on the server
                                List<DAL.User> users = this.mainWindow.WorkflowStore.GetStoreRoleAssignment(new DAL.RoleType[] { DAL.RoleType.Admin });
                                if (null != users)
                                {
                                    foreach (DAL.User serverUser in users)
                                    {
                                        if (serverUser.FullName == trusteeStrings[i])
                                        {
                                            // User already exists
                                            exists = true;
                                            break;
                                        }
                                    }
                                }
                                // newUser stays null when the trustee already exists, so the
                                // principal built below then carries a null DALUser.
                                if (false == exists)
                                {
                                    newUser = this.mainWindow.WorkflowStore.AddStoreRoleAssignment(trusteeStrings[i], DAL.RoleType.Admin);
                                    // A null result ends the whole call and skips the remaining
                                    // trustees. In interactive mode the error is only shown, so
                                    // the returned list does not contain it.
                                    if (null == newUser)
                                    {
                                        if (false == threadSafeMode)
                                        {
                                            MessageBox.Show(this.mainWindow.WorkflowStore.LastError,
                                                WFSManagementUI.Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                                        }
                                        else
                                        {
                                            addFailures.Add(this.mainWindow.WorkflowStore.LastError);
                                        }
                                        return addFailures;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                string message = WFSManagementUI.Properties.Resources.RoleAssignmentFailed + Environment.NewLine +
                                    Environment.NewLine + WFSManagementUI.Properties.Resources.Message + " " + ex.Message;

                                addFailures.Add(message);

                                if (false == threadSafeMode)
                                {
                                    MessageBox.Show(message, WFSManagementUI.Properties.Resources.Title,
                                        MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                return addFailures;
                            }

                            // Only the exact, case-sensitive class name "Group" creates a Group
                            // principal; every other class becomes a User.
                            if (objectTypes[i].Equals("Group"))
                            {
                                Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Group principal = new Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Group(trusteeStrings[i], securityIDStrings[i]);
                                principal.DALUser = newUser;
                                try
                                {
                                    selectedRole.AddAssignment(principal);
                                }
                                catch (Exception ex)
                                {
                                    string error = string.Format(CultureInfo.InvariantCulture, Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_6301,
                                        new object[] { principal.Name, selectedRole.Name, Environment.NewLine,
                                Environment.NewLine, ex.Message });

                                    addFailures.Add(error);
                                    if (false == threadSafeMode)
                                    {
                                        MessageBox.Show(error, WFSManagementUI.Properties.Resources.Title,
                                            MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                }
                            }
                            else
                            {
                                User principal = new User(trusteeStrings[i], securityIDStrings[i]);
                                principal.DALUser = newUser;
                                try
                                {
                                    selectedRole.AddAssignment(principal);
                                }
                                catch (Exception ex)
                                {
                                    string error = string.Format(CultureInfo.InvariantCulture, Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_6301,
                                        new object[] { principal.Name, selectedRole.Name, Environment.NewLine,
                                Environment.NewLine, ex.Message });
                                    addFailures.Add(error);
                                    if (false == threadSafeMode)
                                    {
                                        MessageBox.Show(error, WFSManagementUI.Properties.Resources.Title,
                                            MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (false == threadSafeMode)
                        {
                            mainWindow.Cursor = saveCursor;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures caught here, such as bind or translation errors, are added to
                    // the returned list.
                    addFailures.Add(ex.Message);
                    if (false == threadSafeMode)
                    {
                        MessageBox.Show(ex.Message, WFSManagementUI.Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                finally
                {
                    if (false == threadSafeMode)
                    {
                        // Makes WPF re-query the commands' CanExecute state, so buttons reflect
                        // the changed role membership.
                        CommandManager.InvalidateRequerySuggested();
                    }
                }
                return addFailures;
            }

            public void RemoveUser(Role selectedRole, Principal principal)
            {
                // Delegates directly to the role; any exception from it reaches the caller.
                selectedRole.RemoveAssignment(principal);
            }
            #endregion

        }
    }
