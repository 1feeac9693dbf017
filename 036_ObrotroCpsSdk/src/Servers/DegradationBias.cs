using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Each name says what to keep: Resolution avoids lowering resolution. Unknown (0) is the unset
    /// default.
    /// </summary>
    public enum DegradationBias
    {
        // Constants -------------------------------------------------------------

        /// <summary>Unknown Degradation Bias</summary>
        Unknown = 0,

        /// <summary>Avoid Resolution Degradation</summary>
        Resolution = 1,

        /// <summary>Avoid Color Depth Degradation</summary>
        ColorDepth = 2,

        // The same values under the names that other versions of the farm extension use.
        Color = ColorDepth
    };
}
