using System; 
using System.Management.Automation;
using System.Security.Principal;
using Microsoft.Interop.Security.AzRoles;
using System.Collections.Generic;

namespace AzmanCmdlets
{
    /// <summary>
    /// <para>Add-AzmanRoleAssignment cmdlet 	
    ///       Assigns  the account to the role or Application Group and Role</para> 
    /// <para type="description">The Add-AzmanRoleAssignment cmdlet adds the role and assigns 
    ///                         the account to the role.</para>
    /// <para type="description">Adds the account to the existing role.</para>
    /// <para type="description">Adds the account to the role specified in the scope.</para>
    /// <para type="description">Adds the account to the existing role in the scope.</para>
    /// </summary> 
    /// <remarks>.</remarks>		
    ///
    [Cmdlet("Add", "AzmanRoleAssignment")] 
    public class AddAzmanRoleAssignment : AzmanCmdletBase 
    { 
        // cmdlet parameters..
        private string roleName = null;
        private string accountName = null;
        private string scopeName; 

        //
        // Parameters..
        //
        /// <summary>
        ///    <para type="description">Name of Role.</para> 
        /// </summary>
        [Parameter(Position=0)]
        public string Role
        {
            get { return roleName; }
            set { roleName = value; }
        } 

        /// <summary>
        ///    <para type="description">Account name.</para> 
        /// </summary>
        [Parameter(Position=1)]
        public string Account
        {
            get { return accountName; }
            set { accountName = value; }
        }  

        /// <summary>
        ///    <para type="description">Scope name.</para> 
        /// </summary>
        [Parameter(Position=2)]
        public string Scope
        {
            get { return scopeName; }
            set { scopeName = value; }
        }  

