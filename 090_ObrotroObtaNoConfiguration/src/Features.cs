using System;

namespace Obrotro.ObtaNo.Configuration
{
    /// <summary>
    /// Agent products this installation is allotted, stored as an int under
    /// "Spectacle Configuration"/"FEATURES". Each product is one bit.
    /// </summary>
    [Flags]
    public enum Features
    {
        None = 0x0,
        EndpointAgents = 0x1,
        PSAgentsBasic = 0x2,
        PSAgentsAdvanced = 0x4,
        XDAgents = 0x8,

        /// <summary>Either XenApp (Presentation Server) product.</summary>
        PSAgentsAny = PSAgentsBasic | PSAgentsAdvanced
    }
}
