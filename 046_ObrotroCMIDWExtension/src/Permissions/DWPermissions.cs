namespace Obrotro.CMI.DWExtension.Permissions
{
    /// <summary>
    /// DW specific representations of the permissions discovered from WMI.
    /// DW's permission set that are all accessed against MFPerms
    /// </summary>
    public enum DWPermissions
    {
        /// <summary>
        /// Values are explicit and non-contiguous, with no 76, 79 or 82. Each stands for a
        /// permission read from WMI, so don't renumber them.
        /// </summary>
        None = 0,
        MFPrivilegeViewKcAlertConfig = 74,
        MFPrivilegeEditKcAlertConfig = 75,
        MFPrivilegeViewRMInfoSrv = 77,
        MFPrivilegeEditRMInfoSrv = 78,
        MFPrivilegeViewMonProfiles = 80,
        MFPrivilegeEditMonProfiles = 81,
        MFPrivilegeAssignMonProfile      = 83
    }//enum DWPermissions
}//namespace Obrotro.CMI.DWExtension.Permissions
