/*
 * Common base for the two-factor property pages; it adds no behaviour and only passes a category
 * page and a page identifier to BasicPropertyPage.
 */
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
    public class WI2FactorPage : BasicPropertyPage
    {
        #region Constructors

        public WI2FactorPage()
        {
        }

        /// <summary>
        /// Each subclass supplies its own page identifier constant here.
        /// </summary>
        public WI2FactorPage( CategoryPage categoryPage, string c_PageID )
            : base( categoryPage, c_PageID )
        {
        }

        #endregion
    }
}
