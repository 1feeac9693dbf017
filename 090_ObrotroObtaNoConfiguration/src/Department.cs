namespace Obrotro.ObtaNo.Configuration
{
    using System.Data.SqlClient;
    using System.Web;


    /// <summary>
    /// Classifies dept flag values. The int overloads cast and delegate to the DepartmentType
    /// overloads.
    /// </summary>
    public class Department
    {
        #region Root Node

        /// <summary>
        /// Identifies the root node in the dept table.
        /// </summary>
        public static bool IsRootDept(int deptFlags)
        {
            return(Department.IsRootDept((DepartmentType)deptFlags));
        }

        /// <summary>
        /// Identifies the root node in the dept table.
        /// </summary>
        public static bool IsRootDept(DepartmentType deptFlags)
        {
            // Tests only the Root bit; any other flags may also be set.
            return((deptFlags & DepartmentType.Root) == DepartmentType.Root);
        }

        #endregion

        #region Endpoint

        /// <summary>
        /// Identifies a dept for VDCv3 endpoint agents.
        /// NOTE: this must not be mistaken with branches that contain 
        /// Endpoint departments or any of it's child members 
        /// (e.g. VDCv3 VDA agents are contained in branches with an endpoint dept).
        /// </summary>
        public static bool IsEndpointDept(int deptFlags)
        {
            return(Department.IsEndpointDept((DepartmentType)deptFlags));
        }

        /// <summary>
        /// Identifies a dept for VDCv3 endpoint agents.
        /// NOTE: this must not be mistaken with branches that contain 
        /// Endpoint departments or any of it's child members 
        /// (eg VDCv3 VDA agents are contained in branches with an endpoint dept).
        /// </summary>
        public static bool IsEndpointDept(DepartmentType deptFlags)
        {
            // The Root bit is removed first, so both a plain Endpoint dept and the endpoint root
            // match. Any other extra bit gives false.
            DepartmentType local = (deptFlags & (~DepartmentType.Root));
                
            return(local == DepartmentType.Endpoint);
        }

        /// <summary>
        /// Identifies a dept with root and endpoint flags set.
        /// </summary>
        public static bool IsEndpointRootDept(int deptFlags)
        {
            return(Department.IsEndpointRootDept((DepartmentType)deptFlags));
        }

        /// <summary>
        /// Identifies a dept with root and endpoint flags set.
        /// </summary>
        public static bool IsEndpointRootDept(DepartmentType deptFlags)
        {
            // Exact match: Root plus Endpoint and nothing else.
            return(deptFlags == (DepartmentType.Root | DepartmentType.Endpoint));
        }

        #endregion

        #region XAFarms

        /// <summary>
        /// Identifies a XenApp Farm Department.
        /// </summary>
        public static bool IsXAFarmDept(int deptFlags)
        {
            return(Department.IsXAFarmDept((DepartmentType)deptFlags));
        }

        /// <summary>
        /// Identifies a XenApp Farm Department.
        /// </summary>
        public static bool IsXAFarmDept(DepartmentType deptFlags)
        {
            // A bit test, so the XAFarms root also matches. IsXAFarmsRootDept requires the exact
            // pair.
            return((deptFlags & DepartmentType.XAFarms) == DepartmentType.XAFarms);
        }

        /// <summary>
        /// Identifies a dept with root and XenApp flags.
        /// </summary>
        public static bool IsXAFarmsRootDept(int deptFlags)
        {
            return(Department.IsXAFarmsRootDept((DepartmentType)deptFlags));
        }

        /// <summary>
        /// Identifies a dept with root and XenApp flags.
        /// </summary>
        public static bool IsXAFarmsRootDept(DepartmentType deptFlags)
        {
            return(deptFlags == (DepartmentType.Root | DepartmentType.XAFarms));
        }

        #endregion

        #region XenDesktop

        /// <summary>
        /// Identifies a XenDesktop Farm Department.
        /// </summary>
        public static bool IsXDFarmDept(int deptFlags)
        {
            return(Department.IsXDFarmDept((DepartmentType)deptFlags));
        }

        /// <summary>
        /// Identifies a XenDesktop Farm Department.
        /// </summary>
        public static bool IsXDFarmDept(DepartmentType deptFlags)
        {
            // A bit test, so the XDFarms root also matches, unlike the exact test in
            // IsXDFarmsRootDept.
            return((deptFlags & DepartmentType.XDFarms) == DepartmentType.XDFarms);
        }

        /// <summary>
        /// Identifies a dept with root and XenDesktop flags.
        /// </summary>
        public static bool IsXDFarmsRootDept(int deptFlags)
        {
            return(Department.IsXDFarmsRootDept((DepartmentType)deptFlags));
        }

        /// <summary>
        /// Identifies a dept with root and XenDesktop flags.
        /// </summary>
        public static bool IsXDFarmsRootDept(DepartmentType deptFlags)
        {
            return(deptFlags == (DepartmentType.Root | DepartmentType.XDFarms));
        }
        /// <summary>
        /// Identifies a XenDesktop Controllers Department.
        /// </summary>
        public static bool IsXDControllersDept(int deptFlags)
        {
            return(Department.IsXDControllersDept((DepartmentType)deptFlags));
        }

        /// <summary>
        /// Identifies a XenDesktop Controllers Department.
        /// </summary>
        public static bool IsXDControllersDept(DepartmentType deptFlags)
        {
            // Exact equality: unlike the farm tests, adding Root or any other flag gives false.
            return(deptFlags == DepartmentType.XDControllers);
        }

        /// <summary>
        /// Identifies a XenDesktop Desktop Groups Department.
        /// </summary>
        public static bool IsXDDesktopGroupsDept(int deptFlags)
        {
            return(Department.IsXDDesktopGroupsDept((DepartmentType)deptFlags));
        }

        /// <summary>
        /// Identifies a XenDesktop Desktop Groups Department.
        /// </summary>
        public static bool IsXDDesktopGroupsDept(DepartmentType deptFlags)
        {
            // Exact equality; any extra flag gives false.
            return(deptFlags == DepartmentType.XDDesktopGroups);
        }

        /// <summary>
        /// Identifies a XenDesktop Group Department.
        /// </summary>
        public static bool IsXDGroupDept(int deptFlags)
        {
            return(Department.IsXDGroupDept((DepartmentType)deptFlags));
        }

        /// <summary>
        /// Identifies a XenDesktop Group Department.
        /// </summary>
        public static bool IsXDGroupDept(DepartmentType deptFlags)
        {
            // Exact equality against XDGroupName; any extra flag gives false.
            return(deptFlags == DepartmentType.XDGroupName);
        }

        #endregion
    }
}
