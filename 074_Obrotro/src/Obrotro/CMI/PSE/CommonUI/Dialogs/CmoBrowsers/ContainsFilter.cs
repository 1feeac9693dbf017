/*
 * Name filter for the CMO browser. Activated asks the user for text in a reusable TextEntryBox,
 * and Exclude then drops tree nodes whose CMO name does not contain that text. ResetFilter clears
 * the text and turns filtering off.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmoSelector;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers
{
    /// <summary>
    ///  This class filters out names that don't match a user-specified string. If the user
    ///  has specified no string to match, then no filtering is done.
    /// </summary>
    public class ContainsFilter : CmoSingleGuiFilterBase, IDisposable
    {
        /// <summary>
        /// Created on the first activation, kept for later ones, and released in Dispose.
        /// </summary>
        private TextEntryBox m_dialog;
        private IWin32Window m_parent;
        private string m_filterString = "";

        public ContainsFilter(IWin32Window parent)
        {
            this.m_parent = parent;

            string filterString = ResString.Get(PSESubsystem.Common, "$ServerContains");
            Initialize(filterString);
        } // ContainsFilter

        public override bool Activated(int menuItemIndex)
        {
            if (this.m_dialog == null)
            {
                this.m_dialog = new TextEntryBox(
                    ResString.Get(PSESubsystem.Common, "$ServerContainsPrompt"),
                    ResString.Get(PSESubsystem.Common, "$ServerContainsTitle"));
            }

            // If the user cancels, the previous filter text stays in place and the filtering state
            // below follows it.
            if (this.m_dialog.Display(this.m_parent) == DialogResult.OK)
            {
                this.m_filterString = this.m_dialog.NewText.Trim(); // Clean up spaces before and after string
            }

            // Filtering is on only for nonempty text. For example, input "  web " is trimmed to
            // "web" and turns filtering on, while input of only spaces becomes empty and turns it
            // off.
            this.m_bFiltering = this.m_filterString.Length > 0;
            return this.m_bFiltering;
        }

        public override void ResetFilter()
        {
            this.m_filterString = "";
            this.m_bFiltering = false;
        }

        public override bool Exclude(CmoTreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // Matches any substring, ignoring case, in the current culture. An empty filter string
            // matches at index 0, so nothing is excluded.
            return node.Cmo.Name.IndexOf(this.m_filterString, StringComparison.CurrentCultureIgnoreCase) < 0;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.m_dialog != null)
                {
                    this.m_dialog.Dispose();
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer passes false, so it releases nothing; the dialog is disposed only through
        /// Dispose().
        /// </summary>
        ~ContainsFilter()
        {
            this.Dispose(false);
        }
    }
}
