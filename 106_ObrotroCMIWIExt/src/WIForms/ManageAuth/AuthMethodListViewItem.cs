using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    /// <summary>
    /// Represents a UI item for AuthMethod.
    ///
    /// Since we only need one object for any possible authentication.
    /// </summary>
    /// <remarks>
    /// AuthMethod object we are dealing with may originate from either PNA or WebInterface.
    ///
    /// We only need a simple way to:
    /// a. present type dependant strings
    /// b. add them to the UI
    /// c. update them in the UI
    /// </remarks>
    public class AuthMethodListViewItem : ListViewItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AuthMethodListViewItem(AuthMethod method)
        {
            Tag = method;
            // Checked is copied once from Enabled. Later changes on either side are not synced by
            // this class.
            Checked = ((AuthMethod) Tag).Enabled;
            UpdateText();
        }

        #region Internal methods

        /// <summary>
        /// Updates item part of the UI
        /// </summary>
        internal void UpdateText()
        {
            // Rebuilt from ToString, so call this after PNAIsDefault changes to show or drop the
            // default suffix.
            AuthMethod method = (AuthMethod) Tag;
            Text = method.ToString();
        }

        #endregion
    }
}
