using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;

using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations
{
	/// <summary>
	/// An editor leaf on translations.
	/// </summary>
	public class TranslationsLeaf : System.Windows.Forms.UserControl
	{
		#region Windows Controls & Data Members
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/** The list of currently defined translations. */
		private AERTranslation u_TranslationList;
		private IConnectionRoutingPolicy m_Policy;
		#endregion // Windows Controls & Data Members

		/// <summary>
		/// The list stays empty until Configuration is assigned; nothing is loaded here.
		/// </summary>
		public TranslationsLeaf()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        //--------------------------------------------------------------------
        // With access to the IConfiguration object, it will be easier to access
        // the necessary properties for editing the translations
        //
        public IConnectionRoutingPolicy Configuration
		{
			set
			{
				// Must be assigned before ValidateInput or UpdateConfiguration is called, since
				// both read m_Policy without a null check.
				m_Policy = value;
				// Adds to whatever the list already holds; nothing here clears it first.
				PopulateFromData();
			}
		}

		/// <summary>
		/// Populate the arrays of exceptions to shown in their respective lists
		/// in the UI.
		/// </summary>
		private void PopulateFromData()
		{			
			// One item per internal host:port. A rule found in both the client and SG maps becomes
			// a single row with both flags set.
			ListViewItem[] translationItems = CreateTranslationRulesListViewItems(m_Policy);
            u_TranslationList.ManagedList.Items.AddRange(translationItems);
        }

        #region Handle Changes for User Interface
		/// <summary>
		/// Returns false when the translation rows and the configured routes disagree. With silent
		/// set, no warning box is shown and the caller gets only the result. The client side and
		/// the SG side can each raise at most one warning, so one call can show two.
		/// </summary>
		internal bool ValidateInput(bool silent)
		{
			bool validReturn = true;

            bool configHasClientTranslation = false;
            bool configHasSGTranslation = false;

            // go through the translation rules and set appropriate flags
            foreach (TranslationRuleListViewItem lvi in u_TranslationList.ManagedList.Items)
            {
                // The flags only ever go from false to true. An empty list leaves both false.
                CheckTranslationRuleForClientAndSG(ref configHasClientTranslation, ref configHasSGTranslation, lvi);
            }

            // now check against any client address access methods
            {
                bool configHasClientTranslatedAddressTranslation =
                    false;
                bool configHasSGTranslatedAddressTranslation = false;
                {
                    // Every rule's route is checked, and the policy default is checked as well, so
                    // a translated default route alone counts as configured.
                    foreach (IConnectionRoutingRule rule in m_Policy.Rules)
                    {
                        CheckConnectionRoutingRuleForTranslatedAndSGTranslated(ref configHasClientTranslatedAddressTranslation,
                            ref configHasSGTranslatedAddressTranslation, new ClientRuleListViewItem(rule));
                    }

                    CheckConnectionRoutingRuleForTranslatedAndSGTranslated(ref configHasClientTranslatedAddressTranslation,
                        ref configHasSGTranslatedAddressTranslation, new ClientRuleListViewItem(m_Policy.Default));
                }

                /* Basically we want an error in the following cases:
                 *    accessmethod(translated) is configured but there is no translation rule that applies
                 *    accessmethod(sgtranslated) is configured but there is no translation rule that applies to sg
                 *    there is a translation rule but no matching access method
                 */

                if (!configHasClientTranslation && configHasClientTranslatedAddressTranslation != false)
                // If there is a translated access method for clients and no translation rule for client
                {
                    // Having neither rows nor translated routes on a side passes. Only a mismatch
                    // fails.
                    validReturn = false;
                    if (!silent)
                        MessageBoxHelper.WarningBox("$Translations_ClientTranslationNotConfigured");
                }
                else if (configHasClientTranslation && !configHasClientTranslatedAddressTranslation)
                // If there is a translation rule for client and no translated access method for clients
                {
                    validReturn = false;
                    if (!silent)
                        MessageBoxHelper.WarningBox("$Translations_NoClientRoute");
                }

                // The SG side is checked independently of the client result, so both sides can
                // fail in the same call.
                if (!configHasSGTranslation && configHasSGTranslatedAddressTranslation != false)
                // If there is an SG translated access method and no translation rule for SG
                {
                    validReturn = false;
                    if (!silent)
                        MessageBoxHelper.WarningBox("$Translations_GatewayTranslationNotConfigured");
                }
                else if (configHasSGTranslation && !configHasSGTranslatedAddressTranslation)
                // If there is a translation rule for SG and no SG translated access method
                {
                    validReturn = false;
                    if (!silent)
                        MessageBoxHelper.WarningBox("$Translations_NoGatewayRoute");
                }

                return validReturn;
            }
        } // end ValidateInput

        /// <summary>
        /// This method will mark the particular flag if it is set to apply for a client or for
        /// the secure gateway
        /// </summary>
        /// <param name="hasClientRule"></param>
        /// <param name="hasSGRule"></param>
        /// <param name="lvi"></param>
        private static void CheckTranslationRuleForClientAndSG(ref bool hasClientRule, ref bool hasSGRule, TranslationRuleListViewItem lvi)
        {
            // A row may apply to both sides, in which case it sets both flags.
            if (lvi.AppliesToClient)
            {
                hasClientRule = true;
            }
            if (lvi.AppliesToSG)
            {
                hasSGRule = true;
            }
        } // end CheckTranslationRuleForClientAndSG

        /// <summary>
        /// This method will mark the particular flag if the route for a rule is a translated
        /// route for client or sg
        /// </summary>
        /// <param name="configHasClientTranslation"></param>
        /// <param name="configHasSGTranslation"></param>
        /// <param name="ruleLVI"></param>

        private static void CheckConnectionRoutingRuleForTranslatedAndSGTranslated(
            ref bool configHasClientTranslation,
            ref bool configHasSGTranslation,
            ClientRuleListViewItem ruleLVI)
        {
            AccessMethod method = ruleLVI.Method;
            // Each route counts toward at most one side. Routes that are neither Translated nor
            // SGTranslated change no flag.
            if (AccessMethod.Translated.Equals(method))
            {
                configHasClientTranslation = true;
            }
            else if (AccessMethod.SGTranslated.Equals(method))
            {
                configHasSGTranslation = true;
            }
        } // end CheckConnectionRoutingRuleForTranslatedAndSGTranslated

        /// <summary>
        /// The changes from the utility level need to be committed into each Site's configuration.
        /// This operation is done for each Site in its OnDataLoaded, so as to minimize the amount
        /// of time and memory used in the utility
        /// </summary>
        internal void UpdateConfiguration()
        {
            // update local config with translation object
            IAddressTranslationMap sgMap = m_Policy.CreateSGRoute().MapRoute;
            // Rules are collected first and then assigned at the end, so each map's rule set is
            // replaced as a whole rather than merged.
            ArrayList sgList = new ArrayList();

            // These are the same map calls that CreateTranslationRulesListViewItems reads from, so
            // values round-trip through the same maps.
            IAddressTranslationMap clientMap = m_Policy.CreateMapRoute();
            ArrayList clientList = new ArrayList();

            foreach (TranslationRuleListViewItem lvi in u_TranslationList.ManagedList.Items)
            {
                // create interal-external
                if (lvi.AppliesToClient)
                {
                    // A row for both sides produces two separate rule objects, each created by the
                    // map it goes into. A row with neither flag set writes nothing.
                    IAddressTranslationRule clientTranslation = CreateRule(clientMap, lvi);
                    clientList.Add(clientTranslation);
                }
                if (lvi.AppliesToSG)
                {
                    IAddressTranslationRule sgTranslationAbb = CreateRule(sgMap, lvi);
                    sgList.Add(sgTranslationAbb);
                }
            }

            // Replaces the existing rules. An empty list clears that side's translations.
            clientMap.Rules = clientList;
            sgMap.Rules = sgList;
        } // UpdateConfiguration

        private IAddressTranslationRule CreateRule(IAddressTranslationMap map, TranslationRuleListViewItem lvi)
        {
            // Both addresses are created by the same map that creates the rule.
            IServiceAddress internalAddress = map.CreateServiceAddress(lvi.InternalAddress, lvi.InternalPort);
            IServiceAddress externalAddress = map.CreateServiceAddress(lvi.ExternalAddress, lvi.ExternalPort);
            IAddressTranslationRule translation = map.CreateRule(internalAddress, externalAddress);
            return translation;
        }

        #endregion Handle Changes for User Interface

        #region Control handling
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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
        #endregion Control handling

		#region Translation List Control Events
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TranslationsLeaf));
            this.u_TranslationList = new Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations.AERTranslation();
            this.SuspendLayout();
            // 
            // u_TranslationList
            // 
            resources.ApplyResources(this.u_TranslationList, "u_TranslationList");
            this.u_TranslationList.Name = "u_TranslationList";
            this.u_TranslationList.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditTranslationItem);
            this.u_TranslationList.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.RemoveTranslationItem);
            this.u_TranslationList.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddTranslationItem);
            // 
            // TranslationsLeaf
            // 
            this.Controls.Add(this.u_TranslationList);
            this.Name = "TranslationsLeaf";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        #region Notification Events
		/// <summary>
		/// Fires an event whenever a UI control value has changed by the user
		/// </summary>		
		[Localizable(true), Category("Action"), Description("Fires an event when a UI control value has changed by the user")]
		public event System.EventHandler DataChanged;
		#endregion

		/// <summary>
		/// Add a new translation row into the list.  We need to do an invalid-ness
		/// check against any existing rows when the user clicks OK.
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="e"></param>
		private void AddTranslationItem(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			StringCollection existingCollection = new StringCollection();
			foreach (TranslationRuleListViewItem lvi in u_TranslationList.ManagedList.Items)
			{
				// create interal-external
				string str = lvi.InternalAddress + ":" + lvi.InternalPort;
				existingCollection.Add(str);
			}

			// display the add translation dialog
			TranslationRuleListViewItem newLVI = new TranslationRuleListViewItem();
			AddTranslationForm frm = new AddTranslationForm(existingCollection, newLVI);
			// ParentForm must be non-null, so the leaf has to be hosted in a form.
			ParentForm.AddOwnedForm(frm);

            if(frm.ShowDialog() == DialogResult.OK)
			{
			    u_TranslationList.ManagedList.Items.Add(newLVI);
                PageDataChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Edit an existing item in the listview.
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="e"></param>
		private void EditTranslationItem(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			// Runs only with exactly one selected row; otherwise it does nothing.
			if (u_TranslationList.ManagedList.SelectedItems.Count == 1)
			{
				// This collection also includes the row being edited.
				StringCollection existingCollection = new StringCollection();
				foreach (TranslationRuleListViewItem lvi in u_TranslationList.ManagedList.Items)
				{
					// create interal-external
					string str = lvi.InternalAddress + ":" + lvi.InternalPort;
					existingCollection.Add(str);
				}

				// display the edit translation dialog

				TranslationRuleListViewItem lvitem = (TranslationRuleListViewItem)u_TranslationList.ManagedList.SelectedItems[0];
				// The dialog receives the selected row itself. Only the DataChanged notification
				// depends on OK here.
				EditTranslationForm frm = new EditTranslationForm(existingCollection, lvitem);
				ParentForm.AddOwnedForm(frm);
				if(frm.ShowDialog() == DialogResult.OK)
				{
                    PageDataChanged(this, new EventArgs());
				}
			}
		} // EditTranslationItem()

		/// <summary>
		/// Remove an existing item from the listview.
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="e"></param>
		private void RemoveTranslationItem(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
            // This handler only raises DataChanged; it does not touch the items.
            PageDataChanged(this, new EventArgs());
        }
		#endregion // Translation List Control Events

		#region Helpers
        /// <summary>
        /// Notify the parent container that a control value has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void PageDataChanged(object sender, System.EventArgs e)
		{
			// Does nothing when there are no subscribers.
			if (DataChanged != null)
			{
				DataChanged(sender, e);
			}
		} // end PageDataChanged

        /// <summary>
        /// Client rules are read first. Each SG rule then either marks the row with the same key or
        /// creates a new SG-only row. Within one map, a later rule with a duplicate key replaces
        /// the earlier row.
        /// </summary>
        internal static ListViewItem[] CreateTranslationRulesListViewItems(IConnectionRoutingPolicy policy)
        {
            // put the translation rules for internal-external and external-internal in a hash to prevent duplicates
            IDictionary translationMap = new Hashtable();

            // Go through each of the translations for client address translations
            IAddressTranslationMap clientMap = policy.CreateMapRoute();
            foreach (IAddressTranslationRule rule in clientMap.Rules)
            {
                TranslationRuleListViewItem lvi = new TranslationRuleListViewItem(rule);
                lvi.AppliesToClient = true;
                string hashKey = CreateHashKey(rule);
                translationMap[hashKey] = lvi;
            }

            // Go through the translations for secure gateway translations
            IAddressTranslationMap sgMap = policy.CreateSGRoute().MapRoute;

            foreach (IAddressTranslationRule rule in sgMap.Rules)
            {
                string hashKey = CreateHashKey(rule);
                // The as cast yields null when the key is absent.
                TranslationRuleListViewItem lvi = translationMap[hashKey] as TranslationRuleListViewItem;
                if (lvi == null)
                {
                    lvi = new TranslationRuleListViewItem(rule);
                    translationMap[hashKey] = lvi;
                }
                lvi.AppliesToSG = true;
            }

            // all done, retrieve the values of the hash and fill it in the list
            ICollection values = translationMap.Values;
            // The row order follows Hashtable enumeration, not configuration order.
            ListViewItem[] translationItems = new ListViewItem[values.Count];
            values.CopyTo(translationItems, 0);
            return translationItems;
        }

        /// <summary>
        /// Only the internal side forms the key. Two rules with the same internal address but
        /// different external addresses collapse into one row, which keeps the external address of
        /// the rule that created it.
        /// </summary>
        private static string CreateHashKey(IAddressTranslationRule rule)
		{
            return rule.InternalAddress.Host + ":" + rule.InternalAddress.Port;
		} // end CreateHashKey
		#endregion Helpers
	} // end TranslationsLeaf
}
