using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Common
{
    /// <summary>
    /// Values 1, 3 and 16 are fixed and not contiguous. This is not a Flags enum.
    /// </summary>
    public enum PrivilegeType
    {
        // Constants -------------------------------------------------------------

        /// <summary>Unknown privilege</summary>
        Unknown = 0,

        /// <summary>View only mode</summary>
        ViewOnly = 1,

        /// <summary>Full administration</summary>
        Full = 3,

        /// <summary>Customized view</summary>
        Custom = 16,

        // The same values under the names that other versions of the farm extension use.
        Admin = Full,
        FullAdmin = Full,
        FullAdministrator = Full,
        All = Full,
        Manage = Full,
        CanObjectManageAndChangePermissions = Full,
        CustomAdmin = Custom,
        ByRole = Custom,
        Read = ViewOnly,
        ReadOnly = ViewOnly
    }
}
