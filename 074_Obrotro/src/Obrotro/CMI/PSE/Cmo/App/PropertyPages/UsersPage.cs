/*
 * Lets the user edit the users and groups an application is limited to, through one of two chooser
 * controls: an offline chooser when the model is offline and an online one otherwise. On each
 * activation PageActivate picks the chooser and gives it fresh object pickers built from the
 * model's farm and server bindings. When the choice changes, it commits the old chooser's list to
 * the model before showing the new chooser and loading it from the model. visibleChooser tracks
 * which chooser is shown; only that one is refreshed on model changes and committed in
 * PostSyncValidate. Edits in either chooser, or changes to the model's Users property, mark the
 * page dirty.
 */
using System;
using Obrotro.CMI.PSE.Cmo.App.UserControls;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using System.Collections.ObjectModel;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    /// <summary>	
    /// This property page lets users specify users and user groups which the application should be limited to
    /// </summary>
    public class UsersPage : ValidatingPageBase
    {
        private System.ComponentModel.IContainer components;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel moreLinkLbl;
        protected Obrotro.CMI.PSE.Cmo.App.UserControls.UserChooser userChooser;
        protected Obrotro.CMI.PSE.Cmo.App.UserControls.UserOfflineChooser userOfflineChooser;

        public static string Id
        {
            get
            {
                return "Users";
            }
        }
        public UsersPage()
            : base(Id)
        {
            InitializeComponent();


            // Both choosers start hidden, and PageActivate shows one of them.
            userChooser.Visible = false;
            userOfflineChooser.Visible = false;

            // Edits in either chooser go to the same handler.
            userChooser.UsersListChanged += new EventHandler(UsersListChanged);
            userOfflineChooser.UsersListChanged += new EventHandler(UsersListChanged);
        }

        public override string DynamicParentId
        {
            get
            {
                return BasicCategoryPage.Id;
            }
        }
        #region private IUserChooser visibleChooser
        /// <summary>
        /// Null until the first PageActivate, so model events and validation before then leave the
        /// choosers alone.
        /// </summary>
        private IUserChooser visibleChooser;
        #endregion

        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(AppDataModel));
            AppDataModel appModel = (AppDataModel)DataModel;
            // Subscribes to the model that is present when the bindings are created; both choosers
            // then add their own bindings to the same set.
            appModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnModelPropertyChanged);
            userChooser.CreateBindings(bindings, appModel);
            userOfflineChooser.CreateBindings(bindings, appModel);
            return bindings;
        }

        private void OnModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the Users property matters, and only once a chooser is showing; that chooser
            // reloads and the page becomes dirty.
            if ((e.PropertyName == "Users")  && visibleChooser != null)
            {
                visibleChooser.UpdateFromModel();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Creates and initializes the ObjectPickers this application will use for selecting users and user groups 
        /// </summary>
        private static CollectionOfIObjectPicker CreateObjectPickers(AppDataModel model)
        {
            CollectionOfIObjectPicker pickers = new CollectionOfIObjectPicker();
            ReadOnlyCollection<AppServerBinding> serverBindings = model.ServerBindings;
            IMAUserPicker userPicker;

            //create the prompter...
            if (serverBindings.Count == 0)
            {
                // With no server bindings, the user picker is built from the farm alone.
                userPicker = new IMAUserPicker(model.Farm);
            }
            else
            {
                // Otherwise the picker gets the bound servers' names in binding order; for
                // example, two bindings give a two-element array.
                string[] servers = new string[serverBindings.Count];
                for (int i = 0; i < serverBindings.Count; ++i)
                {
                    servers[i] = serverBindings[i].ServerName;
                }

                userPicker = new IMAUserPicker(model.Farm, servers);
            }

            userPicker.DisplayName = ServiceManager.Services.ResString.GetGlobal("$UserPicker_NtDomain");
            pickers.Add(userPicker);

            // A second, multi-select picker works on the farm's extension. The returned collection
            // holds the user picker first, then this one.
            LocalObjectPicker accountPicker = new LocalObjectPicker(model.Farm.Extension);
            accountPicker.MultiSelect = true;
            accountPicker.DisplayName = ServiceManager.Services.ResString.GetGlobal("$UserPicker_Microsoft");
            pickers.Add(accountPicker);

            return pickers;
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            AppDataModel model = (AppDataModel)DataModel;

            // Layout is suspended while one chooser is hidden and the other shown.
            this.SuspendLayout();
            
            IUserChooser newChooser;
            
            //if offline, we use userOfflineChooser
            if (model.IsOffline)
                newChooser = userOfflineChooser;
            else
                newChooser = userChooser;

            //now select the one to be visible...
            newChooser.SetObjectPickers(CreateObjectPickers(model));

            // Pickers are replaced on every activation, but the shown chooser is swapped and
            // reloaded only when the offline state selects a different one.
            if (!object.ReferenceEquals(visibleChooser,newChooser))
            {
                //first, hide the visible one...
                if (visibleChooser != null)
                {
                    // The outgoing chooser commits with its flag false, unlike the call in
                    // PostSyncValidate, and its result is ignored, so edits are carried over
                    // before it is hidden.
                    visibleChooser.CommitToModel(false);
                    visibleChooser.IsVisible = false;
                }
                //then display the newly chosen chooser...
                newChooser.IsVisible = true;
                newChooser.UpdateFromModel();
                visibleChooser = newChooser; 
            }

            this.ResumeLayout();

            base.PageActivate(navigation);
        }

        protected override bool PostSyncValidate()
        {
            // A failed commit from the shown chooser fails the page before base validation; with
            // no chooser shown, only the base checks run.
            if (visibleChooser != null && !visibleChooser.CommitToModel(true))
                return false;

            return base.PostSyncValidate();
        }

        private void UsersListChanged(object sender, EventArgs e)
        {
            // Raised by either chooser when the user edits its list.
            IsDirty = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsersPage));
            this.moreLinkLbl = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            this.userChooser = new Obrotro.CMI.PSE.Cmo.App.UserControls.UserChooser();
            this.userOfflineChooser = new Obrotro.CMI.PSE.Cmo.App.UserControls.UserOfflineChooser();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.moreLinkLbl, "moreLinkLbl");
            this.moreLinkLbl.Name = "moreLinkLbl";
            this.moreLinkLbl.TabStop = true;
            this.moreLinkLbl.TabIndex = 0;
            this.moreLinkLbl.UseCompatibleTextRendering = true;

            resources.ApplyResources(this.userChooser, "userChooser");
            this.userChooser.IsVisible = true;
            this.userChooser.Name = "userChooser";

            resources.ApplyResources(this.userOfflineChooser, "userOfflineChooser");
            this.userOfflineChooser.IsVisible = true;
            this.userOfflineChooser.Name = "userOfflineChooser";

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.userOfflineChooser);
            this.Controls.Add(this.userChooser);
            this.Controls.Add(this.moreLinkLbl);
            this.Name = "UsersPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
