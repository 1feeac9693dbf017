/*
 * Models one workflow security role as a WPF dependency object: its name, description, assigned
 * users and groups, its server, and an optional runtime that scopes it. AddAssignment and
 * RemoveAssignment pick the first running workflow runtime in Server.Runtimes and run a PowerShell
 * cmdlet from the core snap-in against it. Only after that cmdlet returns do they update the
 * shared UISecurityHelper.Instance user and group lists and this role's own Users and Groups. If
 * no runtime is running, both methods return without doing anything, and any failure is traced
 * with the principal and role names and rethrown.
 */
namespace Obrotro.WorkflowStudio.Helpers.UISecurityHelper
{
    using System;
    using System.IO;

    using Microsoft.Win32;

    using System.Windows;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;

    public class Role : DependencyObject
    {

        /// <summary>
        /// Only the non-default constructors set this field, so a default-constructed role keeps it
        /// null. Outside code reads it through the read-only GALRETIARoleInfo property.
        /// </summary>
        private GALRETIARoleInfo ctxRoleInfo;

        #region Default constructor

        /// <summary>
        /// Starts with empty strings and empty collections so bindings never see null lists. Server
        /// stays null, so it must be assigned before AddAssignment or RemoveAssignment, because
        /// both iterate Server.Runtimes.
        /// </summary>
        public Role()
        {
            this.Name = "";
            this.Description = "";
            this.Groups = new GroupsObservableCollection();
            this.Users = new UsersObservableCollection();
            this.ctxRoleInfo = null;
            this.Server = null;
            this.Runtime = null;
        }

        #endregion

        #region Non default constructor

        /// <summary>
        /// Copies name and description out of ctxRoleInfo, which must not be null. Runtime is left
        /// null, so assignment cmdlets made through this role get a null scope.
        /// </summary>
        public Role(GALRETIARoleInfo ctxRoleInfo, Server server)
        {
            this.Name = ctxRoleInfo.RoleName;
            this.Description = ctxRoleInfo.RoleDescription;
            this.ctxRoleInfo = ctxRoleInfo;
            this.Groups = new GroupsObservableCollection();
            this.Users = new UsersObservableCollection();
            this.Server = server;
            this.Runtime = null;
        }

        /// <summary>
        /// This creates a role scoped to a runtime. That runtime's GALRETIAWorkflowRuntime, when set,
        /// becomes the scope of each assignment command. It need not be the runtime that runs the
        /// command.
        /// </summary>
        public Role(GALRETIARoleInfo ctxRoleInfo, Server server, Runtime runtime)
        {
            this.Name = ctxRoleInfo.RoleName;
            this.Description = ctxRoleInfo.RoleDescription;
            this.ctxRoleInfo = ctxRoleInfo;
            this.Groups = new GroupsObservableCollection();
            this.Users = new UsersObservableCollection();
            this.Server = server;
            this.Runtime = runtime;
        }

        #endregion

        //
        // Role Dependency Property Name.
        //
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("NameProperty", typeof(String), typeof(Role));
        public String Name
        {
            get
            {
                // The value is held in the dependency property system, so bound UI sees changes.
                // The as cast yields null rather than throwing if the stored value is not a
                // string.
                return (this.GetValue(NameProperty) as String);
            }
            set
            {
                this.SetValue(NameProperty, value);
            }
        }

        //
        // Role Dependency Property Description.
        //
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("DescriptionProperty", typeof(String), typeof(Role));
        public String Description
        {
            get
            {
                return (this.GetValue(DescriptionProperty) as String);
            }
            set
            {
                this.SetValue(DescriptionProperty, value);
            }
        }

        //
        // Role Dependency Property Groups.
        //
        public static readonly DependencyProperty GroupsProperty = DependencyProperty.Register("GroupsProperty", typeof(GroupsObservableCollection), typeof(Role));

