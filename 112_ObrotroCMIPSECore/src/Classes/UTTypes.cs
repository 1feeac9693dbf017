/*
 * Declares a flag set backed by long. The first eleven members are the powers of two from 1 to
 * 1024, and HotkeyIgnore is the union of two of them. The rest are single bits from 1L << 11 up to
 * 1L << 45, plus All. Values combine with bitwise OR and are tested with AND.
 */
using System;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// The long base type is required because members reach 1L &lt;&lt; 45, beyond the 32 bits of
    /// an int.
    /// </summary>
    [Flags]
    public enum UTTypes : long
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
        /// HotkeyIgnore is 128 | 256 = 384, so (x &amp; HotkeyIgnore) != 0 holds when either hotkey
        /// bit is set.
        /// </summary>
        HotkeyIgnore            = HotkeyWizardOnly | HotkeyPropOnly,
        ResStringAccess         = 512,
        ButtonArrowKeyHandling  = 1024,
        // The reasons that suppressions in the other pieces of the extension name.
        AccessName              = 1L << 11,
        Accessibility           = 1L << 12,
        AccessibilityTest       = 1L << 13,
        AccessibleName          = 1L << 14,
        AccessibleNameIsButtonText= 1L << 15,
        /// <summary>
        /// All is ~0L, so it sets all 64 bits, including bits that no member names. As a signed
        /// long it is -1, so it sorts below every other member.
        /// </summary>
        All                     = ~0L,
        /// <summary>
        /// The shifts skip 16, so bit 1L &lt;&lt; 16 has no member of its own and is set only
        /// through All.
        /// </summary>
        CMO                     = 1L << 17,
        Class                   = 1L << 18,
        ClassOnly               = 1L << 19,
        Condition               = 1L << 20,
        ControlsNotTested       = 1L << 21,
        CrossReference          = 1L << 22,
        Dependent               = 1L << 23,
        Encryption              = 1L << 24,
        ExpandModel             = 1L << 25,
        Framework               = 1L << 26,
        FramworkControlBugs     = 1L << 27,
        GUI                     = 1L << 28,
        HINT                    = 1L << 29,
        InDependentOfOS         = 1L << 30,
        /// <summary>
        /// The shift is on a long: the int shift 1 &lt;&lt; 31 would give the negative
        /// int.MinValue.
        /// </summary>
        KeyDownScenario         = 1L << 31,
        /// <summary>
        /// From here on the values need more than 32 bits; for example, L10N is 4294967296.
        /// </summary>
        L10N                    = 1L << 32,
        Label                   = 1L << 33,
        Layout                  = 1L << 34,
        ListViewColumnHeader    = 1L << 35,
        ManualCode              = 1L << 36,
        Navigation              = 1L << 37,
        NeedsTest               = 1L << 38,
        ResourceDesigner        = 1L << 39,
        Strings                 = 1L << 40,
        TabsNotTabbable         = 1L << 41,
        UTUndefAccessName       = 1L << 42,
        Ui                      = 1L << 43,
        Unusual                 = 1L << 44,
        VerifyAccessibles       = 1L << 45,
    }
}
