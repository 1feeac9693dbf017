using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Lower values are more preferred for collecting data, from Master (1) down to SlaveOnly (4).
    /// Zero is Unknown.
    /// </summary>
    public enum ZoneRanking
    {
        // Constants -------------------------------------------------------------

        /// <summary>Unknown</summary>
        Unknown = 0,

        /// <summary>Most preferred for collecting and sharing data</summary>
        Master = 1,

        /// <summary>Preferred for collecting and sharing data</summary>
        Backup = 2,

        /// <summary>Preferred for collecting data</summary>
        Member = 3,

        /// <summary>Not preferred for collecting data</summary>
        SlaveOnly = 4
    };
}
