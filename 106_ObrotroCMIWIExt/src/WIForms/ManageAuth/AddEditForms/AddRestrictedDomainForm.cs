using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for adding restricted domains: the domains still available are listed with check
    /// boxes, and OK needs at least one of them ticked. EditRestrictedDomainForm picks one domain the
    /// same way.
    /// </summary>
    public class AddRestrictedDomainForm : BasicForm
    {
        private StringCollection m_domainsAvailable;
        private StringCollection m_domainsSelected = new StringCollection();
        private CheckedListBox u_domainSelection;

        public AddRestrictedDomainForm()
        {
            this.u_domainSelection = new CheckedListBox();
            this.SuspendLayout();
            this.u_domainSelection.CheckOnClick = true;
            this.u_domainSelection.Dock = DockStyle.Fill;
            this.u_domainSelection.Name = "u_domainSelection";
            this.Controls.Add(this.u_domainSelection);
            this.Controls.SetChildIndex(this.u_domainSelection, 0);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AddRestrictedDomainForm";
            this.ResumeLayout(false);
        }

        /// <param name="availableDomains">The domains that can still be added.</param>
        public AddRestrictedDomainForm(StringCollection availableDomains)
            : this()
        {
            m_domainsAvailable = availableDomains;
            foreach (string domain in m_domainsAvailable)
            {
                u_domainSelection.Items.Add(domain);
            }
        }

        /// <summary>
        /// The domains ticked, once the dialog has closed with OK.
        /// </summary>
        internal StringCollection Domains
        {
            get { return m_domainsSelected; }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (base.DialogResult == DialogResult.OK)
            {
                if (u_domainSelection.CheckedItems.Count == 0)
                {
                    MessageBoxHelper.WarningBox("$ManageAuth_NoDomainSpecified");
                    e.Cancel = true;
                    return;
                }
                m_domainsSelected.Clear();
                foreach (string domain in u_domainSelection.CheckedItems)
                {
                    m_domainsSelected.Add(domain);
                }
            }
        }
    }
}
