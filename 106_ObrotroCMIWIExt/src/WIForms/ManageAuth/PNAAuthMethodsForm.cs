/*
 * Lets the user choose which PNA authentication methods are enabled and which one is the default,
 * then writes that choice into the transaction's client logon configuration. The constructor picks
 * an ASP or JSP page builder from the site technology, and OnLoad takes a checkpoint before
 * filling the method list. Button states are recomputed whenever the method control raises
 * UpdateMethods. The properties button writes current choices back, opens a property dialog built
 * from the builder's pages, and reloads the list on OK. Closing with OK validates, writes and
 * commits, while Cancel rolls back to the checkpoint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using static Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    public class PNAAuthMethodsForm : BasicForm
    {
		#region Declarations
        /// <summary>
        /// Folded into the window title and passed to the property dialog.
        /// </summary>
        private string m_nodeName;
        private IPNATransaction m_configTransaction;
        /// <summary>
        /// The same collection instance is given to the page builder and to the method control on
        /// load and on update. ASPUpdateControlStates and UpdateConfiguration also read it.
        /// </summary>
        private AuthsCollection m_collection;
        private Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs.AuthPropertyDialog m_PropertyDialog;
        private Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs.AuthPageBuilder m_AuthPageBuilder;

		private Button u_defaultButton;
		private Button u_properties;
        private Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AllMethodsCtrl u_allMethods;
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_bar;
        private Obrotro.WinFormsControls.Forms.AssistiveText assistiveText;
        private Obrotro.WinFormsControls.Forms.TLabel u_notSuppDesktop;
        private System.ComponentModel.IContainer components;
		#endregion

		#region Constructor/Destructor
		public PNAAuthMethodsForm()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before the method
        /// control's events are subscribed below.
        /// </summary>
        public PNAAuthMethodsForm(string nodeName, IPNATransaction configTransaction)
			: this()
		{
            m_configTransaction = configTransaction;
            this.m_nodeName = nodeName;

            m_collection = new AuthsCollection();

            this.FormTitle = Obrotro.CMI.WIExt.Util.UIStringsHelper.CreateWindowTitle(this.FormTitle, m_nodeName);

            // XenApp and ASP sites share the ASP page builder; each builder receives the
            // transaction and the shared collection.
            switch (Technology)
            {
                // A local (XenApp) site runs on this machine's web server as an ASP.NET site.
                case SiteTechnology.XenApp:
                case SiteTechnology.ASP:
                    m_AuthPageBuilder = new Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs.PNAASPAuthPageBuilder(m_configTransaction, m_collection);
                    break;
                case SiteTechnology.JSP:
                    m_AuthPageBuilder = new Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs.PNAJSPAuthPageBuilder(m_configTransaction, m_collection);
                    break;
            }

            u_allMethods.UpdateMethods += new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AllMethodsCtrl.MethodsChanged(UpdateControlStates);
            // Double-clicking a method runs the default-button handler, which makes that method
            // the default.
            u_allMethods.UpdateMethodDoubleClick += new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AllMethodsCtrl.MethodDoubleClicked(u_defaultButton_Click);
		}
		#endregion

		#region Private Methods
		private SiteTechnology Technology 
        {
            get { return m_configTransaction.Configuration.Technology; }
        }

        /// <summary>
        /// Fills the method control from the client logon configuration, then selects the first row
        /// whose method is flagged as the PNA default. The loop stops at that row, so it selects at
        /// most one.
        /// </summary>
        private void PopulateFromData()
        {
            u_allMethods.PopulateFromData(this.m_configTransaction.ClientConfiguration.LogonConfig, m_collection, this.Technology);

            AuthMethod ai = null;
            foreach (AuthMethodListViewItem am in u_allMethods.MethodsList.Items)
            {
                ai = (AuthMethod)am.Tag;
                if (ai.PNAIsDefault)
                {
                    am.Selected = true;
                    break;
                }
            }

			this.ActiveControl = u_allMethods;
        }

        /// <summary>
        /// Dispatches on technology, treating XenApp like ASP; for any other technology nothing
        /// changes.
        /// </summary>
        private void UpdateControlStates()
        {
            if (Technology == SiteTechnology.ASP || Technology == SiteTechnology.XenApp)
            {
                ASPUpdateControlStates();
            }
            else if (Technology == SiteTechnology.JSP)
            {
                JSPUpdateControlStates();
            }
        }

        private void ASPUpdateControlStates()
        {
            // UpdateDefaultMethod is called only when the list holds exactly five rows; the JSP
            // path uses exactly two.
            if (u_allMethods.MethodsList.Items.Count == 5)
            {
                this.u_allMethods.UpdateDefaultMethod();
            }

            AuthMethod selectedMethod = u_allMethods.SelectedMethod;
            if (selectedMethod != null)
            {
                // The default button is enabled only for a selected method that is not already the
                // default; with nothing selected, it is disabled.
                this.u_defaultButton.Enabled = !selectedMethod.PNAIsDefault;
            }
            else
            {
                u_defaultButton.Enabled = false;
            }

            // Properties is enabled when at least one of these four methods is enabled in the
            // shared collection.
            this.u_properties.Enabled =
                this.m_collection.Prompt.Enabled ||
                this.m_collection.Passthru.Enabled ||
                this.m_collection.PassthruSmartcard.Enabled ||
                this.m_collection.Smartcard.Enabled;
        }

        private void JSPUpdateControlStates()
        {
            if (u_allMethods.MethodsList.Items.Count == 2)
            {
                this.u_allMethods.UpdateDefaultMethod();
            }

            AuthMethod selectedMethod = u_allMethods.SelectedMethod;
            if (selectedMethod != null)
            {
                this.u_defaultButton.Enabled = !selectedMethod.PNAIsDefault;
            }
            // Here only the prompt method's enabled flag decides Properties. When nothing is
            // selected, the default button keeps its previous state.
            this.u_properties.Enabled = this.m_collection.Prompt.Enabled;
        }

        private bool ValidateInput()
		{
			bool valid = true;

            // At least one method must be enabled. Otherwise a warning is shown and OnClosing
            // keeps the dialog open.
            if (this.u_allMethods.EnabledMethodsCount() == 0)
            {
				MessageBoxHelper.WarningBox("$ManageAuth_NoMethodSelected");
				valid = false;
			}

			return valid;
		}

        /// <summary>
        /// The default is the first row flagged PNAIsDefault, or the prompt method when no row is
        /// flagged. Its logon method is marked default before the control writes all methods into
        /// the configuration and logon settings.
        /// </summary>
        private void UpdateConfiguration()
        {
            // find out the default method
            AuthMethod ai = m_collection.Prompt;
            AuthMethod method;
            foreach(AuthMethodListViewItem am in u_allMethods.MethodsList.Items)
            {
                method=(AuthMethod)am.Tag;
                if (method.PNAIsDefault)
                {
                    ai = method;
                    break;
                }
            }

            ai.PNALogonMethod.DefaultMethod = true;
            u_allMethods.UpdateConfiguration(this.m_configTransaction.Configuration, 
                this.m_configTransaction.ClientConfiguration.LogonConfig, 
                this.m_collection,
                this.Technology);
		}
        private void Rollback()
        {
            m_configTransaction.Rollback();
        }

        /// <summary>
        /// Passed to the property dialog as its commit callback; it returns true and does nothing
        /// else.
        /// </summary>
        private bool Commit()
        {
            return true;
        }
		#endregion

		#region Overridden Methods
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates the buttons, method control, separator, assistive text and multi-line label from
		/// resources. Both buttons' Click handlers and the help topic are wired here; the method
		/// control's events are subscribed in the transaction constructor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNAAuthMethodsForm));
            this.u_defaultButton = new System.Windows.Forms.Button();
            this.u_properties = new System.Windows.Forms.Button();
            this.u_allMethods = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AllMethodsCtrl();
            this.u_bar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.assistiveText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_notSuppDesktop = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            //
            // u_bottomPanel
            //
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            //
            // u_defaultButton
            //
            resources.ApplyResources(this.u_defaultButton, "u_defaultButton");
            this.u_defaultButton.Name = "u_defaultButton";
            this.u_defaultButton.Click += new System.EventHandler(this.u_defaultButton_Click);
            //
            // u_properties
            //
            resources.ApplyResources(this.u_properties, "u_properties");
            this.u_properties.Name = "u_properties";
            this.u_properties.UseVisualStyleBackColor = true;
            this.u_properties.Click += new System.EventHandler(this.u_properties_Click);
            //
            // u_allMethods
            //
            resources.ApplyResources(this.u_allMethods, "u_allMethods");
            this.u_allMethods.Name = "u_allMethods";
            
            //
            // u_bar
            //
            resources.ApplyResources(this.u_bar, "u_bar");
            this.u_bar.Name = "u_bar";
            this.u_bar.TabStop = false;
            //
            // assistiveText
            //
            resources.ApplyResources(this.assistiveText, "assistiveText");
            this.assistiveText.Name = "assistiveText";
            //
            // u_notSuppDesktop
            //
            this.u_notSuppDesktop.AccessibleName = null;
            this.u_notSuppDesktop.BackColor = System.Drawing.SystemColors.Control;
            this.u_notSuppDesktop.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_notSuppDesktop, "u_notSuppDesktop");
            this.u_notSuppDesktop.MultiLine = true;
            this.u_notSuppDesktop.Name = "u_notSuppDesktop";
            this.u_notSuppDesktop.TruncatedToolTipText = null;
            this.u_notSuppDesktop.UnTruncatedToolTipText = null;
            //
            // PNAAuthMethodsForm
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_notSuppDesktop);
            this.Controls.Add(this.assistiveText);
            this.Controls.Add(this.u_bar);
            this.Controls.Add(this.u_defaultButton);
            this.Controls.Add(this.u_properties);
            this.Controls.Add(this.u_allMethods);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.configuringAuthentication);
            this.Name = "PNAAuthMethodsForm";
            this.Controls.SetChildIndex(this.u_allMethods, 0);
            this.Controls.SetChildIndex(this.u_properties, 0);
            this.Controls.SetChildIndex(this.u_defaultButton, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bar, 0);
            this.Controls.SetChildIndex(this.assistiveText, 0);
            this.Controls.SetChildIndex(this.u_notSuppDesktop, 0);
            this.ResumeLayout(false);

		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

            // The checkpoint comes before populating, so Rollback returns the transaction to its
            // state at load.
            m_configTransaction.CreateCheckpoint();

            this.PopulateFromData();
		}
        #endregion

        /// <summary>
        /// Sets PNAIsDefault true on the selected method and false on every other row, so at most
        /// one default remains. If nothing is selected, every flag is cleared.
        /// </summary>
        private void u_defaultButton_Click(object sender, EventArgs e)
        {
            // Uncheck the rest by setting default flag in auth method object.
            // UpdateControlStates will do the job.

            AuthMethod selectedAuthMethod = this.u_allMethods.SelectedMethod;

            AuthMethod ai;
            foreach (AuthMethodListViewItem am in u_allMethods.MethodsList.Items)
            {
                ai = (AuthMethod)am.Tag;
                ai.PNAIsDefault = (ai == selectedAuthMethod);

                if (ai == selectedAuthMethod)
                {
                    //Make sure that the selectedAuthMethod is checked and enabled
                    am.Checked = true;
                    // Besides checking the row, the method object itself is enabled, so the
                    // default is never left disabled by this handler.
                    selectedAuthMethod.Enabled = true;
                }
            }

            UpdateControlStates();
        }

		private void u_properties_Click(object sender, EventArgs e)
		{
            // Writes the current list choices into the configuration first, so the pages are built
            // after it holds them.
            UpdateConfiguration();
            System.Collections.Generic.IList<Obrotro.CMI.WIExt.WIForms.BasicPropertyPage> pages = m_AuthPageBuilder.BuildPages();

            m_PropertyDialog = new Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs.AuthPropertyDialog(
                 Commit,
                m_configTransaction,
                pages, m_nodeName);

            // Lets the pages ask the dialog to switch pages; a new handler is added to the builder
            // on each click of Properties.
            m_AuthPageBuilder.ChangePageRequest += new Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs.AuthPropertyDialog.ChangePageRequestHandler(m_PropertyDialog.OnChangePageRequest);

            DialogResult result = m_PropertyDialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                // On OK the list is reloaded to reflect changes made in the property pages; on any
                // other result it is left as is.
                this.PopulateFromData();
            }
		}

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (DialogResult == DialogResult.OK)
            {
                bool validate = ValidateInput();
                // Setting Cancel keeps the dialog open when no method is enabled, and nothing is
                // written in that case.
                e.Cancel = !validate;

                if (validate)
                {
                    UpdateConfiguration();
                    // commit configuration change
                    if (!m_configTransaction.Commit())
                    {
                        // leave in edit mode
                        e.Cancel = true;
                        // A failed commit keeps the dialog open with the written changes still in
                        // the transaction.
                        return;
                    }
                }
            }
            else if (DialogResult == DialogResult.Cancel)
            {
                // Only an explicit Cancel result rolls back; a result that is neither OK nor
                // Cancel leaves the transaction as it is.
                this.Rollback();
            }
        }
	}
}
