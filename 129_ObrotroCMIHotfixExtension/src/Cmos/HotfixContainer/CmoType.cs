namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer
{
    /// <summary>
    /// Type of the object a hotfix container represents
    /// </summary>
    public enum CmoType
    {
        /// <summary>
        /// None
        /// </summary>
        Null = 0,
        
        /// <summary>
        /// Represents a MpsFarm
        /// </summary>
        MpsFarm = 1,

        /// <summary>
        /// Represents a collection of MpsServer
        /// </summary>
        MpsServers = 2,
        
        /// <summary>
        /// Represents a single MpsServer
        /// </summary>
        MpsServer = 3
    }
}
