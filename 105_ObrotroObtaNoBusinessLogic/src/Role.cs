/*
 * Plain data record for a role: role ID, company ID, name and description.
 */
namespace Obrotro.ObtaNo.BusinessLogic {
    public class Role {
        private int _roleid;
        private int _compid;
        private string _name;
        private string _description;

        public Role() {
        }

        /// <summary>
        /// Unlike the default constructor, which leaves Name and Description null, this sets both
        /// to empty strings, so code reading a role built this way need not check them for null.
        /// </summary>
        public Role(int roleID) {
            _roleid = roleID;
            _name = string.Empty;
            _description = string.Empty;
        }

        public int RoleID {
            get {
                return _roleid;
            }
            set {
                _roleid = value;
            }
        }

        public int CompID {
            get {
                return _compid;
            }
            set {
                _compid = value;
            }
        }

        public string Name {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }

        public string Description {
            get {
                return _description;
            }
            set {
                _description = value;
            }
        }
    }
}
