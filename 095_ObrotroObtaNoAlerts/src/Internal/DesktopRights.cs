using System;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Access rights of a desktop (the DESKTOP_* rights and the standard rights of the Windows
    /// security model).
    /// </summary>
    [Flags]
    internal enum DesktopRights
    {
        ReadObjects = 0x0001,
        CreateWindow = 0x0002,
        CreateMenu = 0x0004,
        HookControl = 0x0008,
        JournalRecord = 0x0010,
        JournalPlayback = 0x0020,
        Enumerate = 0x0040,
        WriteObjects = 0x0080,
        SwitchDesktop = 0x0100,
        Delete = 0x00010000,
        ReadPermissions = 0x00020000,
        ChangePermissions = 0x00040000,
        TakeOwnership = 0x00080000,
        FullControl = ReadObjects | CreateWindow | CreateMenu | HookControl | JournalRecord |
            JournalPlayback | Enumerate | WriteObjects | SwitchDesktop | Delete | ReadPermissions |
            ChangePermissions | TakeOwnership
    }
}
