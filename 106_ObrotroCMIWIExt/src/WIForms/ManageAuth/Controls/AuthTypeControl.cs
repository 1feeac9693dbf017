/*
 * Base control for authentication type pages: by default it reports no NDS, loads and saves a
 * configuration transaction as no-ops, and accepts any input.
 */
using Obrotro.WI.Configuration;
using System.Windows.Forms;


namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    /// <summary>
    /// Summary description for AuthTypeControl.
    /// </summary>
	public class AuthTypeControl : System.Windows.Forms.UserControl
	{
        public virtual bool NDS { get { return false; } }

        public virtual void PopulateFromData(ITransaction configTransaction) {}
        public virtual void UpdateConfiguration(ITransaction configTransaction) {}
        public virtual bool ValidateInput() { return true; }
    }
}
