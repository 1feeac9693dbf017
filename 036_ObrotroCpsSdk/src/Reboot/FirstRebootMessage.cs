using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Reboot
{
    /// <summary>
    /// Values equal the minutes before reboot; for example, Warn30MinutesBeforeReboot is 30. No
    /// member is 0, so default(FirstRebootMessage) is not a defined value.
    /// </summary>
    public enum FirstRebootMessage
    {
        // Constants -------------------------------------------------------------

        /// <summary>
        /// Send first message at 05 minutes before reboot
        /// </summary>
        Warn05MinutesBeforeReboot = 5,

        /// <summary>
        /// Send first message at 10 minutes before reboot
        /// </summary>
        Warn10MinutesBeforeReboot = 10,

        /// <summary>
        /// Send first message at 15 minutes before reboot
        /// </summary>
        Warn15MinutesBeforeReboot = 15,

        /// <summary>
        /// Send first message at 30 minutes before reboot
        /// </summary>
        Warn30MinutesBeforeReboot = 30,

        /// <summary>
        /// Send first message at 60 minutes before reboot
        /// </summary>
        Warn60MinutesBeforeReboot = 60,

        // The same values under the names that other versions of the farm extension use.
        Five = Warn05MinutesBeforeReboot,
        Ten = Warn10MinutesBeforeReboot,
        Fifteen = Warn15MinutesBeforeReboot,
        Thirty = Warn30MinutesBeforeReboot,
        Sixty = Warn60MinutesBeforeReboot
    }
}
