namespace Obrotro.ObtaNo.Configuration
{
    using System.Web;

    
    /// <summary>
    /// Classifies device type flags. The Pooled bit is ignored by every type test and read only by
    /// IsPooled.
    /// </summary>
    public class Device
    {
        public static string RenderDeviceType(int flags)
        {
            // Every test compares exactly after removing Pooled, so at most one matches. Any other
            // combination, including zero, renders as unknown.
            if (IsXenApp(flags))
            {
                return Properties.Resources.Device_XenApp;
            }
            if (IsTerminalServer(flags))
            {
                return Properties.Resources.Device_TerminalServer;
            }
            if (IsVDA(flags))
            {
                return Properties.Resources.Device_XenDesktop;
            }
            if (IsLaptop(flags))
            {
                return Properties.Resources.Device_Laptop;
            }


            if (IsDesktop(flags))
            {
                return Properties.Resources.Device_Desktop;
            }
            return Properties.Resources.Device_Unknown;
        }

        /// <summary>
        /// Identifies the device as an endpoint (unknown type or laptop).
        /// </summary>
        public static bool IsEndpoint(int deviceType)
        {
            // Masking Pooled makes pooled and non-pooled devices classify the same way.
            DeviceType local = (DeviceType)(deviceType & ~((int)DeviceType.Pooled)); // mask the pooled flag

            // A value with no type bits counts as an endpoint.
            return ((local == 0) || (local == DeviceType.Laptop));
        }

        /// <summary>
        /// Identifies the device as a Desktop.
        /// </summary>
        public static bool IsDesktop(int deviceType)
        {
            DeviceType local = (DeviceType)(deviceType & ~((int)DeviceType.Pooled)); // mask the pooled flag

            return (local == DeviceType.Desktop);
        }

        /// <summary>
        /// Identifies the device as a terminal server.
        /// </summary>
        public static bool IsTerminalServer(int deviceType)
        {
            DeviceType local = (DeviceType)(deviceType & ~((int)DeviceType.Pooled)); // mask the pooled flag

            return (local == DeviceType.TerminalServer);
        }

        /// <summary>
        /// Identifies the device as a Laptop.
        /// </summary>
        public static bool IsLaptop(int deviceType)
        {
            DeviceType local = (DeviceType)(deviceType & ~((int)DeviceType.Pooled)); // mask the pooled flag

            return (local == DeviceType.Laptop);
        }

        /// <summary>
        /// Identifies the device as a Server.
        /// </summary>
        public static bool IsXenApp(int deviceType)
        {
            DeviceType local = (DeviceType)(deviceType & ~((int)DeviceType.Pooled)); // mask the pooled flag

            // Both bits are required. TerminalServer alone is reported by IsTerminalServer
            // instead.
            return (local == (DeviceType.TerminalServer | DeviceType.XenApp));
        }

        /// <summary>
        /// Identifies the device as a pooled VDA Desktop.
        /// </summary>
        public static bool IsPooled(int deviceType)
        {
            // Tested on the raw value, independent of the device type.
            return ((deviceType & ((int)DeviceType.Pooled)) == ((int)DeviceType.Pooled));
        }

        /// <summary>
        /// Identifies the device as a VDA Desktop (pooled or not).
        /// </summary>
        public static bool IsVDA(int deviceType)
        {
            DeviceType local = (DeviceType)(deviceType & ~((int)DeviceType.Pooled)); // mask the pooled flag

            return(local == DeviceType.VDA);
        }
    }
}
