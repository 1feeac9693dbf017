using Obrotro.CMI.PSE.Core.Classes.Values;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Core.Classes.UIController
{
    /// <summary>
    /// Checked is 0, so it is the default.
    /// </summary>
    public enum EnableChildrenWhen
    {
        Checked,
        Unchecked,
    }
}
