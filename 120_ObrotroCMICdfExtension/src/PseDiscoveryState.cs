/*
 * Discovery state for any goid in Extension's PSE product list. It takes the goid from its caller
 * and passes the base class the "SERVER" CBO type name.
 */
using Obrotro.CMI.CdfExtension.Ceo;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.CmoTypes.TraceSession;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;

namespace Obrotro.CMI.CdfExtension
{
    sealed class PseDiscoveryState : DiscoveryState
    {
        #region Constants

        private const string c_PseServerCboTypeName = "SERVER";

        #endregion

        #region Constructor
        
        public PseDiscoveryState(Extension extension, string productGoid)
            :base(extension, productGoid, c_PseServerCboTypeName)
            {}
        
        #endregion
    }
}
