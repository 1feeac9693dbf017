using System;

namespace Obrotro.ObtaNo.Configuration
{
    /// <summary>
    /// Device type flags of an instance. Pooled qualifies a VDA and is ignored by the type tests in
    /// Device.
    /// </summary>
    [Flags]
    public enum DeviceType
    {
        Laptop = 0x1,
        Desktop = 0x2,
        TerminalServer = 0x4,
        XenApp = 0x8,
        VDA = 0x10,
        Pooled = 0x20
    }
}