        /// <summary>
        /// Holds the groups assigned to this role. AddAssignment and RemoveAssignment change it in
        /// place, while the setter swaps in a whole new collection instance.
        /// </summary>
        public GroupsObservableCollection Groups
        {
            get
            {
                return (this.GetValue(GroupsProperty) as GroupsObservableCollection);
            }
            set
            {
                this.SetValue(GroupsProperty, value);
            }
        }

        //
        // Role Dependency Property Users.
        //
        public static readonly DependencyProperty UsersProperty = DependencyProperty.Register("UsersProperty", typeof(UsersObservableCollection), typeof(Role));

        /// <summary>
        /// Holds the users assigned to this role and is kept in step by the same add and remove
        /// paths as Groups.
        /// </summary>
        public UsersObservableCollection Users
        {
            get
            {
                return (this.GetValue(UsersProperty) as UsersObservableCollection);
            }
            set
            {
                this.SetValue(UsersProperty, value);
            }
        }

        //
        // Role Dependency Property Server.
        //
        public static readonly DependencyProperty ServerProperty = DependencyProperty.Register("ServerProperty", typeof(Server), typeof(Role));

        public Server Server
        {
            get
            {
                return (this.GetValue(ServerProperty) as Server);
            }
            set
            {
                this.SetValue(ServerProperty, value);
            }
        }

        //
        // Role Dependency Property Runtime.
        //
        public static readonly DependencyProperty RuntimeProperty = DependencyProperty.Register("RuntimeProperty", typeof(Runtime), typeof(Role));

        /// <summary>
        /// When set and its GALRETIAWorkflowRuntime is non-null, this runtime becomes the Scope
        /// argument of each assignment cmdlet. It need not be the runtime that executes the cmdlet.
        /// </summary>
        public Runtime Runtime
        {
            get
            {
                return (this.GetValue(RuntimeProperty) as Runtime);
            }
            set
            {
                this.SetValue(RuntimeProperty, value);
            }
        }

        //
        // CTX Role Info Database Object.
        //
        public GALRETIARoleInfo GALRETIARoleInfo
        {
            get
            {
                // Returns null for a role made with the default constructor.
                return this.ctxRoleInfo;
            }
        }

        #region Role Remove Assignment

