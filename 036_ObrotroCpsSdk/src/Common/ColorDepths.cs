using System;

using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Common
{
    /// <summary>
    /// Flags, so several depths can be allowed at once. For example, Colors256 | TrueColor is
    /// 0x000A.
    /// </summary>
    [Flags]
    public enum ColorDepths
    {
        // Constants -------------------------------------------------------------

        /// <summary>No color depth</summary>
        None = 0x0000,

        /// <summary>16 colors</summary>
        Colors16 = 0x0001,

        /// <summary>256 colors</summary>
        Colors256 = 0x0002,

        /// <summary>High color</summary>
        HighColor = 0x0004,

        /// <summary>True color</summary>
        TrueColor = 0x0008,

        // The same values under the names that other versions of the farm extension use.
        BitsPerPixel16 = HighColor,
        BitsPerPixel24 = TrueColor,
        BitsPerPixel256 = Colors256,
        Color16 = Colors16,
        Color256 = Colors256,
        bpp_16colors = Colors16,
        bpp_256colors = Colors256,
        bpp_8bit = TrueColor,
        bpp_65KColors = HighColor,
        DepthUnknown = None,
        NotSet = None,
        Unknown = None,

        // Names that other versions of the farm extension switch on beside one of the names above,
        // so each keeps its own value.
        BitsPerPixel32 = 0x10
    }
}
