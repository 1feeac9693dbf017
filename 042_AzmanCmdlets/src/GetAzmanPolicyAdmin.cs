using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using Microsoft.Interop.Security.AzRoles;
using System.Security.Principal;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace AzmanCmdlets
{
    /// <summary>
    /// <para>Get-AzmanPolicyAdmin cmdlet gets the policy administrators, policy readers and delegated users of the current authorization store or scope</para>
    /// <para type="description">The Get-AzmanPolicyAdmin cmdlet gets the policy administrators, policy readers and delegated users of the current authorization store or scope.</para>
    /// </summary>
    /// <remarks>The Policy Administrator is a role whose logon credentials are used to access the authorization store.
    ///          For a file-base store, the Policy Administrator will be the user account that has read-write 
    ///          access to the (.xml) file path passed in with the Open() method. For a LDAP directory file-base
    ///          store, the Policy Administrator will be the user account that has read-write access to the LDAP directory.
    ///          
    ///          The Policy Administrator account needs to be setup before using Get-AzmanPolicyAdmin cmdlet.</remarks>
    ///
    [Cmdlet("Get", "AzmanPolicyAdmin")] 
    public class GetAzmanPolicyAdmin : AzmanCmdletBase 
    { 
        // cmdlet parameters..
        private string scope = "";
        private DelegationRoleType? roleName = null;
        private string domainController = null;
        //
        // Parameters..
        //
        /// <summary>
        ///    <para type="description">Role to query. Supported Roles: Policy Admin; Policy Reader; Delegated User.</para> 
        /// </summary>
        [Parameter(Position=0, ValueFromPipeline=true, ValueFromPipelineByPropertyName=true)]
        public DelegationRoleType? Role
        {
            get { return roleName; }
            set { roleName = value; }
        } 

        /// <summary>
        ///    <para type="description">Scope name.</para> 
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
        /// Writes one record per entry of roleCollection, taking each entry's string form as an
        /// account SID. The account type stays Unknown unless the SID lookup succeeds and reports a
        /// user, a group or a well-known group. Any other SID kind keeps Unknown even when its name
        /// resolves.
        /// </summary>
        protected void WriteObjects(System.Array roleCollection, DelegationRoleType roleType)
        {
            string acctSid;
            foreach (object obj in roleCollection)
            {
                acctSid = obj.ToString();
                GALRETIARoleAssignmentInfo roleAssignment = new GALRETIARoleAssignmentInfo();

                roleAssignment.RoleName = roleType.ToString();
                roleAssignment.ScopeName = this.Scope;
                roleAssignment.AccountSid = acctSid;
                roleAssignment.AccountType = AccountType.Unknown;

                ADHelper.SID_NAME_USE acctType = ADHelper.SID_NAME_USE.SidTypeUnknown;
                if (ADHelper.LookupStringSid(domainController, acctSid,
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
                    roleAssignment.AccountName = acctSid;   //if cannot retrieve name, just display SID
                }
                WriteObject(roleAssignment);
            }
        }
        #endregion

        #region DerivedMethods

        /// <summary>
        /// A non-empty Scope reads from that scope, and otherwise from the store itself. With no
        /// Role given, administrators are written first and then readers. Delegated users are
        /// listed only when asked for by name, and only at store level.
        /// </summary>
        protected override void ProcessRecord()
        {
            IAzScope myScope;
            System.Array spCollection = null;

            // Everything in the try block runs under the identity from hToken. The finally block
            // disposes the impersonator even when a scope check or lookup throws.
            Impersonator imp = new Impersonator(this.hToken);

            try
            {
                myScope = null;
                if ((this.Scope != null) && (this.Scope.Length > 0))
                    myScope = AzmanApp.OpenScope(this.Scope, null);

                if (myScope != null)
                {
                    // A scope whose CanBeDelegated is zero is rejected before any list is read,
                    // whatever Role was given.
                    if (myScope.CanBeDelegated == 0)
                    {
                        throw (new ArgumentException(AzmanCmdlets.Properties.Resources.ERR_DELEGATION_NOT_SUPPORTED));
                    }

                    if (!this.roleName.HasValue)
                    {
                        WriteObjects((System.Array)myScope.PolicyAdministrators, DelegationRoleType.PolicyAdmin);
                        WriteObjects((System.Array)myScope.PolicyReaders, DelegationRoleType.PolicyReader);
                    }
                    else
                    {
                        switch (this.roleName)
                        {
                            // Delegated users are kept only on the store. Asking for them with a
                            // scope is an argument error, not an empty result.
                            case DelegationRoleType.DelegatedUser:
                                throw new ArgumentException(AzmanCmdlets.Properties.Resources.ERR_DELEGATEDUSER_GLOBALONLY);
                            case DelegationRoleType.PolicyAdmin:
                                spCollection = (System.Array)myScope.PolicyAdministrators;
                                break;
                            case DelegationRoleType.PolicyReader:
                                spCollection = (System.Array)myScope.PolicyReaders;
                                break;
                        }
                        WriteObjects(spCollection, (DelegationRoleType)roleName);
                    }
                }
                else
                {
                    // Without a scope the store's own lists are used, and all three role types are
                    // accepted.
                    if (!roleName.HasValue)
                    {
                        WriteObjects((System.Array)this.AzmanStore.PolicyAdministrators, DelegationRoleType.PolicyAdmin);
                        WriteObjects((System.Array)this.AzmanStore.PolicyReaders, DelegationRoleType.PolicyReader);
                    }
                    else
                    {
                        switch (this.roleName)
                        {
                            case DelegationRoleType.PolicyReader:
                                spCollection = (System.Array)this.AzmanStore.PolicyReaders;
                                break;
                            case DelegationRoleType.PolicyAdmin:
                                spCollection = (System.Array)this.AzmanStore.PolicyAdministrators;
                                break;
                            case DelegationRoleType.DelegatedUser:
                                spCollection = (System.Array)this.AzmanStore.DelegatedPolicyUsers;
                                break;
                        }
                        WriteObjects(spCollection, (DelegationRoleType)roleName);
                    }
                }
            }
            finally                
            {
                if (imp != null)
                    ((IDisposable)imp).Dispose();
            }
        }   
        #endregion
    }
}
