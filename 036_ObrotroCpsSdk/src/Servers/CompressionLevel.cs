/*
 * Ranks compression Low, Medium and High as 1 to 3; zero is Unknown, which is also the value of an
 * unassigned field.
 */
using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Servers
{
    public enum CompressionLevel
    {
        // Constants -------------------------------------------------------------

        /// <summary>Unknown</summary>
        Unknown = 0,

        /// <summary>Low</summary>
        Low = 1,

        /// <summary>Medium</summary>
        Medium = 2,

        /// <summary>High</summary>
        High = 3
    };
}
