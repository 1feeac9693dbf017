using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;

namespace Obrotro.CMI.WIExt.Cmo.PNASite
{
    /// <summary>
    /// The PNA site client configuration common task priorities.
    /// </summary>
    public enum ClientCommonTaskPriority
    {
        /// <summary>
        /// Same numbers as four website common priorities, but a separate enum type, so comparing
        /// the two needs a cast.
        /// </summary>
        ServerSettings = 2105, // Change Server Settings...
        ApplicationShortcuts = 2125, // Change Desktop Settings...
        SessionOptions = 2145, // Change Session Options...
        Authentication = 2165 // Change Authentication Requirements...
    }

    /// <summary>
    /// The PNA site client configuration other task priorities.
    ///
    /// Win 32 CUI task ids:
    /// 5005
    /// 5025
    /// 5055
    /// 5065
    /// 5075
    /// </summary>
    public enum ClientOtherTaskPriority
    {
        /// <summary>
        /// Ids 5055 and 5075 from the list above have no member here.
        /// </summary>
        Remove = 5005, // Remove configuration
        Export = 5025, // Export configuration
        ApplicationRefresh = 5065, // Refresh application cache
    }
}
