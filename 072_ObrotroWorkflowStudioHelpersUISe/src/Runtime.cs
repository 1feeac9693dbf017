/*
 * Represents one workflow runtime under a host Server for a WPF security view, holding its name,
 * description, role list and server, and rebuilding role memberships on request. ThreadSafeMode
 * chooses where Roles and Server are stored: plain fields when true, dependency properties when
 * false. The mode must be set before those properties are assigned, as every constructor does,
 * because each getter reads only the current mode's store. RefreshRoleMembership copies the
 * server's roles onto this runtime, runs two role assignment queries through PowerShell, and links
 * users and groups from the shared UISecurityHelper.Instance lists to those copies.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security.Principal;
using System.Diagnostics;

namespace Obrotro.WorkflowStudio.Helpers.UISecurityHelper
{
    public class Runtime : DependencyObject
    {
        /// <summary>
        /// Name and Description are dependency properties whatever ThreadSafeMode is.
        /// </summary>
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("NameProperty", typeof(string), typeof(Runtime));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("DescriptionProperty", typeof(string), typeof(Runtime));
        public static readonly DependencyProperty RolesProperty = DependencyProperty.Register("RolesProperty", typeof(RolesObservableCollection), typeof(Runtime));
        public static readonly DependencyProperty ServerProperty = DependencyProperty.Register("ServerProperty", typeof(Server), typeof(Runtime));


        /// <summary>
        /// GALRETIAWorkflowRuntime represents the remote Workflow Runtime (in CTXWSIM)
        /// </summary>
        private GALRETIAWorkflowRuntime ctxWorkflowRuntime;

        /// <summary>
        /// Server represents the host server to which the runtime belongs
        /// (in PowerShell windows application)
        /// </summary>
        private Server server;

        /// <summary>
        /// Need to replicate "Roles" as in non-thread safe mode
        /// </summary>
        private RolesObservableCollection roles = new RolesObservableCollection();

        /// <summary>
        /// Server and the wrapped runtime stay null here; RefreshRoleMembership reads Server.Roles,
        /// so Server must be set before it is called.
        /// </summary>
        public Runtime(bool threadSafeMode)
        {
            ThreadSafeMode = threadSafeMode;
            Name = "";
            Description = "";
            Roles = new RolesObservableCollection();
        }

        public Runtime(bool threadSafeMode, string name, Server server)
        {
            ThreadSafeMode = threadSafeMode;
            Name = name;
            Description = "";
            this.Server = server;
            Roles = new RolesObservableCollection();
        }

        /// <summary>
        /// ctxWorkflowRuntime must not be null, since Name is read from its ServiceName. This is
        /// the only constructor that sets GALRETIAWorkflowRuntime; nodes built the other ways keep it
        /// null.
        /// </summary>
        public Runtime(bool threadSafeMode, GALRETIAWorkflowRuntime ctxWorkflowRuntime, Server server)
        {
            ThreadSafeMode = threadSafeMode;
            this.ctxWorkflowRuntime = ctxWorkflowRuntime;
            Name = ctxWorkflowRuntime.ServiceName;
            this.Server = server;
            Description = "";
            Roles = new RolesObservableCollection();
        }

        public String Name
        {
            get { return (String)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }
        public String Description
        {
            get { return (String)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        /// <summary>
        /// An auto property rather than a dependency property, so it carries no dispatcher check;
        /// it decides which store Roles and Server use.
        /// </summary>
        public Boolean ThreadSafeMode { get; set; }
        /// <summary>
        /// When the mode is true, reads and writes use the roles field; otherwise they use the
        /// RolesProperty value. Changing the mode does not move values between the two stores.
        /// </summary>
        public RolesObservableCollection Roles
        {
            get
            {
                if (ThreadSafeMode)
                    return roles;
                else
                    return (RolesObservableCollection)GetValue(RolesProperty);
            }
            set
            {
                if (ThreadSafeMode)
                    roles = value;
                else
                    SetValue(RolesProperty, value);
            }
        }
        public Server Server
        {
            get
            {
                if (ThreadSafeMode)
                    return server;
                else
                    return (Server)GetValue(ServerProperty);
            }
            set
            {
                if (ThreadSafeMode)
                    server = value;
                else
                    SetValue(ServerProperty, value);
            }
        }

        public GALRETIAWorkflowRuntime GALRETIAWorkflowRuntime
        {
            get { return ctxWorkflowRuntime; }
        }

        /// <summary>
        /// Needs Server with its Roles and Runtimes already filled. The steps run in a fixed order:
        /// rebuild Roles, query assignments for all accounts, then query for the current user. The
        /// last step depends on the RoleMemberships filled by the second to tell direct roles from
        /// inherited ones. Any exception is traced and rethrown, and the runspace is disposed
        /// either way.
        /// </summary>
        public void RefreshRoleMembership(Boolean threadSafeMode)
        {
            Runspace rs = null;
            try
            {
                // Set first so that Roles below resolves to the store for the requested mode.
                this.ThreadSafeMode = threadSafeMode;

                //(Re)populate server's Roles to include all the available roles of the server
                this.Roles.Clear();
                foreach (Role r in this.Server.Roles)
                {
                    // Each copy is built from the server role's info with this runtime passed in,
                    // so the members added below attach to this runtime's copies and not to
                    // Server.Roles.
                    Role rCopy = new Role(r.GALRETIARoleInfo, this.Server, this);
                    this.Roles.Add(rCopy);
                }

                //First, by running Get-CTXWFSIMRoleAssignment against runtime, populate each Role's RM on each user
                //NOTE: we need 1 host server up to run 'Get-CTXWFSIMRoleAssignment' cmdlet
                Collection<PSObject> results = null;

                // The runspace loads the snap-in named by EnglishOnly.Core_PSSnapIn_Name so that
                // the role assignment cmdlet can be resolved.
                RunspaceConfiguration rc = RunspaceConfiguration.Create();
                PSSnapInException warning;
                rc.AddPSSnapIn(EnglishOnly.Core_PSSnapIn_Name, out warning);
                // One runspace serves both pipelines and is disposed in finally.
                rs = RunspaceFactory.CreateRunspace(rc);
                rs.Open();
                GALRETIAWorkflowRuntime workingRuntime = null;

                using (Pipeline receivePipeline = rs.CreatePipeline())
                {
                    Command getRuntimeRA = new Command(EnglishOnly.Cmdlet_GetWFSRoleAssmnt);
                    // Starts from this node's own runtime, which is replaced only when it is null
                    // or not Running.
                    workingRuntime = this.GALRETIAWorkflowRuntime;

                    //Ensure that we are connected to a runtime
                    if (workingRuntime == null || workingRuntime.ServiceStatus != RuntimeStatus.Running)
                    {
                        // The first runtime in Server.Runtimes that reports Running is used, so list
                        // order decides the choice. If none is Running, workingRuntime keeps this
                        // node's own runtime, even when that runtime is not Running.
                        foreach (Runtime remoteHost in this.Server.Runtimes)
                        {
                            if (remoteHost.GALRETIAWorkflowRuntime != null && remoteHost.GALRETIAWorkflowRuntime.ServiceStatus == RuntimeStatus.Running)
                            {
                                workingRuntime = remoteHost.GALRETIAWorkflowRuntime;
                                break;
                            }
                        }
                    }

                    // Both queries are skipped only when this node has no runtime and no sibling
                    // is Running. Results then stays null, and the copied roles get no members.
                    if (workingRuntime != null)
                    {
                        // The cmdlet runs against workingRuntime, which may be a sibling, while
                        // the scope parameter names this node's own runtime whenever it has one.
                        // Example: this runtime is stopped and a sibling is Running, so the query
                        // goes through the sibling but is scoped to this runtime.
                        getRuntimeRA.Parameters.Add(EnglishOnly.Cmdlet_ParamName_WFRT, new GALRETIAWorkflowRuntime[] { workingRuntime });
                        if (GALRETIAWorkflowRuntime != null)
                            getRuntimeRA.Parameters.Add(EnglishOnly.Cmdlet_ParamName_Scope, GALRETIAWorkflowRuntime);
                        receivePipeline.Commands.Add(getRuntimeRA);
                        results = receivePipeline.Invoke();
                    }
                }

                if (results != null)
                {
                    foreach (PSObject psObj in results)
                    {
                        // Objects that are not role assignment info are skipped, and so are
                        // records whose RoleName matches no copied role.
                        GALRETIARoleAssignmentInfo ra = psObj.BaseObject as GALRETIARoleAssignmentInfo;
                        if (ra != null)
                        {
                            Role r = this.Roles.FindByName(ra.RoleName);
                            if (r != null)
                            {
                                // Account types other than User and Group are ignored.
                                if (ra.AccountType == AccountType.User)
                                {
                                    // The shared user with this SID is reused, so one account maps
                                    // to one User across runtimes; a new one is created and
                                    // registered only if none exists.
                                    User u = UISecurityHelper.Instance.Users.FindBySid(ra.AccountSid);
                                    
                                    if (u == null)
                                    {
                                        u = new User(ra.AccountName, ra.AccountSid);
                                        UISecurityHelper.Instance.Users.Add(u);
                                    }

                                    r.Users.Add(u);
                                    // This back link is what the current-user step reads to detect
                                    // direct membership.
                                    u.RoleMemberships.Add(r);
                                }
                                else if (ra.AccountType == AccountType.Group)
                                {
                                    // Groups use the same find-or-create by SID against the shared
                                    // Groups list.
                                    Group g = UISecurityHelper.Instance.Groups.FindBySid(ra.AccountSid);

                                    if (g == null)
                                    {
                                        g = new Group(ra.AccountName, ra.AccountSid);
                                        UISecurityHelper.Instance.Groups.Add(g);
                                    }

                                    r.Groups.Add(g);
                                    g.RoleMemberships.Add(r);
                                }
                            }
                        }
                    }
                }


                //Below, construct the InheritedRoleMembership list for current user
                results = null;
                using (Pipeline pipeline = rs.CreatePipeline())
                {
                    Command getCurrentUserRA = new Command(EnglishOnly.Cmdlet_GetWFSRoleAssmnt);
                    if (workingRuntime != null)
                    {
                        getCurrentUserRA.Parameters.Add(EnglishOnly.Cmdlet_ParamName_WFRT, new GALRETIAWorkflowRuntime[] { workingRuntime });
                        if (GALRETIAWorkflowRuntime != null)
                            getCurrentUserRA.Parameters.Add(EnglishOnly.Cmdlet_ParamName_Scope, GALRETIAWorkflowRuntime);
                        // Uses the same runtime and scope as the first query, plus the
                        // current-user parameter set to true.
                        getCurrentUserRA.Parameters.Add(EnglishOnly.Cmdlet_ParamName_CU, true);
                        pipeline.Commands.Add(getCurrentUserRA);
                        results = pipeline.Invoke();
                    }
                }

                if (results != null)
                {
                    // The current Windows account is matched by its SID string; if the first query
                    // did not add it, a User is created with the Windows account name.
                    User currentUser = UISecurityHelper.Instance.Users.FindBySid(WindowsIdentity.GetCurrent().User.ToString());

                    if (currentUser == null)
                    {
                        currentUser = new User(WindowsIdentity.GetCurrent().Name, WindowsIdentity.GetCurrent().User.ToString());
                        UISecurityHelper.Instance.Users.Add(currentUser);
                    }

                    foreach (PSObject psObj in results)
                    {
                        GALRETIARoleAssignmentInfo ra = psObj.BaseObject as GALRETIARoleAssignmentInfo;
                        if (ra != null)
                        {
                            Role r = this.Roles.FindByName(ra.RoleName);
                            if (r != null)
                            {
                                // Roles held directly are left out. Example: the first query
                                // linked the user to Admin, and this query returns Admin and
                                // Operator, so only Operator is added to InheritedRoleMemberships.
                                Role role = currentUser.RoleMemberships.FindByName(r.Name);

                                if (role == null)
                                {
                                    currentUser.InheritedRoleMemberships.Add(r);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Traced under the MUI source with event id 6303 before being rethrown to the
                // caller.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, 6303);
                throw ex;
            }
            finally
            {
                // rs stays null if creating the runspace failed, so only a runspace that was
                // created is disposed.
                if (rs != null)
                    rs.Dispose();
            }

        }
    }
}
