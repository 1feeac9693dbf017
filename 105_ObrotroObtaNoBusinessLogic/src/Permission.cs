/*
 * Plain data record for a permission: numeric ID, internal name, display name, description and an
 * int Type. Values are stored exactly as given, with no validation or defaults.
 */
namespace Obrotro.ObtaNo.BusinessLogic {
    using System;

    public class Permission {
        private int _permissionid;
        private string _name;
        private string _displayname;
        private string _description;
        private int _type;

        public Permission() {
        }

        /// <summary>
        /// Sets only the ID; the strings stay null and Type stays zero until assigned, so callers
        /// must fill the rest themselves.
        /// </summary>
        public Permission(int permissionID) {
            _permissionid = permissionID;
        }

        public int PermissionID {
            get {
                return _permissionid;
            }
            set {
                _permissionid = value;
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

        public string DisplayName {
            get {
                return _displayname;
            }
            set {
                _displayname = value;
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

        public int Type {
            get {
                return _type;
            }
            set {
                _type = value;
            }
        }
    }
}
