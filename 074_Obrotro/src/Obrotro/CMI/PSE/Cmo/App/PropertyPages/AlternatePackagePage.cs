/*
 * Shows the streamed package address read-only and edits a list of alternate packages for a
 * streamed application. CreateBindings binds the address and turns each AlternatePackage in the
 * model into a list row with the type converter for AlternatePackage. PostSyncValidate converts
 * every row back and replaces AlternatePackages in the model, so between those two calls the list
 * view holds the working copy. Add and modify open a properties dialog together with the packages
 * other than the one being edited, gathered by GetOtherPackages. The UIController enables the
 * modify and remove buttons from the list selection and is refreshed on each selection change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;

using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CpsSdk.Common;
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
    /// Summary description for AlternatePackagePage.
    /// </summary>
    public class AlternatePackagePage : ValidatingPageBase
    {
        /// <summary>
        /// Built in CreateUIController; refreshed from the list's SelectedIndexChanged handler.
        /// </summary>
        private UIController uiController;
        private System.ComponentModel.IContainer components;
        private Label primaryLocationLbl;
        private TextBox primaryPackageLocationTB;
        private Label alternatePackageLbl;
        private ListView alternatePackagesList;
        private ColumnHeader ipRangeHeader;
        private ColumnHeader packageLocationHeader;
        private Button addPackageButton;
        private Button modifyPackageButton;
        private Button removePackageButton;
        private HelpLinkLabel moreLinkLbl;

        public static string Id { get { return "AlternatePackage"; } }

        public AlternatePackagePage() :
            base(Id)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Sorting can reorder rows, so handlers locate rows through SelectedIndices or by
            // reference, not by a stored position.
            ListViewColumnSorter.Attach(alternatePackagesList);
            
            //limit the primary package location textbox to the 259 chars in the db
            this.primaryPackageLocationTB.MaxLength = AppCmo.MaxPackageLocationLength;

            //Create a UIController that will process some of the requirements of the Hide behaviors 
            CreateUIController();

            //Invoke the UIController to initialize the controller
            uiController.InitializeController();
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            // The cast throws if the model is not an AppDataModel.
            AppDataModel appDataModel = (AppDataModel)dataModel;
            // The page is included only when streaming is supported on the model and the
            // application is streamed; both must hold.
            return LicensableFeature.ApplicationStreaming.IsSupportedOn((ISupportEditionChecks)dataModel) && appDataModel.IsStreamed;
        }

        public override string DynamicParentId
        {
            get
            {
                // With fewer than two app types, or a second type of Server, the page sits under
                // the advanced category; e.g. types [X, Server] give AdvancedCategoryPage, and [X,
                // Y] with Y not Server give AdvancedStreamingCategoryPage.
                if ((this.AppDataModel.AppTypes.Count < 2) || (this.AppDataModel.AppTypes[1] == AppProtocolTypes.Server))
	            {
                    return AdvancedCategoryPage.Id;
                }
                else
                {
                    return AdvancedStreamingCategoryPage.Id;
                }
            }
        }

        /// <summary>
        /// Creates the UIController that takes care of hide behaviors
        /// </summary>
        private void CreateUIController()
        {
            uiController = new UIController();

            // The modify and remove buttons follow the list's SelectedIndices through these
            // delegates and change only when Refresh runs.
            uiController.Add(this.alternatePackagesList, "SelectedIndices", UIController.Delegates.ListViewToEditButton)
                        .Add(this.modifyPackageButton);

            uiController.Add(this.alternatePackagesList, "SelectedIndices", UIController.Delegates.ListViewToRemoveButton)
                        .Add(this.removePackageButton);
            return;
        }

        protected override DataSourceBindings CreateBindings()
        {
            //Create DataBinder
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));

            // Binds the text box's Text to the model's address; the box is read-only, so the page
            // only displays this value.
            bindings.Add("StreamedPackageAddress", this.primaryPackageLocationTB, "Text");
           
            ListViewItem item;
            using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(alternatePackagesList))
            {
                foreach (AlternatePackage package in this.AppDataModel.AlternatePackages)
                {
                    // Each package becomes one row through the shared converter, the same one
                    // PostSyncValidate uses to read rows back.
                    item = (ListViewItem)converter.ConvertTo(package, typeof(ListViewItem));
                    alternatePackagesList.Items.Add(item);
                }
            }

            return bindings;
        }

        protected override bool PostSyncValidate()
        {
            // Every row is converted back in list order; nothing else is checked here before the
            // model list is replaced.
            List<AlternatePackage> testPackages = new List<AlternatePackage>();
            foreach (ListViewItem item in alternatePackagesList.Items)
            {
                testPackages.Add((AlternatePackage)converter.ConvertFrom(item));
            }

            this.AppDataModel.AlternatePackages = new ReadOnlyCollection<AlternatePackage>(testPackages);
            return base.PostSyncValidate();
        }

        private void addPackageButton_Click(object sender, System.EventArgs e)
        {
            AlternatePackagePropertiesDialog dialog = new AlternatePackagePropertiesDialog();
            
            //find out all the ipranges currently in use by the other packages
            //we'll send these down to check overlapping subnet ranges
            ReadOnlyCollection<AlternatePackage> otherPackages = GetOtherPackages(null);

            // After OK the added row is converted from this same instance, not read back from the
            // dialog.
            AlternatePackage package = new AlternatePackage();
            dialog.Package = package;

            // The other packages go to the dialog so a new range can be checked against the ranges
            // already listed.
            dialog.AddOtherPackages(otherPackages);

            DialogResult result = dialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                ListViewItem item = (ListViewItem)converter.ConvertTo(package, typeof(ListViewItem));

                this.alternatePackagesList.Items.Add(item);
                this.IsDirty = true;
            }
        }

        private void modifyPackageButton_Click(object sender, System.EventArgs e)
        {
            AlternatePackagePropertiesDialog dialog = new AlternatePackagePropertiesDialog();

            // Assumes a selected row, which the UIController ensures by enabling the button only
            // when there is one; the index is taken before the dialog opens and reused afterwards.
            int index = this.alternatePackagesList.SelectedIndices[0];
            ListViewItem item = this.alternatePackagesList.Items[index];

            //find out all the ipranges currently in use by the other packages
            //we'll send these down to check overlapping subnet ranges
            ReadOnlyCollection<AlternatePackage> otherPackages = GetOtherPackages(item);

            AlternatePackage package = (AlternatePackage)converter.ConvertFrom(item);

            dialog.Package = package;
            dialog.AddOtherPackages(otherPackages);
            DialogResult result = dialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                ListViewItem newItem = (ListViewItem)converter.ConvertTo(package, typeof(ListViewItem));

                // On cancel this line is never reached, so the row stays as it was; on OK the row
                // at the same index is replaced and reselected, which fires SelectedIndexChanged
                // and refreshes the buttons.
                this.alternatePackagesList.Items[index] = newItem;
                newItem.Selected = true;
                this.IsDirty = true;

            }
        }

        private void removePackageButton_Click(object sender, System.EventArgs e)
        {
            using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(alternatePackagesList))
            {
                // Removing from the highest selected index down keeps the remaining lower indices
                // valid while rows are deleted.
                for (int i = this.alternatePackagesList.SelectedIndices.Count - 1; i >= 0; i--)
                {
                    this.alternatePackagesList.Items.RemoveAt(this.alternatePackagesList.SelectedIndices[i]);
                }
            }
            this.IsDirty = true;
        }

        private void alternatePackagesList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.uiController.Refresh();
            return;
        }

        /// <summary>
        /// Casting through object lets DataModel be converted to AppDataModel; a different model
        /// type throws.
        /// </summary>
        private AppDataModel AppDataModel { get { return (AppDataModel)(object)this.DataModel; } }

        private ReadOnlyCollection<AlternatePackage> GetOtherPackages(ListViewItem skip)
        {
            List<AlternatePackage> ip = new List<AlternatePackage>();
            
            foreach(ListViewItem item in alternatePackagesList.Items)
            {
                // Rows are compared by reference, so only the exact skipped row is left out, even
                // if another row holds equal values; a null skip leaves none out.
                if ((object)item != (object)skip)
                {
                    AlternatePackage package = (AlternatePackage)converter.ConvertFrom(item);
                    ip.Add(package);
                }
            }
            return new ReadOnlyCollection<AlternatePackage>(ip);
        }

        protected override void FocusFirst()
        {
            addPackageButton.Focus();
        }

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
        /// Also makes the address box read-only and wires the selection and click handlers used
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlternatePackagePage));
            this.primaryLocationLbl = new System.Windows.Forms.Label();
            this.primaryPackageLocationTB = new System.Windows.Forms.TextBox();
            this.alternatePackageLbl = new System.Windows.Forms.Label();
            this.alternatePackagesList = new System.Windows.Forms.ListView();
            this.ipRangeHeader = new System.Windows.Forms.ColumnHeader();
            this.packageLocationHeader = new System.Windows.Forms.ColumnHeader();
            this.addPackageButton = new System.Windows.Forms.Button();
            this.modifyPackageButton = new System.Windows.Forms.Button();
            this.removePackageButton = new System.Windows.Forms.Button();
            this.moreLinkLbl = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // primaryLocationLbl
            // 
            resources.ApplyResources(this.primaryLocationLbl, "primaryLocationLbl");
            this.primaryLocationLbl.Name = "primaryLocationLbl";
            // 
            // primaryPackageLocationTB
            // 
            resources.ApplyResources(this.primaryPackageLocationTB, "primaryPackageLocationTB");
            this.primaryPackageLocationTB.Name = "primaryPackageLocationTB";
            this.primaryPackageLocationTB.ReadOnly = true;
            // 
            // alternatePackageLbl
            // 
            resources.ApplyResources(this.alternatePackageLbl, "alternatePackageLbl");
            this.alternatePackageLbl.Name = "alternatePackageLbl";
            // 
            // alternatePackagesList
            // 
            resources.ApplyResources(this.alternatePackagesList, "alternatePackagesList");
            this.alternatePackagesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ipRangeHeader,
            this.packageLocationHeader});
            this.alternatePackagesList.FullRowSelect = true;
            this.alternatePackagesList.HideSelection = false;
            this.alternatePackagesList.Name = "alternatePackagesList";
            this.alternatePackagesList.UseCompatibleStateImageBehavior = false;
            this.alternatePackagesList.View = System.Windows.Forms.View.Details;
            this.alternatePackagesList.SelectedIndexChanged += new System.EventHandler(this.alternatePackagesList_SelectedIndexChanged);
            // 
            // ipRangeHeader
            // 
            resources.ApplyResources(this.ipRangeHeader, "ipRangeHeader");
            // 
            // packageLocationHeader
            // 
            resources.ApplyResources(this.packageLocationHeader, "packageLocationHeader");
            // 
            // addPackageButton
            // 
            resources.ApplyResources(this.addPackageButton, "addPackageButton");
            this.addPackageButton.Name = "addPackageButton";
            this.addPackageButton.UseVisualStyleBackColor = true;
            this.addPackageButton.Click += new System.EventHandler(this.addPackageButton_Click);
            // 
            // modifyPackageButton
            // 
            resources.ApplyResources(this.modifyPackageButton, "modifyPackageButton");
            this.modifyPackageButton.Name = "modifyPackageButton";
            this.modifyPackageButton.UseVisualStyleBackColor = true;
            this.modifyPackageButton.Click += new System.EventHandler(this.modifyPackageButton_Click);
            // 
            // removePackageButton
            // 
            resources.ApplyResources(this.removePackageButton, "removePackageButton");
            this.removePackageButton.Name = "removePackageButton";
            this.removePackageButton.UseVisualStyleBackColor = true;
            this.removePackageButton.Click += new System.EventHandler(this.removePackageButton_Click);
            // 
            // moreLinkLbl
            // 
            resources.ApplyResources(this.moreLinkLbl, "moreLinkLbl");
            this.moreLinkLbl.Name = "moreLinkLbl";
            this.moreLinkLbl.TabStop = true;
            this.moreLinkLbl.UseCompatibleTextRendering = true;
            // 
            // AlternatePackagePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.moreLinkLbl);
            this.Controls.Add(this.removePackageButton);
            this.Controls.Add(this.modifyPackageButton);
            this.Controls.Add(this.addPackageButton);
            this.Controls.Add(this.alternatePackagesList);
            this.Controls.Add(this.alternatePackageLbl);
            this.Controls.Add(this.primaryPackageLocationTB);
            this.Controls.Add(this.primaryLocationLbl);
            this.Name = "AlternatePackagePage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// One converter, shared by all instances, is used by CreateBindings, PostSyncValidate, the
        /// dialog handlers and GetOtherPackages for both directions of the row and package
        /// conversion.
        /// </summary>
        private static TypeConverter converter = TypeDescriptor.GetConverter(typeof(AlternatePackage));
    }
}
