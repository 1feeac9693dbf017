using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Core.Extension
{
    /// <summary>
    /// Cps is 0, so it is the default mode.
    /// </summary>
    public enum ExtensionMode
    {
        Cps,
        Tarpon,
        // The modes that other pieces of the extension name.
        Both,
        Cmc,
        StreamingServer,
    }
}
