/*
 * Holds one person's account data: identity and login fields, contact details, company and
 * provider IDs, flags, and several timestamps. The timestamp properties are get-only
 * NullableDateTime objects created with the instance, so they are never null and callers record
 * times by calling Set on them. Role permissions load lazily from EntityManager on first access
 * and are cached; the company and department lookups both go through that cache.
 */
using System;
using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.BusinessLogic {
    public class Person {
        private int _compID;
        private NullableDateTime _created = new NullableDateTime();
        private string _cultureName;
        private bool _disabled;
        private string _emailAddress;
        private string _firstName;
        private int _flags;
        private string _handle;
        private NullableDateTime _lastAccess = new NullableDateTime();
        private NullableDateTime _lastLogin = new NullableDateTime();
        private NullableDateTime _lastLoginAttempt = new NullableDateTime();
        private string _lastName;
        private string _loginName;
        private int _memberType;
        private string _mobilePhone;
        /// <summary>
        /// Stored as whatever string the caller sets; this class neither hashes nor compares it.
        /// </summary>
        private string _password;
        private string _permissions;
        private string _phone;
        private int _pid;
        private int _providerID;
        private NullableDateTime _resetPassword = new NullableDateTime();
        /// <summary>
        /// Null until RolePermissions first loads it; read it only through that property so the
        /// lock applies.
        /// </summary>
        private PermissionSetCollection _rolePermissions;
        private string _title;

        public Person() {
        }

        /// <summary>
        /// Sets only PID, which RolePermissions later passes to EntityManager; all other fields
        /// keep their defaults.
        /// </summary>
        public Person(int pid) {
            _pid = pid;
        }

        public int CompID {
            get {
                return _compID;
            }
            set {
                _compID = value;
            }
        }

        /// <summary>
        /// Starts empty (IsNull true); assign through Created.Set or Created.DateTime since there
        /// is no setter.
        /// </summary>
        public NullableDateTime Created {
            get {
                return _created;
            }
        }

        public string CultureName {
            get {
                return _cultureName;
            }
            set {
                _cultureName = value;
            }
        }

        public bool Disabled {
            get {
                return _disabled;
            }
            set {
                _disabled = value;
            }
        }

        /// <summary>
        /// Returns empty when either name is null; when LastName is empty, FirstName alone;
        /// otherwise "Last, First", so last "B" and first "A" give "B, A".
        /// </summary>
        public string DisplayName {
            get {
                if ((_firstName == null) || (_lastName == null)) {
                    return string.Empty;
                }
                if (_lastName.Length > 0) {
                    return string.Format("{0}, {1}", _lastName, _firstName);
                }
                return _firstName;
            }
        }

        public string EmailAddress {
            get {
                return _emailAddress;
            }
            set {
                _emailAddress = value;
            }
        }

        public string FirstName {
            get {
                return _firstName;
            }
            set {
                _firstName = value;
            }
        }

        /// <summary>
        /// Stored as a raw int; no enum cast or check happens here.
        /// </summary>
        public int Flags {
            get {
                return _flags;
            }
            set {
                _flags = value;
            }
        }

        public string Handle {
            get {
                return _handle;
            }
            set {
                _handle = value;
            }
        }

        public NullableDateTime LastAccess {
            get {
                return _lastAccess;
            }
        }

        public NullableDateTime LastLogin {
            get {
                return _lastLogin;
            }
        }

        public NullableDateTime LastLoginAttempt {
            get {
                return _lastLoginAttempt;
            }
        }

        public string LastName {
            get {
                return _lastName;
            }
            set {
                _lastName = value;
            }
        }

        public string LoginName {
            get {
                return _loginName;
            }
            set {
                _loginName = value;
            }
        }

        public int MemberType {
            get {
                return _memberType;
            }
            set {
                _memberType = value;
            }
        }

        public string MobilePhone {
            get {
                return _mobilePhone;
            }
            set {
                _mobilePhone = value;
            }
        }

        public string Password {
            get {
                return _password;
            }
            set {
                _password = value;
            }
        }

        public string Permissions {
            get {
                return _permissions;
            }
            set {
                _permissions = value;
            }
        }

        public string Phone {
            get {
                return _phone;
            }
            set {
                _phone = value;
            }
        }

        public int PID {
            get {
                return _pid;
            }
            set {
                _pid = value;
            }
        }

        public int ProviderID {
            get {
                return _providerID;
            }
            set {
                _providerID = value;
            }
        }

        public NullableDateTime ResetPassword {
            get {
                return _resetPassword;
            }
        }

        /// <summary>
        /// Loads on first read from EntityManager.Instance using the current PID, then keeps the
        /// result, so changing PID afterward does not reload. The lock on this makes concurrent
        /// first reads share one load. If the load returns null, the field stays null and the next
        /// read tries again.
        /// </summary>
        public PermissionSetCollection RolePermissions {
            get {
                PermissionSetCollection value = null;
                lock (this) {
                    if (_rolePermissions == null) {
                        _rolePermissions = EntityManager.Instance.GetRolePermissions(PID);
                    }
                    value = _rolePermissions;
                }
                return value;
            }
        }

        public string Title {
            get {
                return _title;
            }
            set {
                _title = value;
            }
        }

        /// <summary>
        /// Uses the person's current CompID.
        /// </summary>
        public PermissionSet GetCompanyRolePermissions() {
            return GetCompanyRolePermissions(CompID);
        }

        /// <summary>
        /// Returns the first set whose CompID matches, or null when none does; reading
        /// RolePermissions here triggers the load if it has not run.
        /// </summary>
        public PermissionSet GetCompanyRolePermissions(int compID) {
            foreach (PermissionSet permissionSet in RolePermissions) {
                if (permissionSet.CompID == compID) {
                    return permissionSet;
                }
            }
            return null;
        }

        /// <summary>
        /// Same linear search as the company lookup but matching DeptID; when several sets share a
        /// DeptID, only the first in list order is returned.
        /// </summary>
        public PermissionSet GetDeptRolePermissions(int deptID) {
            foreach (PermissionSet permissionSet in RolePermissions) {
                if (permissionSet.DeptID == deptID) {
                    return permissionSet;
                }
            }
            return null;
        }
    }
}
