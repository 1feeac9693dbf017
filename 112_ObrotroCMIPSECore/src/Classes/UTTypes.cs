using System;

namespace Obrotro.CMI.PSE.Core.Classes
{
    [Flags]
    public enum UTTypes
    {
        AvoidCompletely         = 1,
        ResizableDialog         = 2,
        InTaskBar               = 4,
        NoAcceptButton          = 8,
        NotTabbable             = 16,
        NotAccessible           = 32,
        NoCancelButton          = 64,
        HotkeyWizardOnly        = 128,
        HotkeyPropOnly          = 256,
        /// <summary>
        /// Equals 384, both hotkey bits. HasFlag(HotkeyIgnore) is true only when both are set.
        /// </summary>
        HotkeyIgnore            = HotkeyWizardOnly | HotkeyPropOnly,
        ResStringAccess         = 512,
        ButtonArrowKeyHandling  = 1024,
    }
}
