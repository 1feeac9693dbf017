/*
 * Wraps one farm administrator account as a console object: it reads the account from the farm's
 * admin COM object, shows its name, privilege and status as detail columns, and writes edits back.
 * Factory methods set the identity and the new-or-existing flag, and that pair picks how
 * GetAdminCom finds the COM object: create it, look it up by UID, or look it up by authority and
 * account names. Custom permissions live in a lazily filled PermissionDictionary keyed by folder
 * DN. LoadPermissions fills it from top-level and per-folder privileges, and SavePrivileges writes
 * it back. Two switch tables convert between farm privilege values and console admin tasks in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

using Obrotro.CpsSdk.Common;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;

using MetaFrameCOM;
using Obrotro.MfcomClient;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;
using Task = Obrotro.CMI.PSE.Cmo.Admin.Task;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.Admin
{
    /// <summary>
    /// One administrator entry in the farm's admin list. Each instance holds a local copy of the
    /// account's identity, contact fields, enabled flag and privilege level. Changes reach the farm
    /// only through Save, SetAdminEnabled or Delete, and Refresh replaces the local copy with the
    /// stored values.
    /// </summary>
    [Serializable]
    public class AdminCmo : CmoBase, ISupportEditionChecks, IRefreshable
    {
        //values for local admin administrator
        [CLSCompliant(false)]
        public const MFAccountAuthorityType LocalAdminAAType = MFAccountAuthorityType.MFACCT_AUTHORITY_BUILTIN;
        /// <summary>
        /// UpdateDetailsColumns checks the "*OBROTRO_" prefix of these names to pick the localized
        /// display name.
        /// </summary>
        public const string                 LocalAdminAAName = "*OBROTRO_BUILTIN*";
        /// <summary>
        /// Paired with LocalAdminUserName; FarmHasLocalAdminsAdded and CreateNewLocalAdmins both
        /// use the four local-admin constants together as one identity.
        /// </summary>
        [CLSCompliant(false)]
        public const MetaFrameAccountType   LocalAdminUserType = MetaFrameAccountType.MFACCT_USER_NETBIOS;
        public const string                 LocalAdminUserName = "*OBROTRO_ADMINISTRATORS*";

        /// <summary>
        /// The authority and account names together with their two type fields identify the account
        /// whenever no UID is known yet.
        /// </summary>
        private string                      m_aaName;
        private string                      m_userName;
        private string                      m_displayName;
        private MFAccountAuthorityType      m_aaType;
        private MetaFrameAccountType        m_userType;

        /// <summary>
        /// True until a first successful Save. While it is set, GetAdminCom creates a fresh COM
        /// admin instead of looking one up, and Save writes the identity fields.
        /// </summary>
        private bool                        m_isNewAdmin;
        private bool                        m_isEnabled = true;

        /// <summary>
        /// Stays ViewOnly for a new admin until the caller changes it. UpdateDetailsColumns writes
        /// this field directly, not through the setter, so loading an existing custom admin does
        /// not create an empty dictionary.
        /// </summary>
        private PrivilegeType               m_permissionType = PrivilegeType.ViewOnly;
        /// <summary>
        /// Null means the permissions are not loaded yet. Refresh sets it back to null so that the
        /// next use of Permissions reads it again from the farm.
        /// </summary>
        private PermissionDictionary        m_permissions;

        private string                      m_email = "";
        private string                      m_smsNumber = "";
        private string                      m_smsGateway = "";

        /// <summary>
        /// Null until UserType or Enabled is set; SmallIcon falls back to the base icon while it is
        /// null.
        /// </summary>
        private System.Drawing.Image        m_icon = null;


        // Private constructor so we maintain better control over object creation
        private AdminCmo(FarmCmo farm, bool isNewAdmin)
            : base(farm, AdminCmoType.Instance, IsTransientObject.Yes)
        {
            // The icon chosen here is only a default, since the UserType and Enabled setters later
            // replace m_icon.
            m_isNewAdmin = isNewAdmin;
            this.IconId = IconId.User;
        }


        /// <summary>
        /// Copies the COM admin's state into this object, then rebuilds the task list. Tasks must
        /// come second because IncludeTask reads Enabled, which UpdateDetailsColumns has just set.
        /// </summary>
        private void Initialize(IMetaFrameAdministrator4 admin)
        {
            UpdateDetailsColumns(admin);

            UpdateTasks();
        }


        #region Factory Methods
        /// <summary>
        /// create an existing admin using the admin object
        /// </summary>
        /// <param name="farm">farm hosting the admin</param>
        /// <param name="admin">admin object</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        static public AdminCmo CreateExisting(FarmCmo farm, IMetaFrameAdministrator4 admin)
        {
            // The UID starts uninitialized. UpdateDetailsColumns, called from Initialize, then
            // sets it from the COM object.
            AdminCmo result = new AdminCmo(farm, false); //not a new admin
            result.UID = FarmCmo.UnitializedUID; 

            result.Initialize(admin);
            return result;
        }

        /// <summary>
        /// Create an existing admin using the AA/AName/UserType/User attributes
        /// </summary>
        [CLSCompliant(false)]
        static public AdminCmo CreateExisting(
            FarmCmo farm,
            MFAccountAuthorityType aaType, string aaName,
            MetaFrameAccountType userType, string userName
        )
        {
            // The UID is left uninitialized so that the GetAdminCom call below looks the account
            // up by the four identity fields set next.
            AdminCmo result = new AdminCmo(farm, false); //not a new admin
            result.UID = FarmCmo.UnitializedUID; 

            result.AAType = aaType;
            result.AAName = aaName;
            result.UserName = userName;
            result.UserType = userType;

            // get the admin in order to set the display name
            using (ComMgr mgr = new ComMgr())
            {
                // Initialize overwrites the identity fields with the values stored in the farm and
                // sets the UID, so later calls look the account up by UID. If no matching admin
                // exists, the exception from the lookup reaches the caller.
                result.Initialize(result.GetAdminCom(mgr));
                if (string.IsNullOrEmpty(result.m_displayName))
                {
                    // For example, authority "CORP" and user "ops" give the display name
                    // "CORP\ops".
                    result.m_displayName = aaName + "\\" + userName;
                }
            }
            return result;
        }

        /// <summary>
        /// Gives a blank new admin with no identity. The caller must set AAType and UserType, and
        /// AAName and UserName can only be set inside this class.
        /// </summary>
        static public AdminCmo CreateNew(FarmCmo farm)
        {
            AdminCmo admin = new AdminCmo(farm, true); // new admin
            admin.UID = FarmCmo.UnitializedUID; 
            return admin;
        }

        static public AdminCmo CreateNew(FarmCmo farm, String fullName)
        {
            if (fullName == null)
            {
                throw new ArgumentNullException("fullName");
            }

            AdminCmo admin = new AdminCmo(farm, true); // new admin
            admin.UID = FarmCmo.UnitializedUID;
            int index = fullName.IndexOf('\\');
            admin.AAName = fullName.Substring(0, index);
            admin.UserName = fullName.Substring(index + 1);
            admin.m_displayName = fullName;

            return admin;
        }

        /// <summary>
        /// Create a new admin with the LocalAdminAAType set to MFACCT_AUTHORITY_BUILTIN, 
        /// LocalAdminUserType set to MFACCT_USER_NETBIOS and AA and user names set to the constant 
        /// *OBROTRO_BUILTIN* and *OBROTRO_ADMINISTRATORS*
        /// </summary>
        /// <param name="farm">Farm object of the new admin</param>
        /// <returns></returns>
        static public AdminCmo CreateNewLocalAdmins(FarmCmo farm)
        {
            // The object initializer can set the private setters and m_displayName because it runs
            // inside the class. The display name comes from the localized resource, not from the
            // constant names.
            return new AdminCmo(farm, true) // new admin
            {
                UID             = FarmCmo.UnitializedUID,
                AAType          = LocalAdminAAType,
                AAName          = LocalAdminAAName,
                UserType        = LocalAdminUserType,
                UserName        = LocalAdminUserName,
                m_displayName   = PSE.Core.ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$Local_Administrators")
            };
        }
        #endregion

        #region Identifier Methods

        /// <summary>
        /// A new identifier object is built from the current state on every read, so it follows
        /// changes to the identity fields.
        /// </summary>
        public override CmoIdentifier CmoIdentifier
        {
            get { return new AdminCmoIdentifier(this); }
        }

        [CLSCompliant(false)]
        public MFAccountAuthorityType AAType
        {
            get { return m_aaType; }

            set
            { m_aaType = value; }
        }

        public string AAName
        {
            get { return m_aaName; }
            private set { m_aaName = value; }
        }

        [CLSCompliant(false)]
        public MetaFrameAccountType UserType
        {
            get { return m_userType; }

            set
            {
                // The icon depends on both UserType and Enabled, so each setter recomputes it from
                // the current value of the other.
                m_userType = value;
                m_icon = Enabled ? IMAUserPicker.IconFor(value) : ResIcon.GetCachedImage(IconId.DisabledAdmin);
            }
        }

        public string UserName
        {
            get { return m_userName; }
            private set { m_userName = value; }
        }


        public bool Enabled
        {
            get { return m_isEnabled; }
            set { 
                    m_isEnabled = value; 
                    // A disabled admin always shows the DisabledAdmin icon, whatever its account
                    // type. An enabled one shows the picker icon for its account type.
                    m_icon = value ? IMAUserPicker.IconFor(this.UserType) : ResIcon.GetCachedImage(IconId.DisabledAdmin);
                
            }
        }

        public PrivilegeType PermissionType
        {
            get { return m_permissionType; }
            set
            {
                // Switching to Custom when the dictionary is still null leaves an empty
                // dictionary. Because the field is then non-null, the Permissions getter will not
                // call LoadPermissions afterwards.
                m_permissionType = value;

                // set dictionary to empty if custom,
                // but don't load the dictionary until it is referenced
                if((value == PrivilegeType.Custom) && (m_permissions == null))
                {
                    m_permissions = new PermissionDictionary();
                }
            }
        }

        public override System.Drawing.Image SmallIcon
        {
            get
            {
                // m_icon is null only before UserType or Enabled has been set, as for a blank
                // CreateNew admin.
                return (null != m_icon ? m_icon : base.SmallIcon);
            }
        }
        
        public string Email
        {
            get { return m_email; }
            set { m_email = value; }
        }

        public string SmsNumber
        {
            get { return m_smsNumber; }
            set { m_smsNumber = value; }
        }

        public string SmsGateway
        {
            get { return m_smsGateway; }
            set { m_smsGateway = value; }
        }

        /// <summary>
        /// Permissions dictionary, lazy loaded upon reference from a custom account
        /// </summary>
        public PermissionDictionary Permissions
        {
            // The first read creates the dictionary, and only fills it from the farm when the
            // admin already exists and is Custom. New admins and non-custom admins get an empty
            // dictionary. m_permissions is assigned before LoadPermissions runs, so the getter
            // calls that LoadPermissions makes return the same instance and do not recurse.
            get
            {
                if (m_permissions == null)
                {
                    m_permissions = new PermissionDictionary();
                    if (!m_isNewAdmin && (this.PermissionType == PrivilegeType.Custom))
                    {
                        LoadPermissions();
                    }
                }
                return m_permissions;
            }
        }
        #endregion

        #region Details Columns

        [CmiDetailColumn(0, 260, "$AdminName")]
        public override string Name
        {
            get { return m_displayName; }
        }

        [CmiDetailColumn(0, 80, "$AdminPrivilege")]
        public string Privilege
        {
            // Maps the privilege level to a resource key and returns the localized text. Unknown,
            // and any value not listed, shows the "$Privilege_Unknown" text.
            get
            {
                string resString;
                switch (this.PermissionType)
                {

                    case PrivilegeType.Custom:
                        resString = "$Privilege_Custom";
                        break;
                    case PrivilegeType.FullAdmin:
                        resString = "$Privilege_FullAdmin";
                        break;
                    case PrivilegeType.ViewOnly:
                        resString = "$Privilege_ViewOnly";
                        break;
                    case PrivilegeType.Unknown:
                    default:
                        resString = "$Privilege_Unknown";
                        break;
                }
                return ResString.Get(PSESubsystem.PSE, resString);
            }
        }

        [CmiDetailColumn(0, 80, "$AdminStatus")]
        public string Status
        {
            get
            {
                // Uses the global resource table, unlike the Privilege column, which uses the PSE
                // subsystem table.
                string resString = Enabled ? "$Enabled" : "$Disabled";
                return ResString.GetGlobal(resString);
            }
        }
        #endregion

        #region Individual Admin Operation
        /// <summary>
        /// Returns true when the admin was read again and false when either catch block reported an
        /// error. In both cases the finally block redraws the view. The cached permissions are
        /// dropped before the read, so the next use of Permissions loads them again. A
        /// non-conforming permissions object and any other failure get different message texts
        /// under the same title.
        /// </summary>
        public bool Refresh()
        {
            using (ComMgr comMgr = new ComMgr())
            {
                try
                {
                    // clear the cached permission blob
                    m_permissions = null;

                    // update static properties (name, type, enabled/disabled)
                    UpdateDetailsColumns(GetAdminCom(comMgr));
                    return true;
                }
                catch (ArgumentException aex)
                {
                    // this occurs if underlying admin permissions object does not conform to Pse format,
                    // since this format restriction is specific to Pse, the PSE code should be handled here
                    // (as opposed to in the DisplayExceptionError method used below)
                    Services.Exception.DisplayExceptionError(
                        Extension, aex,
                        ResString.Get(PSESubsystem.PSE, "$FailedNotAdminText", this.Name),
                        ResString.Get(PSESubsystem.PSE, "$FailedReadAdminTitle")
                        );
                }
                catch (System.Exception ex)
                {
                    Services.Exception.DisplayExceptionError(
                        Extension, ex,
                        ResString.Get(PSESubsystem.PSE, "$FailedReadAdminText", this.Name),
                        ResString.Get(PSESubsystem.PSE, "$FailedReadAdminTitle")
                        );
                }
                finally
                {
                    // refresh the contents of the admin pane (display of this admin)
                    // because this admin may have been selected
                    Extension.Framework.RefreshView(this, Task.ReadOnlyPropertiesTask.Instance);
                }
            }

            return false;
        }

        /// <summary>
        /// Order of precedence: a new admin always gets a fresh COM object, even if a UID has been
        /// set. An existing admin with a known UID is found by UID. Otherwise it is found by the
        /// four identity fields. After a successful Save or UpdateDetailsColumns the UID is set, so
        /// later calls take the UID path.
        /// </summary>
        private IMetaFrameAdministrator4 GetAdminCom(ComMgr comMgr)
        {
            if (m_isNewAdmin)
            {
                return Farm.ComFactory.CreateNewAdmin(comMgr);
            }
            if (UID != FarmCmo.UnitializedUID)
            {
                return Farm.ComFactory.GetAdminCom(comMgr, UID);
            }
            return Farm.ComFactory.GetAdminCom(comMgr, AAType, AAName, UserType, UserName);
        }

        private void UpdateDetailsColumns(IMetaFrameAdministrator4 admin)
        {
            // UserType is assigned before Enabled so that the Enabled setter recomputes the icon
            // last, with both values up to date. The UserType setter alone would use the old
            // Enabled flag.
            AAType = admin.AAType;
            AAName = admin.AAName;
            UserType = admin.AccountType;
            UserName = admin.AccountName;
            // The COM flag is an integer; any non-zero value counts as enabled.
            Enabled = admin.Enable == 0 ? false : true;

            Email = admin.EmailAddress;
            SmsNumber = admin.SMSNumber;
            SmsGateway = admin.SMSGateway;

            using (ComMgr mgr = new ComMgr())
            {
                // A separate ComMgr is used here because the caller's manager is not passed in.
                this.UID = Farm.ComFactory.GetUidFromAdmin(mgr, admin);
            }

            // Only the three known COM permission types map across; any other value becomes
            // Unknown, which the Privilege column shows as unknown.
            switch (admin.AdminType)
            {
                case MetaFrameAdminPermissionType.Custom:
                    m_permissionType = PrivilegeType.Custom;
                    break;
                case MetaFrameAdminPermissionType.FullAdmin:
                    m_permissionType = PrivilegeType.FullAdmin;
                    break;
                case MetaFrameAdminPermissionType.ViewOnly:
                    m_permissionType = PrivilegeType.ViewOnly;
                    break;
                default:
                    m_permissionType = PrivilegeType.Unknown;
                    break;
            }

            // Accounts whose authority name starts with "*OBROTRO_", such as the local-admin
            // constant, show the localized "$Local_Administrators" text instead of the COM
            // friendly name.
            if (m_aaName.StartsWith("*OBROTRO_"))
            {
                m_displayName = PSE.Core.ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$Local_Administrators");
            }
            else
            {
                m_displayName = admin.FriendlyName;
            }
        }

        /// <summary>
        /// Rebuilds the dictionary from the farm: first the top-level privileges, then the
        /// privileges on each folder the admin has rights on. Each privilege is converted to an
        /// AdminTask, so values with no mapping become NoRelatedTasks. The finished state becomes
        /// the baseline that change tracking compares against.
        /// </summary>
        private void LoadPermissions()
        {
            // Called from inside the Permissions getter after m_permissions has been assigned, so
            // this reads the same instance and does not trigger another load.
            this.Permissions.Clear();
            using (ComMgr comMgr = new ComMgr())
            {
                IMetaFrameAdministrator4 admin = GetAdminCom(comMgr);

                // Get top-level permissions not folder-based permissions
                IMetaFramePrivileges4 privilegesUnderlying = Farm.ComFactory.GetPrivilegesCom(comMgr, admin);
                foreach (MetaFrameAdminPrivilege privilege in privilegesUnderlying)
                {
                    AdminTask pseTask = MetaFrameAdminPrivilege2AdminTask(privilege);
                    Permissions.Add(pseTask);
                }

                // Get folder-based permissions
                ReadOnlyCollection<IMetaFrameFolder6> foldersUnderlying = Farm.ComFactory.GetFoldersForAdmin(comMgr, admin);

                // Folder entries are handled after all top-level tasks have been added, so the
                // Remove below can find and drop the top-level copy of the same task.
                foreach (IMetaFrameFolder6 folder in foldersUnderlying)
                {
                    IMetaFramePrivileges4 privilegesOnFolder = Farm.ComFactory.GetPrivilegesCom(comMgr, admin, folder);
                    foreach (MetaFrameAdminPrivilege privilegeOnFolder in privilegesOnFolder)
                    {
                        AdminTask pseTask = MetaFrameAdminPrivilege2AdminTask(privilegeOnFolder);
                        // Folder entries are keyed by the folder's DN. SaveObdaPrivileges later
                        // passes that key to GetFolderCom to find the folder again.
                        Permissions.Add(folder.FolderDN, pseTask);
                        // Remove this top-level task since folder-specific task exists for same task.
                        Permissions.Remove(pseTask);
                    }
                }
            }
            // Marks the loaded contents as unchanged, so that only later edits count as changes.
            Permissions.SetAsBaseline();
        }

        /// <summary>
        /// Writes this object's state to the farm in one SaveData call. Custom privileges are
        /// staged on the COM object before SaveData. For a new admin, the UID can only be read
        /// after SaveData. The flag is then cleared, so later calls find the admin by UID.
        /// </summary>
        internal void Save()
        {
            using (ComMgr mgr = new ComMgr())
            {
                IMetaFrameAdministrator4 admin = GetAdminCom(mgr);

                // Set the important identifier properties first.
                // This is critical because some of the other properties
                // can only be set once the admin object is identified.
                if (m_isNewAdmin)
                {
                    admin.AAName = this.AAName;
                    admin.AAType = this.AAType;
                    admin.AccountName = this.UserName;
                    admin.AccountType = this.UserType;
                }

                // Contact fields and the enabled flag are written on every save, for new and
                // existing admins alike.
                admin.Enable = Enabled ? 1 : 0;
                admin.EmailAddress = this.Email;
                admin.SMSNumber = this.SmsNumber;
                admin.SMSGateway = this.SmsGateway;

                // The reverse of the mapping in UpdateDetailsColumns; Unknown, and any other
                // value, is written back as Unknown.
                switch (PermissionType)
                {
                    case PrivilegeType.Custom:
                        admin.AdminType = MetaFrameAdminPermissionType.Custom;
                        break;
                    case PrivilegeType.FullAdmin:
                        admin.AdminType = MetaFrameAdminPermissionType.FullAdmin;
                        break;
                    case PrivilegeType.ViewOnly:
                        admin.AdminType = MetaFrameAdminPermissionType.ViewOnly;
                        break;
                    default:
                        admin.AdminType = MetaFrameAdminPermissionType.Unknown;
                        break;
                }

                // Non-custom admins leave the existing privilege sets untouched; only the
                // AdminType changes.
                if (PermissionType == PrivilegeType.Custom)
                {
                    SavePrivileges(admin);
                }
                admin.SaveData();


                if (m_isNewAdmin)
                {
                    //use the FarmCmo reference to get the AdminFolderCmo
                    Extension.Framework.RefreshView(Farm.RootAdminFolder, PSE.Cmo.Farm.View.AdminsViewTask.Instance);

                    this.UID = Farm.ComFactory.GetUidFromAdmin(mgr, admin);
                    m_isNewAdmin = false;
                }
                else
                {
                    Extension.Framework.RefreshView(this, Task.ReadOnlyPropertiesTask.Instance);
                    Extension.NoteCmoChanged(this, NotificationFlags.Gui);

                    // The task list is rebuilt because Enabled may have changed, and IncludeTask
                    // reads it.
                    UpdateTasks();
                }
            }
        }

        /// <summary>
        /// Top-level tasks are stored under the empty-string key. A fresh privileges collection
        /// always replaces the admin's current one, so an empty or missing entry clears every
        /// top-level privilege.
        /// </summary>
        private void SaveTopLevelPrivileges(IMetaFrameAdministrator4 admin, ComMgr comMgr)
        {
            IMetaFramePrivileges4 newPrivileges = Farm.ComFactory.GetPrivilegesCom(comMgr);

            if (Permissions.ContainsKey("") &&
                (0 < Permissions[""].Count))
            {
                foreach (AdminTask task in Permissions[""])
                {
                    MetaFrameAdminPrivilege privilege = AdminTask2MetaFrameAdminPrivilege(task);
                    newPrivileges.Add(privilege);
                }
            }

            admin.Privileges = newPrivileges;
        }

        /// <summary>
        /// Assigns an empty privilege set to every folder the admin currently has rights on.
        /// SaveObdaPrivileges runs afterwards, so a folder that was removed from the dictionary
        /// ends up with no privileges instead of keeping its old ones.
        /// </summary>
        private void ClearOldObdaPrivileges(IMetaFrameAdministrator4 admin, ComMgr comMgr)
        {
            ReadOnlyCollection<IMetaFrameFolder6> accessibleFolders = Farm.ComFactory.GetFoldersForAdmin(comMgr, admin);

            foreach (IMetaFrameFolder6 folder in accessibleFolders)
            {
                IMetaFramePrivileges4 newPrivileges = Farm.ComFactory.GetPrivilegesCom(comMgr);
                admin.set_PrivsByObject(folder, newPrivileges);
            }
        }

        private void SaveObdaPrivileges(IMetaFrameAdministrator4 admin, ComMgr comMgr)
        {
            // The empty key holds top-level tasks and is skipped here. Folders with an empty task
            // list are also skipped, and ClearOldObdaPrivileges has already emptied them.
            foreach (KeyValuePair<String, ChangeTrackingCollection<AdminTask>> permFolder in Permissions)
            {
                if (permFolder.Key.Length > 0 &&
                    (0 < permFolder.Value.Count))
                {
                    IMetaFrameFolder6 folder = GetFolderCom(comMgr, permFolder.Key);
                    IMetaFramePrivileges4 newPrivileges = Farm.ComFactory.GetPrivilegesCom(comMgr);

                    foreach (AdminTask task in permFolder.Value)
                    {
                        // Tasks that came from unmapped privileges convert back to
                        // AllowRoleBasedAssistance through the default branches of both tables.
                        MetaFrameAdminPrivilege privilege = AdminTask2MetaFrameAdminPrivilege(task);
                        newPrivileges.Add(privilege);
                    }

                    admin.set_PrivsByObject(folder, newPrivileges);
                }
            }
        }

        /// <summary>
        /// Order matters: top-level privileges first, then every existing folder set is cleared,
        /// then the current folder sets are written. This step uses its own ComMgr, apart from the
        /// one in Save. The baseline is reset even though Save's SaveData has not run yet.
        /// </summary>
        private void SavePrivileges(IMetaFrameAdministrator4 admin)
        {
            using (ComMgr mgr = new ComMgr())
            {
                SaveTopLevelPrivileges(admin, mgr);
                ClearOldObdaPrivileges(admin, mgr);
                SaveObdaPrivileges(admin, mgr);
            }
            Permissions.SetAsBaseline();
        }

        private IMetaFrameFolder6 GetFolderCom(ComMgr comMgr, string dn)
        {
            MetaFrameObjectType type;
            // The object type is guessed from the DN prefix: "Servers/…" gives FolderServer,
            // "Applications/…" matches "App" and gives FolderApp, and any other DN gives
            // FolderAll. The checks are case-sensitive.
            if (dn.StartsWith("Servers"))
            {
                type = MetaFrameObjectType.FolderServer;
            }
            else if (dn.StartsWith("App"))
            {
                type = MetaFrameObjectType.FolderApp;
            }
            else
            {
                type = MetaFrameObjectType.FolderAll;
            }

            return Farm.ComFactory.GetFolderCom(comMgr, dn, type);
        }

        /// <summary>
        /// Queries the user privileges to check if the admin already exists in the farm
        /// ie, if the farm already had local admins added
        /// </summary>
        /// <param name="farm"></param>
        /// <returns></returns>
        static public bool FarmHasLocalAdminsAdded(FarmCmo farm)
        {
            // Detection relies on GetAdminCom throwing ArgumentException when no admin matches the
            // local-admin constants. Any other exception type reaches the caller.
            if (farm == null)
            {
                throw new ArgumentNullException("farm");
            }

            bool found = false;

            using (ComMgr comMgr = new ComMgr())
            {
                try
                {
                    farm.ComFactory.GetAdminCom(
                        comMgr,
                        LocalAdminAAType, LocalAdminAAName,
                        LocalAdminUserType, LocalAdminUserName
                        );
                    found = true;
                }
                catch (ArgumentException)
                {
                }
            }
            return found;

        }

        /// <summary>
        /// convert MFCOM MetaFrameAdminPrivilege to PSEx AdminTask
        /// </summary>
        /// <param name="metaFrameAdminPrivilege">MFCOM MetaFrame Administration Privilege</param>
        /// <returns>PSEx AdminTask (Related MFCOM Cmo) or AdminTask.NoRelatedTasks if
        /// there is no appropriate mapping</returns>
        [CLSCompliant(false)]
        public static AdminTask MetaFrameAdminPrivilege2AdminTask(MetaFrameAdminPrivilege metaFrameAdminPrivilege)
        {
            // Each case pairs with a reverse case in AdminTask2MetaFrameAdminPrivilege; keep the
            // two tables in step when adding a value. AllowRoleBasedAssistance and any unlisted
            // privilege both give NoRelatedTasks.
            switch (metaFrameAdminPrivilege)
            {
                case MetaFrameAdminPrivilege.AllowRoleBasedAssistance:
                    return AdminTask.NoRelatedTasks;
                case MetaFrameAdminPrivilege.AllowAccessToDshadow:
                    return AdminTask.SessionsShadow;
                case MetaFrameAdminPrivilege.AllowLogOffSessions:
                    return AdminTask.SessionsLogOff;
                case MetaFrameAdminPrivilege.AllowAccessToConsole:
                    return AdminTask.ServersRemoteControl;
                case MetaFrameAdminPrivilege.AllowServerUnregister:
                    return AdminTask.ServersUnregister;
                case MetaFrameAdminPrivilege.AllowServerDrain:
                    return AdminTask.ServersDisableLogons;
                case MetaFrameAdminPrivilege.AllowServerLogon:
                    return AdminTask.ServersEnableLogons;
                case MetaFrameAdminPrivilege.AllowTerminateServerProcesses:
                    return AdminTask.ServersTerminateProcesses;
                case MetaFrameAdminPrivilege.AllowViewLoadManager:
                    return AdminTask.LoadManagerView;
                case MetaFrameAdminPrivilege.AllowAssignLoadManager:
                    return AdminTask.LoadManagerAssign;
                case MetaFrameAdminPrivilege.AllowEditLoadManager:
                    return AdminTask.LoadManagerEdit;
                case MetaFrameAdminPrivilege.AllowViewAdmins:
                    return AdminTask.AdministratorsView;
                case MetaFrameAdminPrivilege.AllowLogOnConsole:
                    return AdminTask.AdministratorsLogOnConsole;
                case MetaFrameAdminPrivilege.AllowViewConfigLog:
                    return AdminTask.AdministratorsViewConfigLog;
                case MetaFrameAdminPrivilege.AllowResetSessions:
                    return AdminTask.SessionsReset;
                case MetaFrameAdminPrivilege.AllowViewSessionProcesses:
                    return AdminTask.SessionsViewProcesses;
                case MetaFrameAdminPrivilege.AllowEndDisconnectedSessions:
                    return AdminTask.SessionsEndDisconnect;
                case MetaFrameAdminPrivilege.AllowViewSessionDetails:
                    return AdminTask.SessionsViewDetails;
                case MetaFrameAdminPrivilege.AllowTerminateSessionProcesses:
                    return AdminTask.SessionsTerminateProcesses;
                case MetaFrameAdminPrivilege.AllowViewClientInfo:
                    return AdminTask.SessionsViewClientInfo;
                case MetaFrameAdminPrivilege.AllowCpmaList:
                    return AdminTask.ControlPointsList;
                case MetaFrameAdminPrivilege.AllowShowObjectsInTree:
                    return AdminTask.PublishedContentApplicationFilters;
                case MetaFrameAdminPrivilege.AllowCpmaTransAu:
                    return AdminTask.ControlPointsAuthenticate;
                case MetaFrameAdminPrivilege.AllowCpmaChgPsw:
                    return AdminTask.ControlPointsChangePassword;
                case MetaFrameAdminPrivilege.AllowSwitchPassword:
                    return AdminTask.ControlPointsSwitchPasswords;
                case MetaFrameAdminPrivilege.AllowViewFarm:
                    return AdminTask.FarmView;
                case MetaFrameAdminPrivilege.AllowEditFarm:
                    return AdminTask.FarmEdit;
                case MetaFrameAdminPrivilege.AllowViewInstallationManager:
                    return AdminTask.InstallationManagerView;
                case MetaFrameAdminPrivilege.AllowEditInstallationManager:
                    return AdminTask.InstallationManagerEdit;
                case MetaFrameAdminPrivilege.AllowViewResourceManager:
                    return AdminTask.ResourceManagerView;
                case MetaFrameAdminPrivilege.AllowEditResourceManager:
                    return AdminTask.ResourceManagerEdit;
                case MetaFrameAdminPrivilege.AllowViewApps:
                    return AdminTask.ApplicationsView;
                case MetaFrameAdminPrivilege.AllowEditApps:
                    return AdminTask.ApplicationsEdit;
                case MetaFrameAdminPrivilege.AllowAppCfgLight:
                    return AdminTask.PublishedContentDesktopAppearance;
                case MetaFrameAdminPrivilege.AllowEditCheckpointSettings:
                    return AdminTask.SmartCardsAppSettings;
                case MetaFrameAdminPrivilege.AllowSidebarVisible:
                    return AdminTask.MessagesDisableAlerts;
                case MetaFrameAdminPrivilege.AllowSidebarAlert:
                    return AdminTask.MessagesCreate;
                case MetaFrameAdminPrivilege.AllowIcaCfgFull:
                    return AdminTask.ServerConfigEditorIcaConnections;
                case MetaFrameAdminPrivilege.AllowRdpCfg:
                    return AdminTask.ServerConfigEditorRdpConnections;
                case MetaFrameAdminPrivilege.AllowStartsubSchedDlg:
                    return AdminTask.SessionsSendMessage;
                case MetaFrameAdminPrivilege.AllowDisconnectSessions:
                    return AdminTask.SessionsDisconnect;
                case MetaFrameAdminPrivilege.AllowViewOnConfiguredCsw:
                    return AdminTask.SmartCardsViewApps;
                case MetaFrameAdminPrivilege.AllowPublishApps:
                    return AdminTask.ApplicationsPublish;
                case MetaFrameAdminPrivilege.AllowEditLicensing:
                    return AdminTask.LicensingEdit;
                case MetaFrameAdminPrivilege.AllowViewLicensing:
                    return AdminTask.LicensingView;
                case MetaFrameAdminPrivilege.AllowCreatePolicies:
                    return AdminTask.PoliciesCreate;
                case MetaFrameAdminPrivilege.AllowAssignPolicies:
                    return AdminTask.PoliciesAssign;
                case MetaFrameAdminPrivilege.AllowViewPolicies:
                    return AdminTask.PoliciesView;
                case MetaFrameAdminPrivilege.AllowEditPolicies:
                    return AdminTask.PoliciesEdit;
                case MetaFrameAdminPrivilege.AllowReconnectSessions:
                    return AdminTask.SessionsConnect;
                case MetaFrameAdminPrivilege.AllowViewZones:
                    return AdminTask.ZonesView;
                case MetaFrameAdminPrivilege.AllowEditZones:
                    return AdminTask.ZonesEdit;
                case MetaFrameAdminPrivilege.AllowViewServerConfig:
                    return AdminTask.ServerConfigEditorView;
                case MetaFrameAdminPrivilege.AllowManagePrinters:
                    return AdminTask.PrintersViewConfig;
                case MetaFrameAdminPrivilege.AllowManagePrinterDrivers:
                    return AdminTask.PrintersDrivers;
                case MetaFrameAdminPrivilege.AllowLogOnWebConsole:
                    return AdminTask.AdministratorsLogOnWebConsole;
                case MetaFrameAdminPrivilege.AllowViewCertificateMappingRules:
                    return AdminTask.PublishedContentCertRules;
                case MetaFrameAdminPrivilege.AllowShowFullTree:
                    return AdminTask.PrintersManagedUpload;
                default:
                    return AdminTask.NoRelatedTasks;
            }
        }

        /// <summary>
        /// convert PSEx AdminTask to MFCOM MetaFrameAdminPrivilege
        /// </summary>
        /// <param name="adminTask"></param>
        /// <returns>MFCOM MetaFrameAdminPrivilege (Related PSEx AdminTask) or MetaFrameAdminPrivilege.
        /// AllowRoleBasedAssistance if there is no appropriate mapping</returns>
        [CLSCompliant(false)]
        public static MetaFrameAdminPrivilege AdminTask2MetaFrameAdminPrivilege(AdminTask adminTask)
        {
            // Inverse of MetaFrameAdminPrivilege2AdminTask. NoRelatedTasks and any unlisted task
            // give AllowRoleBasedAssistance, so a privilege that had no mapping when loaded is
            // written back as AllowRoleBasedAssistance on save.
            switch (adminTask)
            {
                case AdminTask.NoRelatedTasks:
                    return MetaFrameAdminPrivilege.AllowRoleBasedAssistance;
                case AdminTask.SessionsShadow:
                    return MetaFrameAdminPrivilege.AllowAccessToDshadow;
                case AdminTask.SessionsLogOff:
                    return MetaFrameAdminPrivilege.AllowLogOffSessions;
                case AdminTask.ServersRemoteControl:
                    return MetaFrameAdminPrivilege.AllowAccessToConsole;
                case AdminTask.ServersUnregister:
                    return MetaFrameAdminPrivilege.AllowServerUnregister;
                case AdminTask.ServersDisableLogons:
                    return MetaFrameAdminPrivilege.AllowServerDrain;
                case AdminTask.ServersEnableLogons:
                    return MetaFrameAdminPrivilege.AllowServerLogon;
                case AdminTask.ServersTerminateProcesses:
                    return MetaFrameAdminPrivilege.AllowTerminateServerProcesses;
                case AdminTask.LoadManagerView:
                    return MetaFrameAdminPrivilege.AllowViewLoadManager;
                case AdminTask.LoadManagerAssign:
                    return MetaFrameAdminPrivilege.AllowAssignLoadManager;
                case AdminTask.LoadManagerEdit:
                    return MetaFrameAdminPrivilege.AllowEditLoadManager;
                case AdminTask.AdministratorsView:
                    return MetaFrameAdminPrivilege.AllowViewAdmins;
                case AdminTask.AdministratorsLogOnConsole:
                    return MetaFrameAdminPrivilege.AllowLogOnConsole;
                case AdminTask.AdministratorsViewConfigLog:
                    return MetaFrameAdminPrivilege.AllowViewConfigLog;
                case AdminTask.SessionsReset:
                    return MetaFrameAdminPrivilege.AllowResetSessions;
                case AdminTask.SessionsViewProcesses:
                    return MetaFrameAdminPrivilege.AllowViewSessionProcesses;
                case AdminTask.SessionsEndDisconnect:
                    return MetaFrameAdminPrivilege.AllowEndDisconnectedSessions;
                case AdminTask.SessionsViewDetails:
                    return MetaFrameAdminPrivilege.AllowViewSessionDetails;
                case AdminTask.SessionsTerminateProcesses:
                    return MetaFrameAdminPrivilege.AllowTerminateSessionProcesses;
                case AdminTask.SessionsViewClientInfo:
                    return MetaFrameAdminPrivilege.AllowViewClientInfo;
                case AdminTask.ControlPointsList:
                    return MetaFrameAdminPrivilege.AllowCpmaList;
                case AdminTask.PublishedContentApplicationFilters:
                    return MetaFrameAdminPrivilege.AllowShowObjectsInTree;
                case AdminTask.ControlPointsAuthenticate:
                    return MetaFrameAdminPrivilege.AllowCpmaTransAu;
                case AdminTask.ControlPointsChangePassword:
                    return MetaFrameAdminPrivilege.AllowCpmaChgPsw;
                case AdminTask.ControlPointsSwitchPasswords:
                    return MetaFrameAdminPrivilege.AllowSwitchPassword;
                case AdminTask.FarmView:
                    return MetaFrameAdminPrivilege.AllowViewFarm;
                case AdminTask.FarmEdit:
                    return MetaFrameAdminPrivilege.AllowEditFarm;
                case AdminTask.InstallationManagerView:
                    return MetaFrameAdminPrivilege.AllowViewInstallationManager;
                case AdminTask.InstallationManagerEdit:
                    return MetaFrameAdminPrivilege.AllowEditInstallationManager;
                case AdminTask.ResourceManagerView:
                    return MetaFrameAdminPrivilege.AllowViewResourceManager;
                case AdminTask.ResourceManagerEdit:
                    return MetaFrameAdminPrivilege.AllowEditResourceManager;
                case AdminTask.ApplicationsView:
                    return MetaFrameAdminPrivilege.AllowViewApps;
                case AdminTask.ApplicationsEdit:
                    return MetaFrameAdminPrivilege.AllowEditApps;
                case AdminTask.PublishedContentDesktopAppearance:
                    return MetaFrameAdminPrivilege.AllowAppCfgLight;
                case AdminTask.SmartCardsAppSettings:
                    return MetaFrameAdminPrivilege.AllowEditCheckpointSettings;
                case AdminTask.MessagesDisableAlerts:
                    return MetaFrameAdminPrivilege.AllowSidebarVisible;
                case AdminTask.MessagesCreate:
                    return MetaFrameAdminPrivilege.AllowSidebarAlert;
                case AdminTask.ServerConfigEditorIcaConnections:
                    return MetaFrameAdminPrivilege.AllowIcaCfgFull;
                case AdminTask.ServerConfigEditorRdpConnections:
                    return MetaFrameAdminPrivilege.AllowRdpCfg;
                case AdminTask.SessionsSendMessage:
                    return MetaFrameAdminPrivilege.AllowStartsubSchedDlg;
                case AdminTask.SessionsDisconnect:
                    return MetaFrameAdminPrivilege.AllowDisconnectSessions;
                case AdminTask.SmartCardsViewApps:
                    return MetaFrameAdminPrivilege.AllowViewOnConfiguredCsw;
                case AdminTask.ApplicationsPublish:
                    return MetaFrameAdminPrivilege.AllowPublishApps;
                case AdminTask.LicensingEdit:
                    return MetaFrameAdminPrivilege.AllowEditLicensing;
                case AdminTask.LicensingView:
                    return MetaFrameAdminPrivilege.AllowViewLicensing;
                case AdminTask.PoliciesCreate:
                    return MetaFrameAdminPrivilege.AllowCreatePolicies;
                case AdminTask.PoliciesAssign:
                    return MetaFrameAdminPrivilege.AllowAssignPolicies;
                case AdminTask.PoliciesView:
                    return MetaFrameAdminPrivilege.AllowViewPolicies;
                case AdminTask.PoliciesEdit:
                    return MetaFrameAdminPrivilege.AllowEditPolicies;
                case AdminTask.SessionsConnect:
                    return MetaFrameAdminPrivilege.AllowReconnectSessions;
                case AdminTask.ZonesView:
                    return MetaFrameAdminPrivilege.AllowViewZones;
                case AdminTask.ZonesEdit:
                    return MetaFrameAdminPrivilege.AllowEditZones;
                case AdminTask.ServerConfigEditorView:
                    return MetaFrameAdminPrivilege.AllowViewServerConfig;
                case AdminTask.PrintersViewConfig:
                    return MetaFrameAdminPrivilege.AllowManagePrinters;
                case AdminTask.PrintersDrivers:
                    return MetaFrameAdminPrivilege.AllowManagePrinterDrivers;
                case AdminTask.AdministratorsLogOnWebConsole:
                    return MetaFrameAdminPrivilege.AllowLogOnWebConsole;
                case AdminTask.PublishedContentCertRules:
                    return MetaFrameAdminPrivilege.AllowViewCertificateMappingRules;
                case AdminTask.PrintersManagedUpload:
                    return MetaFrameAdminPrivilege.AllowShowFullTree;
                default:
                    return MetaFrameAdminPrivilege.AllowRoleBasedAssistance;
            }
        }

        /// <summary>
        /// Compares against the value stored in the farm, not the local flag. When they already
        /// match, nothing is written and the task list is left as it is. Only the enabled flag is
        /// saved; other local edits are not.
        /// </summary>
        internal void SetAdminEnabled(bool isEnabled)
        {
            using (ComMgr mgr = new ComMgr())
            {
                IMetaFrameAdministrator4 admin = GetAdminCom(mgr);

                // Any non-zero COM value counts as enabled, the same rule UpdateDetailsColumns
                // uses.
                bool currentlyEnabled = admin.Enable == 0 ? false : true;

                if (currentlyEnabled != isEnabled)
                {
                    admin.Enable = isEnabled ? 1 : 0;
                    admin.SaveData();

                    // The local flag and icon are updated only after SaveData returns, so a failed
                    // save leaves them unchanged.
                    Enabled = isEnabled;

                    UpdateTasks();
                }
            }
        }

        /// <summary>
        /// Deletes through whichever COM object GetAdminCom resolves: by UID when known, otherwise
        /// by the identity fields.
        /// </summary>
        internal void Delete()
        {
            using (ComMgr mgr = new ComMgr())
            {
                IMetaFrameAdministrator4 admin = GetAdminCom(mgr);
                admin.Delete();
            }
        }

        /// <summary>
        /// Some admin messages be inactive depending on the farm privileges
        /// This method hides such inactive messages
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        protected override bool IncludeTask(TaskBase task)
        {
            // The check uses the signed-in user's privilege on the farm, not this admin's own
            // PermissionType.
            bool isFullAdmin = Farm.Privilege == PrivilegeType.FullAdmin;

            if (task is Task.EnableDisableTask)
            {
                var edTask = task as Task.EnableDisableTask;
                // Only the task that changes the current state is offered: for an enabled admin,
                // only the task whose IsEnable is false shows. Both are hidden unless the farm
                // privilege is FullAdmin.
                return isFullAdmin && (edTask.IsEnable != Enabled);
            }

            if ((task is Task.DeleteTask)
                || (task is Task.AdminPropertiesTask))
            {
                return isFullAdmin;
            }
            // Every other task, including the read-only properties task, is always shown.
            return true;
        }
        #endregion

        #region ISupportEditionChecks Members

        public bool SupportsEdition(EditionVersion edition)
        {
            // Edition support depends entirely on the owning farm; this admin adds no condition of
            // its own.
            return Farm.SupportsEdition(edition);
        }
        #endregion
    }
}
