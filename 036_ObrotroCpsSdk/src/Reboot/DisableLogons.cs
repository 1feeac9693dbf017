using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Reboot
{
    /// <summary>
    /// Each value is the minute count itself, so casting to int gives the lead time; for example,
    /// Disable15MinutesBeforeReboot is 15. No member is 0.
    /// </summary>
    public enum DisableLogons
    {
        // Constants -------------------------------------------------------------

        /// <summary>
        /// Disable 05 minutes before reboot
        /// </summary>
        Disable05MinutesBeforeReboot = 5,

        /// <summary>
        /// Disable 10 minutes before reboot
        /// </summary>
        Disable10MinutesBeforeReboot = 10,

        /// <summary>
        /// Disable 15 minutes before reboot
        /// </summary>
        Disable15MinutesBeforeReboot = 15,

        /// <summary>
        /// Disable 30 minutes before reboot
        /// </summary>
        Disable30MinutesBeforeReboot = 30,

        /// <summary>
        /// Disable 60 minutes before reboot
        /// </summary>
        Disable60MinutesBeforeReboot = 60,

        // The same values under the names that other versions of the farm extension use.
        Five = Disable05MinutesBeforeReboot,
        Ten = Disable10MinutesBeforeReboot,
        Fifteen = Disable15MinutesBeforeReboot,
        Thirty = Disable30MinutesBeforeReboot,
        Sixty = Disable60MinutesBeforeReboot
    }
}
