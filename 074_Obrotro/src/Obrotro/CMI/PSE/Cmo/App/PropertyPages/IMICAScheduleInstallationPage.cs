/*
 * Edits the schedule settings for the chosen package's installation: job name, install now or
 * later, start date and time, and reboot options. Each control is tied to an AppDataModel property
 * through the bindings built in CreateBindings. A UIController enables the date and time controls
 * only while the "later" radio button is checked. On each activation the bindings first pull
 * values from the model, such as the job name the location page derives from the package, and then
 * push them back.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    /// <summary>
    /// Schedules the installation of the selected integration server package.
    /// </summary>
    public class IMICAScheduleInstallationPage : ValidatingPageBase
    {
        /// <summary>
        /// Page identifier passed to the base constructor.
        /// </summary>
        public static string Id { get { return "IMICAScheduleInstallation"; } }
        private UIController uiController;

        /// <summary>
        /// Constructs the schedule installation page.
        /// </summary>
        public IMICAScheduleInstallationPage()
            : base(Id)
        {
            InitializeComponent();
            
            // Disallow selection of a year earlier than current year, technically not a min time daterange setting.
            startDatePicker.MinDate = DateTime.Now;
            // Caps typed input at the app's maximum job name length, so the bound model property
            // never receives a longer name from this box.
            jobNameTextBox.MaxLength = AppCmo.MaxJobNameLength;
        
            // The controller must exist before InitializeController is called on it, hence this
            // order.
            CreateUIController();
            uiController.InitializeController();
        }

        #region Base Class Overrides

        /// <summary>
        /// Called to see if this page can include itself in the editor.
        /// </summary>
        /// <param name="dataModel">The application's data model.</param>
        public override bool CanIncludePage(Obrotro.CMI.PSE.Interfaces.IDataModel dataModel)
        {
            AppDataModel appmodel = (AppDataModel)dataModel;
            // Same conditions as the location page, plus at least one server binding on the model.
            bool retVal = ((Obrotro.CMI.PSE.Utils.LicensableFeature.InstallationManager.IsSupportedOn((Obrotro.CMI.PSE.Interfaces.ISupportEditionChecks)dataModel))
                && (appmodel.AppTypes.Contains(Obrotro.CpsSdk.Common.AppProtocolTypes.None))
                && (appmodel.ServerBindings.Count > 0));
            

            return retVal;
        }

        /// <summary>
        /// This finds the page to parent this property page.
        /// </summary>
        public override string DynamicParentId
        {
            get
            {
                return (AppDataModel.AppTypes.Count < 2) ? BasicCategoryPage.Id : BasicServerAccessCategoryPage.Id;
            }
        }

        #endregion

        #region Bindings

        /// <summary>UIController required method to divide UI element dependencies.</summary>
        private void CreateUIController()
        {
            uiController = new UIController();
            // scheduleLaterRB is the controlling element; the chained labels and pickers are
            // enabled only while it is checked.
            uiController.Add(scheduleLaterRB, EnableChildrenWhen.Checked)
                        .Add(startDateLbl)
                        .Add(startDatePicker)
                        .Add(startTimeLbl)
                        .Add(startTimePicker);
        }

        /// <summary>
        /// This overrides the bind controller base class requirement. 
        /// The Create bindings function returns control information to pair with DataModel properties.
        /// Note that a property can only be in one binding function.  Multiple use returns invalid results.
        /// </summary>
        /// <returns>DataSourceBindings</returns>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings dataBindings = new DataSourceBindings(typeof(AppDataModel));

            // The job name must not be empty. Its sync flag is FromSource, so the name written
            // into the model by the location page flows into the text box.
            Core.Interfaces.IBinding jobNameBinding = dataBindings.Add("IMScheduledJobName", jobNameTextBox, "Text");
            jobNameBinding.Validate += new EventHandler<ValidateEventArgs>(Core.Classes.Validators.StringNotEmptyValidator.Validate);
            jobNameBinding.SyncFlag = Core.Interfaces.AutoSync.FromSource;
            
            // The two radio buttons map to true for install now and false for install later.
            dataBindings.Add("IMScheduleNow", new RadioButton[] { scheduleNowRB, scheduleLaterRB }, new object[] { true, false });
            dataBindings.Add("IMScheduleLaterDateOnly", startDatePicker, "Value", DateTime.MinValue);
            dataBindings.Add("IMScheduleLaterTimeOnly", startTimePicker, "Value", DateTime.MinValue);

            // The check box maps to true when checked and false when cleared; the next line
            // follows the same pattern.
            dataBindings.Add("IMDelayRebootUntilEnd", delayRebootCB, true, false);
            dataBindings.Add("IMForceRebootAtEnd", forceRebootCB, true, false);
            
            return dataBindings;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called before this page is activated (made visible)
        /// </summary>
        /// <param name="navigation">The state of the page navigation buttons when the page becomes active.</param>
        public override void PageActivate(Obrotro.CMI.CmiInterface.EditorNavigation navigation)
        {
            // Pulls model values into the controls first so that edits made on other pages show
            // up, then pushes the controls back to the model with the Activate action.
            this.Bindings.SyncAllData(Core.Interfaces.Sync.SyncFromSource);
            this.Bindings.SyncAllData(Core.Interfaces.Sync.SyncToSource, Core.Interfaces.SyncAction.Activate);

            base.PageActivate(navigation);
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

        #endregion

        #region UI-Initializer code

        private IContainer components;
        private Label jobNameLbl;
        private TextBox jobNameTextBox;
        private GroupBox scheduleGroup;
        private DateTimePicker startTimePicker;
        private Label startTimeLbl;
        private DateTimePicker startDatePicker;
        private Label startDateLbl;
        private RadioButton scheduleLaterRB;
        private RadioButton scheduleNowRB;
        private GroupBox rebootGroup;
        private CheckBox forceRebootCB;
        private CheckBox delayRebootCB;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IMICAScheduleInstallationPage));
            this.jobNameLbl = new System.Windows.Forms.Label();
            this.jobNameTextBox = new System.Windows.Forms.TextBox();
            this.scheduleGroup = new System.Windows.Forms.GroupBox();
            this.startTimePicker = new System.Windows.Forms.DateTimePicker();
            this.startTimeLbl = new System.Windows.Forms.Label();
            this.startDatePicker = new System.Windows.Forms.DateTimePicker();
            this.startDateLbl = new System.Windows.Forms.Label();
            this.scheduleLaterRB = new System.Windows.Forms.RadioButton();
            this.scheduleNowRB = new System.Windows.Forms.RadioButton();
            this.rebootGroup = new System.Windows.Forms.GroupBox();
            this.forceRebootCB = new System.Windows.Forms.CheckBox();
            this.delayRebootCB = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.scheduleGroup.SuspendLayout();
            this.rebootGroup.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.jobNameLbl, "jobNameLbl");
            this.jobNameLbl.Name = "jobNameLbl";

            resources.ApplyResources(this.jobNameTextBox, "jobNameTextBox");
            this.jobNameTextBox.Name = "jobNameTextBox";

            resources.ApplyResources(this.scheduleGroup, "scheduleGroup");
            this.scheduleGroup.Controls.Add(this.startTimePicker);
            this.scheduleGroup.Controls.Add(this.startTimeLbl);
            this.scheduleGroup.Controls.Add(this.startDatePicker);
            this.scheduleGroup.Controls.Add(this.startDateLbl);
            this.scheduleGroup.Controls.Add(this.scheduleLaterRB);
            this.scheduleGroup.Controls.Add(this.scheduleNowRB);
            this.scheduleGroup.Name = "scheduleGroup";
            this.scheduleGroup.TabStop = false;

            resources.ApplyResources(this.startTimePicker, "startTimePicker");
            this.startTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.startTimePicker.Name = "startTimePicker";
            this.startTimePicker.ShowUpDown = true;

            resources.ApplyResources(this.startTimeLbl, "startTimeLbl");
            this.startTimeLbl.Name = "startTimeLbl";

            resources.ApplyResources(this.startDatePicker, "startDatePicker");
            this.startDatePicker.Name = "startDatePicker";

            resources.ApplyResources(this.startDateLbl, "startDateLbl");
            this.startDateLbl.Name = "startDateLbl";

            resources.ApplyResources(this.scheduleLaterRB, "scheduleLaterRB");
            this.scheduleLaterRB.Name = "scheduleLaterRB";
            this.scheduleLaterRB.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.scheduleNowRB, "scheduleNowRB");
            this.scheduleNowRB.Checked = true;
            this.scheduleNowRB.Name = "scheduleNowRB";
            this.scheduleNowRB.TabStop = true;
            this.scheduleNowRB.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.rebootGroup, "rebootGroup");
            this.rebootGroup.Controls.Add(this.forceRebootCB);
            this.rebootGroup.Controls.Add(this.delayRebootCB);
            this.rebootGroup.Name = "rebootGroup";
            this.rebootGroup.TabStop = false;

            resources.ApplyResources(this.forceRebootCB, "forceRebootCB");
            this.forceRebootCB.Name = "forceRebootCB";
            this.forceRebootCB.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.delayRebootCB, "delayRebootCB");
            this.delayRebootCB.Name = "delayRebootCB";
            this.delayRebootCB.UseVisualStyleBackColor = true;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.rebootGroup);
            this.Controls.Add(this.scheduleGroup);
            this.Controls.Add(this.jobNameTextBox);
            this.Controls.Add(this.jobNameLbl);
            this.Name = "IMICAScheduleInstallationPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.scheduleGroup.ResumeLayout(false);
            this.scheduleGroup.PerformLayout();
            this.rebootGroup.ResumeLayout(false);
            this.rebootGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
