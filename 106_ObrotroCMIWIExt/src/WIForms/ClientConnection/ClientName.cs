/*
 * Property page with a single checkbox that edits the OverrideIcaClientname flag of the client
 * connection configuration held by a transaction. The constructor loads the stored value. The
 * checkbox handler marks the page dirty and re-evaluates a warning. PageValidate writes the value
 * back when the editor saves, cancels or resets. The warning appears only when the configuration
 * is a web-interface configuration with workspace control enabled and the override is unchecked.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Properties;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration;
using Obrotro.WI;

namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    public partial class ClientName : BasicPropertyPage
    {
        const string PAGE_ID = "WIEXT:CLIENTCONNECTION:CLIENTNAME";

        /// <summary>
        /// Set only by the second constructor; the parameterless constructor leaves it null, so the
        /// configuration properties cannot be read on such an instance.
        /// </summary>
        private ITransaction m_configTransaction;

        public ClientName()
            : base(PAGE_ID)
        {
            InitializeComponent();
        }

        public ClientName(CategoryPage parent, ITransaction configTransaction)
            : base(parent, PAGE_ID)
        {
            InitializeComponent();

            // Assigned before the WorkspaceCtrlConfig check and PopulateFromData, because both
            // read through this transaction.
            m_configTransaction = configTransaction;

            // WorkspacePane is WI only UI
            // IcaSettingOnlyMessage should only be shown when we are in WI.Check WorkspacePane to determine. 
            u_IcaSettingOnlyMessage.Visible = WorkspaceCtrlConfig != null ? true : false;
            
            PopulateFromData();
        }

        #region IWizardPage Members

        /// <summary>
        /// For Cancel, Save and Reset, runs ValidateInput and, only if that passes, copies the
        /// checkbox into the configuration (Cancel included). Any other navigation returns true and
        /// writes nothing.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool success = true;
            switch (navigation)
            {
                case EditorNavigation.Cancel:
                case EditorNavigation.Save:
                case EditorNavigation.Reset:
                    success = ValidateInput();
                    if (success)
                    {
                        UpdateConfiguration();
                    }
                    break;
            }

            return success;
        }
        #endregion


        private void PopulateFromData()
        {
            u_overrideIcaClientname.Checked = ClientConfig.OverrideIcaClientname;

            // Called explicitly because a stored value of false leaves Checked unchanged, so
            // CheckedChanged never fires and the warning would otherwise not be evaluated.
            UpdateControlStates();
        }

        protected override void UpdateConfiguration()
        {
            ClientConfig.OverrideIcaClientname = u_overrideIcaClientname.Checked;
        }

        private void UpdateControlStates()
        {
            // Example: for a configuration that is not an IWIConfiguration the property returns
            // null, so no warning shows whatever the checkbox state. For a WI configuration with
            // workspace control enabled and the box unchecked, the warning shows.
            bool wsDeplEnabled = (WorkspaceCtrlConfig != null) && WorkspaceCtrlConfig.Enabled;
            bool displayWarning = wsDeplEnabled && !u_overrideIcaClientname.Checked;

            u_warning.Visible = displayWarning;
        }

        /// <summary>
        /// Re-read through the transaction on every access. The explicit cast throws
        /// InvalidCastException if the object does not implement the 45 interface.
        /// </summary>
        private IClientConnectionConfiguration45 ClientConfig
        {
            get
            {
                Obrotro.WI.Configuration.IConfiguration config = m_configTransaction.Configuration;
                IClientConnectionConfiguration configToReturn = config.ApplicationDeployment.RemoteClientDeploymentConfiguration.ClientConnectionConfiguration;
                return (IClientConnectionConfiguration45)configToReturn;
            }
        }

        /// <summary>
        /// Returns null when the transaction's configuration is not an IWIConfiguration. Every
        /// caller here tests for null before using it.
        /// </summary>
        private IWorkspaceControlConfiguration WorkspaceCtrlConfig
        {
            get
            {
                IWorkspaceControlConfiguration wscc = null;
                
                //If web interface is being used, fetch the Worksapce Ctrl config

                if (m_configTransaction.Configuration is IWIConfiguration)
                {
                    wscc = ((IWIConfiguration)m_configTransaction.Configuration).WorkspaceControlConfiguration;
                }

                return wscc;
            }
        }

        /// <summary>
        /// Marks the page dirty so the editor knows there is something to commit, then refreshes
        /// the warning for the new checkbox state.
        /// </summary>
        private void u_overrideIcaClientname_CheckedChanged(object sender, EventArgs e)
        {
            this.IsDirty = true;
            UpdateControlStates();
        }
    }
}
