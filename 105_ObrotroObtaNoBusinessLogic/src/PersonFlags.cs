using System;

namespace Obrotro.ObtaNo.BusinessLogic {
    /// <summary>
    /// ProviderFlagsStart is bit 16, the first bit available to providers. Core flags must stay
    /// below it.
    /// </summary>
    [Flags()]
    public enum PersonFlags {
        // Lower 16 bits are reserved for core flags
        // Upper 16 bits may be used by additional providers with their own flags
        ProviderFlagsStart = 0x00010000
    }
}
