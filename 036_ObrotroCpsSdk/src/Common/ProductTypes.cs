using System;

using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Common
{
    /// <summary>
    /// Combined products are the OR of their parts: Integrated (3) is Cps | Css, and IntegratedVds
    /// (5) is Cps | Vds.
    /// </summary>
    [Flags]
    public enum ProductTypes
    {
        /// <summary>None</summary>
        None = 0,

        /// <summary>CPS</summary>
        Cps = 0x0001,

        /// <summary>CSS</summary>
        Css = 0x0002,

        /// <summary>Integrated</summary>
        Integrated = 0x0003,

        /// <summary>VDS</summary>
        Vds = 0x0004,

        ///<summary>Integrated VDS</summary>
        IntegratedVds = 0x0005
    }
}
