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
        // The same values under the names that the other pieces of the extension use.
        CheckBoxChecked = Checked,
        CheckBoxIsChecked = Checked,
        MasterChecked = Checked,
        ParentIsChecked = Checked,
        True = Checked,
        CheckedOrEmpty = Checked,
        CheckBoxIsNotChecked = Unchecked,
        // Another piece's name; the controller treats it as any value other than Checked.
        ChildIsVisible,
    }
}
