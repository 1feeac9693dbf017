using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Session;
using Obrotro.CpsSdk;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Server
{
    /// <summary>
    /// specific type of OS running on server
    /// </summary>
    public enum OsType : int
    {
        /// <summary>
        /// Unknown is zero, so an uninitialized OsType reads as unknown. The x64 variants are
        /// separate members, not a flag bit.
        /// </summary>
        Windows_Unknown         = 0,
        Windows_NT4             = 1,
        Windows_2000            = 2,
        Windows_2003            = 3,
        Windows_2003x64         = 4,
        Windows_Longhorn        = 5,
        Windows_Longhornx64     = 6,
        // The same values under the names that other pieces of the extension use.
        Windows_XP_2003_32      = Windows_2003,
        Windows_XP_2003_64      = Windows_2003x64,
        OBROTRO_DEFAULT_32      = Windows_Longhorn,
        OBROTRO_DEFAULT_64      = Windows_Longhornx64,
        NotAvailable            = Windows_Unknown,
        Windows2003             = Windows_2003,
    }    
}
