/*
 * Provides two editors for mapping rows. One edits ordinary rows and is built entirely on
 * AddMappingForm, with the row passed in. The other edits the default row and shows only a
 * ProxySpecCtrl. It fills that control from the row when constructed and writes back to the row
 * only when the dialog closes with OK and the input validates.
 */
namespace Obrotro.CMI.WIExt.WIForms.ClientProxy
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.WI.Configuration;

    /// <summary>
    /// Edits a mapping row in place: the same dialog as AddMappingForm, filled from the row.
    /// </summary>
    public class EditMappingForm : AddMappingForm
    {
        public EditMappingForm(ListView view, ClientProxyListViewItem lvi, IConfiguration config)
            : base(view, lvi, config)
        {
            this.Name = "EditMappingForm";
        }
    }

    /// <summary>
    /// Edits the default row, which has no subnet: only the proxy is chosen.
    /// </summary>
    public class EditDefaultMapping : BasicForm
    {
        private ClientProxyListViewItem m_LVI;
        private ProxySpecCtrl u_ProxySpecCtrl;

        public EditDefaultMapping(ClientProxyListViewItem lvi, IConfiguration config)
        {
            m_LVI = lvi;
            this.u_ProxySpecCtrl = new ProxySpecCtrl();
            this.SuspendLayout();
            this.u_ProxySpecCtrl.Dock = DockStyle.Fill;
            this.u_ProxySpecCtrl.Name = "u_ProxySpecCtrl";
            this.Controls.Add(this.u_ProxySpecCtrl);
            // Child index 0 puts the control at the front of the z-order, so it docks last and
            // fills whatever space other docked controls leave.
            this.Controls.SetChildIndex(this.u_ProxySpecCtrl, 0);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.clientSideProxy);
            this.Name = "EditDefaultMapping";
            this.ResumeLayout(false);
            u_ProxySpecCtrl.PopulateFromData(lvi, config);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (u_ProxySpecCtrl.ValidateInput())
                {
                    u_ProxySpecCtrl.UpdateConfiguration(m_LVI);
                }
                else
                {
                    // Cancelling the close keeps the dialog open after the warning ValidateInput
                    // showed, so the user can correct the entry. The row is left unchanged.
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }
    }
}