        // Remove a role assignment.
        public void RemoveAssignment(Principal principal)
        {
            string name = principal.Name;

            try
            {
                GALRETIAWorkflowRuntime ctxWorkflowRuntime = null;
                GALRETIAWorkflowRuntime ctxRoleScopeRuntime = null;

                // Without a scoping runtime, ctxRoleScopeRuntime stays null and is still passed as
                // the Scope parameter.
                if (this.Runtime != null && this.Runtime.GALRETIAWorkflowRuntime != null)
                {
                    ctxRoleScopeRuntime = this.Runtime.GALRETIAWorkflowRuntime;
                }

                // The first Running runtime in Server.Runtimes order is used. Runtimes without a
                // GALRETIAWorkflowRuntime are skipped.
                foreach (Runtime runtime in this.Server.Runtimes)
                {
                    if (runtime.GALRETIAWorkflowRuntime != null)
                    {
                        if (runtime.GALRETIAWorkflowRuntime.ServiceStatus == RuntimeStatus.Running)
                        {
                            ctxWorkflowRuntime = runtime.GALRETIAWorkflowRuntime;
                            break;
                        }
                    }
                }

                // If no runtime is Running, the method ends here silently: no cmdlet runs and no
                // list is changed.
                if (ctxWorkflowRuntime != null)
                {
                    RunspaceConfiguration runspaceConfiguration = RunspaceConfiguration.Create();
                    PSSnapInException warning;
                    // Loads the core snap-in so the cmdlet name resolves. The warning output is
                    // not inspected.
                    runspaceConfiguration.AddPSSnapIn(EnglishOnly.Core_PSSnapIn_Name, out warning);

                    // The runspace and pipeline are disposed by their using blocks as soon as
                    // Invoke returns or throws.
                    using (Runspace runspace = RunspaceFactory.CreateRunspace(runspaceConfiguration))
                    {
                    runspace.Open();

                    using (Pipeline pipeLine = runspace.CreatePipeline())
                    {
                        // Create the command for removing the role assignment.
                        Command addWFSRoleMember = new Command(EnglishOnly.Cmdlet_RemoveWFSRoleAssmnt);

                        // The WFRT parameter takes an array, here holding only the running runtime
                        // chosen above.
                        addWFSRoleMember.Parameters.Add(EnglishOnly.Cmdlet_ParamName_WFRT, new GALRETIAWorkflowRuntime[] { ctxWorkflowRuntime });
                        addWFSRoleMember.Parameters.Add(EnglishOnly.Cmdlet_ParamName_Role, this.Name);
                        addWFSRoleMember.Parameters.Add(EnglishOnly.Cmdlet_ParamName_Account, name);
                        addWFSRoleMember.Parameters.Add(EnglishOnly.Cmdlet_ParamName_Scope, ctxRoleScopeRuntime);
                        pipeLine.Commands.Add(addWFSRoleMember);
                        // Invoke runs synchronously. If it throws, control goes to the catch, so
                        // neither the shared lists nor this role's lists change.
                        pipeLine.Invoke();
                    }
                    }

                    //
                    // Role-for-the-local-copy-of-the-role (i.e. Role)
                    //
                    this.RemoveAssignmentFromLocalList(principal);

                    //
                    // Role-for-the-user-copy-of-the-role (i.e. Role)
                    //
                    if (principal is User)
                    {
                        // Looks up the user by Sid in the shared singleton list, so the matching
                        // entry is updated even if it is a different object from principal. If
                        // there is no match, nothing is removed there.
                        User user = UISecurityHelper.Instance.Users.FindBySid(principal.Sid);
                        if (user != null)
                        {
                            user.RoleMemberships.Remove(this);
                        }
                    }
                    else // (principal is Group)
                    {
                        // Any principal that is not a User is looked up in the shared Groups list.
                        Group group = UISecurityHelper.Instance.Groups.FindBySid(principal.Sid);
                        if (group != null)
                        {
                            group.RoleMemberships.Remove(this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the principal name, the role name and the exception message before passing
                // the exception on.
                TraceHelper.TraceError(SourceNameConstants.MUI, (int)MUITraceId.RoleRemoveAssignmentFailed, principal.Name, this.Name, Environment.NewLine, Environment.NewLine, ex.Message);
                // Because this is throw ex rather than a bare throw, the rethrown exception's
                // stack trace starts in this method.
                throw (ex);
            }
        }

        #endregion
        #region Role Add Assignment

        // Add a role assignment.
        public void AddAssignment(Principal principal)
        {
            // Captured before the try so the catch can report which account failed.
            string name = principal.Name;

            try
            {
                GALRETIAWorkflowRuntime ctxWorkflowRuntime = null;
                GALRETIAWorkflowRuntime ctxRoleScopeRuntime = null;

                if (this.Runtime != null && this.Runtime.GALRETIAWorkflowRuntime != null)
                {
                    ctxRoleScopeRuntime = this.Runtime.GALRETIAWorkflowRuntime;
                }

                // Uses the same runtime choice as RemoveAssignment: the first runtime in
                // Server.Runtimes order whose GALRETIAWorkflowRuntime exists and is Running.
                foreach (Runtime runtime in this.Server.Runtimes)
                {
                    if (runtime.GALRETIAWorkflowRuntime != null)
                    {
                        if (runtime.GALRETIAWorkflowRuntime.ServiceStatus == RuntimeStatus.Running)
                        {
                            ctxWorkflowRuntime = runtime.GALRETIAWorkflowRuntime;
                            break;
                        }
                    }
                }

                // With no running runtime, nothing is added anywhere and no error is raised.
                if (ctxWorkflowRuntime != null)
                {
                    RunspaceConfiguration runspaceConfiguration = RunspaceConfiguration.Create();
                    PSSnapInException warning;
                    runspaceConfiguration.AddPSSnapIn(EnglishOnly.Core_PSSnapIn_Name, out warning);

                    using (Runspace runspace = RunspaceFactory.CreateRunspace(runspaceConfiguration))
                    {
                    runspace.Open();

                    using (Pipeline pipeLine = runspace.CreatePipeline())
                    {
                        // Create the command for adding the role assignment.
                        Command addWFSRoleMember = new Command(EnglishOnly.Cmdlet_AddWFSRoleAssmnt);

                        addWFSRoleMember.Parameters.Add(EnglishOnly.Cmdlet_ParamName_WFRT, new GALRETIAWorkflowRuntime[] { ctxWorkflowRuntime });
                        addWFSRoleMember.Parameters.Add(EnglishOnly.Cmdlet_ParamName_Role, this.Name);
                        addWFSRoleMember.Parameters.Add(EnglishOnly.Cmdlet_ParamName_Account, name);
                        addWFSRoleMember.Parameters.Add(EnglishOnly.Cmdlet_ParamName_Scope, ctxRoleScopeRuntime);
                        pipeLine.Commands.Add(addWFSRoleMember);
                        // The local updates below run only after this call returns without
                        // throwing.
                        pipeLine.Invoke();
                    }
                    }

                    //
                    // Role-for-the-user-copy-of-the-role (i.e. Role)
                    //
                    // Ensure the user-role and group-role collections contain the Role member.
                    //
                    if (principal is User)
                    {
                        // If no shared user has this Sid, the principal object itself joins the
                        // shared list, so later FindBySid calls return it. Either way, this role
                        // is then added to that user's memberships.
                        User user = UISecurityHelper.Instance.Users.FindBySid(principal.Sid);
                        if (user == null)
                        {
                            user = principal as User;
                            UISecurityHelper.Instance.Users.Add(user);
                        }
                        user.RoleMemberships.Add(this);
                    }
                    else // (principal is Group)
                    {
                        // Mirrors the user branch for groups: principal itself is added to the
                        // shared Groups list when its Sid is not yet present.
                        Group group = UISecurityHelper.Instance.Groups.FindBySid(principal.Sid);
                        if (group == null)
                        {
                            group = principal as Group;
                            UISecurityHelper.Instance.Groups.Add(group);
                        }
                        group.RoleMemberships.Add(this);
                    }

                    //
                    // Role-for-the-local-copy-of-the-role (i.e. Role)
                    //
                    this.AddAssignmentToLocalList(principal);
                }
            }
            catch (Exception ex)
            {
                // Uses the name captured at the start of the method together with the role name
                // and the exception message.
                TraceHelper.TraceError(SourceNameConstants.MUI, (int)MUITraceId.AddingRoleAssignmentFailed, name, this.Name, Environment.NewLine, Environment.NewLine, ex.Message);
                throw (ex);
            }
        }

        #endregion

        /// <summary>
        /// Collection Remove matches by Equals, not by Sid as the Find methods do. A principal that
        /// is neither User nor Group is ignored.
        /// </summary>
        private void RemoveAssignmentFromLocalList(Principal principal)
        {
            if (principal is User)
            {
                User user = principal as User;
                this.Users.Remove(user);
            }
            else if (principal is Group)
            {
                Group group = principal as Group;
                this.Groups.Remove(group);
            }
        }


        /// <summary>
        /// Appends without checking whether the principal is already present, so calling it twice
        /// for the same principal adds it twice.
        /// </summary>
        private void AddAssignmentToLocalList(Principal principal)
        {
            if (principal is User)
            {
                User user = principal as User;
                this.Users.Add(user);
            }
            else if (principal is Group)
            {
                Group group = principal as Group;
                this.Groups.Add(group);
            }
        }

    }
}
