using System;

namespace Obrotro.CMI.PSE.Cmo.Farm
{
    /// <summary>
    /// Weekdays for Memory Optimization
    /// </summary>
    [Flags]
    public enum MemoryOptimizationWeekDays : int
    {
        Unused          = 0, //means that field is not in use
        /// <summary>
        /// Days combine with OR: Monday | Friday gives 34 (2 + 32), and all seven days give 127.
        /// </summary>
        Sunday          = 1, //0x01 
        Monday          = 2, //0x02
        Tuesday         = 4, //0x04
        Wednesday       = 8, //0x08  
        Thursday        = 16, //0x10
        Friday          = 32, //0x20  
        Saturday        = 64, //0x40  
    }
}
