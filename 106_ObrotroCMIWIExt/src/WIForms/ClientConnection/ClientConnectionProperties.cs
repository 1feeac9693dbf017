/*
 * Property dialog for the client connection settings, built on BasicPropertyDialog. The caller
 * passes in the commit callback and the list of pages, and the base class hosts them. The designer
 * part supplies the layout and the help topic.
 */
using System.Collections.Generic;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Util;
using System.Resources;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    public partial class ClientConnectionProperties : BasicPropertyDialog
    {
        /// <summary>
        /// Builds only the designer layout. No commit callback, pages or site-specific title are
        /// set.
        /// </summary>
        public ClientConnectionProperties()
        {
            InitializeComponent();
        }

        public ClientConnectionProperties(PropertyDialog.CommitDelegate commitDelegate,
                                        IList<BasicPropertyPage> pages,
                                        string siteName)
            : base(commitDelegate, pages)
        {
            // InitializeComponent runs first so that any resource values it applies are in place
            // before the title and navigation-bar flag below replace them.
            InitializeComponent();

            //Adjust the page title
            this.Title = UIStringsHelper.CreateWindowTitle(this.Title, siteName);
            this.ShowNavBarTitle = false;
        }
    }
}
