using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Common
{
    /// <summary>
    /// Values are positions, not bit counts: Bits128 is 5. Unknown (0) is the unset default.
    /// </summary>
    public enum EncryptionLevel
    {
        // Constants -------------------------------------------------------------

        /// <summary>Unknown</summary>
        Unknown = 0,

        /// <summary>Basic</summary>
        Basic = 1,

        /// <summary>Logon</summary>
        Logon = 2,

        /// <summary>40-bit</summary>
        Bits40 = 3,

        /// <summary>56-bit</summary>
        Bits56 = 4,

        /// <summary>128-bit</summary>
        Bits128 = 5,

        // The same values under the names that other versions of the farm extension use.
        Bit40 = Bits40,
        Bit56 = Bits56,
        Bit128 = Bits128,
        Encryption_40Bit = Bits40,
        Encryption_56Bit = Bits56,
        Encryption_128Bit = Bits128
    };
}
