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
        IntegratedVds = 0x0005,

        // The same values under the names that other versions of the farm extension use.
        MetaFrame = Cps,
        PresentationServer = Cps,
        XenApp = Cps,
        ProductId6 = Cps,
        IMA = Cps,
        ProductTypeIMA = Cps,
        MFCOM = Cps,
        MpsEnterprise = Cps,
        Hydra = Cps,
        EtNfuse = Cps,
        Rade = Css,

        // Products and product flags that other versions of the farm extension name; each its own bit.
        ControlPoint = 0x0100,
        EnterpriseFlag = 0x0200,
        FmaFlag = 0x0800,
        MMB = 0x2000,
        PerServer = 0x4000,
        Rdp = 0x8000,
        SMB = 0x10000
    }
}
