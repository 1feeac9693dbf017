using System;

namespace Obrotro.ObtaNo.Configuration
{
    /// <summary>
    /// Flags of a row in the dept table. Farm departments carry their product's farms bit, so the
    /// bit tests in Department match both the farms root and the departments below it.
    /// </summary>
    [Flags]
    public enum DepartmentType
    {
        None = 0x0,
        Root = 0x1,
        Endpoint = 0x2,
        Device = 0x4,
        XAFarms = 0x8,
        XDFarms = 0x10,
        XDControllers = 0x20,
        XDDesktopGroups = 0x40,
        XDGroupName = 0x80,

        /// <summary>Same flag as XDGroupName: the loader sets it, Department tests it.</summary>
        XDDesktopGroupName = XDGroupName,

        /// <summary>A XenApp farm department.</summary>
        XAFarm = XAFarms,
        /// <summary>A XenDesktop site or zone department.</summary>
        XDSiteOrZone = XDFarms,

        /// <summary>A XenApp server, placed below its farm.</summary>
        XADevice = XAFarms | Device,
        /// <summary>A XenDesktop VDA, placed below its site's desktop groups.</summary>
        XDDevice = XDFarms | Device
    }
}
