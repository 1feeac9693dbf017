using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// WI targetted Cmi task.
    /// </summary>
    internal interface IWIExtTask : ICmiTask2
    {
        /// <summary>
        /// Whether the task will be shown on this configurable.
        /// </summary>
        /// <param name="configurable">The configurable.</param>
        /// <returns>True to be visible; false not to be.</returns>
        bool IsVisible(IConfigurable configurable);
    }
}
