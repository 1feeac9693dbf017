/*
 * Provides a modal dialog that narrows a collection of hotfix CMOs by name, server, product,
 * installer, type, language and install date. A caller passes the full collection to
 * ResetInitialCmos. That call fills each combo box with the distinct values found in the
 * collection and then runs FilterCmos against the current control text. When the user presses OK,
 * the date text is validated, the filter runs again and the dialog closes with DialogResult.OK,
 * after which the caller reads FilteredCmos. The same filtered collection object is cleared and
 * refilled on every run, so references obtained earlier always see the newest result.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Cmos.Hotfix;
using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.Search;

namespace Obrotro.CMI.HotfixExtension.Dialogs
{
	/// <summary>
	/// Summary description for ApplyFilters.
	/// </summary>
	public class ApplyFilters : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label m_labelServer;
		private System.Windows.Forms.ComboBox m_cmboServer;
        private System.Windows.Forms.ComboBox m_cmboHotfix;
		private System.Windows.Forms.Label m_labelHotfix;
        private System.Windows.Forms.ComboBox m_cmboProduct;
        private System.Windows.Forms.ComboBox m_cmboInstalledBy;
        private System.Windows.Forms.ComboBox m_cmboInstalledDate;
        private System.Windows.Forms.ComboBox m_cmboType;
        private System.Windows.Forms.ComboBox m_cmboLanguage;
        private System.Windows.Forms.Button m_buttonOK;
        private System.Windows.Forms.Label m_labelProduct;
        private System.Windows.Forms.Label m_labelInstalledBy;
        private System.Windows.Forms.Label m_labelInstallDate;
        private System.Windows.Forms.Label m_labelType;
        private System.Windows.Forms.Label m_labelLanguage;
        private System.Windows.Forms.Button m_buttonCancel;
        private Obrotro.WinFormsControls.Forms.TLabel m_tLabelDescription;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
        private System.Windows.Forms.ComboBox m_cmboDateOperator;

        /// <summary>
        /// The unfiltered source collection. It stays null until ResetInitialCmos is called, and
        /// ParseInitialCmos returns false without doing anything while it is null.
        /// </summary>
        private CollectionOfICmo m_initialCmos;
        /// <summary>
        /// Created once in the constructor and never replaced. FilterCmos clears and repopulates
        /// this same instance, and FilteredCmos hands it out directly.
        /// </summary>
        private CollectionOfICmo m_filteredCmos;
		private System.ComponentModel.Container components;


        public ApplyFilters()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Caps the text a user can type into the server box at 16 characters.
            m_cmboServer.MaxLength = 16;
            ButtonHandler.HookAllButtons(this);

            // Preselects the first date operator from the resource-loaded list, so the operator
            // text read by FilterCmos is set from the start. The box is a drop-down list, so the
            // user can only pick one of its six entries.
            m_cmboDateOperator.SelectedIndex = 0;

            m_filteredCmos = new CollectionOfICmo();
            m_initialCmos = null;
        }

        /// <summary>
        /// Fills every filter combo box with the distinct values of its field across m_initialCmos.
        /// It returns false without touching the boxes when no collection has been supplied. Each
        /// element is cast to HotfixCmo, so the collection must hold only that type.
        /// </summary>
        private bool ParseInitialCmos()
        {
            if (null == m_initialCmos)
            {
                return false;
            }

            // One dictionary per field, each value stored under itself as key, so a value shared
            // by several CMOs appears only once in its combo box. For example, three hotfixes
            // spread over two servers yield two server entries.
            HybridDictionary names = new HybridDictionary();
            HybridDictionary servers = new HybridDictionary();
            HybridDictionary products = new HybridDictionary();
            HybridDictionary installedBys = new HybridDictionary();
            HybridDictionary installedOns = new HybridDictionary();
            HybridDictionary types = new HybridDictionary();
            HybridDictionary languages = new HybridDictionary();

            HotfixCmo cmo;
            foreach (ICmo iCmo in m_initialCmos)
            {
                cmo = (HotfixCmo)iCmo;
                if (null == names[cmo.Name])
                {
                    names[cmo.Name] = cmo.Name;
                }
                if (null == servers[cmo.ServerName])
                {
                    servers[cmo.ServerName] = cmo.ServerName;
                }
                if (null == products[cmo.TargetProductName])
                {
                    products[cmo.TargetProductName] = cmo.TargetProductName;
                }
                if (null == installedBys[cmo.InstalledBy])
                {
                    installedBys[cmo.InstalledBy] = cmo.InstalledBy;
                }
                if (null == installedOns[cmo.InstalledOn])
                {
                    installedOns[cmo.InstalledOn] = cmo.InstalledOn;
                }
                if (null == types[cmo.HotfixType])
                {
                    types[cmo.HotfixType] = cmo.HotfixType;
                }
                if (null == languages[cmo.Language])
                {
                    languages[cmo.Language] = cmo.Language;
                }
            }

            // Each field's distinct values are copied to an array and replace the previous items
            // of the matching box. Item order follows the dictionary, except in the server box,
            // which the designer marks as sorted.
            string[] stringArray = new string[names.Values.Count];
            
            names.Values.CopyTo(stringArray, 0);
            m_cmboHotfix.Items.Clear();
            m_cmboHotfix.Items.AddRange(stringArray);

            stringArray = new string[servers.Values.Count];
            servers.Values.CopyTo(stringArray, 0);
            m_cmboServer.Items.Clear();
            m_cmboServer.Items.AddRange(stringArray);

            stringArray = new string[products.Values.Count];
            products.Values.CopyTo(stringArray, 0);
            m_cmboProduct.Items.Clear();
            m_cmboProduct.Items.AddRange(stringArray);

            stringArray = new string[installedBys.Values.Count];
            installedBys.Values.CopyTo(stringArray, 0);
            m_cmboInstalledBy.Items.Clear();
            m_cmboInstalledBy.Items.AddRange(stringArray);

            stringArray = new string[installedOns.Values.Count];
            installedOns.Values.CopyTo(stringArray, 0);
            m_cmboInstalledDate.Items.Clear();
            m_cmboInstalledDate.Items.AddRange(stringArray);

            stringArray = new string[types.Values.Count];
            types.Values.CopyTo(stringArray, 0);
            m_cmboType.Items.Clear();
            m_cmboType.Items.AddRange(stringArray);

            stringArray = new string[languages.Values.Count];
            languages.Values.CopyTo(stringArray, 0);
            m_cmboLanguage.Items.Clear();
            m_cmboLanguage.Items.AddRange(stringArray);

            return true;
        }

        /// <summary>
        /// Replaces the source collection, rebuilds the drop-down lists and reapplies the current
        /// filter text, so FilteredCmos matches the new data. When cmos is null it returns false
        /// before filtering, which leaves the previously filtered collection as it was.
        /// </summary>
        public bool ResetInitialCmos(CollectionOfICmo cmos)
        {
            m_initialCmos = cmos;

            bool retValue = ParseInitialCmos();
            if (!retValue)
            {
                return false;
            }
            //
            // Apply (invoke) Filters
            //
            FilterCmos();

            return true;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer-created components are released only on an explicit dispose; the base form
			// is disposed in both cases.
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplyFilters));
            this.m_labelServer = new System.Windows.Forms.Label();
            this.m_cmboServer = new System.Windows.Forms.ComboBox();
            this.m_cmboHotfix = new System.Windows.Forms.ComboBox();
            this.m_labelHotfix = new System.Windows.Forms.Label();
            this.m_cmboProduct = new System.Windows.Forms.ComboBox();
            this.m_labelProduct = new System.Windows.Forms.Label();
            this.m_cmboInstalledBy = new System.Windows.Forms.ComboBox();
            this.m_labelInstalledBy = new System.Windows.Forms.Label();
            this.m_cmboInstalledDate = new System.Windows.Forms.ComboBox();
            this.m_labelInstallDate = new System.Windows.Forms.Label();
            this.m_cmboType = new System.Windows.Forms.ComboBox();
            this.m_labelType = new System.Windows.Forms.Label();
            this.m_cmboLanguage = new System.Windows.Forms.ComboBox();
            this.m_labelLanguage = new System.Windows.Forms.Label();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_tLabelDescription = new Obrotro.WinFormsControls.Forms.TLabel();
            this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.m_cmboDateOperator = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // m_labelServer
            // 
            resources.ApplyResources(this.m_labelServer, "m_labelServer");
            this.m_labelServer.Name = "m_labelServer";
            // 
            // m_cmboServer
            // 
            resources.ApplyResources(this.m_cmboServer, "m_cmboServer");
            this.m_cmboServer.DropDownWidth = 152;
            this.m_cmboServer.Name = "m_cmboServer";
            this.m_cmboServer.Sorted = true;
            // 
            // m_cmboHotfix
            // 
            resources.ApplyResources(this.m_cmboHotfix, "m_cmboHotfix");
            this.m_cmboHotfix.DropDownWidth = 152;
            this.m_cmboHotfix.Name = "m_cmboHotfix";
            // 
            // m_labelHotfix
            // 
            resources.ApplyResources(this.m_labelHotfix, "m_labelHotfix");
            this.m_labelHotfix.Name = "m_labelHotfix";
            // 
            // m_cmboProduct
            // 
            resources.ApplyResources(this.m_cmboProduct, "m_cmboProduct");
            this.m_cmboProduct.DropDownWidth = 400;
            this.m_cmboProduct.Name = "m_cmboProduct";
            // 
            // m_labelProduct
            // 
            resources.ApplyResources(this.m_labelProduct, "m_labelProduct");
            this.m_labelProduct.Name = "m_labelProduct";
            // 
            // m_cmboInstalledBy
            // 
            resources.ApplyResources(this.m_cmboInstalledBy, "m_cmboInstalledBy");
            this.m_cmboInstalledBy.DropDownWidth = 152;
            this.m_cmboInstalledBy.Name = "m_cmboInstalledBy";
            // 
            // m_labelInstalledBy
            // 
            resources.ApplyResources(this.m_labelInstalledBy, "m_labelInstalledBy");
            this.m_labelInstalledBy.Name = "m_labelInstalledBy";
            // 
            // m_cmboInstalledDate
            // 
            resources.ApplyResources(this.m_cmboInstalledDate, "m_cmboInstalledDate");
            this.m_cmboInstalledDate.DropDownWidth = 112;
            this.m_cmboInstalledDate.Name = "m_cmboInstalledDate";
            // 
            // m_labelInstallDate
            // 
            resources.ApplyResources(this.m_labelInstallDate, "m_labelInstallDate");
            this.m_labelInstallDate.Name = "m_labelInstallDate";
            // 
            // m_cmboType
            // 
            resources.ApplyResources(this.m_cmboType, "m_cmboType");
            this.m_cmboType.DropDownWidth = 152;
            this.m_cmboType.Name = "m_cmboType";
            // 
            // m_labelType
            // 
            resources.ApplyResources(this.m_labelType, "m_labelType");
            this.m_labelType.Name = "m_labelType";
            // 
            // m_cmboLanguage
            // 
            resources.ApplyResources(this.m_cmboLanguage, "m_cmboLanguage");
            this.m_cmboLanguage.DropDownWidth = 152;
            this.m_cmboLanguage.Name = "m_cmboLanguage";
            // 
            // m_labelLanguage
            // 
            resources.ApplyResources(this.m_labelLanguage, "m_labelLanguage");
            this.m_labelLanguage.Name = "m_labelLanguage";
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_buttonCancel, "m_buttonCancel");
            this.m_buttonCancel.Name = "m_buttonCancel";
            // 
            // m_buttonOK
            // 
            resources.ApplyResources(this.m_buttonOK, "m_buttonOK");
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // m_tLabelDescription
            // 
            this.m_tLabelDescription.AccessibleName = null;
            this.m_tLabelDescription.BackColor = System.Drawing.SystemColors.Control;
            this.m_tLabelDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.m_tLabelDescription, "m_tLabelDescription");
            this.m_tLabelDescription.Name = "m_tLabelDescription";
            this.m_tLabelDescription.TruncatedToolTipText = null;
            this.m_tLabelDescription.UnTruncatedToolTipText = null;
            // 
            // tLabel1
            // 
            this.tLabel1.AccessibleName = null;
            this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel1, "tLabel1");
            this.tLabel1.Name = "tLabel1";
            this.tLabel1.TruncatedToolTipText = null;
            this.tLabel1.UnTruncatedToolTipText = null;
            this.tLabel1.WordWarp = false;
            // 
            // m_cmboDateOperator
            // 
            resources.ApplyResources(this.m_cmboDateOperator, "m_cmboDateOperator");
            this.m_cmboDateOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmboDateOperator.Items.AddRange(new object[] {
            resources.GetString("m_cmboDateOperator.Items"),
            resources.GetString("m_cmboDateOperator.Items1"),
            resources.GetString("m_cmboDateOperator.Items2"),
            resources.GetString("m_cmboDateOperator.Items3"),
            resources.GetString("m_cmboDateOperator.Items4"),
            resources.GetString("m_cmboDateOperator.Items5")});
            this.m_cmboDateOperator.Name = "m_cmboDateOperator";
            // 
            // ApplyFilters
            // 
            this.AcceptButton = this.m_buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_buttonCancel;
            this.Controls.Add(this.m_cmboDateOperator);
            this.Controls.Add(this.tLabel1);
            this.Controls.Add(this.m_tLabelDescription);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_cmboLanguage);
            this.Controls.Add(this.m_labelLanguage);
            this.Controls.Add(this.m_cmboType);
            this.Controls.Add(this.m_labelType);
            this.Controls.Add(this.m_cmboInstalledDate);
            this.Controls.Add(this.m_labelInstallDate);
            this.Controls.Add(this.m_cmboInstalledBy);
            this.Controls.Add(this.m_labelInstalledBy);
            this.Controls.Add(this.m_cmboProduct);
            this.Controls.Add(this.m_labelProduct);
            this.Controls.Add(this.m_cmboHotfix);
            this.Controls.Add(this.m_labelHotfix);
            this.Controls.Add(this.m_cmboServer);
            this.Controls.Add(this.m_labelServer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplyFilters";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ApplyFilters_HelpRequested);
            this.ResumeLayout(false);

        }
		#endregion

        public CollectionOfICmo FilteredCmos
        {
            // Returns the live instance rather than a copy, so its contents change whenever
            // FilterCmos runs again.
            get { return m_filteredCmos; }
        }

        /// <summary>
        /// Rejects an unparsable install date and returns without closing, so the user can correct
        /// the field. An empty date field skips the check entirely.
        /// </summary>
        private void m_buttonOK_Click(object sender, System.EventArgs e)
        {
            DateTime dateTime = new DateTime(0);

            if (m_cmboInstalledDate.Text.Trim().Length != 0)
            {
                try
                {
                    dateTime = Convert.ToDateTime(m_cmboInstalledDate.Text);
                }
                catch (Exception ex)
                {
                    // The full exception text goes to the trace log, while the user sees only the
                    // localised message and title.
                    HotfixExtension.Trace.LogErrMsg(ex.ToString());

                    string msg = LocalisedString.Load("Hotfix_Cmo_", "$ErrorInvalidDateField");
                    string title = LocalisedString.Load("Hotfix_Cmo_", "$ErrorInvalidDateTitle");
                    CtxMessageBox.Show(msg, title, CtxButton.Ok, MessageBoxIcon.Warning);
                    return;
                }
            }

            //
            // Apply (invoke) Filters
            //
            FilterCmos();
            //
            // Invoke the ok behavior of the form.
            //
            this.DialogResult = DialogResult.OK;
            // DialogResult is set before Close, so the caller of ShowDialog receives OK and then
            // finds the freshly filtered collection.
            this.Close();
        }

        /// <summary>
        /// Rebuilds m_filteredCmos from m_initialCmos, keeping a CMO only when it passes every
        /// filter whose box holds text. The collection is cleared first, so if the date text cannot
        /// be parsed the method returns with it empty rather than holding a stale result.
        /// </summary>
        private void FilterCmos()
        {
            m_filteredCmos.Clear();

            //
            // 1. InstalledDate is handled separately, as its should be a valid datetime instead of a wildcard match.
            //
            DateTime installedDate = new DateTime(0);
            if (m_cmboInstalledDate.Text.Trim().Length != 0)
            {
                try
                {
                    installedDate = Convert.ToDateTime(m_cmboInstalledDate.Text);
                }
                catch (Exception)
                {
                    return;
                }
            }
            //
            // 2. Get all the string values from the text areas.
            //
            WildCardCompare hotfixCompare = null;
            // A blank or whitespace-only box leaves its comparer null, and the loop below treats a
            // null comparer as no restriction on that field.
            string strTemp = m_cmboHotfix.Text.Trim();
            if (strTemp.Length != 0)
            {
                hotfixCompare = new WildCardCompare(strTemp);
            }

            WildCardCompare serverCompare = null;
            strTemp = m_cmboServer.Text.Trim();
            if (strTemp.Length != 0)
            {
                serverCompare = new WildCardCompare(strTemp);
            }

            WildCardCompare productCompare = null;
            strTemp = m_cmboProduct.Text.Trim();
            if (strTemp.Length != 0)
            {
                productCompare = new WildCardCompare(strTemp);
            }

            WildCardCompare installedByCompare = null;
            strTemp = m_cmboInstalledBy.Text.Trim();
            if (strTemp.Length != 0)
            {
                installedByCompare = new WildCardCompare(strTemp);
            }

            WildCardCompare typeCompare = null;
            strTemp = m_cmboType.Text.Trim();
            if (strTemp.Length != 0)
            {
                typeCompare = new WildCardCompare(strTemp);
            }

            WildCardCompare languageCompare = null;
            strTemp = m_cmboLanguage.Text.Trim();
            if (strTemp.Length != 0)
            {
                languageCompare = new WildCardCompare(strTemp);
            }

            //
            // 3. Compare every CMO here - start filtering!
            //
            HotfixCmo hotfixCmo;
            bool bConditionsMet;
            DateTime cmoInstalledDate;

            //
            // Spin through all the initial Cmos, apply all the filters, and build the list.
            //
            foreach (ICmo iCmo in m_initialCmos)
            {
                hotfixCmo = (HotfixCmo)iCmo;
                // Each CMO starts as a match. Every later check runs only while bConditionsMet is
                // still true, so the first failing field decides the outcome and the remaining
                // comparisons are skipped.
                bConditionsMet = true;

                // Check for Hotfix names.
                if (null != hotfixCompare)
                {
                    bConditionsMet = hotfixCompare.Compare(hotfixCmo.Name, false);
                }

                // Check for Servers.
                if (bConditionsMet)
                {
                    if (null != serverCompare)
                    {
                        bConditionsMet = serverCompare.Compare(hotfixCmo.ServerName, false);
                    }
                }
                // Check for Products.
                if (bConditionsMet)
                {
                    if (null != productCompare)
                    {
                        bConditionsMet = productCompare.Compare(hotfixCmo.TargetProductName, false);
                    }
                }

                // Check for InstalledBy
                if (bConditionsMet)
                {
                    if (null != installedByCompare)
                    {
                        bConditionsMet = installedByCompare.Compare(hotfixCmo.InstalledBy, false);
                    }
                }

                // Check for Types.
                if (bConditionsMet)
                {
                    if (null != typeCompare)
                    {
                        bConditionsMet = typeCompare.Compare(hotfixCmo.HotfixType, false);
                    }
                }

                // Check for Languages.
                if (bConditionsMet)
                {
                    if (null != languageCompare)
                    {
                        bConditionsMet = languageCompare.Compare(hotfixCmo.Language, false);
                    }
                }

                // Check for Installed Date. (Not a direct wildcard comparison.)
                if (bConditionsMet)
                {
                    // The date filter applies only when the date field has text. Its value,
                    // installedDate, was parsed once before the loop.
                    if (m_cmboInstalledDate.Text.Trim().Length != 0)
                    {
                        cmoInstalledDate = hotfixCmo.InstalledDate;

                        switch (m_cmboDateOperator.Text)
                        {
                            case "=":
                                // Only the calendar day is compared, because .Date drops the time
                                // of day. For example, a hotfix installed in the afternoon equals
                                // a filter date typed without a time, which parses to midnight of
                                // that same day.
                                bConditionsMet = cmoInstalledDate.Date.Ticks == installedDate.Date.Ticks;
                                break;

                            case "><":
                                // The "><" entry is handled as not equal to the filter day.
                                bConditionsMet = !(cmoInstalledDate.Date.Ticks == installedDate.Date.Ticks);
                                break;

                            case "<":
                                bConditionsMet = cmoInstalledDate.Date.Ticks < installedDate.Date.Ticks;
                                break;

                            case "<=":
                                bConditionsMet = cmoInstalledDate.Date.Ticks <= installedDate.Date.Ticks;
                                break;

                            case ">":
                                bConditionsMet = cmoInstalledDate.Date.Ticks > installedDate.Date.Ticks;
                                break;

                            case ">=":
                                bConditionsMet = cmoInstalledDate.Date.Ticks >= installedDate.Date.Ticks;
                                break;

                            // If the operator text matches none of the six cases, the CMO keeps
                            // its earlier result and the date filter lets it through.
                            default:
                                break;
                        }
                    }
                }

                //
                // If BConditionsMet, add it to the m_filteredCmos collection
                //
                if (bConditionsMet)
                {
                    this.m_filteredCmos.Add(iCmo);
                }
            }
        }

        /// <summary>
        /// Answers a help request on the form by calling Framework.ShowHelp with a null argument.
        /// </summary>
        private void ApplyFilters_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            HotfixExtension.Framework.ShowHelp(null);
        }
    }
}
