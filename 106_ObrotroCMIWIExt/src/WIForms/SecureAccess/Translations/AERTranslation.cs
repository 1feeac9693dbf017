/*
 * A managed list control for address translation rules: a details-view list with five columns
 * beside an add/edit/remove button panel. The list and the buttons are handed to
 * ManagedListViewBase, so the base class drives them.
 */
#region Using directives
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
#endregion

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations
{
    public partial class AERTranslation : ManagedListViewBase {
        #region Initialization

        public AERTranslation() {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            MaintainAccessibility();
            //N.B. must be done after InitializeComponent:
            this.ManagedList = u_listView;
            // The base class's button properties receive the panel's own buttons; no up/down
            // buttons are assigned here.
            this.AddButton = u_AERButtonPanel.AddButton;
            this.EditButton = u_AERButtonPanel.EditButton;
            this.RemoveButton = u_AERButtonPanel.RemoveButton;
        }

        #endregion Initialization

        #region Dispose

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Accessibility

        /// <summary>
        /// The list view gets its screen-reader name from the trimmed text of its caption label.
        /// </summary>
        private void MaintainAccessibility() {
            u_listView.AccessibleName = UIStringsHelper.TrimAccessibleName(u_Label.Text);
        }

        #endregion
    }
}
