using Obrotro.CpsSdk;

namespace Obrotro.CMI.PSE.Utils.Dispatcher
{
    /// <summary>
    /// Describes the type of object reported by an CpsEventArgs.
    /// </summary>
    public enum CpsObjectType
    {
        Unknown = 0,
        App = 1,
        AppFolder = 2,
        Server = 3,
        ServerFolder = 4,
        Farm = 5,
        /// <summary>
        /// Admin is a separate kind, although IEventDispatcher raises AdminUpdated with Farm
        /// arguments.
        /// </summary>
        Admin = 6,
        Alert = 7
    }
}
