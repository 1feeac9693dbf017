/*
 * Holds the page identifier and transaction through which the header page validates, loads and
 * saves branding and layout.
 */
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;

using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    public partial class HeaderPage : BasicPropertyPage
    {
        #region Constructors
        private const string c_PageID = "WIEXT:CUSTOMISEAPPEARANCE.PROPERTY.HEADERPAGE";
        #endregion

        #region Member Fields
        
        private ITransaction m_configTransaction;
        #endregion
    }
}
