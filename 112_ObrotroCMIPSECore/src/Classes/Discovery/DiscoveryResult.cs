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
    }
}
