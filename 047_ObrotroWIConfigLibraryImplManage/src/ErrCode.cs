namespace Obrotro.WI.ConfigLibraryImpl.Management
{
    /// <summary>
    /// The error codes SiteManagerFactory gives its ConfigurationObjectExceptions when it cannot
    /// reach or use a Configuration Service, as the HRESULTErrorCode values they stand for.
    /// </summary>
    public class ErrCode
    {
        public const int ITEM_EXISTS = HRESULTErrorCode.DuplicateName;
        public const int ITEM_DOES_NOT_EXIST = HRESULTErrorCode.ObjectDeleted;
        public const int ACCESS_DENIED = HRESULTErrorCode.AccessDenied;
        public const int NOT_SITE_MGR = HRESULTErrorCode.FailedToInitialiseSiteMgr;
    }
}
