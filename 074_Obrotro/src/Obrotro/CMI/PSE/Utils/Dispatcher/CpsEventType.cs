using Obrotro.CpsSdk;
using System.Diagnostics.CodeAnalysis;


namespace Obrotro.CMI.PSE.Utils.Dispatcher
{    
    /// <summary>
    /// Describes the type of event encapsulated in the CpsEventArgs
    /// </summary>
    public enum CpsEventType : int    
    {
        /// <summary>
        /// Unknown is zero, so an unset CpsEventType reads as Unknown.
        /// </summary>
        Unknown = 0,
        Added = 1,
        Changed = 2,
        Deleted = 3,
        Moved = 4,
        Alerted = 5
    }
}
