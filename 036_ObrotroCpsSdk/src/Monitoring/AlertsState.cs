/*
 * Enumerates an alerts state as Enabled, Snoozed or Disabled; zero is Unknown, which is also what
 * an unassigned field holds.
 */
using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Monitoring
{
    public enum AlertsState
    {
        // Constants -------------------------------------------------------------

        /// <summary>Unknown</summary>
        Unknown = 0,

        /// <summary>Enabled</summary>
        Enabled = 1,

        /// <summary>Snoozed</summary>
        Snoozed = 2,

        /// <summary>Disabled</summary>
        Disabled = 3
    }
}
