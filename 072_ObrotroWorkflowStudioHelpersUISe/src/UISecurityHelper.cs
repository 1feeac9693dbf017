/*
 * Keeps one shared model of workflow servers, users and groups for the UI, and decides whether the
 * current Windows user may perform a workflow operation on a given runtime. RefreshServers trims
 * the server list down to the one requested name. For each server it then loads runtimes through a
 * PowerShell snap-in, loads roles from the first running runtime, and asks every runtime to
 * refresh role membership, turning each failure into a formatted warning. CheckPermission maps a
 * Permissions value to the target runtime's roles that carry every needed operation, and grants
 * access only if the current user holds one of them. The singleton's and each Server's collections
 * live either in plain fields or in WPF dependency properties, chosen by ThreadSafeMode, so the
 * mode set by the latest call decides which copy later reads see.
 */
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Helpers.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security.Principal;
using System.Windows;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Helpers.UISecurityHelper
{
    /// <summary>
    /// Deriving from DependencyObject lets the Servers, Users and Groups collections be stored as
    /// dependency properties for UI use. The private constructor means the only instance is the one
    /// created by Instance.
    /// </summary>
    public sealed class UISecurityHelper : DependencyObject
    {
        /// <summary>
        /// Created lazily by Instance. Every property accessor reads and writes through this
        /// reference rather than through this.
        /// </summary>
        private static UISecurityHelper instance;
        /// <summary>
        /// Only checked for null by RefreshServers. When it is null, a refresh does nothing and
        /// returns no warnings.
        /// </summary>
        private WFStoreDB workflowStore;

        public static readonly DependencyProperty ServersProperty;
        public static readonly DependencyProperty UsersProperty;
        public static readonly DependencyProperty GroupsProperty;

        /// <summary>
        /// These field copies are used only while ThreadSafeMode is true. They are separate from
        /// the dependency-property values, so switching modes exposes a different set of
        /// collections.
        /// </summary>
        private ServersObservableCollection servers = new ServersObservableCollection();
        private UsersObservableCollection users = new UsersObservableCollection();
        private GroupsObservableCollection groups = new GroupsObservableCollection();

        private UISecurityHelper() { }

        /// <summary>
        /// Registers the three dependency properties once per AppDomain, before Instance can create
        /// an object that reads them.
        /// </summary>
        static UISecurityHelper()
        {
            ServersProperty = DependencyProperty.Register("ServersProperty", typeof(ServersObservableCollection), typeof(UISecurityHelper));
            UsersProperty = DependencyProperty.Register("UsersProperty", typeof(UsersObservableCollection), typeof(UISecurityHelper));
            GroupsProperty = DependencyProperty.Register("GroupsProperty", typeof(GroupsObservableCollection), typeof(UISecurityHelper));
        }

        /// <summary>
        /// Builds the singleton on first access without locking. ThreadSafeMode is still false at
        /// that point, so the three new collections go into the dependency properties, and the
        /// field copies keep their own initializers.
        /// </summary>
        public static UISecurityHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UISecurityHelper();
                    instance.Servers = new ServersObservableCollection();
                    instance.Users = new UsersObservableCollection();
                    instance.Groups = new GroupsObservableCollection();
                }
                return instance;
            }
        }

        /// <summary>
        /// Stored on the singleton instance. Since the constructor is private, instance and this
        /// are the same object.
        /// </summary>
        public WFStoreDB WorkflowStore
        {
            get { return instance.workflowStore; }
            set { instance.workflowStore = value; }
        }
        /// <summary>
        /// When true, collections come from plain fields and avoid the dependency property store,
        /// which WPF ties to the thread that created the object. It also suppresses message boxes
        /// in RefreshServers.
        /// </summary>
        public bool ThreadSafeMode { get; set; }

        /// <summary>
        /// Both the getter and the setter branch on ThreadSafeMode, so a value set in one mode
        /// cannot be read back in the other.
        /// </summary>
        public ServersObservableCollection Servers
        {
            get
            {
                if (ThreadSafeMode)
                    return servers;
                else
                    return (ServersObservableCollection)instance.GetValue(ServersProperty);
            }
            set
            {
                if (ThreadSafeMode)
                    servers = value;
                else
                    instance.SetValue(ServersProperty, value);
            }
        }
        public UsersObservableCollection Users
        {
            get
            {

                if (ThreadSafeMode)
                    return users;
                else
                    return (UsersObservableCollection)instance.GetValue(UsersProperty);
            }
            set
            {
                if (ThreadSafeMode)
                    users = value;
                else
                    instance.SetValue(UsersProperty, value);
            }
        }
        public GroupsObservableCollection Groups
        {
            get
            {
                if (ThreadSafeMode)
                    return groups;
                else
                    return (GroupsObservableCollection)instance.GetValue(GroupsProperty);
            }
            set
            {
                if (ThreadSafeMode)
                    groups = value;
                else
                    instance.SetValue(GroupsProperty, value);
            }
        }
        /// <summary>
        /// Sets the mode first, so only the collections belonging to that mode are emptied. The
        /// other mode's copies keep their contents.
        /// </summary>
        public void Clear(bool threadSafeMode)
        {
            ThreadSafeMode = threadSafeMode;
            this.Servers.Clear();
            this.Users.Clear();
            this.Groups.Clear();
        }
        /// <summary>
        /// Returns one warning string per failed step. The list is empty when nothing failed or
        /// when WorkflowStore is null. Setting ThreadSafeMode here also fixes which Servers
        /// collection the rest of the method edits.
        /// </summary>
        public List<string> RefreshServers(bool threadSafeMode, string serverName)
        {
            List<string> warnings = new List<string>();

            ThreadSafeMode = threadSafeMode;

            if (WorkflowStore != null)
            {
                // The reconcile list always holds exactly this one server. Any other server
                // already in Servers is therefore removed below.
                DAL.Server dalServer = new DAL.Server(serverName, 0);
                List<DAL.Server> dalServers = new List<DAL.Server>();
                dalServers.Add(dalServer);

                /* Remove any servers that no longer exist */
                List<Server> toRemoveUiServers = new List<Server>();
                // Names are compared with ==, which is ordinal and case-sensitive. A stored
                // "Host1" is removed when "HOST1" is requested, and a new entry is then added.
                foreach (Server uiServer in this.Servers)
                {
                    bool isPresent = false;
                    foreach (DAL.Server dalS in dalServers)
                    {
                        if (dalS.Name == uiServer.Name)
                        {
                            isPresent = true;
                            break;
                        }
                    }
                    if (!isPresent)
                    {
                        toRemoveUiServers.Add(uiServer);
                    }
                }
                // Removal happens in a second pass because changing an ObservableCollection while
                // a foreach walks it throws InvalidOperationException.
                foreach (Server s in toRemoveUiServers)
                {
                    this.Servers.Remove(s);
                }

                /* Add any new servers that had not previously been added */
                foreach (DAL.Server s in dalServers)
                {
                    Server newServer = new Server(threadSafeMode, s.Name);
                    // ServerComparer matches on Name only, so an existing server with the same
                    // name is kept with its loaded runtimes and roles instead of being replaced.
                    if (!this.Servers.Contains(newServer, new ServerComparer()))
                    {
                        this.Servers.Add(newServer);
                    }
                }

                /* Refresh the Server's runtime and roles */
                foreach (Server s in this.Servers)
                {
                    // The three refresh steps depend on each other: roles are read from a running
                    // runtime found by RefreshRuntimes, and membership is refreshed per runtime.
                    try
                    {
                        /* Mandatory: This must be the first to refresh so the Server has at least the server wide runtime */
                        s.RefreshRuntimes(this.ThreadSafeMode);
                    }
                    catch (Exception ex)
                    {
                        // The resource is a composite format string receiving the server name, two
                        // line breaks and the exception message. The result is kept as a warning
                        // and, when not in thread-safe mode, also shown in a dialog.
                        string warning = String.Format(CultureInfo.CurrentUICulture, Resources.EVENTID_6304, s.Name, Environment.NewLine, Environment.NewLine, ex.Message);
                        warnings.Add(warning);
                        if (!ThreadSafeMode)
                        {
                            MessageBox.Show(warning, Properties.Resources.MSG_TITLE_PRODUCTNAME, MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        // Skips role loading and membership refresh for this server only. The
                        // outer loop continues with the next server.
                        continue;
                    }

                    try
                    {
                        s.RefreshRoles(this.ThreadSafeMode);
                    }
                    catch (Exception ex)
                    {
                        string warning = String.Format(CultureInfo.CurrentUICulture, Resources.EVENTID_6305, s.Name, Environment.NewLine, Environment.NewLine, ex.Message);
                        warnings.Add(warning);
                        if (!ThreadSafeMode)
                        {
                            MessageBox.Show(warning, Properties.Resources.MSG_TITLE_PRODUCTNAME, MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        // A role failure likewise skips the membership step for this server, since
                        // membership would be checked against an incomplete role list.
                        continue;
                    }

                    /* Mandatory: For each found Runtime ask it to refresh it's role membership */
                    foreach (Runtime r in s.Runtimes)
                    {
                        // Failures here are per runtime and do not stop the loop, so one bad
                        // runtime still lets the others refresh.
                        try
                        {
                            r.RefreshRoleMembership(this.ThreadSafeMode);
                        }
                        catch (Exception ex)
                        {
                            string warning = String.Format(CultureInfo.CurrentUICulture, Resources.EVENTID_6303, s.Name, r.Name, Environment.NewLine, Environment.NewLine, ex.Message);
                            warnings.Add(warning);
                            if (!ThreadSafeMode)
                            {
                                MessageBox.Show(warning, Properties.Resources.MSG_TITLE_PRODUCTNAME, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                    }
                }
            }
            // The caller receives every warning, including those already shown in dialogs, which
            // lets thread-safe callers report them their own way.
            return warnings;
        }

        /// <summary>
        /// Each value selects a fixed set of operation names in CheckPermission. A value outside
        /// these seven adds no requirement, so the check then returns true for a known user.
        /// </summary>
        public enum Permissions
        {
            CanSchedule = 0,
            CanDeploy = 1,
            CanDeleteJob = 2,
            CanViewJobs = 3,
            CanSuspendWorkflow = 4,
            CanResumeWorkflow = 5,
            CanStopWorkflow = 6
        };

        /// <summary>
        /// Grants access by default and only denies it when the current user cannot be found in
        /// Users, or when a requirement group has no role the user holds. Reads Users, so the
        /// current ThreadSafeMode decides which collection is searched.
        /// </summary>
        public bool CheckPermission(Permissions permission, Runtime targetRuntime)
        {
            bool isAllowed = true;
            // Looks the user up by the string form of the process's Windows SID. Users must
            // already be populated, or the result is null and access is denied.
            User currentUser = Users.FindBySid(WindowsIdentity.GetCurrent().User.ToString());
            if (currentUser != null)
            {
                // Each inner list is one requirement group: the user must hold at least one role
                // from it. Every case of the switch adds exactly one group.
                List<List<Role>> requiredRolesExclusions = new List<List<Role>>();

                switch (permission)
                {
                    case Permissions.CanDeleteJob:
                        {
                            List<Role> requiredRoles = new List<Role>();

                            string[] requiredOperations = { "RemoveWorkflow" };

                            // Picks the roles on the target runtime whose operations include every
                            // listed name. A role granting only some of them does not count.
                            requiredRoles = targetRuntime.Roles.FindRolesWithOperations(requiredOperations);
                            requiredRolesExclusions.Add(requiredRoles);
                        }
                        break;
                    case Permissions.CanDeploy:
                        {
                            List<Role> requiredRoles = new List<Role>();

                            // Deploy needs a single role with both operations. If role A has
                            // DeployWorkflow and StartWorkflow and role B has only DeployWorkflow,
                            // the group is [A], and a user holding only B is denied.
                            string[] requiredOperations = { "DeployWorkflow", "StartWorkflow" };

                            requiredRoles = targetRuntime.Roles.FindRolesWithOperations(requiredOperations);
                            requiredRolesExclusions.Add(requiredRoles);
                        }
                        break;
                    case Permissions.CanSchedule:
                        {
                            List<Role> requiredRoles = new List<Role>();

                            string[] requiredOperations = { "ScheduleWorkflow", "EnableWorkflowSchedule" };

                            requiredRoles = targetRuntime.Roles.FindRolesWithOperations(requiredOperations);
                            requiredRolesExclusions.Add(requiredRoles);
                        }
                        break;
                    case Permissions.CanViewJobs:
                        {
                            List<Role> requiredRoles = new List<Role>();

                            // All three read operations must sit on the same role, so viewing jobs
                            // needs broader rights than any single one of them.
                            string[] requiredOperations = { "GetDeployedWorkflow", "GetWorkflow", "GetDeploymentHistory" };

                            requiredRoles = targetRuntime.Roles.FindRolesWithOperations(requiredOperations);
                            requiredRolesExclusions.Add(requiredRoles);
                        }
                        break;
                    case Permissions.CanSuspendWorkflow:
                        {
                            List<Role> requiredRoles = new List<Role>();

                            string[] requiredOperations = { "SuspendWorkflow" };

                            requiredRoles = targetRuntime.Roles.FindRolesWithOperations(requiredOperations);
                            requiredRolesExclusions.Add(requiredRoles);
                        }
                        break;
                    case Permissions.CanResumeWorkflow:
                        {
                            List<Role> requiredRoles = new List<Role>();

                            string[] requiredOperations = { "ResumeWorkflow" };

                            requiredRoles = targetRuntime.Roles.FindRolesWithOperations(requiredOperations);
                            requiredRolesExclusions.Add(requiredRoles);
                        }
                        break;
                    case Permissions.CanStopWorkflow:
                        {
                            List<Role> requiredRoles = new List<Role>();

                            string[] requiredOperations = { "StopWorkflow" };

                            requiredRoles = targetRuntime.Roles.FindRolesWithOperations(requiredOperations);
                            requiredRolesExclusions.Add(requiredRoles);
                        }
                        break;
                }

                // If FindRolesWithOperations returned an empty list, the inner loop never sets
                // requiredRoleInExclusionPresent and the user is denied.
                foreach (List<Role> requiredRoles in requiredRolesExclusions)
                {
                    bool requiredRoleInExclusionPresent = false;
                    foreach (Role requiredRole in requiredRoles)
                    {
                        bool userRoleFound = false;
                        /* Check if the Role is in the current user roles */
                        foreach (Role userRole in currentUser.RoleMemberships)
                        {
                            // A membership counts when it belongs to the target runtime by name,
                            // or to a runtime with no GALRETIAWorkflowRuntime, which is treated as
                            // server level. Roles are matched by name, not by instance.
                            if (userRole.Runtime.Name == targetRuntime.Name || userRole.Runtime.GALRETIAWorkflowRuntime == null /*server level*/)
                            {
                                if (userRole.Name == requiredRole.Name)
                                {
                                    userRoleFound = true;
                                    break;
                                }
                            }
                        }

                        /* Check if the Role is in the new inherited user roles */
                        if (!userRoleFound)
                        {
                            // Inherited memberships are searched only when no direct membership
                            // matched. They follow the same runtime and name rules as direct ones.
                            foreach (Role userRole in currentUser.InheritedRoleMemberships)
                            {
                                if (userRole.Runtime.Name == targetRuntime.Name || userRole.Runtime.GALRETIAWorkflowRuntime == null /*server level*/)
                                {
                                    if (userRole.Name == requiredRole.Name)
                                    {
                                        userRoleFound = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (userRoleFound)
                        {
                            requiredRoleInExclusionPresent = true;
                            break;
                        }
                    }

                    // One unmet group is enough to deny, so the remaining groups are not examined.
                    if (!requiredRoleInExclusionPresent)
                    {
                        isAllowed = false;
                        break;
                    }
                }

            }
            else
            {
                // A user missing from Users is always denied, whatever permission is asked for.
                isAllowed = false;
            }
            return isAllowed;
        }
    }

    /// <summary>
    /// A list of users whose lookups match on Sid with ordinal string equality and return the first
    /// match.
    /// </summary>
    public class UsersObservableCollection : ObservableCollection<User>
    {
        public UsersObservableCollection()
        {
        }

        /// <summary>
        /// Scans in order and returns null when no user has this SID, which is what CheckPermission
        /// relies on for denial.
        /// </summary>
        public User FindBySid(string sid)
        {
            User foundUser = null;

            foreach (User u in this)
            {
                if (u.Sid == sid)
                {
                    foundUser = u;
                    break;
                }
            }
            return foundUser;
        }
        /// <summary>
        /// Matches on Sid only, so a different User object with the same SID returns the stored
        /// instance.
        /// </summary>
        public User Find(User userToFind)
        {
            User foundUser = null;

            foreach (User u in this)
            {
                if (u.Sid == userToFind.Sid)
                {
                    foundUser = u;
                    break;
                }
            }
            return foundUser;
        }
    }
    public class ServersObservableCollection : ObservableCollection<Server>
    {
        /// <summary>
        /// Unlike ServerComparer, this lookup ignores case. Both "host1" and "HOST1" find a server
        /// named "Host1". Returns null when there is no match.
        /// </summary>
        public Server FindByName(string serverName)
        {
            foreach (Server server in this.Items)
            {
                if (string.Compare(server.Name, serverName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return server;
                }
            }

            return null;
        }

        #region Constructor
        public ServersObservableCollection()
        {
        }
        #endregion Constructor
    }
    /// <summary>
    /// Treats two servers as equal when their names are equal under ordinal, case-sensitive
    /// comparison. RefreshServers uses it through Enumerable.Contains.
    /// </summary>
    public class ServerComparer : IEqualityComparer<Server>
    {
        public bool Equals(Server x, Server y)
        {
            bool isEqual = false;

            if (x.Name == y.Name)
                isEqual = true;

            return isEqual;
        }

        public int GetHashCode(Server obj)
        {
            return obj.GetHashCode();
        }
    }
    /// <summary>
    /// Holds the roles read from a server and answers which roles carry given operations.
    /// </summary>
    public class RolesObservableCollection : ObservableCollection<Role>
    {
        public RolesObservableCollection()
        {
        }
        /// <summary>
        /// Name comparison is ordinal and case-sensitive. Returns the first match, or null when
        /// none exists.
        /// </summary>
        public Role FindByName(string name)
        {
            Role foundRole = null;

            foreach (Role r in this)
            {
                if (r.Name == name)
                {
                    foundRole = r;
                    break;
                }
            }
            return foundRole;
        }
        /// <summary>
        /// Compares the enum name of each operation with the requested string, ignoring case, so
        /// "startworkflow" matches StartWorkflow.
        /// </summary>
        private bool RoleHasOperation(Role role, string operation)
        {
            bool roleHasOperation = false;

            foreach (AzmanOpDefs galretiaOp in role.GALRETIARoleInfo.RoleOperations)
            {
                if (String.Compare(galretiaOp.ToString(), operation, true, CultureInfo.CurrentUICulture) == 0)
                {
                    roleHasOperation = true;
                    break;
                }
            }
            return roleHasOperation;
        }
        /// <summary>
        /// Returns true only if every listed operation is present on the role. An empty array
        /// returns true, since there is nothing to fail.
        /// </summary>
        public bool RoleHasOperations(Role role, string[] operations)
        {
            bool roleHasOperations = true;

            foreach (string operation in operations)
            {
                if (!RoleHasOperation(role, operation))
                {
                    roleHasOperations = false;
                    break;
                }
            }
            return roleHasOperations;
        }
        /// <summary>
        /// Keeps collection order. It can return an empty list, which CheckPermission treats as a
        /// requirement nobody can meet.
        /// </summary>
        public List<Role> FindRolesWithOperations(string[] operations)
        {
            List<Role> roles = new List<Role>();

            foreach (Role r in this)
            {
                if (RoleHasOperations(r, operations))
                {
                    roles.Add(r);
                }
            }
            return roles;
        }
    }
    /// <summary>
    /// Equality by Name only, with ordinal, case-sensitive comparison.
    /// </summary>
    public class RoleComparer : IEqualityComparer<Role>
    {
        public bool Equals(Role x, Role y)
        {
            bool isEqual = false;

            if (x.Name == y.Name)
                isEqual = true;

            return isEqual;
        }

        public int GetHashCode(Role obj)
        {
            return obj.GetHashCode();
        }
    }

    /// <summary>
    /// A workflow host with its runtimes and roles. Name and Description are always dependency
    /// properties, while Runtimes and Roles follow ThreadSafeMode like the helper's collections.
    /// </summary>
    public class Server : DependencyObject
    {
        public static readonly DependencyProperty NameProperty;
        public static readonly DependencyProperty DescriptionProperty;
        public static readonly DependencyProperty RuntimesProperty;
        public static readonly DependencyProperty RolesProperty;

        /// <summary>
        /// Used only while ThreadSafeMode is true. They sit apart from the RuntimesProperty and
        /// RolesProperty values.
        /// </summary>
        private RuntimesObservableCollection runtimes = new RuntimesObservableCollection();
        private RolesObservableCollection roles = new RolesObservableCollection();

        static Server()
        {
            NameProperty = DependencyProperty.Register("NameProperty", typeof(String), typeof(Server));
            DescriptionProperty = DependencyProperty.Register("DescriptionProperty", typeof(String), typeof(Server));
            RuntimesProperty = DependencyProperty.Register("RuntimesProperty", typeof(RuntimesObservableCollection), typeof(Server));
            RolesProperty = DependencyProperty.Register("RolesProperty", typeof(RolesObservableCollection), typeof(Server));
        }
        /// <summary>
        /// ThreadSafeMode is assigned before Runtimes and Roles so the new collections land in the
        /// store that later reads will use.
        /// </summary>
        public Server(bool threadSafeMode)
        {
            this.ThreadSafeMode = threadSafeMode;
            this.Name = String.Empty;
            this.Description = String.Empty;
            this.Runtimes = new RuntimesObservableCollection();
            this.Roles = new RolesObservableCollection();
        }
        /// <summary>
        /// Same order as the other constructor, with the given name. RefreshServers builds servers
        /// through this constructor.
        /// </summary>
        public Server(bool threadSafeMode, string name)
        {
            this.ThreadSafeMode = threadSafeMode;
            this.Name = name;
            this.Description = String.Empty;
            this.Runtimes = new RuntimesObservableCollection();
            this.Roles = new RolesObservableCollection();
        }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        public bool ThreadSafeMode { get; set; }
        /// <summary>
        /// Reads and writes switch on ThreadSafeMode, so changing the mode later hides whatever was
        /// stored under the previous mode.
        /// </summary>
        public RuntimesObservableCollection Runtimes
        {
            get
            {
                if (this.ThreadSafeMode)
                    return runtimes;
                else
                    return (RuntimesObservableCollection)GetValue(RuntimesProperty);
            }
            set
            {
                if (this.ThreadSafeMode)
                    runtimes = value;
                else
                    SetValue(RuntimesProperty, value);
            }
        }
        public RolesObservableCollection Roles
        {
            get
            {
                if (this.ThreadSafeMode)
                    return roles;
                else
                    return (RolesObservableCollection)GetValue(RolesProperty);
            }
            set
            {
                if (this.ThreadSafeMode)
                    roles = value;
                else
                    SetValue(RolesProperty, value);
            }
        }

        /// <summary>
        /// This method queries the Server for its workflow runtimes
        /// </summary>
        public void RefreshRuntimes(bool threadSafeMode)
        {
            // The mode is set first so that clearing and adding below act on the same collection
            // store that RefreshRoles and RefreshServers will read next.
            try
            {
                this.ThreadSafeMode = threadSafeMode;
                // Clearing before the query means that if the PowerShell call fails, Runtimes
                // keeps only what was added before the exception.
                this.Runtimes.Clear();

                /* Add the Server Wide as its also a runtime */
                Runtime serverWide = new Runtime(threadSafeMode, EnglishOnly.Role_CAT_ServerWide, this);
                this.Runtimes.Add(serverWide);

                // Builds a runspace with the product's snap-in loaded so its cmdlets can be named
                // in the pipeline.
                RunspaceConfiguration rsConfig = RunspaceConfiguration.Create();
                PSSnapInException snapInError;
                rsConfig.AddPSSnapIn(EnglishOnly.Core_PSSnapIn_Name, out snapInError);
                Runspace rs = RunspaceFactory.CreateRunspace(rsConfig);
                rs.Open();
                Pipeline pipeline = rs.CreatePipeline();
                Collection<PSObject> results = null;
                using (rs)
                using (pipeline)
                {
                    Command getWorkflowRuntime = new Command(EnglishOnly.Cmdlet_GetWFRuntime);
                    getWorkflowRuntime.Parameters.Add(EnglishOnly.Cmdlet_ParamName_HostServer, this.Name);
                    // Adds Service as a parameter with no value, next to the host server name
                    // taken from this.Name.
                    getWorkflowRuntime.Parameters.Add("Service");
                    pipeline.Commands.Add(getWorkflowRuntime);
                    results = pipeline.Invoke();
                }
                pipeline = null;

                // Each returned object becomes a Runtime owned by this server, after the
                // server-wide entry added at the start.
                if (results != null)
                {
                    foreach (PSObject workflowRuntime in results)
                    {
                        // Results whose base object is not a GALRETIAWorkflowRuntime are skipped
                        // without a warning.
                        GALRETIAWorkflowRuntime galretiaWorkflowRuntime = workflowRuntime.BaseObject as GALRETIAWorkflowRuntime;

                        if (galretiaWorkflowRuntime != null)
                        {
                            Runtime runtimeObject = new Runtime(threadSafeMode, galretiaWorkflowRuntime, this);
                            this.Runtimes.Add(runtimeObject);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Traces under event id 6304 and rethrows, so RefreshServers can turn the failure
                // into a warning with the same resource id.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, e, 6304);
                throw e;
            }
        }

        /// <summary>
        /// This method will query the server for roles found
        /// </summary>
        public void RefreshRoles(bool threadSafeMode)
        {
            try
            {
                // Roles are cleared even when no running runtime is found, so a server with none
                // running ends up with no roles.
                this.Roles.Clear();

                /* Execute for the first running Runtime against server */
                GALRETIAWorkflowRuntime GALRETIAWorkflowRuntime = null;
                // Only the first runtime that has a GALRETIAWorkflowRuntime and reports Running is
                // queried. With none running, Roles stays empty and no error is raised.
                foreach (Runtime runtime in this.Runtimes)
                {
                    if ((runtime.GALRETIAWorkflowRuntime != null) && (runtime.GALRETIAWorkflowRuntime.ServiceStatus == RuntimeStatus.Running))
                    {
                        GALRETIAWorkflowRuntime = runtime.GALRETIAWorkflowRuntime;
                        break;
                    }
                }

                if (GALRETIAWorkflowRuntime != null)
                {
                    RunspaceConfiguration rsConfig = RunspaceConfiguration.Create();
                    PSSnapInException snapInError;
                    rsConfig.AddPSSnapIn(EnglishOnly.Core_PSSnapIn_Name, out snapInError);
                    Runspace rs = RunspaceFactory.CreateRunspace(rsConfig);
                    rs.Open();
                    Pipeline pipeline = rs.CreatePipeline();
                    Collection<PSObject> results = null;

                    using (rs)
                    using (pipeline)
                    {
                        Command getRoles = new Command(EnglishOnly.Cmdlet_GetWFSRole);
                        // The cmdlet receives the chosen runtime wrapped in a one-element array.
                        // The roles it returns are stored at server level.
                        getRoles.Parameters.Add(EnglishOnly.Cmdlet_ParamName_WFRT, new GALRETIAWorkflowRuntime[] { GALRETIAWorkflowRuntime });
                        pipeline.Commands.Add(getRoles);
                        results = pipeline.Invoke();
                    }
                    pipeline = null;

                    if (results != null)
                    {
                        foreach (PSObject roleObject in results)
                        {
                            GALRETIARoleInfo galretiaRole = roleObject.BaseObject as GALRETIARoleInfo;
                            if (galretiaRole != null)
                            {
                                // Each role keeps a reference to this server. Objects of any other
                                // type in the results are skipped.
                                Role roleObj = new Role(galretiaRole, this);
                                this.Roles.Add(roleObj);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Traces with event id 6305 and rethrows, matching the resource RefreshServers
                // formats for a role failure.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, e, 6305);
                throw e;
            }
        }
    }
}
