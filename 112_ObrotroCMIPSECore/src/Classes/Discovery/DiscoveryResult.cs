namespace Obrotro.CMI.PSE.Core.Classes.Discovery
{
    /// <summary>
    /// Ok is 0 and the rest count up in the order listed. Inserting a member mid-list shifts every
    /// later value.
    /// </summary>
    public enum DiscoveryResult
    {
        Ok = 0,                // The farm was successfully discovered.
        Canceled,       // The discovery was cancelled.
        Other,          // Discovery failed
        NoRpc,          // Raptor Server not running or RPC not accessible
        NotRegistered,  // Raptor Server is not registered
        NotAdmin,       // User does not have admin access to Controller
        CantCast,       // Unexpected RPC error when invoking method on 'ICasControl'
        DuplicateFarm,  // A reachable farm with the same data store was found
        IsDisabled,      // Installation has been disabled.
	    WrongProduct,	// Wrong product
        NoEnterpriseServices // Enterprice services are not available (e.g. SessionManager)
        ,
        // The results that farm discovery reports, beside the names above.
        Success = Ok,
        Cancelled = Canceled,
        AccessDenied = NoEnterpriseServices + 1,   // The admin may not connect to the farm server
        BadVersion,                // The farm runs a product this console mode does not manage
        CannotDetermineVersion,    // The farm server did not tell its version
        CannotFindFarmServer,      // No farm server answered at the name given
        ConflictingDiscovery,      // The farm is already discovered through another server
        NotFarm,                   // The server named is no farm server
        UnauthorizedOperation,     // The admin may not manage the farm's servers
        VersionTooLow              // The farm runs a version older than the console supports
    }
}
