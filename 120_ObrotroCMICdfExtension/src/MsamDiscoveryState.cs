/*
 * Discovery state for the MSAM product, with a fixed goid and the MSAM server CBO type name.
 */
using Obrotro.CMI.CdfExtension.Ceo;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.CmiInterface.Discovery;

namespace Obrotro.CMI.CdfExtension
{
    sealed class MsamDiscoveryState : DiscoveryState
    {
        /// <summary>
        /// This must equal "CMIEXT:" + c_msamGuid as Extension formats it, in lowercase with
        /// hyphens, for its goid comparisons to match.
        /// </summary>
        private const string c_MsamGoid = ("CMIEXT:" + "a8c2e732-84ca-41ac-8e0f-34c8f492ec91");
        private const string c_MsamServerCboTypeName = "MSAM:Server";
 
        public MsamDiscoveryState(Extension extension)
            : base(extension, c_MsamGoid, c_MsamServerCboTypeName)
            {}
    }
}
