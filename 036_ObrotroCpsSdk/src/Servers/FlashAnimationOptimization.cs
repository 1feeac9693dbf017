using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// None (1) explicitly selects standard rendering. Only 0 means Unknown.
    /// </summary>
    public enum FlashAnimationOptimization
    {
        // Constants -------------------------------------------------------------

        /// <summary>Unknown</summary>
        Unknown = 0,

        /// <summary>Always use standard rendering mode</summary>
        None = 1,

        /// <summary>Always use optimized animation mode</summary>
        AllConnections = 2,

        /// <summary>Use optimized mode when users are connected via remote access over a limited bandwidth connection</summary>
        RestrictedBandwidth = 3,

        // The same values under the names that other versions of the farm extension use.
        DoNotOptimize = None,
        RestrictedConnections = RestrictedBandwidth
    };
}
