namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// CMO Types that PSE supports.
    /// </summary>
    public enum CmoTypeName
    {
        /// <summary>Unknown CMO type</summary>
        UNKNOWN,
        /// <summary>Server CMO type</summary>
        SERVER,
        /// <summary>Administrators CMO type</summary>
        ADMINISTRATORS,
        /// <summary>PSAdmin CMO type</summary>
        PSADMIN,
        /// <summary>User CMO type</summary>
        USER,
        /// <summary>UserSession CMO type</summary>
        USERSESSION,
        /// <summary>ServerSession CMO type</summary>
        SERVERSESSION, 
        /// <summary>ServerFolder CMO type</summary>
        SERVERFOLDER,
        /// <summary>ZoneFolder CMO type</summary>
        ZONEFOLDER,
        /// <summary>TarponProduct CMO type</summary>
        TARPONPRODUCT,
        /// <summary>Process CMO type</summary>
        PROCESS, 
        /// <summary>UnlicensedAlert CMO type</summary>
        UNLICENSEDALERT, 
        /// <summary>Product CMO type</summary>
        PRODUCT,
        /// <summary>Module CMO type</summary>
        MODULE,
        /// <summary>InsufficientLicenseAlert CMO type</summary>
        INSUFFICIENTLICENSEALERT, 
        /// <summary>Farm CMO type</summary>
        FARM, 
        /// <summary>Zone CMO type</summary>
        ZONE, 
        /// <summary>UnreachableAlert</summary>
        UNREACHABLEALERT,
        /// <summary>App folder CMO type.</summary>
        APPFOLDER,
        /// <summary>Application CMO type</summary>
        MFAPP,
        /// <summary>CMIExt CMO type</summary>
        CMIEXT,
        /// <summary>AppAlert CMO type</summary>
        APPNOUSERSALERT,
        /// <summary>AppAlert CMO type</summary>
        APPNOSERVERSALERT,
        /// <summary>AppAlert CMO type</summary>
        APPBADSERVERALERT,
        /// <summary>AppAlert CMO type</summary>
        APPNOTFOUNDALERT,
        /// <summary>OfflineSession CMO type</summary>
        OFFLINESESSION,
        /// <summary>FTA CMO type</summary>
        FTA,
        /// <summary>FTA Needs Updating CMO type</summary>
        FTANOTUPDATEDALERT,
    }

    /// <summary>
    /// Denote the appropriate attribute for CMO that are multi-selectable.
    /// </summary>
    public enum IsMultiSelectable
    {
        /// <summary>
        /// Denote that a CMO kind is multiselectable.
        /// </summary>
        Yes,
        /// <summary>
        /// Denote that a CMO kind is not multiselectable.
        /// </summary>
        No
    }

    /// <summary>
    /// Denote the appropriate attribute for CMOs that are common task.
    /// </summary>
    public enum IsACommonTask
    {
        /// <summary>
        /// Yes, this CMO is a common task CMO
        /// </summary>
        Yes,
        /// <summary>
        /// No, this CMO is not a common task CMO
        /// </summary>
        No
    }

    /// <summary>
    /// Denote the appropriate attribute for CMOs that are non-runnable task.
    /// </summary>
    public enum IsTransientObject
    {
        /// <summary>
        /// Yes, this CMO is a non-runnable task CMO
        /// </summary>
        Yes,
        /// <summary>
        /// No, this CMO is not a non-runnable task CMO
        /// </summary>
        No
    }
}
