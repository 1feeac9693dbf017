/*
 * Edits an application's display name, browser name, description and enabled/hidden flags through
 * bindings to an AppDataModel. The constructor sets the text limits after InitializeComponent,
 * then builds and initializes the UI controller that ties the hide checkbox to the disable
 * checkbox. PostSyncValidate checks the model in a fixed order and stops at the first failure.
 */
using System.Windows.Forms;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Classes.Binding;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public partial class NamePropertyPage : ValidatingPageBase
    {
        private UIController uiController;

        static public new string Id { get { return "NameProperty"; } }

        public NamePropertyPage()
            : base(NamePropertyPage.Id)
        {
            InitializeComponent();

            // Replaces the designer's MaxByteLength of 0, limiting the browser name to 38 bytes.
            this.applicationNameTextBox.MaxByteLength = 38;
            this.displayNameTextBox.MaxByteLength = 256;    // if you change this, also change it in NameWizardPage
            this.descriptionTextBox.MaxLength = AppCmo.MaxDescriptionLength;

            CreateUIController();

            this.uiController.InitializeController();
        }

        #region Overrides
        public override string DynamicParentId
        {
            get { return BasicCategoryPage.Id; }
        }
        #endregion

        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindingCollection = new DataSourceBindings(typeof(AppDataModel));

            Obrotro.CMI.PSE.Core.Interfaces.IBinding binding;

            binding = bindingCollection.Add("AppName", this.displayNameTextBox, "Text");
            binding.SyncFlag = Obrotro.CMI.PSE.Core.Interfaces.AutoSync.Never;
            binding = bindingCollection.Add("BrowserName", this.applicationNameTextBox, "Text");
            binding.SyncFlag = Obrotro.CMI.PSE.Core.Interfaces.AutoSync.Never;

            bindingCollection.Add("Enabled", this.disableAppCB, false, true);
            bindingCollection.Add("HideWhenDisabled", this.hideDisabledAppCB, true, false);
            bindingCollection.Add("Description", this.descriptionTextBox, "Text");

            return bindingCollection;
        }

        private void CreateUIController()
        {
            this.uiController = new UIController();
            // hideDisabledAppCB is chained onto disableAppCB with the CheckBoxChecked rule, so its
            // enabled state follows that checkbox.
            this.uiController.Add(this.disableAppCB, EnableChildrenWhen.CheckBoxChecked)
                .Add(this.hideDisabledAppCB);
        }

        /// <summary>
        /// Checks run in this order: display name validity, browser name validity, then the
        /// uniqueness of each. The first failing check focuses its text box and returns false, so
        /// base validation runs only when all four pass. A uniqueness failure also shows an error
        /// message from the Cmo resources; a validity failure only moves focus.
        /// </summary>
        protected override bool PostSyncValidate()
        {
            if (!this.AppDataModel.IsAppNameValid)
            {
                this.displayNameTextBox.Focus();
                return false;
            }

            if (!this.AppDataModel.IsBrowserNameValid)
            {
                this.applicationNameTextBox.Focus();
                return false;
            }

            if (!this.AppDataModel.IsAppNameUnique)
            {
                Services.Message.ShowError(this,
                    PSESubsystem.Cmo,
                    "$AppNameMustBeUniqueText",
                    "$AppNameMustBeUniqueTitle");

                this.displayNameTextBox.Focus();
                return false;
            }

            if (!this.AppDataModel.IsBrowserNameUnique)
            {
                Services.Message.ShowError(this,
                    PSESubsystem.Cmo,
                    "$BrowserNameMustBeUniqueText",
                    "$AppNameMustBeUniqueTitle");

                this.applicationNameTextBox.Focus();
                return false;
            }      

            return base.PostSyncValidate();
        }

        /// <summary>Gets the App data model</summary>
        private AppDataModel AppDataModel
        {
            // Casts DataModel; a model of any other type throws InvalidCastException.
            get { return (AppDataModel)DataModel; }
        }
}
}
