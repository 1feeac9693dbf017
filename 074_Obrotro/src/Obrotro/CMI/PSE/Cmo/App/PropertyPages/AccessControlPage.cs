/*
 * Edits whether Msam connections are allowed, whether they must match a list of farm and filter
 * pairs, and whether all other connections are allowed, all stored on the AppDataModel.
 * CreateBindings binds the check boxes and radio buttons to model properties and fills the list
 * view by splitting each stored "farm:filter" string at its first colon, and PostSyncValidate
 * joins the rows back and writes them to MsamFilters. A UIController built in the constructor
 * enables dependent controls from the check box, radio button and list selection. ValidateFilter
 * reads the live controls and is shared by LastValidationState and LastErrorMessage, so the page
 * reports failure while filtering is chosen with an empty list. Add and edit go through a dialog,
 * reject duplicate pairs and record accepted values as recent entries in the model.
 */
using System;
using System.ComponentModel;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;
using Obrotro.CMI.PSE.Core.ServiceManager;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.Dialog;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    /// <summary>
    /// Summary description for AccessControlPage.
    /// </summary>
    public class AccessControlPage : ValidatingPageBase
    {
        /// <summary>
        /// Built in CreateUIController and refreshed on every list selection change, so the edit
        /// and remove buttons follow the current selection.
        /// </summary>
        private UIController uiController;
        private System.ComponentModel.IContainer components;
        private CheckBox allowMsamConnectionsCB;
        private RadioButton anyConnectionRB;
        private RadioButton meetsFiltersRB;
        private ListView filterListView;
        private ColumnHeader farmNameHeader;
        private ColumnHeader filterHeader;
        private Button addFilterButton;
        private Button editFilterButton;
        private Button removeFilterButton;
        private CheckBox allowAllOtherCB;
        private Label accessControlFiltersLbl;
        /// <summary>
        /// Filled in InitializeComponent with the four error text and title entries, which are the
        /// only keys this page reads.
        /// </summary>
        private StringDictionary strings;
        private HelpLinkLabel moreLinkLbl;

        public static string Id { get { return "AccessControl"; } }

        public AccessControlPage() :
            base(Id)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Sorting can reorder rows at any time, so every handler below finds a row through
            // SelectedIndices or a scan of Items, never a stored position.
            ListViewColumnSorter.Attach(filterListView);

            //Create a UIController that will process some of the requirements of the Hide behaviors 
            CreateUIController();

            //Invoke the UIController to initialize the controller
            uiController.InitializeController();

            // Allow the accessControlFiltersLbl to reflect the enabled state of allowMsamConnectionsCB and meetsFiltersRB.
            allowMsamConnectionsCB.CheckedChanged += new EventHandler(this.updateAccessControlFiltersLabel);
            // Both handlers are needed because the label depends on two controls, and a change to
            // either one must recompute it.
            this.meetsFiltersRB.CheckedChanged += new EventHandler(this.updateAccessControlFiltersLabel);
           
        }

        /// <summary>
        /// The page is offered only when the model supports the connection access control feature;
        /// a model that does not implement ISupportEditionChecks makes the cast throw.
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            return LicensableFeature.ConnectionAccessControl.IsSupportedOn((ISupportEditionChecks)dataModel);
        }

        /// <summary>
        /// Places this page under the advanced category page.
        /// </summary>
        public override string DynamicParentId
        {
            get { return AdvancedCategoryPage.Id; }
        }

        /// <summary>
        /// Creates the UIController that takes care of hide behaviors
        /// </summary>
        private void CreateUIController()
        {
            uiController = new UIController();

            // While the check box is cleared both radio buttons are disabled.
            uiController.Add(this.allowMsamConnectionsCB, EnableChildrenWhen.ParentIsChecked)
                        .Add(this.anyConnectionRB)
                        .Add(this.meetsFiltersRB);

            // The list and the Add button are enabled only while the filter radio button is
            // checked; Edit and Remove are driven by the selection rules below.
            uiController.Add(this.meetsFiltersRB, EnableChildrenWhen.ParentIsChecked)
                        .Add(this.filterListView)
                        .Add(this.addFilterButton);

            // The edit and remove buttons are derived from the list's SelectedIndices through the
            // given delegates, so their state only updates when Refresh runs.
            uiController.Add(this.filterListView, "SelectedIndices", UIController.Delegates.ListViewToEditButton)
                        .Add(this.editFilterButton);

            uiController.Add(this.filterListView, "SelectedIndices", UIController.Delegates.ListViewToRemoveButton)
                        .Add(this.removeFilterButton);
            return;
        }

        protected override DataSourceBindings CreateBindings()
        {
            //Create DataBinder
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));

            bindings.Add("AllowMsamConnections", allowMsamConnectionsCB, true, false);
            // Both radio buttons share the single FilterMsamConnections property, one standing for
            // each of its two values.
            bindings.Add("FilterMsamConnections", new RadioButton[] { this.anyConnectionRB, this.meetsFiltersRB}, false, true);
            bindings.Add("AllowNonMsamConnections", this.allowAllOtherCB, true, false);

            using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(this.filterListView))
            {
                foreach (string fullFilter in this.AppDataModel.MsamFilters)
                {
                    // A count of 2 splits only at the first colon, so "farmA:x:y" gives farm
                    // "farmA" and filter "x:y", which PostSyncValidate joins back to the same
                    // string.
                    string[] entries = fullFilter.Split(new char[] { ':' }, 2);
                    ListViewItem item = new ListViewItem(entries);
                    this.filterListView.Items.Add(item);

                }
            }
            return bindings;
        }

        /// <summary>
        /// Shows 'Failed' when there are issues, this makes sure the error message is correct.
        /// </summary>
        public override ValidationState LastValidationState
        {
            get
            {
                // Uses the live controls rather than the model, so the failure shows as soon as
                // the user empties the list or picks filtering.
                if (!ValidateFilter())
                {
                    return ValidationState.Failed;
                }

                return base.LastValidationState;
            }
        }

        /// <summary>
        /// Returns a valid message if the page isn't correct.
        /// </summary>
        public override string LastErrorMessage
        {
            get
            {
                if (!ValidateFilter())
                {
                    return this.strings["ErrorMSAMFilterListEmptyText"];
                }
                return base.LastErrorMessage;
            }
        }
        

        /// <returns>true if the CurrentState is valid (if msam is enabled and filtering, there are filters)</returns>
        private bool ValidateFilter()
        {
            // Invalid only when the check box and the filter radio button are both checked and the
            // list is empty; with the check box cleared, an empty list is accepted.
            return !this.allowMsamConnectionsCB.Checked || !this.meetsFiltersRB.Checked ||
                    (this.filterListView.Items.Count != 0);
        }

        /// <summary>
        /// Validation before finish properties
        /// </summary>
        protected override bool PostSyncValidate()
        {
            //save the msam filters
            List<string> filtersToStore = new List<string>();
            // Each row is stored as farm, a colon and filter, the form CreateBindings splits again
            // on load.
            foreach (ListViewItem item in this.filterListView.Items)
            {
                filtersToStore.Add(item.Text + ':' + item.SubItems[1].Text);
            }

            // This check reads the synced model values, not the controls.
            if (this.AppDataModel.AllowMsamConnections)
            {
                if (this.AppDataModel.FilterMsamConnections && filtersToStore.Count == 0)
                {
                    Services.Message.ShowError(this, this.strings["ErrorMSAMFilterListEmptyText"], this.strings["ErrorMSAMFilterListEmptyTitle"]);
                    // Returning here leaves MsamFilters at its previous value, because the
                    // assignment below is skipped.
                    return false;
                }
            }
            this.AppDataModel.MsamFilters = new ReadOnlyCollection<string>(filtersToStore);

            // validation for displaying dialog box to confirm security
            if (!this.AppDataModel.SkipXmlTrustWarningDialog)
            {
                // The warning is shown when any restriction is in effect: other connections
                // disallowed, Msam connections disallowed, or Msam connections filtered.
                if (!this.AppDataModel.AllowNonMsamConnections || !this.AppDataModel.AllowMsamConnections || this.AppDataModel.FilterMsamConnections)
                {
                    XmlTrustWarningDialog dialog = new XmlTrustWarningDialog();
                    // DontShow is stored only on OK; cancelling does not stop the save, which
                    // still returns the base result.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this.AppDataModel.SkipXmlTrustWarningDialog = dialog.DontShow;
                    }
                }
            }

            return base.PostSyncValidate();
        }

        private void updateAccessControlFiltersLabel(object sender, EventArgs e)
        {
            // The label is enabled only when Msam connections are allowed and filtering is chosen.
            bool isEnabled = allowMsamConnectionsCB.Checked && meetsFiltersRB.Checked;
            this.accessControlFiltersLbl.Enabled = isEnabled;
        }

        private void addFilterButton_Click(object sender, System.EventArgs e)
        {
            AccessGatewayFilterDialog dialog = new AccessGatewayFilterDialog(this.AppDataModel);
            DialogResult result = dialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                string farm = dialog.AccessGatewayFarm;
                string filter = dialog.AccessGatewayFilter;

                // An index of -1 matches no row, so every existing row is compared; on a duplicate
                // the error is already shown and nothing is added.
                if (!CheckForDuplicateFilter(farm, filter, -1))
                {
                    // Recorded only after the duplicate check passes.
                    this.RememberAccessGatewayFarmAndFilter(farm, filter);

                    string[] entries = new string[] { farm, filter };

                    ListViewItem item = new ListViewItem(entries);
                    this.filterListView.Items.Add(item);

                    // Select the new item
                    if (this.filterListView.SelectedIndices.Count == 0)
                    {
                        // When nothing is selected the first row is selected, which after sorting
                        // may not be the row just added.
                        this.filterListView.Items[0].Selected = true;
                    }

                    // Adding can turn an empty list into a non-empty one, which changes the result
                    // of ValidateFilter.
                    this.OnValidChanged();
                    this.IsDirty = true;
                }
            }
        }

        private void editFilterButton_Click(object sender, System.EventArgs e)
        {
            // Assumes a selected row; the edit button is only enabled through the UIController
            // when there is a selection.
            int index = this.filterListView.SelectedIndices[0];
            ListViewItem item = this.filterListView.Items[index];

            AccessGatewayFilterDialog dialog = new AccessGatewayFilterDialog(this.AppDataModel);
            dialog.AccessGatewayFarm = item.Text;
            dialog.AccessGatewayFilter = item.SubItems[1].Text;
            DialogResult result = dialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                string farm = dialog.AccessGatewayFarm;
                string filter = dialog.AccessGatewayFilter;

                // Passing the edited row's index lets an unchanged pair match itself without being
                // reported as a duplicate.
                if (!CheckForDuplicateFilter(farm, filter, index))
                {
                    this.RememberAccessGatewayFarmAndFilter(farm, filter);

                    item.Text = farm;
                    item.SubItems[1].Text = filter;
                    this.IsDirty = true;

                }
            }
        }

        private void removeFilterButton_Click(object sender, System.EventArgs e)
        {
            using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(this.filterListView))
            {
                // Removing from the highest selected index down keeps the lower indices still to
                // be removed valid, e.g. with rows 1 and 3 selected, row 3 goes first and row 1 is
                // still at 1.
                for (int i = this.filterListView.SelectedIndices.Count - 1; i >= 0; i--)
                {
                    this.filterListView.Items.RemoveAt(this.filterListView.SelectedIndices[i]);
                }
            }

            // Removal can empty the list, which can turn the page invalid.
            this.OnValidChanged();
            this.IsDirty = true;
        }

        private void filterListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.uiController.Refresh();
            return;
        }

        /// <summary>
        /// Wired in InitializeComponent to the check box and both radio buttons, so any change to
        /// them re-runs validation.
        /// </summary>
        private void uiValidationRequired(object sender, System.EventArgs e)
        {
            this.OnValidChanged();
        }

        private void filterListView_EnabledChanged(object sender, System.EventArgs e)
        {
            // Hides the selection highlight while the list is disabled and shows it again when
            // enabled.
            this.filterListView.HideSelection = !this.filterListView.Enabled;
            return;
        }

        protected override void FocusFirst()
        {
            allowMsamConnectionsCB.Focus();
        }

        /// <summary>
        /// Validates that the filter isn't already present
        /// </summary>
        /// <param name="farm">FarmURL of the filter</param>
        /// <param name="filter">Filter specification for the filter</param>
        /// <param name="ignoredIndex">Exception: User unchnaged the filter and is editing</param>
        /// <returns>True: Found Error</returns>
        private bool CheckForDuplicateFilter(string farm, string filter, int ignoredIndex)
        {
            int count = this.filterListView.Items.Count;

            for (int i = 0; i < count; i++)
            {
                // Allow an exception when the filter is being edited, and remains unchanged
                if (i == ignoredIndex)
                {
                    continue;
                }

                ListViewItem item = this.filterListView.Items[i];
                // The comparison is exact and case-sensitive, so "Farm" and "farm" with the same
                // filter are not duplicates.
                if (item.Text == farm && item.SubItems[1].Text == filter)
                {
                    // The error is shown here, so callers only skip the add or edit on true.
                    Services.Message.ShowError(this, this.strings["ErrorMSAMFilterExistsText"], this.strings["ErrorMSAMFilterExistsTitle"]);
                    return true;
                }
            }

            return false;
        }

        private void RememberAccessGatewayFarmAndFilter(string farm, string filter)
        {
            // Both lists get the new value at the front, keeping the most recent farm and filter
            // first and at matching positions; no earlier copy is removed.
            this.AppDataModel.PastAccessGatewayFarms.Insert(0, farm);
            this.AppDataModel.PastAccessGatewayFilters.Insert(0, filter);
        }

        /// <summary>
        /// The cast through object lets DataModel be converted to AppDataModel whatever its
        /// declared type; a different model type throws.
        /// </summary>
        private AppDataModel AppDataModel { get { return (AppDataModel)(object)DataModel; } }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Also loads the error strings from resources and wires the validation, selection and
        /// click handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccessControlPage));
            this.allowMsamConnectionsCB = new System.Windows.Forms.CheckBox();
            this.anyConnectionRB = new System.Windows.Forms.RadioButton();
            this.meetsFiltersRB = new System.Windows.Forms.RadioButton();
            this.filterListView = new System.Windows.Forms.ListView();
            this.farmNameHeader = new System.Windows.Forms.ColumnHeader();
            this.filterHeader = new System.Windows.Forms.ColumnHeader();
            this.addFilterButton = new System.Windows.Forms.Button();
            this.editFilterButton = new System.Windows.Forms.Button();
            this.removeFilterButton = new System.Windows.Forms.Button();
            this.allowAllOtherCB = new System.Windows.Forms.CheckBox();
            this.accessControlFiltersLbl = new System.Windows.Forms.Label();
            this.moreLinkLbl = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            this.strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // allowMsamConnectionsCB
            // 
            resources.ApplyResources(this.allowMsamConnectionsCB, "allowMsamConnectionsCB");
            this.allowMsamConnectionsCB.Name = "allowMsamConnectionsCB";
            this.allowMsamConnectionsCB.UseVisualStyleBackColor = true;
            this.allowMsamConnectionsCB.CheckedChanged += new System.EventHandler(this.uiValidationRequired);
            // 
            // anyConnectionRB
            // 
            resources.ApplyResources(this.anyConnectionRB, "anyConnectionRB");
            this.anyConnectionRB.Name = "anyConnectionRB";
            this.anyConnectionRB.TabStop = true;
            this.anyConnectionRB.UseVisualStyleBackColor = true;
            this.anyConnectionRB.CheckedChanged += new System.EventHandler(this.uiValidationRequired);
            // 
            // meetsFiltersRB
            // 
            resources.ApplyResources(this.meetsFiltersRB, "meetsFiltersRB");
            this.meetsFiltersRB.Name = "meetsFiltersRB";
            this.meetsFiltersRB.TabStop = true;
            this.meetsFiltersRB.UseVisualStyleBackColor = true;
            this.meetsFiltersRB.CheckedChanged += new System.EventHandler(this.uiValidationRequired);
            // 
            // filterListView
            // 
            resources.ApplyResources(this.filterListView, "filterListView");
            this.filterListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.farmNameHeader,
            this.filterHeader});
            this.filterListView.FullRowSelect = true;
            this.filterListView.HideSelection = false;
            this.filterListView.Name = "filterListView";
            this.filterListView.UseCompatibleStateImageBehavior = false;
            this.filterListView.View = System.Windows.Forms.View.Details;
            this.filterListView.SelectedIndexChanged += new System.EventHandler(this.filterListView_SelectedIndexChanged);
            this.filterListView.EnabledChanged += new System.EventHandler(this.filterListView_EnabledChanged);
            // 
            // farmNameHeader
            // 
            resources.ApplyResources(this.farmNameHeader, "farmNameHeader");
            // 
            // filterHeader
            // 
            resources.ApplyResources(this.filterHeader, "filterHeader");
            // 
            // addFilterButton
            // 
            resources.ApplyResources(this.addFilterButton, "addFilterButton");
            this.addFilterButton.Name = "addFilterButton";
            this.addFilterButton.UseVisualStyleBackColor = true;
            this.addFilterButton.Click += new System.EventHandler(this.addFilterButton_Click);
            // 
            // editFilterButton
            // 
            resources.ApplyResources(this.editFilterButton, "editFilterButton");
            this.editFilterButton.Name = "editFilterButton";
            this.editFilterButton.UseVisualStyleBackColor = true;
            this.editFilterButton.Click += new System.EventHandler(this.editFilterButton_Click);
            // 
            // removeFilterButton
            // 
            resources.ApplyResources(this.removeFilterButton, "removeFilterButton");
            this.removeFilterButton.Name = "removeFilterButton";
            this.removeFilterButton.UseVisualStyleBackColor = true;
            this.removeFilterButton.Click += new System.EventHandler(this.removeFilterButton_Click);
            // 
            // allowAllOtherCB
            // 
            resources.ApplyResources(this.allowAllOtherCB, "allowAllOtherCB");
            this.allowAllOtherCB.Name = "allowAllOtherCB";
            this.allowAllOtherCB.UseVisualStyleBackColor = true;
            // 
            // accessControlFiltersLbl
            // 
            resources.ApplyResources(this.accessControlFiltersLbl, "accessControlFiltersLbl");
            this.accessControlFiltersLbl.Name = "accessControlFiltersLbl";
            // 
            // moreLinkLbl
            // 
            resources.ApplyResources(this.moreLinkLbl, "moreLinkLbl");
            this.moreLinkLbl.Name = "moreLinkLbl";
            this.moreLinkLbl.TabStop = true;
            this.moreLinkLbl.UseCompatibleTextRendering = true;
            // 
            // strings
            // 
            this.strings["ErrorMSAMFilterExistsText"] = resources.GetString("ErrorMSAMFilterExistsText");
            this.strings["ErrorMSAMFilterExistsTitle"] = resources.GetString("ErrorMSAMFilterExistsTitle");
            this.strings["ErrorMSAMFilterListEmptyText"] = resources.GetString("ErrorMSAMFilterListEmptyText");
            this.strings["ErrorMSAMFilterListEmptyTitle"] = resources.GetString("ErrorMSAMFilterListEmptyTitle");
            // 
            // AccessControlPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.removeFilterButton);
            this.Controls.Add(this.filterListView);
            this.Controls.Add(this.editFilterButton);
            this.Controls.Add(this.addFilterButton);
            this.Controls.Add(this.moreLinkLbl);
            this.Controls.Add(this.accessControlFiltersLbl);
            this.Controls.Add(this.allowAllOtherCB);
            this.Controls.Add(this.meetsFiltersRB);
            this.Controls.Add(this.anyConnectionRB);
            this.Controls.Add(this.allowMsamConnectionsCB);
            this.Name = "AccessControlPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
