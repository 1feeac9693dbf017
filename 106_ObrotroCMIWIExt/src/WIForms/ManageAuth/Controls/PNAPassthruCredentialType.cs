/*
 * Maps the single sign-on credential type of a transaction's logon configuration to one check box
 * and back. PopulateFromData reads the type into the box, and UpdateConfiguration writes it out.
 */
using System.Windows.Forms;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    public partial class PNAPassthruCredentialType : UserControl
    {
        public PNAPassthruCredentialType()
        {
            InitializeComponent();
        }

        internal void PopulateFromData(IPNATransaction transaction)
        {
            ILogon logonConfig = transaction.ClientConfiguration.LogonConfig;
            // Only NTPasswordHash checks the box; any other stored type leaves it clear.
            u_useNT.Checked = (logonConfig.SingleSignOn.CredentialType == SSOnCredentialType.NTPasswordHash);
        }

        internal void UpdateConfiguration(IPNATransaction transaction)
        {
            ILogon logonConfig = transaction.ClientConfiguration.LogonConfig;
            // A cleared box always saves Interactive, so a type read in other than these two is
            // not kept.
            logonConfig.SingleSignOn.CredentialType = u_useNT.Checked ? SSOnCredentialType.NTPasswordHash : SSOnCredentialType.Interactive;
        }
    }
}
