using Obrotro.CMI.CdfExtension.Ceo;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.CmoTypes.Common;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.CmoTypes.Farm;
using Obrotro.CMI.CdfExtension.CmoTypes.Application;
using Obrotro.CMI.CdfExtension.CmoTypes.TraceSession;
using Obrotro.CMI.CdfSvcLib;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.SvcLib;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.CdfExtension.CmoTypes.Hfx;
using TrClient = Obrotro.CMI.Tracing.Clients.TracingClient;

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
