/*
 * Reports Azman role assignments as GALRETIARoleAssignmentInfo objects, running all store access
 * under an Impersonator built from the inherited hToken. With neither Account nor WinIdentity
 * given, it lists the member SIDs of one named role or of every role in the application or chosen
 * scope. Each SID is resolved to a name and account type through ADHelper, using the optional
 * domain controller. With an account or identity, it instead builds an Azman client context for
 * that principal and emits the names of the roles it holds. GetRoleFromScope and GetXPRoleName let
 * a plain role name find a scope role stored under a suffixed name such as "Editor(1)".
 */
using System;
using System.Management.Automation;
using Microsoft.Interop.Security.AzRoles;
using System.Security.Principal;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace AzmanCmdlets
{
    /// <summary>
    /// <para>Get-AzmanRoleAssignment cmdlet gets all the members assigned to, or the roles assigned to, a principal</para>
    /// <para type="description">The Get-AzmanRoleAssignment cmdlet gets all the members assigned to, or the roles assigned to, a principal.</para>
    /// </summary>
    /// <remarks>.</remarks>
    ///
    [Cmdlet("Get", "AzmanRoleAssignment")] 
    public class GetAzmanRoleAssignment : AzmanCmdletBase 
    { 
        // cmdlet parameters..
        private string roleName = null;
        private string account = null;
        /// <summary>
        /// Defaults to the empty string, so an unset Scope fails the length checks below and
        /// application-level roles are used; that empty string is also what reaches GetRoles.
        /// </summary>
        private string scope = "";
        /// <summary>
        /// When set, it sends ProcessRecord into the per-principal branch and takes precedence over
        /// Account when the client context is built.
        /// </summary>
        private WindowsIdentity winIdentity = null;
        /// <summary>
        /// Passed to ADHelper.LookupStringSid for every member SID; a null value is passed through
        /// unchanged.
        /// </summary>
        private string domainController = null;

        //
        // Parameters..
        //
        /// <summary>
        ///    <para type="description">Name of the role.</para> 
        /// </summary>
        [Parameter(Position=0, ValueFromPipeline=true, ValueFromPipelineByPropertyName=true)]
        public string Role
        {
            get { return roleName; }
            set { roleName = value; }
        } 

        /// <summary>
        ///    <para type="description">Account for which the role assignments are retrieved.</para> 
        /// </summary>
        [Parameter()]
        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        /// <summary>
        ///    <para type="description">Windows Identity of the account for which the role assignments are retrieved.</para> 
        /// </summary>
        [Parameter()]
        public WindowsIdentity WinIdentity
        {
            get { return winIdentity; }
            set { winIdentity = value; }
        } 

        /// <summary>
        ///    <para type="description">Scope Name.</para> 
        /// </summary>
        [Parameter()]
        public string Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        /// <summary>
        ///    <para type="description">Domain controller.</para> 
        /// </summary>
        [Parameter() ]
        public string DomainController
        {
            get { return domainController; }
            set { domainController = value; }
        }

        #region Methods

        /// <summary>
        /// Returns the first role in the scope, in enumeration order, whose name begins with
        /// roleName under a case-insensitive current-culture comparison; for example, "Editor"
        /// matches "Editor(1)". It never returns null: when the scope has no roles or none of them
        /// matches, it throws ApplicationException with the role-assignment-not-found message.
        /// </summary>
        protected string GetXPRoleName(IAzScope myScope, string roleName)
        {
            if (myScope.Roles != null)
            {
                foreach (IAzRole role in myScope.Roles)
                {
                    if (role.Name.StartsWith(roleName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return role.Name;
                    }
                }
            }

            throw (new System.ApplicationException(AzmanCmdlets.Properties.Resources.ERR_REMOVE_RA_RoleAssignmentNotFound));
        }

        /// <summary>
        /// Resolves roleName to a role of the given scope, first by an exact OpenRole and then,
        /// only when that call fails with the not-found code, by the prefix search in
        /// GetXPRoleName. Any other COMException is swallowed and leaves the result null.
        /// Exceptions of other types, including the ApplicationException from GetXPRoleName,
        /// propagate to the caller.
        /// </summary>
        protected IAzRole GetRoleFromScope(IAzScope scope, string roleName)
        {
            IAzRole role = null;

            try
            {
                role = scope.OpenRole(roleName, null);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // E_OBJ_NOT_FOUND = 0x80070490
                if (e.ErrorCode == unchecked((int)0x80070490))
                {
                    string xpRoleName = GetXPRoleName(scope, roleName);
                    WriteVerbose(AzmanCmdlets.Properties.Resources.VERBOSE_GETRA_FOUND_ROLE + xpRoleName);
                    if (xpRoleName != null)
                    {
                        role = scope.OpenRole(xpRoleName, null);
                    }
                }
            }

            // Null here only after a COMException other than not-found; ProcessRecord turns that
            // into its role-not-found error.
            return role;
        }

        #endregion

        #region DerivedMethods

        protected override void ProcessRecord()
        {
            #region originalcode
            // Impersonation covers the whole record and is disposed in the finally block,
            // including after the early return for a malformed account.
            Impersonator imp = new Impersonator(this.hToken);

            try
            {
                // An empty Account counts as absent. With neither Account nor WinIdentity the
                // cmdlet lists role members; otherwise it lists the roles held by one principal.
                if (((account == null) || (account.Length == 0)) && (winIdentity == null))
                {
                    IAzScope azScope = null;

                    // A null or empty Scope leaves azScope null, which selects the
                    // application-level roles in both sub-branches below.
                    if ((this.Scope != null) && (this.Scope.Length > 0))
                    {
                        azScope = AzmanApp.OpenScope(this.Scope, null);
                    }

                    if ((roleName != null) && (roleName != ""))
                    {
                        object[] members;

                        if (azScope != null)
                        {
                            IAzRole azRole = GetRoleFromScope(azScope, roleName);
                            if (azRole == null)
                            {
                                throw (new System.ApplicationException(AzmanCmdlets.Properties.Resources.ERR_GET_RA_RoleNotFound));
                            }
                            members = (object[])azRole.Members;
                        }
                        else
                        {
                            // Without a scope there is no prefix fallback: the role must exist
                            // under exactly this name, and any failure from OpenRole propagates.
                            members = (object[])AzmanApp.OpenRole(roleName, null).Members;
                        }

                        foreach (string memberSid in members)
                        {
                            GALRETIARoleAssignmentInfo roleAssignment = new GALRETIARoleAssignmentInfo();

                            // Reports the name as requested rather than the resolved one, so a
                            // request for "Editor" that resolved to "Editor(1)" is reported as
                            // "Editor".
                            roleAssignment.RoleName = roleName;
                            roleAssignment.ScopeName = this.Scope;
                            roleAssignment.AccountSid = memberSid;
                            roleAssignment.AccountType = AccountType.Unknown;

                            // The account type starts as Unknown and changes only for a user SID
                            // or for a group or well-known group SID; other SID kinds stay
                            // Unknown. On a failed lookup, the SID itself becomes the account
                            // name.
                            ADHelper.SID_NAME_USE acctType = ADHelper.SID_NAME_USE.SidTypeUnknown;
                            if (ADHelper.LookupStringSid(domainController, memberSid,
                                out roleAssignment.AccountName, out acctType))
                            {
                                if (acctType == ADHelper.SID_NAME_USE.SidTypeUser)	//user
                                {
                                    roleAssignment.AccountType = AccountType.User;
                                }
                                if (acctType == ADHelper.SID_NAME_USE.SidTypeGroup ||
                                    acctType == ADHelper.SID_NAME_USE.SidTypeWellKnownGroup)		//group		
                                {
                                    roleAssignment.AccountType = AccountType.Group;
                                }
                            }
                            else
                            {
                                roleAssignment.AccountName = memberSid;   //if cannot retrieve name, just display SID
                            }
                            WriteObject(roleAssignment);
                        }

                    }
                    else
                    {
                        #region for roles
                        IAzRoles roleCollection;

                        if (azScope != null)
                        {
                            roleCollection = azScope.Roles;
                        }
                        else
                        {
                            roleCollection = AzmanApp.Roles;
                        }

                        foreach (IAzRole azRole in roleCollection)
                        {
                            foreach (object memberObj in (object[])azRole.Members)
                            {
                                string memberSid = memberObj.ToString();
                                GALRETIARoleAssignmentInfo roleAssignment = new GALRETIARoleAssignmentInfo();

                                roleAssignment.RoleName = azRole.Name;
                                if (azScope != null)
                                {
                                    // Inside a scope, everything from the first '(' onward is cut
                                    // from the reported name, so "Editor(2)" becomes "Editor". The
                                    // check pos > 0 keeps a name that starts with '(' whole, and
                                    // application-level role names are reported unchanged.
                                    int pos = roleAssignment.RoleName.IndexOf('(');
                                    if (pos > 0)
                                    {
                                        roleAssignment.RoleName = roleAssignment.RoleName.Substring(0, pos);
                                    }
                                }
                                roleAssignment.ScopeName = this.Scope;
                                roleAssignment.AccountSid = memberSid;
                                roleAssignment.AccountType = AccountType.Unknown;

                                ADHelper.SID_NAME_USE acctType = ADHelper.SID_NAME_USE.SidTypeUnknown;
                                if (ADHelper.LookupStringSid(domainController, memberSid,
                                    out roleAssignment.AccountName, out acctType))
                                {
                                    if (acctType == ADHelper.SID_NAME_USE.SidTypeUser)	//user
                                    {
                                        roleAssignment.AccountType = AccountType.User;
                                    }
                                    if (acctType == ADHelper.SID_NAME_USE.SidTypeGroup ||
                                        acctType == ADHelper.SID_NAME_USE.SidTypeWellKnownGroup)		//group		
                                    {
                                        roleAssignment.AccountType = AccountType.Group;
                                    }
                                }
                                else
                                {
                                    roleAssignment.AccountName = memberSid;   //if cannot retrieve name, just display SID
                                }

                                WriteObject(roleAssignment);
                            }
                        }
                        #endregion
                    }
                }
                else
                {
                    #region bychecking

                    IAzClientContext pClientContext = null;

                    if (winIdentity != null)
                    {
                        // WinIdentity wins when both it and Account are supplied; its token handle
                        // is converted through ToInt32 to a ulong for the call.
                        pClientContext = AzmanApp.InitializeClientContextFromToken((ulong)WinIdentity.Token.ToInt32(), null);
                    }
                    else
                    {
                        string[] domainUser = account.Split('\\');

                        if (domainUser.Length != 2)
                        {
                            // This is a non-terminating error: nothing is written for this record,
                            // but the pipeline goes on with the next input.
                            WriteError(new ErrorRecord(new ArgumentException(), AzmanCmdlets.Properties.Resources.ERR_PARAM_CREDFORM_GETAZROLEASSMNT,
                                            ErrorCategory.InvalidArgument, null));
                            return;
                        }

                        string domain = domainUser[0];
                        string userName = domainUser[1];

                        pClientContext = AzmanApp.InitializeClientContextFromName(userName, domain, null);
                    }

                    // get roles the user is assigned to
                    object[] groupNames;
                    try
                    {
                        groupNames = (object[])pClientContext.GetRoles(this.Scope);
                    }
                    catch(Exception)
                    {
                        // action manager only throws exception when it has zero lenght for get user roles
                        groupNames = null;
                    }

                    // Any failure of GetRoles is treated as the principal holding no roles, so
                    // nothing is written in that case.
                    if (groupNames != null)
                    {
                        foreach (string name in groupNames)
                        {
                            GALRETIARoleAssignmentInfo roleAssignment = new GALRETIARoleAssignmentInfo();

                            // These results carry only account, role and scope names. AccountName
                            // echoes the Account parameter, so it is null when only WinIdentity
                            // was given, and no SID or account type is filled in.
                            roleAssignment.AccountName = this.Account;
                            roleAssignment.RoleName = name;
                            roleAssignment.ScopeName = this.Scope;

                            WriteObject(roleAssignment);
                        }
                    }
                    #endregion

                }
            }
            finally
            {
                if (imp != null)
                    ((IDisposable)imp).Dispose();
            }
            #endregion
        }   
        #endregion
    }
}
