/*
 * Plain data record for a permission set tied to a company and a department: company ID and name,
 * department ID, name and left/right numbers, and the permissions as one string.
 * Person.GetCompanyRolePermissions and GetDeptRolePermissions pick a set by matching CompID or
 * DeptID.
 */
namespace Obrotro.ObtaNo.BusinessLogic {
    using Obrotro.ObtaNo.Data;


    public class PermissionSet {
        private int _compID;
        private string _compName;
        private int _deptID;
        private int _deptLeft;
        private string _deptName;
        private int _deptRight;
        private string _permissions;

        public int CompID {
            get {
                return _compID;
            }
            set {
                _compID = value;
            }
        }

        public string CompanyName {
            get {
                return _compName;
            }
            set {
                _compName = value;
            }
        }

        public int DeptID {
            get {
                return _deptID;
            }
            set {
                _deptID = value;
            }
        }

        /// <summary>
        /// DeptLeft and DeptRight are stored as given; no rule between them is checked here.
        /// </summary>
        public int DeptLeft {
            get {
                return _deptLeft;
            }
            set {
                _deptLeft = value;
            }
        }

        public string DeptName {
            get {
                return _deptName;
            }
            set {
                _deptName = value;
            }
        }

        public int DeptRight {
            get {
                return _deptRight;
            }
            set {
                _deptRight = value;
            }
        }

        /// <summary>
        /// Kept as a raw string; nothing in this class parses or checks it.
        /// </summary>
        public string Permissions {
            get {
                return _permissions;
            }
            set {
                _permissions = value;
            }
        }
    }
}
