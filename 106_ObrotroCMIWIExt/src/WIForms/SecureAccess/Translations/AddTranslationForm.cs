/*
 * Dialog that edits one address translation rule held in a TranslationRuleListViewItem supplied by
 * the caller: internal and external host and port, plus which routes the rule applies to. Nothing
 * is written while the user types. Only closing with DialogResult OK validates the four fields
 * and, if they pass, copies them into the item, so the caller sees the result through the
 * reference it passed in. Any other close leaves the item untouched.
 */
#region Using directives
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Util;
using WIC = Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Resources;
using System.Collections.Specialized;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.Forms.Controls;
#endregion

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations
{
    public partial class AddTranslationForm : BasicForm {
        public AddTranslationForm() {
            InitializeComponent();

            MaintainAccessibility();
        }

        /// <summary>
        /// The item given here is the one that UpdateConfiguration later writes into.
        /// </summary>
        public AddTranslationForm(StringCollection otherRules, TranslationRuleListViewItem lvi) :
            this() {
            this.m_Item = lvi;
            this.m_OtherRules = otherRules;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            if(DialogResult == DialogResult.OK) {
                bool validated = ValidateInput();
                //don't want to close form if invalid data input was given
                if(!validated) {
                    // Cancelling the close keeps the dialog open, so the user can correct the
                    // field named in the warning.
                    e.Cancel = true;
                } else {
                    UpdateConfiguration();
                }
            }
            base.OnClosing(e);
        }

        private void MaintainAccessibility() {
            u_IntAddress.AccessibleName = UIStringsHelper.TrimAccessibleName(u_IntAddrLabel.Text);
            u_IntPort.AccessibleName = UIStringsHelper.TrimAccessibleName(u_IntPortLabel.Text);
            u_ExtAddress.AccessibleName = UIStringsHelper.TrimAccessibleName(u_ExtAddressLabel.Text);
            u_ExtPort.AccessibleName = UIStringsHelper.TrimAccessibleName(u_ExtPortLabel.Text);
        }

        /// <summary>
        /// Checks internal host, internal port, external host and external port in that order. Once
        /// one fails, the later checks are skipped, so at most one warning appears.
        /// </summary>
        private bool ValidateInput() {
            //validate hostnames first.
            bool retVal = true;
            if(retVal) {
                retVal = Validator.IsValidServerName(u_IntAddress.Text);
                if(!retVal) {
                    MessageBoxHelper.WarningBox("$SecureAccess_InvalidInternalAddress");
                }
            }
            if(retVal) {
                int temp;
                retVal = Validator.IsValidPortNumber(u_IntPort.Text, out temp);
                if(!retVal) {
                    MessageBoxHelper.WarningBox("$SecureAccess_InvalidInternalPort");
                }
            }
            if(retVal) {
                retVal = Validator.IsValidServerName(u_ExtAddress.Text);
                if(!retVal) {
                    MessageBoxHelper.WarningBox("$SecureAccess_InvalidExternalAddress");
                }
            }
            if(retVal) {
                int temp;
                retVal = Validator.IsValidPortNumber(u_ExtPort.Text, out temp);
                if(!retVal) {
                    MessageBoxHelper.WarningBox("$SecureAccess_InvalidExternalPort");
                }
            }
            return retVal;
        }

        private void UpdateConfiguration() {
            // The three radio buttons share one group box, so only one is checked: all routes sets
            // both flags, client sets client only, gateway sets gateway only.
            bool client = u_ClientRouteRadio.Checked;
            bool sg = u_SGRouteRadio.Checked;
            bool all = u_AllRoutesRadio.Checked;

            m_Item.AppliesToClient = all ? true : client;
            m_Item.AppliesToSG = all ? true : sg;

            m_Item.InternalAddress = u_IntAddress.Text;
            int temp;
            // The port text is parsed again through the validator's out value; this relies on
            // ValidateInput having already accepted it.
            Validator.IsValidPortNumber(u_IntPort.Text, out temp);
            // Each property setter on the item rebuilds its display columns.
            m_Item.InternalPort = temp;
            Validator.IsValidPortNumber(u_ExtPort.Text, out temp);
            m_Item.ExternalPort = temp;
            m_Item.ExternalAddress = u_ExtAddress.Text;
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
