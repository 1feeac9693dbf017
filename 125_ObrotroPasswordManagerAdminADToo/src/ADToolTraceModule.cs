/*
 * Declares the ADTool tracing module and a static factory that builds a log adapter tied to it.
 */
using Obrotro.Diagnostics;
using System.ComponentModel;
using Obrotro.PasswordManager.Admin.Utilities;

namespace Obrotro.PasswordManager.Admin.ADTool
{
    [TracingModule("ADTool", "39F580F7-DAC9-4FFD-95DC-9319280FB4C6")]
    [RunInstaller(true)]
    public class ADToolTraceModule : TraceModule
    {
        public static IEnhancedLogAdapter GetCDFLogAdapter()
        {
            // Each call returns a new adapter keyed to this module's type.
            IEnhancedLogAdapter adapter = new CDFLogAdapter(typeof(ADToolTraceModule));
            return adapter;

        }
    }
}
