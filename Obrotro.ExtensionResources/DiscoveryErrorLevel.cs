using System;

namespace Obrotro.ExtensionResources
{
    /// <summary>
    /// The error level an extension hands the console's DiscoveryCompleteCallback when its
    /// discovery ends: NoError (0) when it found everything without errors.
    /// </summary>
    public enum DiscoveryErrorLevel
    {
        NoError = 0
    }
}
