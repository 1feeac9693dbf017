/*
 * Lets a farm-wide settings page edit reboot warnings and logon blocking, with each option group
 * under a check box that enables its own panel. Six controls are bound to FarmPropertyModel
 * properties, and the combos pass their SelectedIndex to the model, not a value. The reminder
 * combo's items are rebuilt from static shared arrays each time the first-message combo selection
 * changes. The constructor's order matters: InitializeComponent creates the controls and fills
 * u_strings, InitializeReminderValues then reads those strings, and only then is the UIController
 * wired to existing controls.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Interfaces;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    /// <summary>
    /// Summary description for RebootPage.
    /// </summary>
    [SuppressUTOnClass(UTTypes.Ui, "Uses strings common with read-only properties")]
    public class RebootPage : ValidatingPageBase
    {
        /// <summary>
        /// Dispose releases this container only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel u_disableLogonsPanel;
        private ComboBox u_disableLogonsCombo;
        private Label u_disableLogonsLbl;
        private TextBox u_messageTextFld;
        private Label u_reminderLbl;
        private Label u_stanadardMessageLbl;
        private GroupBox u_disableLogonsBox;
        private CheckBox u_disableLogonsCheck;
        private Label u_firstMessageLbl;
        private ComboBox u_reminderMessageCombo;
        private CheckBox u_sendMessageCheck;
        private ComboBox u_firstMessageCombo;
        private GroupBox u_messageOptionsBox;
        private Panel u_messageOptionsPnl;
        private Label label1;
        private TextBox u_addMessageFld;
        /// <summary>
        /// InitializeComponent fills this with the five reminder option labels from the page's
        /// resources, and InitializeReminderValues reads them by key.
        /// </summary>
        private StringDictionary u_strings;

        /// <summary>
        /// These arrays are static and shared by every page instance, with sizes 2, 3, 4 and 5.
        /// Each longer list repeats the shorter one and adds one more interval.
        /// </summary>
        private static readonly object[] s_5MinReminderValues = new object[2];
        private static readonly object[] s_10MinReminderValues = new object[3];
        private static readonly object[] s_15MinReminderValues = new object[4];
        private static readonly object[] s_maxMinReminderValues = new object[5];

        /// <summary>
        /// The fixed key passed to the base constructor to identify this page.
        /// </summary>
        public static string Id
        {
            get
            {
                return "PSE:FarmWide:RebootSettings";
            }
        }

        /// <summary>
        /// The RebootPropertyPage constructor
        /// </summary>
        public RebootPage() : base(RebootPage.Id)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //Initialize Reminder Values
            InitializeReminderValues();

            // This runs after InitializeComponent because it registers controls that must already
            // exist.
            InitializeUIController();

            // The standard warning text is read-only and comes from the resource string, not from
            // the model.
            this.u_messageTextFld.Text = ServiceManager.Services.ResString.Get(PSESubsystem.Cmo, "$RebootWarningMessage");
        }


        /// <summary>
        /// Pairs each check box with the panel it governs, so unchecking a box disables its whole
        /// group of options.
        /// </summary>
        private void InitializeUIController()
        {
            UIController uiController = new UIController();
            // Each check box enables its own panel only while it is checked.
            uiController.Add(this.u_sendMessageCheck, EnableChildrenWhen.Checked).Add(this.u_messageOptionsPnl);
            uiController.Add(this.u_disableLogonsCheck, EnableChildrenWhen.Checked).Add(this.u_disableLogonsPanel);
            // This is called once, after both pairs have been registered.
            uiController.InitializeController();
        }

        /// <summary>
        /// Can include page?
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            // A model of another type throws InvalidCastException, and a null model throws
            // NullReferenceException.
            FarmPropertyModel model = (FarmPropertyModel)dataModel;
            // The page is included only when the farm reports that its reboot settings can be
            // edited.
            return model.Farm.CanEditRebootSettings;
        }

        /// <summary>
        /// Method used to create the bindings. To be called by BindPageControls() method in object's base class
        /// </summary>
        /// <returns>Data binding object</returns>
        protected override DataSourceBindings CreateBindings()
        {
            // The bindings are typed to FarmPropertyModel, the same type that CanIncludePage casts
            // to.
            DataSourceBindings dataBindings = new DataSourceBindings(typeof(FarmPropertyModel));

            dataBindings.Add("SendRebootWarning", this.u_sendMessageCheck, "Checked");
            // The model receives the combo's SelectedIndex, not a minute count. Item order in each
            // combo must match the index meaning the model expects.
            dataBindings.Add("NumMinutesToSendMessageBeforeReboot", this.u_firstMessageCombo, "SelectedIndex");
            // The items of this combo are rebuilt whenever the first message selection changes, so
            // the valid index range depends on that combo.
            dataBindings.Add("ReminderRebootMessageIntervalInMinutes", this.u_reminderMessageCombo, "SelectedIndex");
            // The free text is kept separate from the read-only standard warning, and the field
            // accepts Return, so it can span several lines.
            dataBindings.Add("RebootAdditionalWarningText", this.u_addMessageFld, "Text");
            dataBindings.Add("DisableLogonsBeforeReboot", this.u_disableLogonsCheck, "Checked");
            // The designer gives this combo five items, so the bound index ranges from 0 to 4, or
            // is -1 when nothing is selected.
            dataBindings.Add("NumMinutesToDisableLogonsBeforeReboot", this.u_disableLogonsCombo, "SelectedIndex");

            return dataBindings;
        }


        /// <summary>
        /// InitializeComponent attaches this handler, and WinForms raises the event both for user
        /// picks and for a SelectedIndex set through binding, so the reminder list is rebuilt in
        /// either case.
        /// </summary>
        private void u_firstMessageCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateReminderInterval();
        }

        private void UpdateReminderInterval()
        {
            // The index is read before Clear, which drops the current selection.
            int index = u_reminderMessageCombo.SelectedIndex;
            // Clearing first keeps items from the previous range from staying in the list.
            u_reminderMessageCombo.Items.Clear();
            // First message index 0 gives 2 reminder choices, 1 gives 3 and 2 gives 4. Any other
            // index, including -1 when nothing is selected, gives all 5.
            switch(u_firstMessageCombo.SelectedIndex)
            {
                case 0:
                    // AddRange puts the shared array entries into the combo's own item list, so
                    // later clears do not empty the static arrays.
                    u_reminderMessageCombo.Items.AddRange(s_5MinReminderValues);
                    break;
                case 1:
                    u_reminderMessageCombo.Items.AddRange(s_10MinReminderValues);
                    break;
                case 2:
                    u_reminderMessageCombo.Items.AddRange(s_15MinReminderValues);
                    break;
                default:
                    // The first-message combo has five items, so this branch handles indexes 3 and
                    // 4 and also -1.
                    u_reminderMessageCombo.Items.AddRange(s_maxMinReminderValues);
                    break;
            }
            //Preserve the currently selected reminder interval. If the first message interval is higher than the reminder interval then
            //choose the highest interval
            if (index > u_reminderMessageCombo.Items.Count-1)
                index = u_reminderMessageCombo.Items.Count-1;
            // For example, if the reminder index was 4 and the first message index becomes 1, only
            // 3 items remain and the index is clamped to 2. A previous index of -1 stays -1,
            // leaving nothing selected.
            u_reminderMessageCombo.SelectedIndex = index;
        }

        //The reminder values we display on the UI are dependent on the first message interval.
        private void InitializeReminderValues()
        {
            // The arrays are filled once, by the first page constructed. u_strings must already be
            // loaded by InitializeComponent, and later pages reuse the first page's strings.
            if (s_5MinReminderValues[0] != null)
                return;

            // These labels come from the first page's u_strings and are shared by every later
            // page.
            s_5MinReminderValues[0] = u_strings["RebootOptionTimeOneMinute"];
            s_5MinReminderValues[1] = u_strings["RebootOptionTimeThreeMinute"];

            // Each longer list copies the shorter list's entries so that a given index means the
            // same interval in every list.
            s_10MinReminderValues[0] = s_5MinReminderValues[0];
            s_10MinReminderValues[1] = s_5MinReminderValues[1];
            s_10MinReminderValues[2] = u_strings["RebootOptionTimeFiveMinute"];

            s_15MinReminderValues[0] = s_10MinReminderValues[0];
            s_15MinReminderValues[1] = s_10MinReminderValues[1];
            s_15MinReminderValues[2] = s_10MinReminderValues[2];
            s_15MinReminderValues[3] = u_strings["RebootOptionTimeTenMinute"];

            // The full list has five entries, which matches the five items the designer puts in
            // the reminder combo.
            s_maxMinReminderValues[0] = s_15MinReminderValues[0];
            s_maxMinReminderValues[1] = s_15MinReminderValues[1];
            s_maxMinReminderValues[2] = s_15MinReminderValues[2];
            s_maxMinReminderValues[3] = s_15MinReminderValues[3];
            s_maxMinReminderValues[4] = u_strings["RebootOptionTimeFifteenMinute"];
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, not from a finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base class still runs its own cleanup when components is null.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The designer code sets both check boxes to Checked, gives each of the three combos five
        /// resource strings and loads the labels into u_strings. UpdateReminderInterval later
        /// replaces the reminder combo's initial items.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RebootPage));
            this.u_disableLogonsPanel = new Panel();
            this.u_disableLogonsCombo = new ComboBox();
            this.u_disableLogonsLbl = new Label();
            this.u_messageTextFld = new TextBox();
            this.u_reminderLbl = new Label();
            this.u_stanadardMessageLbl = new Label();
            this.u_disableLogonsBox = new GroupBox();
            this.u_disableLogonsCheck = new CheckBox();
            this.u_firstMessageLbl = new Label();
            this.u_reminderMessageCombo = new ComboBox();
            this.u_sendMessageCheck = new CheckBox();
            this.u_firstMessageCombo = new ComboBox();
            this.u_messageOptionsBox = new GroupBox();
            this.u_messageOptionsPnl = new Panel();
            this.label1 = new Label();
            this.u_addMessageFld = new TextBox();
            this.u_strings = new StringDictionary();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.u_disableLogonsPanel.SuspendLayout();
            this.u_disableLogonsBox.SuspendLayout();
            this.u_messageOptionsBox.SuspendLayout();
            this.u_messageOptionsPnl.SuspendLayout();
            this.SuspendLayout();
            //
            // u_disableLogonsPanel
            //
            resources.ApplyResources(this.u_disableLogonsPanel, "u_disableLogonsPanel");
            this.u_disableLogonsPanel.Controls.Add(this.u_disableLogonsCombo);
            this.u_disableLogonsPanel.Controls.Add(this.u_disableLogonsLbl);
            this.u_disableLogonsPanel.Name = "u_disableLogonsPanel";
            //
            // u_disableLogonsCombo
            //
            resources.ApplyResources(this.u_disableLogonsCombo, "u_disableLogonsCombo");
            this.u_disableLogonsCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.u_disableLogonsCombo.FormattingEnabled = true;
            this.u_disableLogonsCombo.Items.AddRange(new object[] {
                resources.GetString("u_disableLogonsCombo.Items"),
                resources.GetString("u_disableLogonsCombo.Items1"),
                resources.GetString("u_disableLogonsCombo.Items2"),
                resources.GetString("u_disableLogonsCombo.Items3"),
                resources.GetString("u_disableLogonsCombo.Items4")});
            this.u_disableLogonsCombo.Name = "u_disableLogonsCombo";
            //
            // u_disableLogonsLbl
            //
            resources.ApplyResources(this.u_disableLogonsLbl, "u_disableLogonsLbl");
            this.u_disableLogonsLbl.Name = "u_disableLogonsLbl";
            //
            // u_messageTextFld
            //
            resources.ApplyResources(this.u_messageTextFld, "u_messageTextFld");
            this.u_messageTextFld.Name = "u_messageTextFld";
            this.u_messageTextFld.ReadOnly = true;
            //
            // u_reminderLbl
            //
            resources.ApplyResources(this.u_reminderLbl, "u_reminderLbl");
            this.u_reminderLbl.Name = "u_reminderLbl";
            //
            // u_stanadardMessageLbl
            //
            resources.ApplyResources(this.u_stanadardMessageLbl, "u_stanadardMessageLbl");
            this.u_stanadardMessageLbl.Name = "u_stanadardMessageLbl";
            //
            // u_disableLogonsBox
            //
            resources.ApplyResources(this.u_disableLogonsBox, "u_disableLogonsBox");
            this.u_disableLogonsBox.Controls.Add(this.u_disableLogonsPanel);
            this.u_disableLogonsBox.Controls.Add(this.u_disableLogonsCheck);
            this.u_disableLogonsBox.Name = "u_disableLogonsBox";
            this.u_disableLogonsBox.TabStop = false;
            //
            // u_disableLogonsCheck
            //
            resources.ApplyResources(this.u_disableLogonsCheck, "u_disableLogonsCheck");
            this.u_disableLogonsCheck.Checked = true;
            this.u_disableLogonsCheck.CheckState = CheckState.Checked;
            this.u_disableLogonsCheck.Name = "u_disableLogonsCheck";
            this.u_disableLogonsCheck.UseVisualStyleBackColor = true;
            //
            // u_firstMessageLbl
            //
            resources.ApplyResources(this.u_firstMessageLbl, "u_firstMessageLbl");
            this.u_firstMessageLbl.Name = "u_firstMessageLbl";
            //
            // u_reminderMessageCombo
            //
            resources.ApplyResources(this.u_reminderMessageCombo, "u_reminderMessageCombo");
            this.u_reminderMessageCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.u_reminderMessageCombo.FormattingEnabled = true;
            this.u_reminderMessageCombo.Items.AddRange(new object[] {
                resources.GetString("u_reminderMessageCombo.Items"),
                resources.GetString("u_reminderMessageCombo.Items1"),
                resources.GetString("u_reminderMessageCombo.Items2"),
                resources.GetString("u_reminderMessageCombo.Items3"),
                resources.GetString("u_reminderMessageCombo.Items4")});
            this.u_reminderMessageCombo.Name = "u_reminderMessageCombo";
            //
            // u_sendMessageCheck
            //
            resources.ApplyResources(this.u_sendMessageCheck, "u_sendMessageCheck");
            this.u_sendMessageCheck.Checked = true;
            this.u_sendMessageCheck.CheckState = CheckState.Checked;
            this.u_sendMessageCheck.Name = "u_sendMessageCheck";
            this.u_sendMessageCheck.UseVisualStyleBackColor = true;
            //
            // u_firstMessageCombo
            //
            resources.ApplyResources(this.u_firstMessageCombo, "u_firstMessageCombo");
            this.u_firstMessageCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.u_firstMessageCombo.FormattingEnabled = true;
            this.u_firstMessageCombo.Items.AddRange(new object[] {
                resources.GetString("u_firstMessageCombo.Items"),
                resources.GetString("u_firstMessageCombo.Items1"),
                resources.GetString("u_firstMessageCombo.Items2"),
                resources.GetString("u_firstMessageCombo.Items3"),
                resources.GetString("u_firstMessageCombo.Items4")});
            this.u_firstMessageCombo.Name = "u_firstMessageCombo";
            this.u_firstMessageCombo.SelectedIndexChanged += new EventHandler(this.u_firstMessageCombo_SelectedIndexChanged);
            //
            // u_messageOptionsBox
            //
            resources.ApplyResources(this.u_messageOptionsBox, "u_messageOptionsBox");
            this.u_messageOptionsBox.Controls.Add(this.u_sendMessageCheck);
            this.u_messageOptionsBox.Controls.Add(this.u_messageOptionsPnl);
            this.u_messageOptionsBox.Name = "u_messageOptionsBox";
            this.u_messageOptionsBox.TabStop = false;
            //
            // u_messageOptionsPnl
            //
            resources.ApplyResources(this.u_messageOptionsPnl, "u_messageOptionsPnl");
            this.u_messageOptionsPnl.Controls.Add(this.u_firstMessageCombo);
            this.u_messageOptionsPnl.Controls.Add(this.u_reminderMessageCombo);
            this.u_messageOptionsPnl.Controls.Add(this.label1);
            this.u_messageOptionsPnl.Controls.Add(this.u_addMessageFld);
            this.u_messageOptionsPnl.Controls.Add(this.u_firstMessageLbl);
            this.u_messageOptionsPnl.Controls.Add(this.u_messageTextFld);
            this.u_messageOptionsPnl.Controls.Add(this.u_reminderLbl);
            this.u_messageOptionsPnl.Controls.Add(this.u_stanadardMessageLbl);
            this.u_messageOptionsPnl.Name = "u_messageOptionsPnl";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // u_addMessageFld
            //
            this.u_addMessageFld.AcceptsReturn = true;
            resources.ApplyResources(this.u_addMessageFld, "u_addMessageFld");
            this.u_addMessageFld.Name = "u_addMessageFld";
            //
            // u_strings
            //
            this.u_strings["RebootOptionTimeOneMinute"] = resources.GetString("RebootOptionTimeOneMinute");
            this.u_strings["RebootOptionTimeThreeMinute"] = resources.GetString("RebootOptionTimeThreeMinute");
            this.u_strings["RebootOptionTimeFiveMinute"] = resources.GetString("RebootOptionTimeFiveMinute");
            this.u_strings["RebootOptionTimeTenMinute"] = resources.GetString("RebootOptionTimeTenMinute");
            this.u_strings["RebootOptionTimeFifteenMinute"] = resources.GetString("RebootOptionTimeFifteenMinute");
            //
            // RebootPage
            //
            this.Controls.Add(this.u_disableLogonsBox);
            this.Controls.Add(this.u_messageOptionsBox);
            this.Name = "RebootPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.u_disableLogonsPanel.ResumeLayout(false);
            this.u_disableLogonsPanel.PerformLayout();
            this.u_disableLogonsBox.ResumeLayout(false);
            this.u_disableLogonsBox.PerformLayout();
            this.u_messageOptionsBox.ResumeLayout(false);
            this.u_messageOptionsBox.PerformLayout();
            this.u_messageOptionsPnl.ResumeLayout(false);
            this.u_messageOptionsPnl.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