        /// <summary>
        /// Picks the role name to use for roleName in myScope. If a scope role already starts with
        /// roleName (case-insensitive), that name is returned and bNeedToCreate is false. Otherwise
        /// the result is the first free roleName(i) across all scopes of the application; with
        /// "Reader(1)" and "Reader(2)" present elsewhere, it is "Reader(3)".
        /// </summary>
        protected string GetUniqueRoleName(string roleName, IAzScope myScope, out bool bNeedToCreate)
        {
            string xpRoleName = roleName + "(1)";
            bNeedToCreate = true;

            if (myScope.Roles != null)
            {
                foreach (IAzRole role in myScope.Roles)
                {
                    if (role.Name.StartsWith(roleName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        bNeedToCreate = false;
                        return role.Name;
                    }
                }
            }
            
            // optimization, read all roles and use them to generate xp names..
            List<string> xpRoleNames = new List<string>();

			// Names are collected from every scope, not only myScope, so the chosen suffix is
			// unused anywhere in the application.
			if (this.AzmanApp.Scopes != null)
            {
                foreach (IAzScope scope in this.AzmanApp.Scopes)
                {
                    if (scope.Roles != null)
                    {
                        foreach (IAzRole role in scope.Roles)
                        {
                            System.Globalization.CultureInfo culInfo = System.Globalization.CultureInfo.CurrentUICulture;
                            string strFormatInfo = AzmanCmdlets.Properties.Resources.VERBOSE_ROLE_GETAZMANROLE_FORMAT;
                            object[] argsVerbose = { role.Name };

                            WriteVerbose(String.Format(culInfo,strFormatInfo, argsVerbose));
                            xpRoleNames.Add(role.Name);
                        }
                    }
                }
            }


            // edge condition, there are no (xp) roles, return base name..
            if (xpRoleNames.Count == 0)
            {
                // With no roles in any scope, the result is roleName followed by "(1)", and
                // bNeedToCreate stays true.
                return xpRoleName;
            }
            else
            {

                // now find what is the next role name..
                int i = 1;
                // Suffixes 1 through 999 are tried. When i reaches 1000 the loop stops, and if
                // every name was taken the method throws below.
                int iMaxRoleTries = 1000;
                bool bFound = true;
                // iterate 1000 times for performance
                do
                {
                    bFound = true;

                    xpRoleName = roleName + "(" + i.ToString(System.Globalization.CultureInfo.CurrentUICulture) + ")";

                    foreach (string name in xpRoleNames)
                    {
                        if (xpRoleName.Equals(name, StringComparison.OrdinalIgnoreCase))
                        {
                            // we found a match stop looking..
                            bFound = false;
                            break;
                        }
                    }

                    // try again
                    i++;
                }
                while ((false) == bFound &&
                        iMaxRoleTries > i);

                // bFound is still true only when the last name tried matched no existing role.
                if (bFound != false)
                {
                    return xpRoleName;
                }

                throw (new System.ApplicationException(AzmanCmdlets.Properties.Resources.ERR_MAX_ROLE_ASSIGNMENT_NAMES_EXCEEDED));
            }
        }

        /// <summary>
        /// The steps run in order: open the scope if one is named, then open or create the role,
        /// then add the account and submit.
        /// </summary>
        protected override void ProcessRecord()
        {
            IAzScope azScope = null;

            if ((Scope != null) && (Scope.Length > 0))
            {
                azScope = AzmanApp.OpenScope(Scope, null);

                if (azScope == null)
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

            IAzRole azRole = null;

            if (azScope != null)
            {
                // now try to open or create named role
                try
                {
                    // Open the named role
                    azRole = azScope.OpenRole(roleName, null);
                }
                catch (Exception)
                {
                    try
                    {
                        WriteVerbose(AzmanCmdlets.Properties.Resources.VERBOSE_ADDRA_CREATING_ROLE + roleName);
                        // create the named role
                        azRole = azScope.CreateRole(roleName, null);
                    }
                    catch (System.Runtime.InteropServices.COMException c)
                    {
                        // Only this error code from CreateRole leads to a suffixed role. Any other
                        // COM error is rethrown, and non-COM errors propagate as thrown.
                        if (c.ErrorCode == unchecked((int)0x800700B7))
                        {
                            bool bCreateRole;
                            // create a unique role (i.e. add (%d) to the end and keep incrementing until we have no conflict
                            string uniqueRoleName = GetUniqueRoleName(roleName, azScope, out bCreateRole);
                            WriteVerbose(AzmanCmdlets.Properties.Resources.VERBOSE_ADDRA_CREATING_UNIQUE_ROLE + uniqueRoleName);
                            
                            // A newly created suffixed role is linked to a task named roleName.
                            // When a prefix-matching role already exists in the scope, it is
                            // reopened and nothing is created.
                            if (bCreateRole)
                            {
                                azRole = azScope.CreateRole(uniqueRoleName, null);
                                azRole.AddTask(roleName, null);
                            }
                            else
                            {
                                azRole = azScope.OpenRole(uniqueRoleName, null);
                            }
                        }
                        else
                        {
                            throw c;
                        }
                    }
                }
            }
            else
            {
                // no scope use global scope, JIT account resolves Role and adds it to sid..
                try
                {
                    // At application level, any failure to open the role leads to a create
                    // attempt, not only a not-found error. A failure in that create propagates.
                    azRole = AzmanApp.OpenRole(roleName, null);
                }
                catch (Exception)
                {
                    azRole = AzmanApp.CreateRole(roleName, null);
                }

            }


            // Assign the account to the role
            try
            {
                // The member add and the submit share one handler. This error code is treated as
                // the account already being in the role and is reported only as verbose output.
                // Any other COM error is rethrown.
                azRole.AddMemberName(accountName, null);

                // commit updates 
                azRole.Submit(0, null);
            }
            catch (System.Runtime.InteropServices.COMException c)
            {
                if (c.ErrorCode == unchecked((int)0x800700B7))
                {
                    WriteVerbose(AzmanCmdlets.Properties.Resources.VERBOSE_ADDRA_USER_ALREADY_IN_ROLE);
                }
                else
                {
                    throw c;
                }
            }

        }
    }
}
