/*
 * A dialog with one check box that edits the global log-off flag of an ADFS authentication point
 * inside a configuration transaction. OnLoad checkpoints the transaction and loads the flag. OK
 * writes the flag back and commits, and Cancel rolls back to the checkpoint.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    public partial class WIAuthADFSForm : BasicForm
    {
        private ITransaction<IWIConfiguration> m_configTransaction;
        
        public WIAuthADFSForm()
        {
            InitializeComponent();
        }

        public WIAuthADFSForm(ITransaction<IWIConfiguration> configTransaction) : this()
        {
            m_configTransaction = configTransaction;
        }

        private void PopulateFromData()
        {
            // Acts only on 4.5-style authentication configuration; for older configurations the
            // box keeps its designer state and nothing is saved.
            if (m_configTransaction.Configuration.AuthenticationConfiguration is IAuthenticationConfiguration45)
            {
                var authnConfig = ((IAuthenticationConfiguration45)m_configTransaction.Configuration.AuthenticationConfiguration);

                // Cleared first so a non-ADFS authentication point shows as unchecked.
                u_logoutCheck.Checked = false;

                if(authnConfig.AuthPoint is IAuthPointADFS)
                {
                    u_logoutCheck.Checked = ((IAuthPointADFS)authnConfig.AuthPoint).GlobalLogOff;
                }
            }
        }

        private void UpdateConfiguration()
        {
            if (m_configTransaction.Configuration.AuthenticationConfiguration is IAuthenticationConfiguration45)
            {
                var authnConfig = ((IAuthenticationConfiguration45)m_configTransaction.Configuration.AuthenticationConfiguration);
                
                // A non-ADFS authentication point is left untouched, so its unchecked box is never
                // written.
                if(authnConfig.AuthPoint is IAuthPointADFS)
                {
                    ((IAuthPointADFS)authnConfig.AuthPoint).GlobalLogOff = u_logoutCheck.Checked;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);

            m_configTransaction.CreateCheckpoint();
			PopulateFromData();
		}

        protected override void OnCancel()
        {
            base.OnCancel();
            m_configTransaction.Rollback();
        }

        /// <summary>
        /// Base handling runs first, then the flag is written and the transaction committed.
        /// </summary>
        protected override void OnOK()
        {
            base.OnOK();
            UpdateConfiguration();
            m_configTransaction.Commit();
        }
    }
}
