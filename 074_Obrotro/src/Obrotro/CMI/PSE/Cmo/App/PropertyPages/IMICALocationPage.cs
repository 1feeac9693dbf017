/*
 * Lets the user pick one application and package pair, filtered first by package group and then by
 * package, and saves the chosen ids and a job name into the application data model. On the first
 * activation the group combo is filled and its index is set to 0. That raises the group change
 * handler, which fills the package combo. Setting the package index raises the package change
 * handler, which fills the list view. The fields m_appId and m_packageId carry the current
 * selection across these refills so the matching row is selected again. PostSyncValidate copies
 * the selected row back into the model.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using Obrotro.WinFormsControls.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    /// <summary>
    /// Specifies the location of the integration server package to install.
    /// </summary>
    public class IMICALocationPage : ValidatingPageBase
    {
        /// <summary>
        /// Page identifier passed to the base constructor; other pages refer to this value.
        /// </summary>
        public static string Id { get { return "IMICALocation"; } }
        /// <summary>
        /// Guards the one-time combo population in PageActivate; it is cleared only after that
        /// population finishes without throwing, so a failed load is retried on the next
        /// activation.
        /// </summary>
        private bool firstActivation = true;
        /// <summary>
        /// Remembered selection: loaded from the model on each activation and updated when the user
        /// picks a row. GetListViewItem compares each new row against these ids to restore the
        /// selection after the list is rebuilt.
        /// </summary>
        private long m_appId;
        private long m_packageId;

        /// <summary>
        /// Initializes a new instance of the <see cref="IMICALocationPage"/> class.
        /// </summary>
        public IMICALocationPage()
            : base(Id)
        {
            InitializeComponent();

            ListViewColumnSorter.Attach(applicationListView);
        }

        #region BaseClass overrides
        /// <summary>
        /// Called to see if this page can include itself in the editor editor.
        /// </summary>
        /// <param name="dataModel">The data model instance containing the desired application's data.</param>
        /// <returns>True of the page is included in the editor</returns>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            // The cast throws InvalidCastException if the editor passes any model other than
            // AppDataModel.
            AppDataModel appDataModel = (AppDataModel)dataModel;
            // The page appears only when the installation manager feature is supported on the
            // model's edition and the app types include AppProtocolTypes.None.
            return (LicensableFeature.InstallationManager.IsSupportedOn((ISupportEditionChecks)dataModel)
                && appDataModel.AppTypes.Contains(AppProtocolTypes.None));
        }

        /// <summary>
        /// Gets the id of the page you want this page to dynamically parent.
        /// </summary>
        public override string DynamicParentId
        {
            get
            {
                // With zero or one app type the page sits under the basic category, otherwise
                // under the server access category.
                return (AppDataModel.AppTypes.Count < 2) ? BasicCategoryPage.Id : BasicServerAccessCategoryPage.Id;
            }
        }

        /// <summary>
        /// Initializes the controls displayed on this page based on the supplied data source.
        /// </summary>
        /// <param name="navigation">The state of the page navigation buttons when the page becomes active.</param>
        public override void PageActivate(EditorNavigation navigation)
        {
            // Initialize our controls the first time we have activated this page.
            //  Subsequent activations will show data edited since last activation.
            try
            {
                // Raised before anything is loaded so that listeners re-read LastValidationState,
                // which fails while no row is selected.
                this.OnValidChanged();

                // Reloaded on every activation, not only the first, so the selection restored
                // during later list rebuilds matches what the model holds now.
                m_appId = AppDataModel.IMAppId;
                m_packageId = AppDataModel.IMPackageId;

                if (firstActivation)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // First, the group dropdown
                    packageGroupCombo.Items.Clear();
                    // The first two entries have fixed positions that
                    // packageGroupCombo_SelectedIndexChanged depends on: index 0 means all
                    // packages and index 1 means the nameless group.
                    packageGroupCombo.Items.Add(new ImageComboItem(ResString.Get(PSESubsystem.IconManager, "$IMPackageGroups_All")));
                    packageGroupCombo.Items.Add(new ImageComboItem(
                        ResString.Get(PSESubsystem.IconManager, "$IMPackageGroups_None"), true));

                    IMPackageGroupCollection allGroups = AppDataModel.IMPackageGroups;
                    if (allGroups != null)
                    {
                        // Named groups therefore start at index 2, and the handler's default
                        // branch casts these items back to IMPackageGroup.
                        foreach(IMPackageGroup group in allGroups)
                        {
                            // don't include the nameless group here - we push that to the bottom
                            if (group.Name != null)
                            {
                                packageGroupCombo.Items.Add(group);
                            }
                        }
                    }

                    // The combo was just cleared, so its index moves from -1 to 0. That raises the
                    // group change handler, which cascades into filling the package combo and then
                    // the list view.
                    packageGroupCombo.SelectedIndex = 0;
                    Cursor.Current = Cursors.Default;

                    firstActivation = false;
                }
            }
            catch (System.Exception ex)
            {
                // Load errors are shown to the user with resource text instead of propagating;
                // base.PageActivate below still runs afterwards.
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(this, ex, ResString.Get(PSESubsystem.IconManager, "$ErrorReadingIMPackagesText"), ResString.Get(PSESubsystem.IconManager, "$ErrorReadingIMPackagesTitle"));
            }

            base.PageActivate(navigation);
        }

        /// <summary>
        /// Writes the selection to the model only when a row is selected; with no selection the
        /// model keeps its earlier ids and job name.
        /// </summary>
        protected override bool PostSyncValidate()
        {
            // save the package name
            if (applicationListView.SelectedIndices.Count > 0)
            {
                IMApp app = SelectedApp;
                AppDataModel.IMAppId = app.Id;

                IMPackage package = SelectedPackage;
                AppDataModel.IMPackageId = package.Id;

                // the job name is based on the package name, so we must set this now
                AppDataModel.IMScheduledJobName = ResString.Get(PSESubsystem.IconManager, "$IMJobNamePrefix", package.Name);
            }

            return base.PostSyncValidate();
        }

        public override ValidationState LastValidationState
        {
            get
            {
                // No selected row fails validation whatever the base state is, so the editor
                // cannot move past this page without a choice.
                if(applicationListView.SelectedIndices.Count == 0)
                {
                    return ValidationState.Failed;
                }

                return base.LastValidationState;
            }
        }

        #endregion

        #region UI Events
        /// <summary>
        /// Handles the SelectedIndexChanged event of the packageGroupCombo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void packageGroupCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int index = packageGroupCombo.SelectedIndex;

                // Maps the combo index to a package set: -1 (cleared) and 0 give every package, 1
                // gives the nameless group looked up by a null key, and 2 or more gives the
                // IMPackageGroup stored at that index.
                switch (index)
                {
                    case -1:
                    case 0:
                        // include all packages.
                        this.PopulatePackageCombo(AppDataModel.IMPackages);
                        break;
                    case 1:
                        // the nameless group
                        IMPackageGroup namelessGroup = AppDataModel.IMPackageGroups[null];
                        this.PopulatePackageCombo(namelessGroup.PackagesInGroup);
                        break;
                    default:
                        {
                            IMPackageGroup group = (IMPackageGroup)this.packageGroupCombo.Items[index];
                            this.PopulatePackageCombo(group.PackagesInGroup);
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(this, ex, ResString.Get(PSESubsystem.IconManager, "$ErrorReadingIMPackagesText"), ResString.Get(PSESubsystem.IconManager, "$ErrorReadingIMPackagesTitle"));
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the packageCombo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void packageCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int groupIndex = this.packageGroupCombo.SelectedIndex;
                int packageIndex = this.packageCombo.SelectedIndex;
                // Either combo is -1 while it is being cleared and refilled, so this handler does
                // nothing until both hold a value.
                if (groupIndex == -1 || packageIndex  == -1)
                {
                    return;
                }

                // Index 0 of the package combo is the "all packages" entry, so null here means no
                // single package is chosen.
                IMPackage package = (packageIndex == 0) ? null : (IMPackage)this.packageCombo.Items[packageIndex];

                IMAppCollection apps;
                IMPackageGroup group;
                // A chosen package sets both the group and the app set. Otherwise the group index
                // decides: 0 gives every app and no group filter, 1 gives the nameless group's
                // apps, and anything higher gives the stored group's apps.
                if (package != null)
                {
                    group = package.PackageGroup;
                    apps = package.AppsInPackage;
                }
                else if (groupIndex == 0)
                {
                    // all groups
                    group = null;
                    apps = this.AppDataModel.IMApps;
                }
                else if (groupIndex == 1)
                {
                    // the nameless group
                    group = this.AppDataModel.IMPackageGroups[null];
                    apps = group.AppsInGroup;
                }
                else
                {
                    group = (IMPackageGroup)this.packageGroupCombo.Items[groupIndex];
                    apps = group.AppsInGroup;
                }

                this.PopulateAppCombo(package, group, apps);
            }
            catch (System.Exception ex)
            {
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(this, ex, ResString.Get(PSESubsystem.IconManager, "$ErrorReadingIMPackagesText"), ResString.Get(PSESubsystem.IconManager, "$ErrorReadingIMPackagesTitle"));
            }
        }

        private void applicationListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the selection is cleared. The ids are updated only while a
            // row is selected, so clearing the list during a rebuild keeps the last choice for
            // reselection.
            if (applicationListView.SelectedItems.Count > 0)
            {
                m_appId = SelectedApp.Id;
                m_packageId = SelectedPackage.Id;
            }
            // Selection changes can flip LastValidationState, so listeners are told to re-check
            // it.
            OnValidChanged();
        }
        #endregion

        #region Private Helpers
        /// <summary>
        /// Populates the package combo.
        /// </summary>
        /// <param name="packages">The packages.</param>
        private void PopulatePackageCombo(IMPackageCollection packages)
        {
            // Index 0 is always the "all packages" entry; a null collection leaves it as the only
            // item.
            this.packageCombo.Items.Clear();
            packageCombo.Items.Add(new ImageComboItem(ResString.Get(PSESubsystem.IconManager, "$IMPackages_All"), true));

            if (packages != null)
            {
                foreach (IMPackage package in packages)
                {
                    this.packageCombo.Items.Add(package);
                }
            }

            // After the clear the index moves from -1 to 0, which raises
            // packageCombo_SelectedIndexChanged and rebuilds the list view.
            packageCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Populates the app combo.
        /// </summary>
        private void PopulateAppCombo(IMPackage package, IMPackageGroup group, IMAppCollection apps)
        {
            using (ListViewUpdateHelper listViewUpdateHelper = ListViewUpdateHelper.CreateInstance(this.applicationListView))
            {
                this.applicationListView.Items.Clear();

                if (apps != null)
                {
                    foreach (IMApp app in apps)
                    {
                        // With a package chosen, each app gets one row for that package. Otherwise
                        // each app gets one row per package it belongs to, limited to the given
                        // group when group is not null. For example, an app in three packages with
                        // no group filter produces three rows.
                        if (package != null)
                        {
                            // just list the one package
                            this.applicationListView.Items.Add(this.GetListViewItem(app, package));
                        }
                        else
                        {
                            // list all packages the app is in
                            foreach (IMPackage iPkg in app.Packages)
                            {
                                if (group == null || iPkg.PackageGroup.Id == group.Id)
                                {
                                    this.applicationListView.Items.Add(this.GetListViewItem(app, iPkg));
                                }
                            }
                        }
                    }
                }
            }

            // This counts rows rather than distinct apps, so it can exceed the total when apps
            // appear in several packages.
            int cAppsShown = applicationListView.Items.Count;
            int cAppsTotal = AppDataModel.IMApps == null ? 0 : AppDataModel.IMApps.Count;
            string resfileName;

            // Chooses singular or plural wording for each count. For example, 3 shown out of 1
            // total selects Multi_Single, and 0 shown counts as multiple.
            if (cAppsShown == 1 && cAppsTotal == 1)
            {
                resfileName = "$IMAppCount_Single_Single";
            }
            else if (cAppsShown == 1)
            {
                resfileName = "$IMAppCount_Single_Multi";
            }
            else if (cAppsTotal == 1)
            {
                resfileName = "$IMAppCount_Multi_Single";
            }
            else
            {
                resfileName = "$IMAppCount_Multi_Multi";
            }

            this.countLbl.UText = ResString.Get(PSESubsystem.IconManager, resfileName, cAppsShown, cAppsTotal);

            // Rebuilding the list can add or drop the selected row, so validity is re-checked.
            this.OnValidChanged();
        }

        /// <summary>
        /// Gets the list view item to represent an app's package in a given group.
        /// </summary>
        /// <param name="app">The IM app.</param>
        /// <param name="package">The IM package.</param>
        /// <returns>The list item</returns>
        private ListViewItem GetListViewItem(IMApp app, IMPackage package)
        {
            // Columns are name, executable path and package. The app is kept in the item's Tag and
            // the package in the third sub-item's Tag, which SelectedApp and SelectedPackage read
            // back.
            ListViewItem item = new ListViewItem(app.Name);
            item.Tag = app;
            item.SubItems.Add(app.ExePath);
            ListViewItem.ListViewSubItem pkgItem = new ListViewItem.ListViewSubItem(item, package.ToString());
            pkgItem.Tag = package;
            item.SubItems.Add(pkgItem);

            // Pre-selects the row whose app and package both match the remembered ids, so an
            // earlier choice survives filter changes.
            if (m_appId == app.Id && m_packageId == package.Id)
            {
                item.Selected = true;
            }

            return item;
        }

        /// <summary>
        /// Gets the app that is selected in the list view.
        /// </summary>
        private IMApp SelectedApp
        {
            get
            {
                // Returns null with no selection; PostSyncValidate and the list view handler check
                // the selection count before using this.
                if (applicationListView.SelectedIndices.Count < 1)
                {
                    return null;
                }

                ListViewItem item = applicationListView.SelectedItems[0];
                return (IMApp)item.Tag;
            }
        }

        /// <summary>
        /// Gets the package that is selected in the list view.
        /// </summary>
        private IMPackage SelectedPackage
        {
            get
            {
                if (applicationListView.SelectedIndices.Count < 1)
                {
                    return null;
                }

                ListViewItem item = applicationListView.SelectedItems[0];
                // Sub-item 0 is the item's own text and sub-item 1 is the executable path, so
                // index 2 is the package cell built in GetListViewItem.
                ListViewItem.ListViewSubItem packageItem = item.SubItems[2];

                return (IMPackage)packageItem.Tag;
            }
        }

        /// <summary>
        /// The AppDataModel object shortcut.
        /// </summary>
        private AppDataModel AppDataModel
        {
            get
            {
                return (AppDataModel)DataModel;
            }
        }

        #endregion

        #region non UI-initializer code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label packageGroupLbl;
        private System.Windows.Forms.Label packageLbl;
        private System.Windows.Forms.Label applicationLbl;
        private System.Windows.Forms.ListView applicationListView;
        private System.Windows.Forms.ColumnHeader nameHeader;
        private System.Windows.Forms.ColumnHeader executableHeader;
        private System.Windows.Forms.ColumnHeader packageHeader;
        private TLabel countLbl;
        private HelpLinkLabel imLocationDescriptionLbl;
        private Obrotro.CMI.PSE.CommonUI.Controls.ImageCombo packageGroupCombo;
        private Obrotro.CMI.PSE.CommonUI.Controls.ImageCombo packageCombo;

        #endregion

        #region UI-Initializer code

        /// <summary>
        /// Designer layout code. It also wires the three SelectedIndexChanged handlers that drive
        /// the combo and list view cascade.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IMICALocationPage));
            this.packageGroupLbl = new System.Windows.Forms.Label();
            this.packageLbl = new System.Windows.Forms.Label();
            this.applicationLbl = new System.Windows.Forms.Label();
            this.applicationListView = new System.Windows.Forms.ListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.executableHeader = new System.Windows.Forms.ColumnHeader();
            this.packageHeader = new System.Windows.Forms.ColumnHeader();
            this.countLbl = new TLabel();
            this.imLocationDescriptionLbl = new HelpLinkLabel(this.components);
            this.packageGroupCombo = new Obrotro.CMI.PSE.CommonUI.Controls.ImageCombo();
            this.packageCombo = new Obrotro.CMI.PSE.CommonUI.Controls.ImageCombo();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.packageGroupLbl, "packageGroupLbl");
            this.packageGroupLbl.Name = "packageGroupLbl";

            resources.ApplyResources(this.packageLbl, "packageLbl");
            this.packageLbl.Name = "packageLbl";

            resources.ApplyResources(this.applicationLbl, "applicationLbl");
            this.applicationLbl.Name = "applicationLbl";

            resources.ApplyResources(this.applicationListView, "applicationListView");
            this.applicationListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.nameHeader,
                this.executableHeader,
                this.packageHeader});
            this.applicationListView.FullRowSelect = true;
            this.applicationListView.HideSelection = false;
            this.applicationListView.Name = "applicationListView";
            this.applicationListView.UseCompatibleStateImageBehavior = false;
            this.applicationListView.View = System.Windows.Forms.View.Details;
            this.applicationListView.SelectedIndexChanged += new System.EventHandler(this.applicationListView_SelectedIndexChanged);

            resources.ApplyResources(this.nameHeader, "nameHeader");
            resources.ApplyResources(this.executableHeader, "executableHeader");
            resources.ApplyResources(this.packageHeader, "packageHeader");

            this.countLbl.AccessibleName = null;
            resources.ApplyResources(this.countLbl, "countLbl");
            this.countLbl.BackColor = System.Drawing.SystemColors.Control;
            this.countLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.countLbl.Name = "countLbl";
            this.countLbl.TruncatedToolTipText = null;
            this.countLbl.UnTruncatedToolTipText = null;

            resources.ApplyResources(this.imLocationDescriptionLbl, "imLocationDescriptionLbl");
            this.imLocationDescriptionLbl.Name = "imLocationDescriptionLbl";
            this.imLocationDescriptionLbl.TabStop = true;
            this.imLocationDescriptionLbl.UseCompatibleTextRendering = true;

            resources.ApplyResources(this.packageGroupCombo, "packageGroupCombo");
            this.packageGroupCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.packageGroupCombo.DropDownHeight = 200;
            this.packageGroupCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.packageGroupCombo.FormattingEnabled = true;
            this.packageGroupCombo.ImageList = null;
            this.packageGroupCombo.Name = "packageGroupCombo";
            this.packageGroupCombo.SelectedIndexChanged += new System.EventHandler(this.packageGroupCombo_SelectedIndexChanged);

            resources.ApplyResources(this.packageCombo, "packageCombo");
            this.packageCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.packageCombo.DropDownHeight = 200;
            this.packageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.packageCombo.FormattingEnabled = true;
            this.packageCombo.ImageList = null;
            this.packageCombo.Name = "packageCombo";
            this.packageCombo.SelectedIndexChanged += new System.EventHandler(this.packageCombo_SelectedIndexChanged);

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.packageCombo);
            this.Controls.Add(this.packageGroupCombo);
            this.Controls.Add(this.imLocationDescriptionLbl);
            this.Controls.Add(this.countLbl);
            this.Controls.Add(this.applicationListView);
            this.Controls.Add(this.applicationLbl);
            this.Controls.Add(this.packageLbl);
            this.Controls.Add(this.packageGroupLbl);
            resources.ApplyResources(this, "$this");
            this.Name = "IMICALocationPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
