using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Interfaces;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser;
using Obrotro.CMI.PSE.Core.CommonUI.Dialogs;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Core.Classes;
using System.ComponentModel;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    /// <summary>
    /// ShortcutPresentationPage - lets the user choose a PN folder & choose/view the icon.
    /// </summary>
    [SuppressUTOnClass(UTTypes.Navigation | UTTypes.L10N, "TODO: Fix?")]
    public partial class ShortcutPresentationPage : ValidatingPageBase
    {
        /// <summary>
        /// The UIController.
        /// </summary>
        private UIController uiController;

        /// <summary>
        /// Returns ShortcutPresentationPage.Id.
        /// </summary>
        public static string Id
        {
            get { return "ShortcutPresentation"; }
        }

        /*
         *  This flag is present to circumvent instances where a user has specified a task that
         *  uses the default icon {ICA, Streamed}, selected a shortcut, and then selected an alternate icon.
         *  Without it, the alternate icon would be overwritten on Enter/Refresh GUI events
         *  as the Wizard AppType checks assume that icon is still default.
         *  
         *  If removed, one must consider the Enter/Refresh GUI SyncData/FromDBModel procedure, and wizardAppType
         *  functions in AppDataModel, in relation to the potential of changing others AppTypes icon when
         *  changing the selected AppType's icon.
         *  
         *  This happens because the DataModel only has one icon property, so there could be an icon conflict, if this
         *  was changed.
         * */
        private Boolean m_usingDefaultApp = true;  

        /// <summary>
        /// Standard constructor, initializes privates.
        /// </summary>
        public ShortcutPresentationPage()
            : base(Id)
        {
            InitializeComponent();
            // The page icon is set in code after InitializeComponent; ShowIcon later replaces it
            // with the application's icon.
            u_icon.Image = ResIcon.GetCachedImage(global::Obrotro.CMI.PSE.Core.Resources.IconId.Application, global::Obrotro.CMI.PSE.Core.Resources.IconType.Page, global::Obrotro.CMI.PSE.Core.Resources.IconColorDepth.Bit32);
            // The client is limited to 256 characters (null port) per MSDN.
            this.pnFolderTextBox.MaxLength = AppCmo.MaxClientApplicationFolderLength;
            this.startMenuFolderTextBox.MaxLength = AppCmo.MaxStartMenuFolderLength;

            // The controller must exist before InitializeController runs below, because
            // uiController is null until then.
            CreateUIController();
            
            // Set up the page UIController
            uiController.InitializeController();
        }

        /// <summary>
        /// Id of our parent.
        /// </summary>
        public override string DynamicParentId
        {
            // The page nests under the basic category page in the editor tree.
            get { return BasicCategoryPage.Id; }
        }

        /// <summary>
        /// Check the validity of the page's contents just prior to syncing data.
        /// </summary>
        /// <returns>True if page can safely sync data.</returns>
        protected override Boolean PostSyncValidate()
        {
            /* bug 45071 no error checking here,
             * call the generic ValidatePathname function
             */
            if (!String.IsNullOrEmpty(this.pnFolderTextBox.Text))
            {
                // Bug110877
                this.pnFolderTextBox.Text = this.pnFolderTextBox.Text.Replace("\"", "");
                // Dirty data is synced before the check, so the model holds the quote-free text
                // even when the check then fails.
                Bindings.SyncOnlyDirtyData(Sync.FromControl);
                if (!Services.File.IsValidPathName(this.pnFolderTextBox.Text))
                {
                    Services.Message.ShowError(this, Services.ResString.Get(PSESubsystem.CMI, "$ErrorNameBadChars", Services.File.InvalidPathNameChars));
                    this.pnFolderTextBox.Focus();
                    return false;
                }
            }

            /* bug 45071 no error checking here,
             * call the generic ValidatePathname function
             */
            if (!String.IsNullOrEmpty(this.startMenuFolderTextBox.Text))
            {
                // Bug110877
                this.startMenuFolderTextBox.Text = this.startMenuFolderTextBox.Text.Replace("\"", "");
                Bindings.SyncOnlyDirtyData(Sync.FromControl);
                // The start-menu folder is checked only while add to start menu is ticked;
                // otherwise any text passes. The client folder is checked first, so its error is
                // the one shown when both are bad.
                if (this.addtoStartMenuCB.Checked && !Services.File.IsValidPathName(this.startMenuFolderTextBox.Text))
                {
                    Services.Message.ShowError(this, Services.ResString.Get(PSESubsystem.CMI, "$ErrorNameBadChars", Services.File.InvalidPathNameChars));
                    this.startMenuFolderTextBox.Focus();
                    return false;
                }
            }

            return base.PostSyncValidate();
        }

        /// <summary>
        /// Unhook us from the IconChanged event, so we don't keep the page around when we are no longer displayed.
        /// </summary>
        protected override void PageLeft()
        {
            // This undoes the subscription made on every PageActivate. A new delegate for the same
            // target and method compares equal, so it removes the handler that was added.
            AppDataModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.IconChangedHandler);
        }

        /// <summary>
        /// Get the LastValidationState.
        /// </summary>
        public override ValidationState LastValidationState
        {
            get
            {
                // We are not valid until we are done retrieving icons.
                if (this.AppDataModel.GettingIcon)
                {
                    // While an icon is being fetched the page is invalid, whatever the base
                    // validation says.
                    return Core.Interfaces.ValidationState.Invalid;
                }
                return base.LastValidationState;
            }
        }

        /// <summary>
        /// PageActivate override called when a page is activated and receives user focus.
        /// Adjust the icon used by the DataModel if still using the default via the current AppType.
        /// </summary>
        /// <param name="navigation">The returning or advancing state of the Navigation.</param>
        public override void PageActivate(EditorNavigation navigation)
        {
            // Only update default icon if still using the default.
            if (this.m_usingDefaultApp)
            {
                // The default icon for the app type is applied only until the user picks one in
                // BrowseIcons.
                this.AppDataModel.UpdateIcon();
            }
            // Hook up the IconChanged delegate.
            this.AppDataModel.PropertyChanged += new PropertyChangedEventHandler(IconChangedHandler);
            // Called directly so the current icon state shows at once; the handler only reacts to
            // later changes.
            IconChanged();
            base.PageActivate(navigation);
        }
        #region UIController/Bindings Creation
        /// <summary>
        /// Create the UIController.
        /// </summary>
        private void CreateUIController()
        { 
            // The start-menu checkbox drives its dependent controls: the Programs checkbox, the
            // folder label and the folder text box.
            uiController = new UIController();
            //Adding AddToStartMenu Contols and Method delegates
            uiController.Add(addtoStartMenuCB, EnableChildrenWhen.CheckedOrEmpty)
                .Add(placeUnderProgramsCB)
                .Add(startMenuFolderLbl)
                .Add(startMenuFolderTextBox);
        }

        /// <summary>
        /// Create the DSBs
        /// </summary>
        /// <returns>DSB binding the page members to the DataModel.</returns>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));
            // The first arguments are AppDataModel property names given as strings and must match
            // them exactly.
            bindings.Add("PNFolder", this.pnFolderTextBox, "Text");
            //Adding AddToStartMenu Control and Delegates to DataSourceBindings
            bindings.Add("AddToStartMenu", this.addtoStartMenuCB, true, false);
            bindings.Add("PlaceUnderProgramsFolder", this.placeUnderProgramsCB, true, false);
            bindings.Add("StartMenuFolder", this.startMenuFolderTextBox, "Text");
            bindings.Add("AddToClientDesktop", this.addToClientDesktopCB, true, false);
            return bindings;
        }
        #endregion

        #region Icon Handling
        /// <summary>
        /// Queued delegate - notify the page/wizard that data on our page may have changed.
        /// </summary>
        private delegate void IconChangedDelegate();

        /// <summary>
        /// Handle the PropertyChanged event
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args, the Icon property must change.</param>
        private void IconChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property changes are ignored.
            if (e.PropertyName == "Icon")
            {
                // BeginInvoke queues IconChanged on the control's UI thread whatever thread raises
                // the event; it throws if the control's handle has not been created yet.
                this.BeginInvoke(new IconChangedDelegate(IconChanged));
            }
        }

        /// <summary>
        /// Handler for IconChanged.
        /// </summary>
        private void IconChanged()
        {
            // If still getting the icon, don't show anything; the page stays invalid until the icon is retrieved.
            if (this.AppDataModel.GettingIcon)
            {
                // A wait cursor shows while the page stays invalid. OnValidChanged makes the
                // editor read LastValidationState again.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                OnValidChanged();
                return;
            }

            // Once the icon is available the cursor is reset and the icon is shown before validity
            // is raised again.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            ShowIcon();
            OnValidChanged();
        }
        #endregion

        /// <summary>
        /// Change icon button clicked, call BrowseIcons with an IconBrowser for an application.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void changeIconButton_Click(object sender, EventArgs e)
        {
            BrowseIcons(new IconBrowser(true));
        }

        /// <summary>
        /// Routine to browse different icon providers.
        /// </summary>
        /// <param name="browser">Provider of icons.</param>
        public void BrowseIcons(IIconBrowser browser)
        {
            if (browser == null)
            {
                throw new ArgumentNullException("browser");
            }

            AppDataModel appDataModel = this.AppDataModel;
            bool isStreamed = appDataModel.IsStreamed;
            // A RemotePC app type counts as embedded and gets the server-based icon provider
            // below.
            bool isEmbedded = appDataModel.AppTypes.Contains(AppProtocolTypes.RemotePC);

            // Set up the FileIconProvider
            browser.AddIconProvider(new FileIconProvider(appDataModel.Farm.Extension), !isStreamed && !isEmbedded);

            // Set up the ImaIconProvider with the servers specified.
            if (isEmbedded)
            {
                // The names come from the current server bindings; with no bindings the provider
                // gets an empty list.
                List<String> serverNames = new List<String>();
                foreach (AppServerBinding binding in appDataModel.ServerBindings)
                {
                    serverNames.Add(binding.ServerName);
                }
                browser.AddIconProvider(new ImaIconProvider(appDataModel.Farm, new ReadOnlyCollection<String>(serverNames), Services.File.GetExecutable(appDataModel.CommandLine)), !isStreamed);
            }

            // Set up the streamed package icon provider
            if (isStreamed)
            {
                // A FileNotFoundException or MissingMethodException is shown as a library load
                // error and the browser still opens with the other providers; any other exception
                // is rethrown.
                try
                {
                    browser.AddIconProvider(new RadePackageIconProvider(appDataModel.StreamedPackageAddress, appDataModel.StreamedPackageApplication), true);
                }
                catch (Exception exception)
                {
                    // Allow FileNotFoundException and MissingMethodException because the required library may not be installed
                    if (exception is System.IO.FileNotFoundException || exception is System.MissingMethodException)
                    {
                        Services.Exception.DisplayExceptionError(this, exception, Services.ResString.Get(PSESubsystem.ALL, "$ErrorLoadLibrary"), Services.ResString.Get(PSESubsystem.ALL, "$ErrorLoadLibraryTitle"));
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            // Show the browser.
            if (browser.Display(this) == DialogResult.OK)
            {
                // If they picked something, update the icon and display it.
                appDataModel.CtxIcon = browser.SelectedIcon;
                ShowIcon();
                // Clearing the flag stops later activations from overwriting the chosen icon with
                // the app type's default.
                m_usingDefaultApp = false;
                // The icon change has no control binding, so the page is marked dirty by hand.
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// Shows the icon of the app.
        /// </summary>
        private void ShowIcon()
        {
            // When ShowIconError reports a problem, the current image is left unchanged.
            if (!AppDataModel.ShowIconError(this))
            {
                this.u_icon.Image = ResIcon.GetUncachedImage(AppDataModel.CtxIcon);
            }
        }

        /// <summary>
        /// Private helper to prevent unnecessary casts.
        /// </summary>
        private AppDataModel AppDataModel
        {
            get { return (AppDataModel)DataModel; }
        }

        /// <summary>
        /// FocusFirst - Implemented here to allow the icons to be loaded.  This messes up the default focus.
        /// </summary>
        protected override void FocusFirst()
        {
            // Focus starts on the change-icon button instead of the default first control.
            this.changeIconButton.Focus();
        }
    }
}
