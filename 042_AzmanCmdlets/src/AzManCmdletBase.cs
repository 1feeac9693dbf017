/*
 * Provides PowerShell cmdlets that read and change an authorization store through the AzRoles COM
 * interfaces. AzmanCmdletBase opens the store once per cmdlet run in BeginProcessing. It takes the
 * connection string from the parameter or a session variable, optionally logs on with the supplied
 * credential to get a token, initializes the store and opens the named application, keeping all
 * three in fields. Each derived cmdlet's ProcessRecord then wraps its work in a new Impersonator
 * built on that same token and acts on AzmanApp or AzmanStore, calling Submit to persist changes.
 * EndProcessing closes the token handle when one was obtained.
 */
using AzmanCmdlets.Properties;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Management.Automation;
using System.Runtime.InteropServices;
using Microsoft.Interop.Security.AzRoles;

namespace AzmanCmdlets
{
   
    /// <summary>
    /// Base for the cmdlets below; their ProcessRecord methods rely on BeginProcessing having set
    /// store, app and hToken first, so any override of BeginProcessing has to call this one before
    /// touching AzmanApp or AzmanStore.
    /// </summary>
    public class AzmanCmdletBase : PSCmdlet
    {
        /// <summary>
        /// Logon token filled by LogonUser. It stays IntPtr.Zero when no Credential is given, yet
        /// is still passed to every Impersonator in that case; EndProcessing closes it only when it
        /// is nonzero.
        /// </summary>
        protected IntPtr hToken = IntPtr.Zero;
        protected AzAuthorizationStore store;
        private IAzApplication app;
        /// <summary>
        /// Starts as the resource default, so leaving out -ApplicationName opens that application
        /// instead of failing.
        /// </summary>
        private string _applicationName = Resources.DEFAULT_APPNAME;
        private string connectionString;
        private PSCredential credential;

