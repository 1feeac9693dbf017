namespace Obrotro.ObtaNo.BusinessLogic {
    /// <summary>
    /// A department (row of the dept table), filled by EntityManager.
    /// </summary>
    public class Dept {
        private int _deptID;
        private int _compID;
        private string _name;
        private string _path;

        public Dept(int deptID) {
            _deptID = deptID;
        }

        public int DeptID { get { return _deptID; } }
        public int CompID { get { return _compID; } set { _compID = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>Backslash-separated path of the department below its company.</summary>
        public string Path { get { return _path; } set { _path = value; } }
    }
}
