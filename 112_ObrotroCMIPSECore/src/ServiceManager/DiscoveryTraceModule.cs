using System.ComponentModel;
using Obrotro.Diagnostics;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    #region DiscoveryTracer trace module 
    /// <summary>
    /// CDF Trace Module to register tracing levels and keyword at install time.
    /// Needs to be invoked before the trace service is run
    /// </summary>
    [TracingModuleAttribute(
    moduleKey: "CMI_PSE_Discovery",
    moduleGuid: "08A51F7B-9AEA-4bc1-804B-C8448B4141E3")]
    [RunInstaller(true)]
    public class DiscoveryTraceModule : Obrotro.Diagnostics.TraceModule
    {
        /// <summary>
        /// constructor of the trace module
        /// </summary>
        public DiscoveryTraceModule() : base()
        {
        }

    }
#endregion
}
