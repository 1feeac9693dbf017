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
        TrueColor = 0x0008
    }
}
