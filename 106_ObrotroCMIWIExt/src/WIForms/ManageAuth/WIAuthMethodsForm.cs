/*
 * A dialog listing every authentication method of one site, edited inside a configuration
 * transaction. AllMethodsCtrl holds the check states and fills a shared AuthsCollection, which
 * UpdateControlStates and the page builder both read. The Properties button writes the current
 * choice to the configuration and opens an AuthPropertyDialog built from the technology-specific
 * pages. OK needs at least one method, then writes back and commits; Cancel rolls back to the
 * checkpoint made on load.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Resources;

using System.ComponentModel;

using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;


using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt.Properties;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    public partial class WIAuthMethodsForm : BasicForm
    {
        #region Private Fields

        private string m_nodeName = null;
        private ITransaction<IWIConfiguration> m_configTransaction = null;
        /// <summary>
        /// Shared with u_allMethods and the page builder, so all three see the same enabled flags.
        /// </summary>
        private AuthsCollection m_collection = null;

        private PropertyDialogs.AuthPropertyDialog m_propertyDialog;
        private PropertyDialogs.AuthPageBuilder m_AuthPageBuilder;

        #endregion

        #region Constructors

        /// <summary>
        /// Only ASP (with a local XenApp site) and JSP get a page builder. Any other technology leaves m_AuthPageBuilder null.
        /// </summary>
        public WIAuthMethodsForm(string nodeName, ITransaction<IWIConfiguration> configTransaction)
            : this()
        {
            this.m_configTransaction = configTransaction;
            this.m_nodeName = nodeName;
            this.m_collection = new AuthsCollection();

            // The window title joins the base title with the node name.
            this.FormTitle = UIStringsHelper.CreateWindowTitle(base.FormTitle, m_nodeName);

            switch(this.Technology)
            {
                // A local (XenApp) site runs on this machine's web server as an ASP.NET site.
                case SiteTechnology.XenApp:
                case SiteTechnology.ASP:
                    m_AuthPageBuilder = new PropertyDialogs.WIASPAuthPageBuilder(this.m_configTransaction, this.m_collection);
                    break;
                case SiteTechnology.JSP:
                    m_AuthPageBuilder = new PropertyDialogs.WIJSPAuthPageBuilder(this.m_configTransaction, this.m_collection);
                    break;
            }

            // Each change in the method list re-evaluates whether Properties is enabled.
            this.u_allMethods.UpdateMethods += new global::Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AllMethodsCtrl.MethodsChanged(UpdateControlStates);
        }

        /// <summary>
        /// Only creates the controls; the transaction stays null until the other constructor sets
        /// it.
        /// </summary>
        public WIAuthMethodsForm()
		{
			InitializeComponent();
        }

        #endregion

        #region Private Methods

        private SiteTechnology Technology
        {
            get
            {
                return m_configTransaction.Configuration.Technology;
            }
        }

        private bool Is45orLater
        {
            get
            {
                return m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI45);
            }
        }

        private bool Is50orLater
        {
            get
            {
                return m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI50);
            }
        }

        private void PopulateFromData()
        {
            u_allMethods.PopulateFromData(m_configTransaction.Configuration.AuthenticationConfiguration, m_collection, this.Technology);
            ActiveControl = u_allMethods;
        }

        private void UpdateControlStates()
        {
            // From WI45 on, Properties is enabled when explicit, pass-through, pass-through smart
            // card or smart card is on. Before WI45, ASP needs explicit or pass-through, JSP needs
            // explicit, and any other technology leaves the button unchanged.
            if (Is45orLater)
            {
                u_properties.Enabled =
                    m_collection.Explicit.Enabled ||
                    m_collection.Passthru.Enabled ||
                    m_collection.PassthruSmartcard.Enabled ||
                    m_collection.Smartcard.Enabled;
            }
            else
            {
                switch (this.Technology)
                {
                    case SiteTechnology.ASP:
                        u_properties.Enabled = m_collection.Explicit.Enabled || m_collection.Passthru.Enabled;
                        break;
                    case SiteTechnology.JSP:
                        u_properties.Enabled = m_collection.Explicit.Enabled;
                        break;
                }
            }

            // This rule can only add: it enables the button for anonymous but never disables it.
            if (Is50orLater && this.Technology == SiteTechnology.ASP)
            {
                // On 50 ASP if Anon is selected we open properties dialog where there is nothing to configure. And its confusing experience but user wants to check that nothing is there to configure.
                u_properties.Enabled = u_properties.Enabled || m_collection.Anonymous.Enabled;
            }
        }

        private bool ValidateInput()
        {
            bool success = true;

            // With no method enabled, a warning is shown and OK is refused.
            if (u_allMethods.EnabledMethodsCount() == 0)
            {
                MessageBoxHelper.WarningBox("$ManageAuth_NoMethodSelected");
                success = false;
            }

            return success;
        }
        private void UpdateConfiguration()
        {
            u_allMethods.UpdateConfiguration(m_configTransaction.Configuration, m_collection, this.Technology);
        }

        private void Rollback()
        {
            m_configTransaction.Rollback();
        }

        /// <summary>
        /// Passed to AuthPropertyDialog as its commit callback. It always returns true and commits
        /// nothing, leaving the real commit to this form's OK.
        /// </summary>
        private bool Commit()
        {
            return true;
        }

        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);

            // The checkpoint comes before any edit, so Rollback also undoes changes made through
            // the property dialog.
            m_configTransaction.CreateCheckpoint();
			PopulateFromData();
        }

        private void u_properties_Click(object sender, EventArgs e)
        {
            // now only context methods has properties, so update config directly.
            UpdateConfiguration();

            // Pages are rebuilt on each click from the configuration just written.
            var pages = m_AuthPageBuilder.BuildPages();
            
            m_propertyDialog = new PropertyDialogs.AuthPropertyDialog(Commit, this.m_configTransaction, pages, this.m_nodeName);

            this.m_AuthPageBuilder.ChangePageRequest += new PropertyDialogs.AuthPropertyDialog.ChangePageRequestHandler(m_propertyDialog.OnChangePageRequest);
            m_propertyDialog.ShowDialog(this);
        }

        /// <summary>
        /// Update configuration object and close
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Base handling runs before validation here; e.Cancel is set afterwards.
            base.OnClosing(e);

            // A result other than OK or Cancel neither commits nor rolls back.
            if (DialogResult == DialogResult.OK)
            {
                // Validate any modifications the user has made
                bool validated = ValidateInput();

                // If errors in input, don't close and stay in dialog
                e.Cancel = !validated;

                if (validated)
                {
                    // Update model (configuration) with user modifications
                    UpdateConfiguration();
                    // A failed commit keeps the dialog open.
                    if (!m_configTransaction.Commit())
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else if (DialogResult == DialogResult.Cancel)
            {
                // Rollback latest configuration as user clicked Cancel
                Rollback();
            }
        }
        #endregion
    }
}
