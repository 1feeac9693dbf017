using System;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Access rights of a window station (the WINSTA_* rights and the standard rights of the
    /// Windows security model).
    /// </summary>
    [Flags]
    internal enum WindowStationRights
    {
        EnumDesktops = 0x0001,
        ReadAttributes = 0x0002,
        AccessClipboard = 0x0004,
        CreateDesktop = 0x0008,
        WriteAttributes = 0x0010,
        AccessGlobalAtoms = 0x0020,
        ExitWindows = 0x0040,
        Enumerate = 0x0100,
        ReadScreen = 0x0200,
        Delete = 0x00010000,
        ReadPermissions = 0x00020000,
        ChangePermissions = 0x00040000,
        TakeOwnership = 0x00080000,
        FullControl = EnumDesktops | ReadAttributes | AccessClipboard | CreateDesktop | WriteAttributes |
            AccessGlobalAtoms | ExitWindows | Enumerate | ReadScreen | Delete | ReadPermissions |
            ChangePermissions | TakeOwnership
    }
}
