/*
 * Stores the transaction the dialog checkpoints on load, rolls back on cancel, and commits when OK
 * passes.
 */
using Obrotro.WI.Configuration;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    public partial class LayoutPropertyDialog : Obrotro.CMI.WIExt.Forms.Property.BasicPropertyDialog
    {
        #region Member Fields

        private ITransaction m_configTransaction;

        #endregion
    }
}
