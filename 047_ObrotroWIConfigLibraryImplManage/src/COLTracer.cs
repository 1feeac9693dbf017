using System.ComponentModel;
using Obrotro.Diagnostics;

namespace Obrotro.WI.ConfigLibraryImpl.Management
{
    //###########################################################################
    //###########################################################################
    /// <summary>
    /// The COLTracer class is a default implementation of a tracing module.
    /// </summary>
    [RunInstaller(true), TracingModule("WI_Library_COL", "892C5608-7A0B-4957-A58C-759C57E0D06B")]
    public class COLTracer : TraceModule
    {
    }
}
