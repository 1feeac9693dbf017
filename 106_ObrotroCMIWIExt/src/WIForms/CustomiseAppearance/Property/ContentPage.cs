/*
 * Holds the page identifier and configuration transaction for the content page, whose other half
 * copies branding colours and background between configuration and the embedded
 * text-and-background group.
 */
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;
using Obrotro.CMI.WIExt.Forms.Controls;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    [UITestsIgnoreMember( "u_backgdLabel", IgnoreCategory.TabOrder )]
    public partial class ContentPage : BasicPropertyPage
    {
        #region Constructors
        private const string c_PageID = "WIEXT:CUSTOMISEAPPEARANCE.PROPERTY.CONTENTPAGE";
        #endregion

        #region Member Fields

        /// <summary>
        /// Set by the normal constructor before PopulateFromData reads branding through it.
        /// </summary>
        private ITransaction m_configTransaction;

        #endregion
    }
}