        /// <summary>
        /// When null, empty or whitespace-only, BeginProcessing replaces it with the session
        /// variable named by EnglishOnly.PS_Variable_AZMANConnStr.
        /// </summary>
        [Alias("conn")]
        [Parameter]
        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                connectionString = value;
            }
        }

        [Parameter]
        [Alias("appName")]
        public string ApplicationName
        {
            get
            {
                return _applicationName;
            }
            set
            {
                _applicationName = value;
            }
        }

        /// <summary>
        /// Optional; when set, BeginProcessing logs on with its user name, domain and password to
        /// obtain hToken.
        /// </summary>
        [Parameter]
        [Alias("cred")]
        public System.Management.Automation.PSCredential Credential
        {
            get
            {
                return credential;
            }
            set
            {
                credential = value;
            }
        }

        protected AzAuthorizationStore AzmanStore
        {
            get
            {
                return store;
            }
        }

        protected IAzApplication AzmanApp
        {
            get
            {
                return app;
            }
        }

        /// <summary>
        /// Runs once after all records, releasing the logon token that BeginProcessing opened for
        /// this invocation.
        /// </summary>
        protected override void EndProcessing()
        {
            if (IntPtr.Zero != hToken)
            {
                Impersonator.CloseHandle(hToken);
            }

            base.EndProcessing();

        }

        /// <summary>
        /// Opens the store and application once, before any pipeline record. The connection string
        /// is resolved and checked first, outside the try, so a missing one surfaces as
        /// ArgumentException. Everything after that, including logon, Initialize and
        /// OpenApplication, is inside the try. Any failure there, including a Win32Exception from a
        /// rejected logon, is rethrown as InvalidOperationException that carries the inner message
        /// and keeps the original exception.
        /// </summary>
        protected override void BeginProcessing()
        {
            WriteVerbose(Resources.VERBOSE_ENTER_AZMANBASE);
            if (connectionString == null || connectionString.Trim().Length == 0)
            {
                connectionString = (string)this.SessionState.PSVariable.Get(EnglishOnly.PS_Variable_AZMANConnStr).Value;
            }

            // A whitespace-only value such as "  " trims to length 0 and counts as missing here
            // too, whether it came from the parameter or the session variable.
            if (connectionString == null || connectionString.Trim().Length == 0)
            {
                throw new ArgumentException(Resources.ERR_PARAM_NOCONN_AZMANBASE, Resources.ERR_PARAM_NOCONN_TITLE);
            }

            string applicationName = _applicationName;
            try
            {
                //If the caller speficfied an account to use, we'll open the store with that account.
                if (credential != null && !Impersonator.LogonUser(
                	credential.GetNetworkCredential().UserName,
                	credential.GetNetworkCredential().Domain,
                	credential.GetNetworkCredential().Password,
                	(int)Impersonator.LogonType.LOGON32_LOGON_NEW_CREDENTIALS, 0, out hToken))
                {
                    // With LOGON32_LOGON_NEW_CREDENTIALS the local identity is kept and the given
                    // credentials apply only to outbound network connections. A false return means
                    // the logon call failed. The Win32 error is read immediately, before any other
                    // call can overwrite it.
                    int lastError = Marshal.GetLastWin32Error();
                    throw new System.ComponentModel.Win32Exception(lastError);
                }
                // The store object is created and initialized while this Impersonator on hToken is
                // in scope, so the COM calls below run under it.
                using (Impersonator impUser = new Impersonator(hToken))
                {
                    WriteVerbose(Resources.VERBOSE_CREATESTORE_AZMANBASE);
                    store = new AzAuthorizationStoreClass();
                
                    // Binds the new store object to connectionString with flags 0 and no reserved
                    // value; the application cannot be opened before this call.
                    store.Initialize(0, connectionString, null);

                    //The following change is made to deal with the situations where different
                    //applications share the same azman database but require different stores. For example,
                    //XenApp blade registrations require a different store for Access Management. Therefore
                    //if the application name is specified then the corresponding store will be opened.
                    //Otherwise the default store is opened.
                    app =  store.OpenApplication(applicationName, null);

                    // Reports app.Name, the name the store returned, rather than the requested
                    // applicationName.
                    WriteVerbose(string.Format(CultureInfo.CurrentUICulture, Resources.VERBOSE_APPNAME_AZMANBASE_FORMAT, app.Name));                        
                    WriteProgress(new ProgressRecord(100, Resources.PROGRESS_APPOPEN_AZMANBASE_TITLE, string.Format(CultureInfo.InvariantCulture, Resources.PROGRESS_APPOPEN_AZMANBASE_FORMAT, app.Name)));
                }
            }
            catch (System.Exception ex)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentUICulture, Resources.ERR_STORENOTOPEN_AZMANBASE_FORMAT, ex.Message), ex);
            }
        }
    }

	[Cmdlet(VerbsCommon.Get, "AzmanTask")]
	public class GetAzmanTask : AzmanCmdletBase
	{
		/// <summary>
		/// Writes each task of the opened application to the pipeline as the raw task object, under
		/// a fresh Impersonator on the shared token.
		/// </summary>
		protected override void ProcessRecord()
		{
            using (Impersonator impUser = new Impersonator(hToken))
			{
				foreach (IAzTask task in AzmanApp.Tasks)
				{
					Array taskOps = (Array)task.Operations;
					WriteObject(task);
				}
			}
		}
	}

	[Cmdlet(VerbsCommon.Get, "AzmanRole")]
	public class GetAzmanRole : AzmanCmdletBase
	{

		private bool returnIAzRole = false;
		[Parameter]
		public SwitchParameter ReturnIAzRole
		{
			get { return returnIAzRole; }
			set { returnIAzRole = value; }
		}

		/// <summary>
		/// For each application role, builds a GALRETIARoleInfo with the role's name, its
		/// description and the combined operation IDs reachable from it. It then writes either that
		/// summary or, with -ReturnIAzRole, the role object itself.
		/// </summary>
		protected override void ProcessRecord()
		{
			using (Impersonator impUser = new Impersonator(hToken))
			{
                WriteVerbose(Resources.VERBOSE_START_GETAZMANROLE);

                foreach (IAzRole role in AzmanApp.Roles)
				{
                    WriteVerbose(Resources.VERBOSE_FOUNDROLE_GETAZMANROLE);
                    WriteVerbose(string.Format(CultureInfo.CurrentUICulture, Resources.VERBOSE_ROLE_GETAZMANROLE_FORMAT, role.Name));

                    GALRETIARoleInfo roleInfo = new GALRETIARoleInfo();
					roleInfo.RoleName = role.Name;
					roleInfo.RoleDescription = role.Description;

					Array tasks = (Array)role.Tasks;

					// Keyed by OperationID so that an operation reached both directly and through
					// a task counts once. For example, direct op 5 plus a task holding ops 5 and 7
					// gives keys 5 and 7, which yields a two-element RoleOperations array. A later
					// name for the same ID overwrites the earlier one.
					Dictionary<int, string> opDict = new Dictionary<int, string>();
					Array operations = (Array)role.Operations;
					foreach (string strOpName in operations)
					{
							IAzOperation op = AzmanApp.OpenOperation(strOpName, null);
							opDict[op.OperationID] = op.Name;
					}

					// Only the operations listed on each task are read; tasks nested inside these
					// tasks are not opened.
					foreach (string strTaskName in tasks)
					{
						IAzTask task = AzmanApp.OpenTask(strTaskName, null);

						Array taskOps = (Array)task.Operations;
						foreach (string strOpName in taskOps)
						{
							IAzOperation op = AzmanApp.OpenOperation(strOpName, null);
							opDict[op.OperationID] = op.Name;
						}
					}

					roleInfo.RoleOperations = new AzmanOpDefs[opDict.Count];
					int nIndex = 0;
					foreach (int opId in opDict.Keys)
					{
						// Each numeric ID is cast straight to AzmanOpDefs; a C# enum cast does not
						// check that the enum defines that value.
						roleInfo.RoleOperations[nIndex] = (AzmanOpDefs)opId;
						nIndex++;
					}

					if (!returnIAzRole)
					{
						WriteObject(roleInfo);
					}
					else
					{
						WriteObject(role);
					}

				}
                WriteVerbose(Resources.VERBOSE_LEAVE_GETAZMANROLE1);
            }
		}
	}

	[Cmdlet(VerbsCommon.Remove, "AzmanOperation")]
    public class RemoveAzmanOp : AzmanCmdletBase
    {
        private string operationName;
        
        [ValidateNotNullOrEmpty()]
        [Parameter]
        public string OperationName
        {
            get
            {
                return operationName;
            }
            set
            {
                operationName = value;
            }
        }

        /// <summary>
        /// Deletes the named operation from the application. Any exception, whether from the
        /// impersonation or from the delete, is caught and dropped, so the cmdlet writes no error
        /// either way.
        /// </summary>
        protected override void ProcessRecord()
        {
        	try
            {
                using (Impersonator impUser = new Impersonator(hToken))
                {
                    AzmanApp.DeleteOperation(operationName, null);
                }
            }
            catch (System.Exception)
            {
            	//ignore
            }
        }
    }

	[Cmdlet(VerbsCommon.Get, "AzmanOperation")]
	public class GetAzmanOperation : AzmanCmdletBase
	{
		/// <summary>
		/// Writes every operation of the opened application to the pipeline.
		/// </summary>
		protected override void ProcessRecord()
		{
			using (Impersonator impUser = new Impersonator(hToken))
			{
				foreach (IAzOperation op in AzmanApp.Operations)
				{
					WriteObject(op);
				}
			}
		}
	}

	[Cmdlet(VerbsCommon.Remove, "AzmanStore")]
    public class RemoveAzmanStore : AzmanCmdletBase
    {
        /// <summary>
        /// Deletes the whole store that BeginProcessing opened from the connection string, passing
        /// flags 0.
        /// </summary>
        protected override void ProcessRecord()
        {
            using (Impersonator impUser = new Impersonator(hToken))
            {
                AzmanStore.Delete(0);
            }
        }
    }


	class New_AzmanStore
	{
	}

	[Cmdlet(VerbsCommon.Get, "AzmanScope")]
	public class GetAzmanScope : AzmanCmdletBase
	{
		private string scopeName;
		[Parameter]
		public string Scope
		{
			get
			{
				return scopeName;
			}
			set
			{
				scopeName = value;
			}
		}

		/// <summary>
		/// With a nonempty -Scope, opens just that scope and writes it; with null or empty, writes
		/// every scope of the application.
		/// </summary>
		protected override void ProcessRecord()
		{
			using (Impersonator impUser = new Impersonator(hToken))
			{
				if (Scope != null && Scope.Length > 0)
				{
					IAzScope dForestScope = AzmanApp.OpenScope(Scope, null);
					WriteObject(dForestScope);
				}
				else
				{
					foreach (IAzScope scope in AzmanApp.Scopes)
					{
						WriteObject(scope);
					}
				}
			}

		}
	}



	[Cmdlet(VerbsCommon.Add, "AzmanPolicyAdmin")]
	public class AddAzmanPolicyAdmin : AzmanCmdletBase
	{
		private DelegationRoleType roleName;
		[Parameter(Position = 0)]
		public DelegationRoleType Role
		{
			get
			{
				return roleName;
			}
			set
			{
				roleName = value;
			}
		}

		private string accountName;
		[Parameter(Position = 1)]
		public string Account
		{
			get
			{
				return accountName;
			}
			set
			{
				accountName = value;
			}
		}

		private string scopeName;
		[Parameter(Position = 2)]
		public string Scope
		{
			get
			{
				return scopeName;
			}
			set
			{
				scopeName = value;
			}
		}

		/// <summary>
		/// Grants Account a policy role on a named scope or on the whole store. At scope level the
		/// scope must allow delegation, and only PolicyAdmin or PolicyReader are accepted. At store
		/// level, any other DelegationRoleType value adds the account as a delegated policy user.
		/// Submit(0, null) persists the change on whichever object was edited.
		/// </summary>
		protected override void ProcessRecord()
		{
			using (Impersonator impUser = new Impersonator(hToken))
			{
			IAzScope scope = null;
			if (Scope != null && Scope.Length > 0)
			{
				//drilldown to the required policy scope 
				scope = AzmanApp.OpenScope(Scope, null);
				if (null == scope)
				{
					string strMessage = string.Format(CultureInfo.CurrentUICulture, Resources.ERR_INVALID_SCOPE_ADDAZROLEASSGMNT_FORMAT, Scope);
					throw new ArgumentException(strMessage, Resources.ERR_CAT_SCOPE);
				}
			}

			if (scope != null)
			{
			    // A CanBeDelegated value of 0 makes the request fail here, before any name is
			    // added or submitted.
			    if (scope.CanBeDelegated == 0)
			    {
			        throw new ArgumentException(Resources.ERR_DELEGATION_NOT_SUPPORTED);
			    }
			    
				if (roleName == DelegationRoleType.PolicyAdmin)
				{
					scope.AddPolicyAdministratorName(accountName, null);
				}
				else if (roleName == DelegationRoleType.PolicyReader)
				{
					scope.AddPolicyReaderName(accountName, null);
				}
				else
				{
					throw new ArgumentException(Resources.ERR_DELEGATEDUSER_GLOBALONLY);
				}
    
				scope.Submit(0, null);
			}
			else
			{
				if (roleName == DelegationRoleType.PolicyAdmin)
				{
					AzmanStore.AddPolicyAdministratorName(accountName, null);
				}
				else if (roleName == DelegationRoleType.PolicyReader)
				{
					AzmanStore.AddPolicyReaderName(accountName, null);
				}
				else
				{
					AzmanStore.AddDelegatedPolicyUserName(accountName, null);
				}

				AzmanStore.Submit(0, null);

			}
			}
		}

	}

	[Cmdlet(VerbsCommon.New, "AzmanOperation")]
	public class NewAzmanOp : AzmanCmdletBase
	{
		private string operationName = null;
		[Parameter]
		public string OperationName
		{
			get
			{
				return operationName;
			}
			set
			{
				operationName = value;
			}
		}

		private string description = null;
		[Parameter]
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		private int operationID = 0;
		[Parameter]
		public int OperationID
		{
			get
			{
				return operationID;
			}
			set
			{
				operationID = value;
			}
		}

        private PSObject[] operation = null;
		[Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        public PSObject[] Operation
		{
			get
			{
				return operation;
			}
			set
			{
				operation = value;
			}
		}

		/// <summary>
		/// Runs once per pipeline input. Without -Operation, it creates one operation from
		/// OperationName, Description and OperationID, which is 0 unless given. With -Operation, it
		/// recreates each piped operation in this application by name, description and ID, such as
		/// objects written by Get-AzmanOperation. Each new operation is submitted on its own, so
		/// items before a failure stay created.
		/// </summary>
		protected override void ProcessRecord()
		{
			using (Impersonator impUser = new Impersonator(hToken))
			{
				try
				{
					if (operation == null)
					{
						IAzOperation azOp = AzmanApp.CreateOperation(operationName, null);
						azOp.Description = description;
						azOp.OperationID = operationID;
						azOp.Submit(0, null);
					}
					else
					{
                        foreach (PSObject o in operation)
						{
							// BaseObject must be an IAzOperation; any other piped object makes
							// this cast throw InvalidCastException.
							IAzOperation op = (IAzOperation)o.BaseObject;

							IAzOperation azOp = AzmanApp.CreateOperation(op.Name, null);
							azOp.Description = op.Description;
							azOp.OperationID = op.OperationID;
							azOp.Submit(0, null);
						}
					}
				}
				catch (System.Exception)
				{
					throw;
				}
			}
		}

	}

	[Cmdlet(VerbsCommon.Remove, "AzmanRoleAssignment")]
	public class RemoveAzmanRoleAssignment : AzmanCmdletBase
	{
		/// <summary>
		/// HRESULT compared with COMException.ErrorCode to tell that OpenRole found no role with
		/// the given name.
		/// </summary>
		private const int ElementNotFound = unchecked((int)0x80070490);

		private string roleName;
		[Parameter(Position = 0)]
		public string Role
		{
			get
			{
				return roleName;
			}
			set
			{
				roleName = value;
			}
		}

		private string accountName;
		[Parameter(Position = 1)]
		public string Account
		{
			get
			{
				return accountName;
			}
			set
			{
				accountName = value;
			}
		}

		private string scopeName;
		[Parameter(Position = 2)]
		public string Scope
		{
			get
			{
				return scopeName;
			}
			set
			{
				scopeName = value;
			}
		}

        /// <summary>
        /// Returns the first role of myScope whose name starts with roleName, ignoring case under
        /// the current culture. For roleName "Reader" and roles "Reader-A" then "Reader-B", it
        /// returns "Reader-A". It throws ApplicationException when Roles is null or when nothing
        /// matches.
        /// </summary>
        protected string GetXPRoleName(IAzScope myScope, string roleName)
        {
            // just a convinience method so we can se an extension to compare the roles.
            // The current role name implementation appends the farmGuid to the role name
            // if there's another role with the same name, so to remove the role we'll have to 
            // find the correct name in the farm.
            if (myScope.Roles != null)
            {
                foreach (IAzRole existingRole in myScope.Roles)
                {
                    if (existingRole.Name.StartsWith(roleName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return existingRole.Name;
                    }
                }
            }
            throw new ApplicationException(Resources.ERR_REMOVE_RA_RoleAssignmentNotFound);
        }

		/// <summary>
		/// Resolves the role either in the named scope or at application level, then removes
		/// Account from its members and submits the role. Only the scope path retries with a
		/// prefix-matched name when the exact name is not found; other COM errors propagate, as do
		/// lookup failures at application level.
		/// </summary>
		protected override void ProcessRecord()
		{
			using (Impersonator impUser = new Impersonator(hToken))
			{
				IAzScope scope = null;
				if (Scope != null && Scope.Length > 0)
				{
					scope = AzmanApp.OpenScope(Scope, null);
					if (null == scope)
					{
						string strMessage = string.Format(CultureInfo.CurrentUICulture, Resources.ERR_INVALID_SCOPE_ADDAZROLEASSGMNT_FORMAT, Scope);
						throw new ArgumentException(strMessage, Resources.ERR_CAT_SCOPE);
					}
				}

				IAzRole role;
				if (scope != null)
				{
                    try
                    {
                        role = scope.OpenRole(roleName, null);
                    }
                    catch (System.Runtime.InteropServices.COMException e)
                    {
                        if (e.ErrorCode == ElementNotFound)
                        {
                            string xpRoleName = GetXPRoleName(scope, roleName);
                            role = scope.OpenRole(xpRoleName, null);
                        }
                        else
                            throw e;
                    }
				}
				else
				{
					role = AzmanApp.OpenRole(roleName, null);
				}


				// Removing the member changes only the in-memory role; the Submit that follows
				// writes it to the store.
				role.DeleteMemberName(accountName, null);
				role.Submit(0, null);
			}


		}
	}

    [Cmdlet(VerbsCommon.New, "AzmanScope")]
    public class NewAzmanScope : AzmanCmdletBase
    {
        private string scopeName;
        private PSObject[] scopeObj = null;
        [Parameter(ValueFromPipeline=true, ValueFromPipelineByPropertyName=true)]
        public PSObject[] ScopeObj
        {
            get { return scopeObj; }
            set { scopeObj = value; }
        }

        [Parameter]
        public string Scope
        {
            get
            {
                return scopeName;
            }
            set
            {
                scopeName = value;
            }
        }

        /// <summary>
        /// Piped scopes and the -Scope parameter are handled independently, and both can happen in
        /// one call. Each piped IAzScope is recreated here by name, with its role assignments
        /// copied. Then, if -Scope is nonempty, an empty scope with that name is also created and
        /// submitted.
        /// </summary>
        protected override void ProcessRecord()
        {
            using (Impersonator impUser = new Impersonator(hToken))
            {
                IAzScope scope = null;
                if (scopeObj != null)
                {
                    foreach (PSObject psScope in scopeObj)
                    {
                        IAzScope scopeToCopy = (IAzScope)psScope.BaseObject;
                        if (scopeToCopy != null)
                        {
                            scope = AzmanApp.CreateScope(scopeToCopy.Name, null);
                            // The new scope is submitted before CopyRoleAssignments, so the roles
                            // are created on a scope that is already saved.
                            scope.Submit(0, null);

                            CopyRoleAssignments(scopeToCopy, scope);
                        }
                    }
                }
                if (Scope != null && Scope.Length > 0)
                {
                    scope = AzmanApp.CreateScope(Scope, null);
                    if (null == scope)
                    {
                        string strMessage = string.Format(CultureInfo.CurrentUICulture, Resources.ERR_INVALID_SCOPE_ADDAZROLEASSGMNT_FORMAT, Scope);
                        throw new ArgumentException(strMessage, Resources.ERR_CAT_SCOPE);
                    }

                    scope.Submit(0, null);
                }
            }
        }

        /// <summary>
        /// Recreates each role of src in tgt under the same name and submits tgt right after each
        /// CreateRole. For each member it then sets the role description and adds that member, and
        /// it submits the new role once all members are added.
        /// </summary>
        private void CopyRoleAssignments(IAzScope src, IAzScope tgt)
        {
            foreach (IAzRole role in src.Roles)
            {
                IAzRole createdRole = tgt.CreateRole(role.Name, 0);
                tgt.Submit(0, null);

                foreach (string member in (Array)role.Members)
                {
                    createdRole.Description = role.Description;
                    createdRole.AddMember(member.ToString(), 0);
                }

                createdRole.Submit(0, null);
            }
        }
    }

    [Cmdlet(VerbsCommon.Remove, "AzmanScope")]
    public class RemoveAzmanScope : AzmanCmdletBase
    {
        private string scopeName;
        [Parameter(Position = 0)]
        public string Scope
        {
            get
            {
                return scopeName;
            }
            set
            {
                scopeName = value;
            }
        }

        /// <summary>
        /// Deletes the named scope and then submits the application; a null or empty -Scope does
        /// nothing and reports nothing.
        /// </summary>
        protected override void ProcessRecord()
        {
            using (Impersonator impUser = new Impersonator(hToken))
            {
                if (Scope != null && Scope.Length > 0)
                {
                    AzmanApp.DeleteScope(Scope, null);
                    AzmanApp.Submit(0, null);                    
                }
            }

        }
    }

}
