/*
 * Holds one company's fields as a plain mutable object. Only CompID is fixed at construction;
 * every other field starts at its type's default and is set later through its property. No
 * property checks or converts the value it is given.
 */
using System;

namespace Obrotro.ObtaNo.BusinessLogic {
    /// <summary>
    /// A customer company (row of the company table), filled by EntityManager.
    /// </summary>
    public class Company {
        private int _compID;
        private int _autoRegFlags;
        private DateTime _created;
        private string _cultureName;
        private CompanyFlags _flags;
        private Guid _guid;
        private string _name;
        /// <summary>
        /// Tzid and TzOffset are separate fields, so setting one never updates the other.
        /// </summary>
        private int _tzid;
        private int _tzOffset;
        private int _brandID;
        private int _newDeptID;
        private int _autoDropFlags;

        public Company(int compID) {
            // Until set, Guid is Guid.Empty, Created is DateTime.MinValue, the strings are null
            // and the numbers are 0.
            _compID = compID;
        }

        public int CompID { get { return _compID; } }
        public int AutoRegFlags { get { return _autoRegFlags; } set { _autoRegFlags = value; } }
        public DateTime Created { get { return _created; } set { _created = value; } }
        public string CultureName { get { return _cultureName; } set { _cultureName = value; } }
        public CompanyFlags Flags { get { return _flags; } set { _flags = value; } }
        public Guid Guid { get { return _guid; } set { _guid = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public int Tzid { get { return _tzid; } set { _tzid = value; } }
        /// <summary>Offset of the company's time zone from UTC, in minutes.</summary>
        public int TzOffset { get { return _tzOffset; } set { _tzOffset = value; } }
        public int BrandID { get { return _brandID; } set { _brandID = value; } }
        public int NewDeptID { get { return _newDeptID; } set { _newDeptID = value; } }
        public int AutoDropFlags { get { return _autoDropFlags; } set { _autoDropFlags = value; } }
    }
}
