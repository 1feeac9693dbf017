using System;
using System.Management.Automation;
using Microsoft.Interop.Security.AzRoles;

namespace AzmanCmdlets
{
    /// <summary>
    /// <para>Remove-AzmanPolicyAdmin cmdlet removes a policy administrator, policy reader or delegated user from the current authorization store or scope</para>
    /// <para type="description">The Remove-AzmanPolicyAdmin cmdlet removes a policy administrator, policy reader or delegated user from the current authorization store or scope.</para>
    /// </summary>
    /// <remarks>The Policy Administrator is a role whose logon credentials are used to access the authorization store.
    ///          For a file-base store, the Policy Administrator will be the user account that has read-write 
    ///          access to the (.xml) file path passed in with the Open() method. For a LDAP directory file-base
    ///          store, the Policy Administrator will be the user account that has read-write access to the LDAP directory.
    ///          
    ///          The Policy Administrator account needs to be setup before using Remove-AzmanPolicyAdmin cmdlet.</remarks>
    ///
    [Cmdlet("Remove", "AzmanPolicyAdmin")] 
    public class RemoveAzmanPolicyAdmin : AzmanCmdletBase 
    { 
        // cmdlet parameters..
        private DelegationRoleType roleName;
        private string accountName;
        private string scopeName = null;
        //
        // Parameters..
        //
        /// <summary>
        ///    <para type="description">Role to remove.</para> 
        /// </summary>
        [Parameter(Position=0)]
        public DelegationRoleType Role
        {
            get { return roleName; }
            set { roleName = value; }
        } 

        /// <summary>
        ///    <para type="description">Account which corresponds to administrator to remove.</para> 
        /// </summary>
        [Parameter(Position=1)]
        public string Account
        {
            get { return accountName; }
            set { accountName = value; }
        }

        /// <summary>
        ///    <para type="description">Scope name to remove delegated admin to..</para> 
        /// </summary>
        [Parameter(Position = 2)]
        public string Scope
        {
            get { return scopeName; }
            set { scopeName = value; }
        }
        #region DerivedMethods

        /// <summary>
        /// A non-empty Scope removes from that scope, and a scope that yields null is an argument
        /// error. Otherwise the removal is made on the store. Submit runs only after the delete
        /// call has returned.
        /// </summary>
        protected override void ProcessRecord()
        {
            IAzScope myScope = null;

            if ((Scope != null) && (Scope.Length > 0))
            {
                myScope = AzmanApp.OpenScope(Scope, null);

                if (myScope == null)
                {
                    System.Globalization.CultureInfo culInfo = System.Globalization.CultureInfo.CurrentUICulture;
                    string strFormatInfo = AzmanCmdlets.Properties.Resources.ERR_INVALID_SCOPE_ADDAZROLEASSGMNT_FORMAT;
                    object[] argsError = { this.Scope };
                    throw new ArgumentException(
                                        String.Format(culInfo,
                                                      strFormatInfo,
                                                      argsError),
                                        AzmanCmdlets.Properties.Resources.ERR_CAT_SCOPE);
                }
            }

            // cannot remove for a store so must be a scope
            if (myScope != null)
            {
                // As in Get-AzmanPolicyAdmin, a scope whose CanBeDelegated is zero is rejected
                // before anything is removed.
                if (myScope.CanBeDelegated == 0)
                {
                    throw (new ArgumentException(AzmanCmdlets.Properties.Resources.ERR_DELEGATION_NOT_SUPPORTED));
                }

                // remove the role
                switch (roleName)
                {
                    case DelegationRoleType.PolicyAdmin:
                        myScope.DeletePolicyAdministratorName(accountName, null);
                        break;
                    case DelegationRoleType.PolicyReader:
                        myScope.DeletePolicyReaderName(accountName, null);
                        break;
                    // At scope level, any Role other than admin or reader is rejected, and nothing
                    // is submitted.
                    default:
                        throw (new ArgumentException(AzmanCmdlets.Properties.Resources.ERR_DELEGATEDUSER_GLOBALONLY));
                }
                // commit the change
                myScope.Submit(0, null);
            }
            else
            {
                // remove the role
                switch (roleName)
                {
                    case DelegationRoleType.PolicyAdmin:
                        this.AzmanStore.DeletePolicyAdministratorName(accountName, null);
                        break;
                    case DelegationRoleType.PolicyReader:
                        this.AzmanStore.DeletePolicyReaderName(accountName, null);
                        break;
                    // At store level, any Role other than admin or reader lands here and removes a
                    // delegated user with that account name.
                    default:
                        this.AzmanStore.DeleteDelegatedPolicyUserName(accountName, null);
                        break;
                }
                // commit the change
                this.AzmanStore.Submit(0, null);
            }
        }
        #endregion
    }
}
