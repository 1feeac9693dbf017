using Obrotro.CpsSdk.Servers;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Invalid covers both a bad server and an unreachable one, so this value alone cannot tell
    /// them apart.
    /// </summary>
    public enum LicenseServerStatus
    {
        // Constants -------------------------------------------------------------

        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Valid
        /// </summary>
        Valid = 1,

        /// <summary>
        /// Incompatible
        /// </summary>
        Incompatible = 2,

        /// <summary>
        /// Invalid (or not reachable)
        /// </summary>
        Invalid = 3,
    }
}
