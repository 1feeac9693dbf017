// =========================================================================
// Enum containing the generic traps types.
//
using System;

namespace Obrotro.SNMP.SNMPCommon
{
    /// <summary>
    /// Definition of the generic Trap types
    /// </summary>
    public enum genericTrap
    {
        /// <summary>
        /// Cold Start trap
        /// </summary>
        coldStart = 0,

        /// <summary>
        /// Restart trap
        /// </summary>
        warmStart = 1,

        /// <summary>
        /// Link down trap
        /// </summary>
        linkDown = 2,

        /// <summary>
        /// Link up trap
        /// </summary>
        linkUp = 3,

        /// <summary>
        /// Authentication failure trap
        /// </summary>
        authenticationFailure = 4,

        /// <summary>
        /// EGP neighbour loss trap
        /// </summary>
        egpNeighborLoss = 5,

        /// <summary>
        /// Enterprise specific trap
        /// </summary>
        enterpriseSpecific = 6
    }
}
