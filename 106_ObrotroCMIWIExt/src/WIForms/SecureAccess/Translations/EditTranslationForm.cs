/*
 * The same translation dialog as AddTranslationForm, opened on an existing item. After the base
 * stores the item, the fields are filled from it, and closing with OK writes the edited values
 * back through the base form's logic.
 */
#region Using directives
using System;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations;
using WIC = Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Routing.Server;
using System.Collections.Specialized;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard;
#endregion

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations
{
    public partial class EditTranslationForm : AddTranslationForm {
        public EditTranslationForm() {
            InitializeComponent();
        }

        public EditTranslationForm(StringCollection otherRules, TranslationRuleListViewItem lvi) :
            base(otherRules, lvi) {
            // This class's own InitializeComponent runs after the base has built its controls and
            // applies this form's resources and help topic.
            InitializeComponent();

            PopulateFromData();
        }

        private void PopulateFromData() {
            // Both flags select all routes; gateway only selects gateway; anything else, including
            // neither flag, selects client.
            if(m_Item.AppliesToClient && m_Item.AppliesToSG) {
                u_AllRoutesRadio.Checked = true;
            } else if(m_Item.AppliesToSG) {
                u_SGRouteRadio.Checked = true;
            } else {
                u_ClientRouteRadio.Checked = true;
            }
            u_IntAddress.Text = m_Item.InternalAddress;
            // Concatenation turns the port into text, e.g. 1494 becomes "1494".
            u_IntPort.Text = String.Empty + m_Item.InternalPort;
            u_ExtAddress.Text = m_Item.ExternalAddress;
            u_ExtPort.Text = String.Empty + m_Item.ExternalPort;
        }

        #region Dispose

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
