/*
 * Page base class for pages that host an AspWizard. It lazily finds the first AspWizard anywhere
 * in its control tree and caches it, and it holds a list of AspWizardPageClass controls that
 * starts empty and is only exposed here. The search is depth-first in markup order, so on a page
 * with two wizards the first in markup is returned unless the setter assigns another.
 */
using System.Collections.Generic;
using Obrotro.ObtaNo.Web.UI;
using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    /// <summary>
    /// This is the page added to the AspWizard's steps collection to establish a page in the wizard.  It is this:
    /// <asp:WizardStep id="step1" title="Enter port and IP address" runat="server"><uc1:EnterPortIPAddress id="EnterPortIPAddress1" runat="server"></uc1:EnterPortIPAddress></asp:WizardStep>
    /// Without this, the AspWizardControls will not register as controls and they will not register events, etc.  It is required.
    /// </summary>
    public class AspWizardPage : CorePage
    {
        private AspWizard _aspWizard;
        private List<AspWizardPageClass> _wizardControls;

        public AspWizardPage()
        {
            _wizardControls = new List<AspWizardPageClass>();
        }

        /// <summary>
        /// Work-around for searching up the control chain for a wizard
        /// </summary>
        public virtual AspWizard AspWizard
        {
            get
            {
                // this cool little piece of code will crawl down the control heirarchy to find the AspWizard control
                if (_aspWizard == null)
                {
                    // Only a found wizard is cached, so while none exists every read searches the
                    // tree again. A value assigned through the setter is returned directly and
                    // prevents the search.
                    _aspWizard = FindChildControl<AspWizard>(this);
                }

                return _aspWizard;
            }

            set
            {
                _aspWizard = value;
            }
        }

        public virtual List<AspWizardPageClass> WizardControls
        {
            get { return _wizardControls; }
        }

        private T FindChildControl<T>(System.Web.UI.Control control) where T : System.Web.UI.Control
        {
            System.Web.UI.Control foundControl = null;

            // A null root returns null instead of throwing.
            if (null != control)
            {
                // control.Controls is the base collection of all the 
                // children that are directly off the
                // main / parent control.
                foreach (System.Web.UI.Control childControl in control.Controls)
                {
                    // Check the current control to see if it
                    // is a T.  If it is, just return the control.
                    if (childControl is T)
                    {
                        return childControl as T;
                    }

                    // If the current control is not what the user
                    // is requesting, then perform a look up on the
                    // child controls of the current control for
                    // the item the user is after.  If it is found,
                    // return the control, if not, get the next child
                    // controls Controls collection.
                    foundControl = FindChildControl<T>(childControl);
                    // Breaking keeps the match found in the earlier subtree, and the cast after
                    // the loop returns it, or null when nothing matched.
                    if (foundControl != null)
                        break;
                }
            }

            return foundControl as T;
        }
    }
}
