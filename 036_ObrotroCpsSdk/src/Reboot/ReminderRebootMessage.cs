using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Reboot
{
    /// <summary>
    /// Values are the reminder interval in minutes; for example, Every10Minutes is 10. No member is
    /// 0, so an unset field holds no defined value.
    /// </summary>
    public enum ReminderRebootMessage
    {
        // Constants -------------------------------------------------------------

        /// <summary>
        /// Send reminder message every minute
        /// </summary>
        Every01Minute = 1,

        /// <summary>
        /// Send reminder message every three minutes
        /// </summary>
        Every03Minutes = 3,

        /// <summary>
        /// Send reminder message every five minutes
        /// </summary>
        Every05Minutes = 5,

        /// <summary>
        /// Send reminder message every ten minutes
        /// </summary>
        Every10Minutes = 10,

        /// <summary>
        /// Send reminder message every fifteen minutes
        /// </summary>
        Every15Minutes = 15,

        // The same values under the names that other versions of the farm extension use.
        One = Every01Minute,
        Three = Every03Minutes,
        Five = Every05Minutes,
        Ten = Every10Minutes,
        Fifteen = Every15Minutes
    }
}
