using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// The Cmi task for client configuration.
    /// </summary>
    public interface IPNAClientConfigTask : ICmiTask2
    {
        /// <summary>
        /// Whether the task will be shown on this configurable.
        /// </summary>
        /// <param name="configurable">The configurable.</param>
        /// <param name="clientConfigName">Name of the client config.</param>
        /// <returns>
        /// True to be visible; false not to be.
        /// </returns>
        bool IsVisible(IConfigurable configurable, string clientConfigName);
    }
}
