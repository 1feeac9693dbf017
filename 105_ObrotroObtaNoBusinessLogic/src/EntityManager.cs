/*
 * EntityManager reads and writes authentication providers, companies, devices, people, roles,
 * departments, permissions, IP ranges, groups and browse facets by calling named stored procedures
 * through one shared DBHelper. Each lookup opens a reader inside a using block, maps the first row
 * (or every row) with a private Load method, and returns null when no row comes back. Optional
 * columns are checked against DBNull, and all other columns are cast directly. Language-dependent
 * lookups also send DataUtility.TwoLetterCode. IP range creates and updates pass through
 * SetIPRange, which runs three validation queries before it saves, while device deletes and moves
 * run inside an explicit SqlTransaction.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.Resources;
using System.Reflection;
using Obrotro.ObtaNo.Data;
namespace Obrotro.ObtaNo.BusinessLogic
{
	/// <summary>
	/// Sealed, and its constructor is private, so the static Instance is the only object made here,
	/// and every caller shares its DBHelper and ResourceManager.
	/// </summary>
	public sealed class EntityManager
	{
		/// <summary>
		/// Created when the type initializes; IsIPRangeNameInUse also calls through this field
		/// rather than through this.
		/// </summary>
		public static readonly EntityManager Instance = new EntityManager();
		/// <summary>
		/// Shared by every method; DeleteDevice and MoveDevice take its Connection and close and
		/// dispose it when they finish.
		/// </summary>
		DBHelper _dbHelp = new DBHelper();
		/// <summary>
		/// Supplies the localized exception messages used by the IP range checks, read from the
		/// BusinessLogic_EntityManager resources in this assembly.
		/// </summary>
		ResourceManager _resx =
			new ResourceManager("Obrotro.ObtaNo.BusinessLogic.BusinessLogic_EntityManager",
			System.Reflection.Assembly.GetExecutingAssembly());

		private EntityManager()
		{
		}

		#region Auth Methods

		/// <summary>
		/// Throws on a null provider. Otherwise it sends IsDefault as 1 or 0 and Configuration as
		/// its ToString text, then stores the int that ExecuteReturnParam returns in
		/// provider.ProviderID and returns that same value.
		/// </summary>
		public int CreateAuthProvider(IAuthProviderEntity provider)
		{
            if (provider == null)
                throw new ArgumentNullException("provider");
			provider.ProviderID =  (int)_dbHelp.ExecuteReturnParam("core_auth_add_provider",
									DataUtility.MP("@name", SqlDbType.NVarChar, 65, provider.Name),
									DataUtility.MP("@description", SqlDbType.NVarChar, 255, provider.Description),
									DataUtility.MP("@provider_type", SqlDbType.NVarChar, 65, provider.ProviderType),
									DataUtility.MP("@provider_type_name", SqlDbType.NVarChar, 65, provider.ProviderTypeDisplayName),
									DataUtility.MP("@is_default", SqlDbType.Int, 0, provider.IsDefault ? 1 : 0),
									DataUtility.MP("@sconfig", SqlDbType.NVarChar, 4000, provider.Configuration.ToString()));

			return provider.ProviderID;			
		}

		/// <summary>
		/// Sends only the id; no existence check is made first.
		/// </summary>
		public void DeleteAuthProvider(int providerID)
		{
			_dbHelp.ExecuteNonQuery("core_auth_drop_provider",
				DataUtility.MP("@providerid", SqlDbType.Int, 0, providerID));
		}

		/// <summary>
		/// Returns null when no row comes back, and uses only the first row. The factory is not
		/// checked here and is only used once a row is found.
		/// </summary>
		public IAuthProviderEntity GetAuthProvider(int providerID, IAuthProviderFactory factory)
		{
			using(IDataReader reader = _dbHelp.ExecuteReader("core_auth_get_provider_by_id",
										DataUtility.MP("@providerid", SqlDbType.Int, 0, providerID),
										DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
			{
				IAuthProviderEntity providerEntity = null;
				if(reader.Read()) 
				{
					providerEntity = LoadAuthProvider(reader, factory);		
				}
				return providerEntity;
			}
		}

		/// <summary>
		/// Same pattern as the id overload; the name is sized 65, matching the size
		/// CreateAuthProvider sends.
		/// </summary>
		public IAuthProviderEntity GetAuthProvider(string name, IAuthProviderFactory factory)
		{
			using (IDataReader reader = _dbHelp.ExecuteReader("core_auth_get_provider_by_name",
										DataUtility.MP("@name", SqlDbType.NVarChar, 65, name),
										DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
			{
				IAuthProviderEntity providerEntity = null;
				if(reader.Read()) 
				{
					providerEntity = LoadAuthProvider(reader, factory);		
				}
				return providerEntity;
			}
		}

		public IDictionary GetAuthProviders(IAuthProviderFactory factory)
		{
			if(factory == null)
				throw new ArgumentNullException("factory");
			
			using (IDataReader reader = _dbHelp.ExecuteReader("core_auth_get_provider_by_id",
										DataUtility.MP("@providerid", SqlDbType.Int, 0, null),
										DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
			{
				IDictionary providers = factory.CreateAuthProviderCollection();
				while(reader.Read()) 
				{
					IAuthProviderEntity providerEntity = LoadAuthProvider(reader, factory);
					providers.Add(providerEntity.ProviderID, providerEntity);
				}
				return providers;
			}
		}

		/// <summary>
		/// The factory builds the concrete entity from provider_type before any field is set. Each
		/// column is cast directly, so a DBNull in any of them raises InvalidCastException.
		/// is_default maps to true for any nonzero value, so 2 also gives true. config is appended
		/// to Configuration with Add rather than assigned.
		/// </summary>
		IAuthProviderEntity LoadAuthProvider(IDataReader reader, IAuthProviderFactory factory)
		{
			IAuthProviderEntity prov = factory.CreateAuthProvider((string)reader["provider_type"]);
			prov.ProviderID = (int)reader["providerid"];
			prov.Description = (string)reader["description"];
			prov.IsDefault = ((int)reader["is_default"] == 0) ? false : true;
			prov.Name = (string)reader["name"];
			prov.Configuration.Add((string)reader["config"]);
			prov.ProviderType = (string)reader["provider_type"];
			prov.ProviderTypeDisplayName = (string)reader["provider_type_name"];
			return prov;
		}

		/// <summary>
		/// Sends only the provider id; no other provider is touched from this side.
		/// </summary>
		public void SetDefaultProvider(int providerID)
		{
			_dbHelp.ExecuteNonQuery("core_auth_set_default_provider",
				DataUtility.MP("@providerid", SqlDbType.Int, 0, providerID));
		}

		/// <summary>
		/// Sends id, name, description and configuration only; type, type display name and the
		/// default flag are not updated here. SetDefaultProvider changes the default.
		/// </summary>
		public void UpdateAuthProvider(IAuthProviderEntity provider)
		{
            if (provider == null)
                throw new ArgumentNullException("provider");
			_dbHelp.ExecuteNonQuery("core_auth_update_provider",
						DataUtility.MP("@providerid", SqlDbType.Int, 0, provider.ProviderID),
						DataUtility.MP("@name", SqlDbType.NVarChar, 65, provider.Name),
						DataUtility.MP("@description", SqlDbType.NVarChar, 255, provider.Description),
						DataUtility.MP("@sconfig", SqlDbType.NVarChar, 4000, provider.Configuration.ToString()));
		}
		#endregion

		#region Comp Methods

		/// <summary>
		/// SqlConnection.BeginTransaction needs an open connection, so the connection from DBHelper
		/// is used as returned. The drop runs inside the transaction and commits only if it
		/// completes.
		/// </summary>
		public void DeleteDevice(int instid)
		{
            SqlConnection cn = _dbHelp.Connection;
            SqlTransaction tr = null;
            try
            {
                tr = cn.BeginTransaction();
                _dbHelp.ExecuteNonQuery(tr, "core_inst_drop_instance",
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instid));
                tr.Commit();
            }
            catch (Exception ex)
            {
                // The message is saved before the rollback so it can be rethrown. Callers get a
                // plain System.Exception with that text, not the original exception type.
                string message = ex.Message;
                try
                {
                    if (tr != null)
                    {
                        tr.Rollback();
                    }
                    // This throw is not a SqlException, so it leaves the inner try unchanged; only
                    // a SqlException thrown by Rollback reaches the handler below.
                    throw new Exception(message);
                }
                catch (SqlException se)
                {
                    // While the transaction still has a connection, the rollback failure is
                    // reported as a new exception naming the SqlException type; otherwise the
                    // original exception is rethrown.
                    if (tr.Connection != null)
                        throw new Exception("An exception of type " + se.GetType() +
                            " was encountered while attempting to roll back the transaction.");
                    else
                        throw ex;
                }
            }
            finally
            {
                // Runs on success and failure alike, so each call closes and disposes the
                // connection it took from DBHelper.
                cn.Close();
                cn.Dispose();
            }
        }

		/// <summary>
		/// Uses the same transaction and error handling as DeleteDevice. The four ints, including
		/// move_type, are sent unchanged and not interpreted here.
		/// </summary>
		public void MoveDevice(int instid, int compid, int deptid, int move_type)
		{
            SqlConnection cn = _dbHelp.Connection;
            SqlTransaction tr = null;
            try
            {
                tr = cn.BeginTransaction();
                _dbHelp.ExecuteNonQuery(tr, "core_inst_move_instance",
                    DataUtility.MP("@instid", SqlDbType.Int, 0, instid),
                    DataUtility.MP("@compid", SqlDbType.Int, 0, compid),
                    DataUtility.MP("@deptid", SqlDbType.Int, 0, deptid),
                    DataUtility.MP("@move_type", SqlDbType.Int, 0, move_type));
                tr.Commit();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                try
                {
                    if (tr != null)
                    {
                        tr.Rollback();
                    }
                    throw new Exception(message);
                }
                catch (SqlException se)
                {
                    if (tr.Connection != null)
                        throw new Exception("An exception of type " + se.GetType() +
                            " was encountered while attempting to roll back the transaction.");
                    else
                        throw ex;
                }
            }
            finally
            {
                cn.Close();
                cn.Dispose();
            }
		}

		/// <summary>
		/// Localized lookup by id; returns null when no row comes back.
		/// </summary>
		public Company GetCompany(int compid)
		{
			using (IDataReader reader = _dbHelp.ExecuteReader("core_comp_get_company",
                DataUtility.MP("@compid", SqlDbType.Int, 0, compid),
                DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
			{
				Company comp = null;
				if (reader.Read())
				{
					comp = LoadCompany(reader);
				}
				return comp;
			}
		}

		/// <summary>
		/// The name lookup sends no two-letter code, unlike the id overload.
		/// </summary>
		public Company GetCompany(string compName)
		{
			using(IDataReader reader = _dbHelp.ExecuteReader("core_comp_get_company_by_name",
						DataUtility.MP("@comp_name", SqlDbType.NVarChar, 65, compName)))
			{
				Company comp = null;
				if(reader.Read()) 
				{
					comp = LoadCompany(reader);        
				}
				return comp;
			}
		}

		/// <summary>
		/// culture_name, brandid, new_deptid and auto_drop_flags are optional, and each keeps the
		/// Company default when the column is DBNull. flags is cast straight to CompanyFlags.
		/// </summary>
		private Company LoadCompany(IDataReader reader)
		{
			Company comp = new Company((int)reader["compid"]);
			comp.AutoRegFlags = (int)reader["auto_reg_flags"];
			comp.Created = (DateTime)reader["tscreate"];
			if(reader["culture_name"] != DBNull.Value)
			{
				comp.CultureName = (string)reader["culture_name"];
			}
			comp.Flags = (CompanyFlags)reader["flags"];
			comp.Guid = (Guid)reader["guid"];
			comp.Name = (string)reader["name"];
			comp.Tzid = (int)reader["tzid"];
			comp.TzOffset = (int)reader["tzoffset"];
			if (reader["brandid"] != DBNull.Value)
				comp.BrandID = (int)reader["brandid"];
			if (reader["new_deptid"] != DBNull.Value)
				comp.NewDeptID = (int)reader["new_deptid"];
			if (reader["auto_drop_flags"] != DBNull.Value)
				comp.AutoDropFlags = (int)reader["auto_drop_flags"];
            return comp;
		}

		#endregion

		#region Person Methods

		public void ChangePassword(int pid, string encryptedPassword, bool isReset)
		{
			object resetPwd = null;
			if (isReset)
			{
				resetPwd = DateTime.Now.AddDays(7);  // One week expiration
			}

			_dbHelp.ExecuteNonQuery("core_person_change_password",
				DataUtility.MP("@pid", SqlDbType.Int, 0, pid),
				DataUtility.MP("@pwd", SqlDbType.NVarChar, 3000, encryptedPassword),
				DataUtility.MP("@reset_pwd", SqlDbType.DateTime, 0, resetPwd));
		}

		/// <summary>
		/// The boolean is sent as 1 or 0.
		/// </summary>
		public void CopyPersonPerms(int fromPid, int toPid, bool mapADGroup)
		{
			_dbHelp.ExecuteNonQuery("core_person_copy_perms",
				DataUtility.MP("@from_pid", SqlDbType.Int, 0, fromPid),
				DataUtility.MP("@to_pid", SqlDbType.Int, 0, toPid),
				DataUtility.MP("@map_ad_group", SqlDbType.Int, 0, mapADGroup ? 1 : 0));
		}

		public int CreatePerson(Person person)
		{
			person.PID = SetPerson(person);
			return person.PID;
		}

		public void DeletePerson(int pid)
		{
			_dbHelp.ExecuteNonQuery("core_person_drop_person",
				DataUtility.MP("@pid", SqlDbType.Int, 0, pid));
		}

		/// <summary>
		/// Same as the two-argument overload with loginAttempt false.
		/// </summary>
		public Person GetPerson(int pid)
		{
			return GetPerson(pid, false);
		}

		/// <summary>
		/// loginAttempt is sent as 1 or 0; returns null when no row comes back.
		/// </summary>
		public Person GetPerson(int pid, bool loginAttempt)
		{
			using (IDataReader reader = _dbHelp.ExecuteReader("core_person_get_by_pid",
				DataUtility.MP("@pid", SqlDbType.Int, 0, pid),
				DataUtility.MP("@login_attempt", SqlDbType.Int, 0, loginAttempt ? 1 : 0)))
			{
				Person person = null;
				if (reader.Read())
				{
					person = LoadPerson(reader);
				}
				return person;
			}
		}

		/// <summary>
		/// Same as the two-argument overload with loginAttempt false.
		/// </summary>
		public Person GetPerson(string loginName)
		{
			return GetPerson(loginName, false);
		}

		/// <summary>
		/// Looks up by login name, up to 255 characters; otherwise the same as the pid overload.
		/// </summary>
		public Person GetPerson(string loginName, bool loginAttempt)
		{
			using (IDataReader reader = _dbHelp.ExecuteReader("core_person_get_by_login_name",
				DataUtility.MP("@login_name", SqlDbType.NVarChar, 255, loginName),
				DataUtility.MP("@login_attempt", SqlDbType.Int, 0, loginAttempt ? 1 : 0)))
			{
				Person person = null;
				if (reader.Read())
				{
					person = LoadPerson(reader);
				}
				return person;
			}
		}

		/// <summary>
		/// Builds one PermissionSet per row; no rows give an empty collection, never null.
		/// </summary>
		public PermissionSetCollection GetRolePermissions(int pid)
		{
			using (IDataReader reader = _dbHelp.ExecuteReader("core_person_get_role_perms",
				DataUtility.MP("@pid", SqlDbType.Int, 0, pid)))
			{
				PermissionSetCollection permSets = new PermissionSetCollection();
				while (reader.Read())
				{
					permSets.Add(LoadPermissionSet(reader));
				}
				return permSets;
			}
		}

		/// <summary>
		/// The date holders get the raw column values, DBNull included, through Set. The culture is
		/// set twice: the block at the end overrides the earlier assignment.
		/// </summary>
		private Person LoadPerson(IDataReader reader)
		{
			Person person = new Person((int)reader["pid"]);
			person.Created.Set(reader["created"]);
			person.Flags = (int)reader["flags"];
			person.FirstName = (string)reader["fname"];
			person.LastName = (string)reader["lname"];
			person.LoginName = (string)reader["login_name"];
			person.Permissions = (string)reader["perms"];
			if (reader["compid"] != DBNull.Value)
				person.CompID = (int)reader["compid"];
			if (reader["culture_name"] != DBNull.Value)
				person.CultureName = (string)reader["culture_name"];
			if (reader["disabled"] != DBNull.Value)
				person.Disabled = ((int)reader["disabled"] == 1);
			if (reader["email"] != DBNull.Value)
				person.EmailAddress = (string)reader["email"];
			if (reader["handle"] != DBNull.Value)
				person.Handle = (string)reader["handle"];
			person.LastAccess.Set(reader["last_access"]);
			person.LastLogin.Set(reader["last_login"]);
			person.LastLoginAttempt.Set(reader["last_login_attempt"]);
			if (reader["mobile_phone"] != DBNull.Value)
				person.MobilePhone = (string)reader["mobile_phone"];
			if (reader["password"] != DBNull.Value)
				person.Password = (string)reader["password"];
			if (reader["phone1"] != DBNull.Value)
				person.Phone = (string)reader["phone1"];
			if (reader["providerid"] != DBNull.Value)
				person.ProviderID = (int)reader["providerid"];
			person.ResetPassword.Set(reader["reset_pwd"]);
			if (reader["title"] != DBNull.Value)
				person.Title = (string)reader["title"];

			//
			// Culture
			//
			if (reader["culture_name"] != DBNull.Value)
			{
				// Culture fallback order: the person's own culture, then the company's if it is
				// non-empty, then en-US. For example, with no person culture and company culture
				// de-DE the result is de-DE. If compid was DBNull, GetCompany receives CompID's
				// default value.
				person.CultureName = reader["culture_name"].ToString();
			}
			else
			{
				Company comp = GetCompany(person.CompID);
				if (comp != null && !String.IsNullOrEmpty(comp.CultureName))
				{
					person.CultureName = comp.CultureName;
				}
				else
				{
					person.CultureName = "en-US";
				}
			}

			return person;
		}

		/// <summary>
		/// lft and rgt become DeptLeft and DeptRight. Every column is cast directly, so none may be
		/// DBNull.
		/// </summary>
		private PermissionSet LoadPermissionSet(IDataReader reader)
		{
			PermissionSet permSet = new PermissionSet();
			permSet.CompID = (int)reader["compid"];
			permSet.CompanyName = (string)reader["company"];
			permSet.DeptID = (int)reader["deptid"];
			permSet.DeptLeft = (int)reader["lft"];
			permSet.DeptName = (string)reader["name"];
			permSet.DeptRight = (int)reader["rgt"];
			permSet.Permissions = (string)reader["perms"];
			return permSet;
		}

		private int SetPerson(Person person)
		{
			return (int)_dbHelp.ExecuteReturnParam("core_person_set_person",
				DataUtility.MP("@login_name", SqlDbType.NVarChar, 255, person.LoginName),
				DataUtility.MP("@email", SqlDbType.NVarChar, 65, person.EmailAddress),
				DataUtility.MP("@fname", SqlDbType.NVarChar, 50, person.FirstName),
				DataUtility.MP("@lname", SqlDbType.NVarChar, 65, person.LastName),
				DataUtility.MP("@password", SqlDbType.NVarChar, 80, person.Password),
				DataUtility.MP("@handle", SqlDbType.NVarChar, 20, person.Handle),
				DataUtility.MP("@phone", SqlDbType.NVarChar, 32, person.Phone),
				DataUtility.MP("@mobile", SqlDbType.NVarChar, 32, person.MobilePhone),
				DataUtility.MP("@title", SqlDbType.NVarChar, 32, person.Title),
				DataUtility.MP("@reset_pwd", SqlDbType.SmallDateTime, 0, person.ResetPassword.Value),
				DataUtility.MP("@compid", SqlDbType.Int, 0, person.CompID),
				DataUtility.MP("@pid", SqlDbType.Int, 0, person.PID > 0 ? person.PID : (object)null),
				DataUtility.MP("@flags", SqlDbType.Int, 0, person.Flags),
				DataUtility.MP("@providerid", SqlDbType.Int, 0, person.ProviderID),
				DataUtility.MP("@culture_name", SqlDbType.NVarChar, 10, String.IsNullOrEmpty(person.CultureName) ? null : person.CultureName));
		}

		public void UpdateLastLogin(int pid)
		{
			_dbHelp.ExecuteNonQuery("core_person_update_last_login",
				DataUtility.MP("@pid", SqlDbType.Int, 0,pid));
		}

		/// <summary>
		/// The id returned by SetPerson is ignored here.
		/// </summary>
		public void UpdatePerson(Person person)
		{
			SetPerson(person);
		}

		/// <summary>
		/// The permission string is sent as given, up to 4000 characters.
		/// </summary>
		public void UpdatePersonPerms(int pid, string permissions)
		{
			_dbHelp.ExecuteNonQuery("core_person_update_perms",
				DataUtility.MP("@pid", SqlDbType.Int, 0, pid),
				DataUtility.MP("@perms", SqlDbType.NVarChar, 4000, permissions));
		}

		public void UpdatePersonRoles(int pid, string roles)
		{
			// Drops the existing roles before adding the new ones.
			UpdatePersonRoles(pid, roles, true);
		}

		/// <summary>
		/// roles holds entries separated by '|', each written as deptid;roles. For example,
		/// "12;a|15;b" makes two calls: department 12 with "a" and department 15 with "b".
		/// </summary>
		public void UpdatePersonRoles(int pid, string roles, bool dropRoles)
		{
			//
			// Verify parameters
			//
			if (string.IsNullOrEmpty(roles))
			{
				// An empty string also throws ArgumentNullException, not ArgumentException.
				throw new ArgumentNullException("roles");
			}

			//
			// Remove existing role records
			//
			if (dropRoles)
			{
				// This runs before any entry is parsed, and no transaction spans these calls. A
				// bad entry later on, such as one without ';' (IndexOutOfRangeException) or a
				// non-numeric department (FormatException), leaves the old roles dropped and the
				// earlier entries applied.
				_dbHelp.ExecuteNonQuery("core_person_drop_all_roles",
					DataUtility.MP("@pid", SqlDbType.Int, 0, pid));
			}

			//
			// Parse and add roles
			//
			if (roles != null && roles.Length > 0)
			{
				string[] AdtlDeptRoles = roles.Split('|');
				foreach (string sAdtlDeptRoles in AdtlDeptRoles)
				{
					string[] InnerAdtlDeptRoles = sAdtlDeptRoles.Split(';');

					_dbHelp.ExecuteNonQuery("core_person_set_dept_roles",
						DataUtility.MP("@pid", SqlDbType.Int, 0, pid),
						DataUtility.MP("@deptid", SqlDbType.Int, 0, Convert.ToInt32(InnerAdtlDeptRoles[0])),
						DataUtility.MP("@roles", SqlDbType.NVarChar, 4000, InnerAdtlDeptRoles[1]));
				}
			}
		}

		#endregion

		#region Role Methods

		/// <summary>
		/// Localized lookup by name, up to 50 characters; returns null when no row comes back.
		/// </summary>
		public Role GetRole(string roleName)
		{
			using(IDataReader reader = _dbHelp.ExecuteReader("core_role_get_role_by_name",
                        DataUtility.MP("@name", SqlDbType.NVarChar, 50, roleName),
                        DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
			{
				Role role = null;
				if(reader.Read()) 
				{
					role = LoadRole(reader);
				}
				return role;
			}
		}

		/// <summary>
		/// Localized lookup by id; returns null when no row comes back.
		/// </summary>
		public Role GetRole(int roleID)
		{
			using(IDataReader reader = _dbHelp.ExecuteReader("core_role_get_role",
                        DataUtility.MP("@roleid", SqlDbType.Int, 0, roleID),
                        DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
			{
				Role role = null;
				if(reader.Read()) 
				{
					role = LoadRole(reader);
				}
				return role;
			}
		}

		/// <summary>
		/// compid and description are optional; name is cast directly.
		/// </summary>
		private Role LoadRole(IDataReader reader)
		{
			Role role = new Role((int)reader["roleid"]);
			if(reader["compid"] != DBNull.Value)
				role.CompID = (int)reader["compid"];
			role.Name = (string)reader["name"];
			if(reader["description"] != DBNull.Value)
				role.Description = (string)reader["description"];
			return role;
		}

		#endregion

		#region Dept Methods

		/// <summary>
		/// The path is resolved within the given company; returns null when no department matches.
		/// </summary>
		public Dept GetDept(string deptPath, int compID)
		{
			using(IDataReader reader = _dbHelp.ExecuteReader("core_dept_get_dept_by_path",
						     DataUtility.MP("@path", SqlDbType.NVarChar, 1024, deptPath),
						     DataUtility.MP("@compid", SqlDbType.Int, 0, compID)))
			{
				Dept dept = null;
				if(reader.Read()) 
				{
					dept = LoadDept(reader);
				}
				return dept;
			}
		}

		/// <summary>
		/// Only compid may be DBNull; name and path are cast directly.
		/// </summary>
		private Dept LoadDept(IDataReader reader)
        {
			Dept dept = new Dept((int)reader["deptid"]);
			if(reader["compid"] != DBNull.Value)
				dept.CompID = (int)reader["compid"];
			dept.Name = (string)reader["name"];
			dept.Path = (string)reader["path"];
			return dept;
		}

		#endregion

		#region Permission Methods

		/// <summary>
		/// Localized lookup by display name; returns null when no row comes back.
		/// </summary>
		public Permission GetPermission(string displayName)
		{
			using(IDataReader reader = _dbHelp.ExecuteReader("core_role_get_permission_by_display_name",
						DataUtility.MP("@display_name", SqlDbType.NVarChar, 50, displayName),
                        DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
			{
				Permission perm = null;
				if(reader.Read()) 
				{
					perm = LoadPermission(reader);
				}
				return perm;
			}
		}

		/// <summary>
		/// All columns are cast directly, including description, so none may be DBNull.
		/// </summary>
		private Permission LoadPermission(IDataReader reader)
		{
			Permission perm = new Permission((int)reader["permid"]);
			perm.Name = (string)reader["name"];
			perm.DisplayName = (string)reader["display_name"];
			perm.Description = (string)reader["description"];
			perm.Type = (int)reader["type"];
			return perm;
		}
		#endregion

		#region IPRange Methods

		/// <summary>
		/// A new range must have RangeID 0. SetIPRange then validates it, saves it, writes the new
		/// id into range.RangeID and returns it.
		/// </summary>
		public int CreateIPRange(IPRange range)
		{
			if(range == null)
				throw new ArgumentNullException("range");
			if(range.RangeID != 0)
				throw new ArgumentOutOfRangeException("range.RangeID", range.RangeID, _resx.GetString("Exception_RangeIDMustBeZero"));
			return SetIPRange(range);
		}

		/// <summary>
		/// Passes the range's RangeID on to the id overload, which rejects values of 0 or less.
		/// </summary>
		public void DeleteIPRange(IPRange range)
		{
			if(range == null)
				throw new ArgumentNullException("range");
			DeleteIPRange(range.RangeID);
		}

		/// <summary>
		/// Ids of 0 or less throw before any database call.
		/// </summary>
		public void DeleteIPRange(int rangeID)
		{
			if(rangeID <= 0)
				throw new ArgumentOutOfRangeException("rangeID", rangeID, _resx.GetString("Exception_RangeIDDeleteGreaterThanZero"));

			_dbHelp.ExecuteNonQuery("core_ip_range_delete_ip_range", 

						DataUtility.MP("@rangeid", SqlDbType.Int, 0, rangeID));
		}

		/// <summary>
		/// Deletes by name within one company; the arguments are not checked.
		/// </summary>
		public void DeleteIPRange(string name, int compID)
		{
			_dbHelp.ExecuteNonQuery("core_ip_range_delete_ip_range_by_name", 
						DataUtility.MP("@name", SqlDbType.NVarChar, 50, name),
						DataUtility.MP("@compid", SqlDbType.Int, 0, compID));
		}

		/// <summary>
		/// Deletes by start and end address within one company.
		/// </summary>
		public void DeleteIPRange(long ipStart, long ipEnd, int compID)
		{
			_dbHelp.ExecuteNonQuery("core_ip_range_delete_ip_range_by_address", 
						DataUtility.MP("@ip_start", SqlDbType.BigInt, 0, ipStart),
						DataUtility.MP("@ip_end", SqlDbType.BigInt, 0, ipEnd),
						DataUtility.MP("@compid", SqlDbType.Int, 0, compID));
		}

		/// <summary>
		/// Returns null when no row comes back.
		/// </summary>
		public IPRange GetIPRange(int rangeID)
		{
			using(IDataReader reader = _dbHelp.ExecuteReader("core_ip_range_get_ip_range",
						DataUtility.MP("@rangeid", SqlDbType.Int, 0, rangeID)))
			{
					IPRange range = null;
					if(reader.Read()) 
					{
						range = LoadIPRange(reader);
					}
					return range;
			}
		}

		/// <summary>
		/// Returns null when the company has no range with that name.
		/// </summary>
		public IPRange GetIPRange(string name, int compID)
		{
			using(IDataReader reader = _dbHelp.ExecuteReader("core_ip_range_get_ip_range_by_name",
						DataUtility.MP("@name", SqlDbType.NVarChar, 50, name),
						DataUtility.MP("@compid", SqlDbType.Int, 0, compID)))
			{
				IPRange range = null;
				if(reader.Read()) 
				{
					range = LoadIPRange(reader);
				}
				return range;
			}
		}

		/// <summary>
		/// Only IPStart is checked; IPEnd is not looked at.
		/// </summary>
		public bool IsIPRangePrivate(IPRange range)
		{
			if(range == null)
				throw new ArgumentNullException("range");
			return IsIPRangePrivate(range.IPStart);
		}

		/// <summary>
		/// Any nonzero result means private.
		/// </summary>
		public bool IsIPRangePrivate(long ipAddress)
		{
            int ret = (int)_dbHelp.ExecuteReturnParam("core_ip_range_is_private",
                                  DataUtility.MP("@ip_addr", SqlDbType.BigInt, 0, ipAddress));
            return ret == 0 ? false : true;
		}

		public bool IsIPRangeInUse(IPRange range)
		{
			if(range == null)
				throw new ArgumentNullException("range");

			return IsIPRangeInUse(range.CompID, range.IPStart, range.IPEnd, range.RangeID);
		}

		public bool IsIPRangeInUse(int compID, long ipStart, long ipEnd)
		{
			// Sends 0 as the edit id, the value a range not yet created carries.
			return IsIPRangeInUse( compID, ipStart, ipEnd, 0);
		}

		/// <summary>
		/// Any nonzero result means the addresses are in use.
		/// </summary>
		public bool IsIPRangeInUse(int compID, long ipStart, long ipEnd, int rangeID)
		{
            int ret = (int)_dbHelp.ExecuteReturnParam("core_ip_range_validate_ip_range",
                                 DataUtility.MP("@compid", SqlDbType.Int, 0, compID),
                                 DataUtility.MP("@ip_start", SqlDbType.BigInt, 0, ipStart),
                                 DataUtility.MP("@ip_end", SqlDbType.BigInt, 0, ipEnd),
                                 DataUtility.MP("@edit_rangeid", SqlDbType.Int, 0, rangeID));

            return ret == 0 ? false : true;
		}

		public bool IsIPRangeNameInUse(IPRange range)
		{
			if(range == null)
				throw new ArgumentNullException("range");
			return IsIPRangeNameInUse(range.Name, range.CompID, range.RangeID);
		}

		public bool IsIPRangeNameInUse(string name, int compID)
		{
			return IsIPRangeNameInUse(name, compID, 0);
		}

		/// <summary>
		/// True only when the company has a range with this name and a different id. When editing
		/// range 5 named Office: a match with id 5 gives false, a match with id 8 gives true, and
		/// no match gives false.
		/// </summary>
		public bool IsIPRangeNameInUse(string name, int compID, int rangeID)
		{
			IPRange range = Instance.GetIPRange(name, compID);
			return range == null?false:(rangeID != range.RangeID);
		}

		/// <summary>
		/// Every column is cast directly; ip_start and ip_end are read as long.
		/// </summary>
		private IPRange LoadIPRange(IDataReader reader)
		{
			IPRange range = new IPRange((int)reader["rangeid"]);
			range.CompID = (int)reader["compid"];
			range.Created = (DateTime)reader["tscreate"];
			range.IPEnd = (long)reader["ip_end"];
			range.IPStart = (long)reader["ip_start"];
			range.Name = (string)reader["name"];
			range.PID = (int)reader["pid"];
			return range;
		}

		private int SetIPRange(IPRange range)
		{
			if(IsIPRangePrivate(range))
				throw new ArgumentException(_resx.GetString("Exception_IPAddressPrivate"), "range");

			if(IsIPRangeInUse(range))
				throw new ArgumentException(_resx.GetString("Exception_IPAddressRangeExists"), "range");

			if(IsIPRangeNameInUse(range))
				throw new ArgumentException(_resx.GetString("Exception_IPRangeNameExists"), "range");

			int calcRangeID = (int)_dbHelp.ExecuteReturnParam("core_ip_range_set_ip_range",
                                    DataUtility.MP("@rangeid", SqlDbType.Int, 0, range.RangeID > 0 ? range.RangeID : (object)null),
                                    DataUtility.MP("@name", SqlDbType.NVarChar, 50, range.Name),
								    DataUtility.MP("@compid", SqlDbType.Int, 0, range.CompID),
								    DataUtility.MP("@ip_start", SqlDbType.BigInt, 0, range.IPStart),
								    DataUtility.MP("@ip_end", SqlDbType.BigInt, 0, range.IPEnd),
								    DataUtility.MP("@pid", SqlDbType.Int, 0, range.PID));

			if(range.RangeID == 0)
				range.RangeID = calcRangeID;
			return calcRangeID;
		}

		public void UpdateIPRange(IPRange range)
		{
			if(range == null)
				throw new ArgumentNullException("range");
			if(range.RangeID == 0)
				throw new ArgumentOutOfRangeException("range.RangeID", 0, _resx.GetString("Exception_RangeIDUpdateGreaterThenZero"));
			SetIPRange(range);
		}

		#endregion

		#region Group Methods

		/// <summary>
		/// Sends only the group id; nothing is checked first.
		/// </summary>
		public void DeleteGroup(int groupID)
		{
			_dbHelp.ExecuteNonQuery("core_group_drop_group", DataUtility.MP("@groupid", SqlDbType.Int, 0, groupID));
		}

		#endregion

		#region Browse Facets Methods
		/// <summary>
		/// Builds one BrowseFacet per row, in reader order, with both the stored and localized
		/// facet names. No rows give an empty collection.
		/// </summary>
		public BrowseFacetCollection GetBrowseFacets() {
			BrowseFacetCollection fc = new BrowseFacetCollection();
			using (IDataReader reader = _dbHelp.ExecuteReader("core_browse_get_facets",
						DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
			{
				while (reader.Read()) {
					BrowseFacet facet = new BrowseFacet((int)reader["facetid"], (string)reader["facet_name"], (int)reader["termid"], 
						                                (string)reader["facet_name_localized"]);
					fc.Add(facet);
				}
			}
			return fc;
		}

		#endregion
	}
}
