/*
 * Lets the user enter or browse to a streamed package address, reads the applications inside that
 * package, and binds the address, the chosen application and its arguments to the AppDataModel. A
 * package is read in three places: the browse button, opening the application drop-down after the
 * address text changed, and PostSyncValidate when the bound address is dirty and not yet read. All
 * three fill packageApps and rebuild the combo so item indexes match list indexes. While a read
 * runs, readUnderway makes LastValidationState report Invalid, so navigation is blocked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.CmiLib;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public partial class StreamedLocationPage : ValidatingPageBase
    {
        /// <summary>
        /// Applications of the last read package, in the same order as the items in
        /// packageAppCombo; code indexes this list with the combo's SelectedIndex.
        /// </summary>
        private List<PackagedApp> packageApps;
        /// <summary>
        /// Address that packageApps was read from; set to null when the address text is edited, so
        /// any mismatch means the combo is stale.
        /// </summary>
        private string haveReadPackage;
        /// <summary>
        /// True only during a blocking package read.
        /// </summary>
        private bool readUnderway;
        /// <summary>
        /// Set by the drop-down handler so ReadPackageOnUIEvent reopens the list after refilling
        /// it.
        /// </summary>
        private bool openCombo;
        private IPopupHandler m_popupHandler;
        /// <summary>
        /// Kept from CreateBindings so PostSyncValidate can test whether the address was edited;
        /// PostSyncValidate needs CreateBindings to have run first.
        /// </summary>
        private IBinding addressChangeBinding;
        /// <summary>
        /// Arguments as of page activation or the last successful argument check; arguments are
        /// only revalidated when they differ from this.
        /// </summary>
        private string m_originalArgs = string.Empty;

        /// <summary>
        /// Returns the page id.
        /// </summary>
        public static string Id { get { return "StreamedLocation"; } }

        public StreamedLocationPage() : base(Id)
        {
            InitializeComponent();

            u_icon.Image = ResIcon.GetCachedImage(IconId.Info);

            argsTB.MaxLength = AppCmo.MaxPackageArgsLength;
            packageAddress.MaxLength = AppCmo.MaxPackageLocationLength;
            // This handler shows the messages raised by package reads and by the location and
            // argument checks.
            m_popupHandler = PopupHandlerFactory.CreateInstance(this, PSESubsystem.Main);
        }

        #region ValidatingPageBase overrides

        /// <summary>
        /// The cast assumes the model is an AppDataModel; the page appears only if streaming is
        /// licensed and the application is streamed.
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            AppDataModel appDataModel = (AppDataModel)dataModel;
            return 
                LicensableFeature.ApplicationStreaming.IsSupportedOn((ISupportEditionChecks)dataModel) && 
                appDataModel.IsStreamed;
        }

        public override string DynamicParentId
        {
            get
            {
                // For example, types with only one entry, or with HTTP as the second entry, place
                // the page under the basic category; any other second type places it under the
                // streaming category.
                if ( AppDataModel.AppTypes.Count < 2  
                    || AppDataModel.AppTypes[1] == Obrotro.CpsSdk.Common.AppProtocolTypes.HTTP)
                {
                    return BasicCategoryPage.Id;
                }

                return BasicStreamingCategoryPage.Id;
            }
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            // Snapshot taken before the base activation so later argument edits can be detected.
            m_originalArgs = AppDataModel.StreamedPackageArguments;
            base.PageActivate(navigation);
        }
        #endregion

        #region Accessors

        private AppDataModel AppDataModel { get { return (AppDataModel)DataModel; } }

        #endregion

        #region Overridable methods

        protected override bool PostSyncValidate()
        {
            // An empty address fails at once, without trying to read a package.
            if (string.IsNullOrEmpty(this.AppDataModel.StreamedPackageAddress))
            {
                return false;
            }

            // The reread is skipped when browse or the drop-down already read this same address.
            if (addressChangeBinding.IsDirty && haveReadPackage != AppDataModel.StreamedPackageAddress)
            {
                SetCursor(Cursors.WaitCursor);
                readUnderway = true;
                // Raising OnValidChanged on both sides of the read lets listeners see the Invalid
                // state during the read and the real state afterwards.
                OnValidChanged();
                ReadOnlyCollection<PackagedApp> readPackageApps = 
                    PackageReader.ReadPackagedApps(m_popupHandler, AppDataModel.StreamedPackageAddress);
                readUnderway = false;
                SetCursor(Cursors.Default);
                OnValidChanged();

                // A null result means the read failed; the address is selected so the user can
                // correct it.
                if (readPackageApps == null)
                {
                    packageAddress.Focus();
                    packageAddress.SelectAll();
                    return false;
                }

                haveReadPackage = AppDataModel.StreamedPackageAddress;
                packageApps = new List<PackagedApp>(readPackageApps);
                // With no icon to preserve, the previous combo text or else the first item becomes
                // the selection.
                PopulatePackageAppCombo(null);
            }

            if (IsDirty)
            {
                // The index is valid for packageApps because the combo was built from that list in
                // the same order.
                int selectedApp = packageAppCombo.SelectedIndex;
                if (selectedApp >= 0)
                {
                    CtxIcon icon = packageApps[selectedApp].CtxIcon;
                    if (icon != null)
                    {
                        AppDataModel.CtxIcon = icon;
                    }
                }
            }

            // The location check runs before the argument check, and either failure stops
            // validation.
            if (!AppDataModel.CheckLocationFta(this, m_popupHandler))
            {
                return false;
            }

            if (AppDataModel.StreamedPackageArguments != m_originalArgs)
            {
                if (!AppDataModel.ValidateFtaArgs(this, false))
                {
                    return false;
                }

                m_originalArgs = AppDataModel.StreamedPackageArguments;
            }

            return base.PostSyncValidate();
        }

        protected override DataSourceBindings CreateBindings()
        {
            IBinding binding;
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));

            binding = bindings.Add("StreamedPackageAddress", packageAddress, "Text");
            binding.Validate += Obrotro.CMI.PSE.Core.Classes.Validators.StringNotEmptyValidator.Validate;
            // The address reaches the model only on validate and save, which is why the drop-down
            // handlers read packageAddress.Text directly.
            binding.SyncFlag = AutoSync.OnValidate | AutoSync.OnSave;
            addressChangeBinding = binding;

            binding = bindings.Add("StreamedPackageApplication", packageAppCombo, "SelectedItem");
            binding.Parse += new ConvertEventHandler(StreamedPackageApplicationParse);
            binding.Validate += AppCmo.ValidateStreamedPackageApplication;

            bindings.Add("StreamedPackageArguments", argsTB, "Text");


            //We might need to initialize the drop-down as it won't raise DropDown event when we merely set SelectedIndex.
            if (this.AppDataModel.Icon != null
                && this.AppDataModel.StreamedPackageApplication != null)
            {
                // A missing package icon is filled from the model so the combo shows the stored
                // icon.
                if (this.AppDataModel.StreamedPackageApplication.CtxIcon == null)
                {
                    this.AppDataModel.StreamedPackageApplication.CtxIcon = this.AppDataModel.CtxIcon;
                }

                // A one-entry list shows the stored application without reading the package.
                packageApps = new List<PackagedApp>();
                packageApps.Add(this.AppDataModel.StreamedPackageApplication);
                PopulatePackageAppCombo(null);
            }

            return bindings;
        }
        #endregion

        private void StreamedPackageApplicationParse(object sender, ConvertEventArgs e)
        {
            // Converting to a string stores the application name; converting to PackagedApp looks
            // up the list by combo index, giving null when nothing is selected.
            if (e.DesiredType == typeof(string))
            {
                e.Value = ((PackagedApp)e.Value).Name;
            }
            else if (e.DesiredType == typeof(PackagedApp))
            {
                if (packageAppCombo.SelectedIndex >= 0)
                {
                    e.Value = packageApps[packageAppCombo.SelectedIndex];
                }
                else
                {
                    e.Value = null;
                }
            }
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            string package;

            // The first entry of the previous list is passed on so that an application with the
            // same name in the new package keeps its icon and becomes the selection.
            PackagedApp lastSelectedApp = null;
            if (packageApps != null && packageApps.Count > 0)
            {
                lastSelectedApp = packageApps[0];
            }

            SetCursor(Cursors.WaitCursor);
            readUnderway = true;
            OnValidChanged();
            // A null result, when browsing fails or is cancelled, leaves the page as it was.
            ReadOnlyCollection<PackagedApp> readPackageApps = PackageReader.BrowseForPackage(m_popupHandler, out package);
            readUnderway = false;
            SetCursor(Cursors.Default);
            OnValidChanged();

            if (readPackageApps != null)
            {
                // Setting Text fires packageAddress_TextChanged, which clears haveReadPackage, so
                // haveReadPackage must be assigned after it.
                packageAddress.Text = package;
                haveReadPackage = package;
                packageApps = new List<PackagedApp>(readPackageApps);
                PopulatePackageAppCombo(lastSelectedApp);
            }
        }

        private void PopulatePackageAppCombo(PackagedApp preserveIcon)
        {
            // A fresh image list is built each time; the image at index j belongs to item j.
            ImageList imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;

            string currentSelection = null;
            if (packageAppCombo.SelectedItem != null)
            {
                currentSelection = packageAppCombo.SelectedItem.ToString();
            }

            packageAppCombo.Items.Clear();
            packageAppCombo.ImageList = imageList;

            //Attempt to match app with same name as previously seleted app
            int preselectedAppIndex = -1;
            for (int j = 0; j < packageApps.Count; ++j)
            {
                // If several applications share the preserved name, the last one wins both the
                // icon and the selection.
                if (preserveIcon != null && preserveIcon.Name == packageApps[j].Name)
                {
                    packageApps[j].CtxIcon = preserveIcon.CtxIcon;
                    preselectedAppIndex = j;
                }

                imageList.Images.Add(ResIcon.GetUncachedImage(packageApps[j].CtxIcon));
                packageAppCombo.Items.Add(new ImageComboItem(packageApps[j].Name, j));
            }

            // Falls back to the name shown before the rebuild; again the last match wins.
            if (preselectedAppIndex < 0 && currentSelection != null)
            {
                for (int k = 0; k < packageApps.Count; ++k)
                {
                    if (currentSelection == packageApps[k].Name)
                    {
                        preselectedAppIndex = k;
                    }
                }
            }

            // With no match, the first application is selected.
            if (preselectedAppIndex < 0)
            {
                preselectedAppIndex = 0;
            }
            packageAppCombo.SelectedIndex = preselectedAppIndex;

            packageAppCombo.Enabled = true;
            applicationLbl.Enabled = true;
        }

        /// <summary>
        /// Sets the cursor for this page and its contained controls.
        /// </summary>
        private void SetCursor(Cursor cursor)
        {
            // Only the page and its direct child controls get the cursor.
            this.Cursor = cursor;
            foreach (Control ctrl in Controls)
            {
                ctrl.Cursor = cursor;
            }
        }

        /// <summary>
        /// Returns the current validation state.
        /// </summary>
        public override ValidationState LastValidationState
        {
            get
            {
                if (readUnderway)
                {
                    return ValidationState.Invalid; //when we read the package, don't allow navigation
                }
                else
                {
                    return base.LastValidationState;
                }
            }
        }

        private void packageAppCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Syncing on each change keeps StreamedPackageApplication current in the model.
            if (Bindings != null)
            {
                Bindings.SyncAllData(Sync.OnValidate);
            }
            // Changes made before the page is initialized do not mark it dirty.
            if (Initialized)
            {
                IsDirty = true;
            }
        }

        private void packageAppCombo_DropDown(object sender, System.EventArgs e)
        {
            if (haveReadPackage != packageAddress.Text)
            {
                //Address has changed -> update pkg app combo
                //Combo automatically closes drop-down when we call show message box
                //We do a bit of work to manage this, so re-open drop-down once data has been updated
                openCombo = true;
                // The read runs as a callback after the forced close, so no message box appears
                // over an open list.
                packageAppCombo.ForceCloseDropDown(new MethodInvoker(ReadPackageOnUIEvent));
            }
        }

        private void ReadPackageOnUIEvent()
        {
            // The flag is cleared before the read so a later read started from elsewhere does not
            // reopen the list.
            bool reopenDropDown = openCombo;
            openCombo = false;

            PackagedApp lastSelectedApp = null;
            if (packageApps != null && packageApps.Count > 0)
            {
                lastSelectedApp = packageApps[0];
            }

            SetCursor(Cursors.WaitCursor);
            readUnderway = true;
            OnValidChanged();
            // Uses the text box rather than the model, because the address binding has not synced
            // yet.
            ReadOnlyCollection<PackagedApp> readPackageApps = PackageReader.ReadPackagedApps(m_popupHandler, packageAddress.Text);
            readUnderway = false;
            SetCursor(Cursors.Default);
            OnValidChanged();

            if (readPackageApps != null)
            {
                haveReadPackage = packageAddress.Text;
                packageApps = new List<PackagedApp>(readPackageApps);
                PopulatePackageAppCombo(lastSelectedApp);
                if (reopenDropDown)
                {
                    // Reopened only after a successful read, so a failed read leaves the list
                    // closed.
                    packageAppCombo.ForceOpenDropDown();
                }
            }
        }

        private void packageAddress_TextChanged(object sender, System.EventArgs e)
        {
            // After initialization any edit invalidates the loaded applications; before it, the
            // combo keeps what CreateBindings put there.
            if (Initialized)
            {
                haveReadPackage = null;
                packageAppCombo.SelectedIndex = -1;
                packageAppCombo.Items.Clear();
            }
            //Only enabled empty if have valid address
            packageAppCombo.Enabled = packageAddress.Text.Length > 0;
            // The label follows the combo so both appear disabled together.
            applicationLbl.Enabled = packageAppCombo.Enabled;
        }

        protected override void FocusFirst()
        {
            // The address is the first field the user must fill in.
            packageAddress.Focus();
        }
    }
}
