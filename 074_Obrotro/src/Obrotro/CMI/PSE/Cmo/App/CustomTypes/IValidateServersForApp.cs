using Obrotro.CpsSdk;
using Obrotro.CMI.PSE.Cmo.Server;

namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    /// <summary>
    /// Interface for validating a server for an app (when a dialog allows more than one).
    /// </summary>
    public interface IValidateServersForApp
    {
        /// <summary>
        /// If the dialog can also publish on servers, this returns true if a dialog will accept the server
        /// </summary>
        /// <param name="server">Server object</param>
        /// <returns>true if the server is acceptable</returns>
        bool CanAcceptServer(Obrotro.CpsSdk.Server server);

        /// <summary>
        /// If the dialog can also publish on servers, this returns true if a dialog will accept the custom ServerCmo.
        /// </summary>
        /// <param name="server"></param>
        /// <returns>true if the server is acceptable</returns>
        bool CanPublishOn(ServerCmo server);
    }
}
