using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.CmiLib.CustomControls.UserGroupControl;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    /// <summary>
    /// Custom SingleObjectPicker interface for snapin and PSE code
    /// </summary>
    public interface IPseObjectPicker : IObjectPicker
    {
        /// <summary>
        /// Direct access to the UserGroupControl parent.
        /// </summary>
        UserGroupControl Parent { get; set; }
    }
}
