/*
 * Lets the user choose when memory optimization runs (only at startup, daily, weekly on a weekday,
 * or monthly on a day number, at a set time) and which account runs it. The constructor builds the
 * controls, then a UIController enables or disables the dependent controls from the radio buttons
 * and the local-account box. CreateBindings ties the controls to FarmPropertyModel and fills in
 * the account text. The browse, check box and password handlers write the user and a SecureString
 * password into the model directly. PostSyncValidate checks the day number and the account before
 * the base check runs.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;
using System.Globalization;
using System.Security;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Farm.Dialogs;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Utils;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;
#endregion

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    /// <summary>
    /// Page to represent the Optimization Interval settings.
    /// </summary>
    public class OptimizationIntervalPage : ValidatingPageBase
    {
        /// <summary>
        /// UI Controller to enable/disable controls based on conditions
        /// </summary>
        private UIController m_uiController;
        /// <summary>
        /// Set from DataModel in CreateBindings; the browse, check box and password handlers write
        /// into it, so they rely on CreateBindings having run first.
        /// </summary>
        private FarmPropertyModel m_model;
        /// <summary>
        /// User last picked in the browse dialog; null until a pick is confirmed, and reapplied to
        /// the model each time the password box loses focus.
        /// </summary>
        private SimpleUser m_user;

        // Strings shown in message boxes
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary u_strings;
        #region Disposable Member variables
        private IContainer components;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// The designer limits it to 1 through 31, so PostSyncValidate only has to warn about 29,
        /// 30 and 31.
        /// </summary>
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_dayOfMonth;
        /// <summary>
        /// Holds seven resource strings as a drop-down list, so its bound SelectedIndex runs from 0
        /// to 6 once an item is chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox u_dayofWeek;
        private System.Windows.Forms.RadioButton u_rbDom;
        private System.Windows.Forms.RadioButton u_rbDow;
        private System.Windows.Forms.RadioButton u_rbDaily;
        private System.Windows.Forms.RadioButton u_rbAtStartup;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker u_timePicker;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button u_btnBrowse;
        private System.Windows.Forms.TextBox u_txtPassword;
        private System.Windows.Forms.TextBox u_txtAccount;
        private System.Windows.Forms.Label u_lbPassword;
        private System.Windows.Forms.Label u_lblAcount;
        private System.Windows.Forms.CheckBox u_cbUseLocalAccount;
        #endregion

        #region Constructor
        /// <summary>
        /// Initialize a new instance of <see cref="OptimizationIntervalPage"/>.
        /// </summary>
        public OptimizationIntervalPage()
            : base("PSE:FarmWide:OptimizationInterval")
        {
            // Must come first: CreateUIController reads the controls this call creates and would
            // meet null references without it.
            InitializeComponent();
            CreateUIController();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// True when the settings can be edited and CPU/DLL optimisation is supported.
        /// </summary>        
        public override bool CanIncludePage(IDataModel dataModel)
        {
            if(dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            if(!((IUseFarmSettings)dataModel).CanEditSettings)
            {
                return false;
            }

            return LicensableFeature.CpuDllOptimisation.IsSupportedOn((ISupportEditionChecks)dataModel);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The time picker is enabled unless "at startup" is picked, the weekday list only with the
        /// weekday option, the day number only with the day-of-month option, and the account label,
        /// password label and browse button only while the local account box is cleared. The
        /// password box is not registered here; the browse and check box handlers set its Enabled
        /// state.
        /// </summary>
        private void CreateUIController()
        {
            m_uiController = new UIController();
            m_uiController.Add(u_rbAtStartup, EnableChildrenWhen.Unchecked).Add(u_timePicker);
            m_uiController.Add(u_rbDow, EnableChildrenWhen.Checked).Add(u_dayofWeek);
            m_uiController.Add(u_rbDom, EnableChildrenWhen.Checked).Add(u_dayOfMonth);
            m_uiController.Add(u_cbUseLocalAccount, EnableChildrenWhen.Unchecked).Add(u_lblAcount).Add(u_lbPassword).Add(u_btnBrowse);

            // The designer sets the picker's format to Custom, so this pattern makes it show only
            // the time in the user's culture, for example "h:mm tt" under en-US.
            u_timePicker.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

            m_uiController.InitializeController();
        }

        /// <summary>
        /// Create the bindings to the data source.
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            m_model = (FarmPropertyModel)DataModel;

            DataSourceBindings bindings = new DataSourceBindings(typeof(FarmPropertyModel));

            // Buttons and values are matched by position: the first button gives OnlyAtStartup,
            // the second Daily, the third Weekly and the fourth Monthly, so both arrays must keep
            // the same order and length.
            bindings.Add(
                "MemoryOptimizationInterval",
                new RadioButton[] { u_rbAtStartup, u_rbDaily, u_rbDow, u_rbDom },
                new object[] { MemoryOptimizationInterval.OnlyAtStartup, MemoryOptimizationInterval.Daily, MemoryOptimizationInterval.Weekly, MemoryOptimizationInterval.Monthly });

            bindings.Add("MemoryOptimizationWeekDay", u_dayofWeek, "SelectedIndex", -1);
            bindings.Add("MemoryOptimizationDayofMonth", u_dayOfMonth, "Value", -1);
            bindings.Add("MemoryOptimizationTime", u_timePicker, "Value");
            bindings.Add("MemoryOptimizationUseLocalSystem", u_cbUseLocalAccount, "Checked");
            
            // Only a non-local-system account with a non-empty AAName is shown, as
            // "AAName\AccountName".
            if (!m_model.MemoryOptimizationUseLocalSystem && !string.IsNullOrEmpty(m_model.MemoryOptimizationUser.AAName))
                {
                u_txtAccount.Text = m_model.MemoryOptimizationUser.AAName + "\\" + m_model.MemoryOptimizationUser.AccountName;
                // Password needs to be set to something (10 spaces) so that we don't report the password as
                // blank (which causes an error to be reported)
                u_txtPassword.Text = new string(' ', 10); 
                }

            // Typing in the day spinner marks the page dirty through the handler below.
            u_dayOfMonth.TextChanged += new EventHandler(u_dayOfMonth_TextChanged);

            return bindings;
        }

        /// <summary>
        /// Returns false, skipping the base check, when the user cancels the day-of-month warning
        /// or when the account or its password is missing; otherwise the base class decides.
        /// </summary>
        protected override bool PostSyncValidate()
        {
            FarmPropertyModel model = (FarmPropertyModel)DataModel;
            bool returnValue = true;
            
            // Make sure the day of month is appropriate
            if((model.MemoryOptimizationInterval == MemoryOptimizationInterval.Monthly) && 
                (model.MemoryOptimizationDayofMonth > 28))
            {
                // Example: Monthly with day 30 shows the warning with 30 filled in. OK keeps 30
                // and goes on to the account check; Cancel moves focus back to the spinner and
                // returns false.
                if (
                    !ServiceManager.Services.Message.ShowConfirm(
                        this,
                        u_strings.Format("WarningMemoryOptimizationDayText", model.MemoryOptimizationDayofMonth),
                        u_strings["WarningMemoryOptimizationDayTitle"],
                            CtxButton.OkCancel)

                    )
                    {
                    u_dayOfMonth.Focus();
                    return false;
                    }
                }

            // validate the password - when clicking browse the password is blank, so if it is both blank and dirty
            // then they must have clicked browse and then left password as blank - which we don't want to allow
            // OR if the username is blank, then no account has been chosen
            if (!model.MemoryOptimizationUseLocalSystem)
            {
                if (string.IsNullOrEmpty(model.MemoryOptimizationUser.AccountName) ||
                    (model.MemoryOptimizationUser.IsDirty && model.MemoryOptimizationPassword.Length == 0))
                {
                    ServiceManager.Services.Message.ShowError(this, "$Bad_Password");
                    return false;
                }
            }
            
            return returnValue && base.PostSyncValidate();
        }

        /// <summary>
        /// The Initialized check keeps values set during setup from marking the page as changed.
        /// </summary>
        private void u_dayOfMonth_TextChanged(object sender, EventArgs e)
        {
            if (Initialized)
            {
                IsDirty = true;
            }
        }

        /// <summary>
        /// On OK, stores the picked user in the model and shows it as "AAName\AccountName". It then
        /// clears both the password box and the model's password, so a new password has to be
        /// typed; the Leave handler copies it into the model. Cancel changes nothing.
        /// </summary>
        private void u_btnBrowse_Click(object sender, EventArgs e)
        {
            // Display choose user dialog
            SingleUserChooserForm chooseUserForm = new SingleUserChooserForm (m_model.Farm);
            if (chooseUserForm.ShowDialog(this) == DialogResult.OK)
            {
                m_user = chooseUserForm.Identity;

                u_txtAccount.Text = m_user.AAName + "\\" + m_user.AccountName;
                m_model.MemoryOptimizationUser = m_user;                
                u_txtPassword.Enabled = true;
                u_txtPassword.Text = string.Empty;
                u_txtPassword.Focus();
                m_model.MemoryOptimizationPassword = new SecureString();

                IsDirty = true;
            }
        }

        /// <summary>
        /// Runs both when the box is checked and when it is cleared. Either way the account, the
        /// model user and the password are reset and the password box is disabled; Browse is what
        /// enables it again.
        /// </summary>
        private void u_cbUseLocalAccount_CheckedChanged(object sender, EventArgs e)
        {
            u_txtAccount.Text = string.Empty;
            m_model.MemoryOptimizationUser = new SimpleUser();
            u_txtPassword.Enabled = false;
            u_txtPassword.Text = string.Empty;
            m_model.MemoryOptimizationPassword = new SecureString();
        }

        /// <summary>
        /// Wait until the Leave event of the textbox to update the model.
        /// to avoid having to re-parse the whole thing every key-stroke.
        /// </summary>
        private void u_txtPassword_TextChanged(object sender, EventArgs e)
        {
            // Any text change marks the page dirty; the model itself is only updated in the Leave
            // handler.
            IsDirty = true;
        }

        /// <summary>
        /// Update the encrypted model
        /// Wait until done typing, then encrypt the password
        /// to avoid having to re-parse the whole thing every key.        
        /// </summary>
        private void u_txtPassword_Leave(object sender, EventArgs e)
        {
            // Builds a fresh SecureString from the box's text one character at a time and replaces
            // the model's password with it. An empty box gives an empty password, which
            // PostSyncValidate rejects while the user is dirty.
            SecureString secPsw = new SecureString();
            foreach(char c in u_txtPassword.Text)
            {
                secPsw.AppendChar(c);
            }

            m_model.MemoryOptimizationPassword = secPsw;
            // m_user stays null until Browse succeeds, so before that the model's user is left as
            // loaded.
            if (m_user != null)
            {
                m_model.MemoryOptimizationUser = m_user;
            }
        }
        #endregion

        #region Disposal
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The base Dispose runs whether or not disposing is true.
            if(disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptimizationIntervalPage));
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.u_timePicker = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.u_dayOfMonth = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_dayofWeek = new System.Windows.Forms.ComboBox();
            this.u_rbDom = new System.Windows.Forms.RadioButton();
            this.u_rbDow = new System.Windows.Forms.RadioButton();
            this.u_rbDaily = new System.Windows.Forms.RadioButton();
            this.u_rbAtStartup = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.u_btnBrowse = new System.Windows.Forms.Button();
            this.u_txtPassword = new System.Windows.Forms.TextBox();
            this.u_txtAccount = new System.Windows.Forms.TextBox();
            this.u_lbPassword = new System.Windows.Forms.Label();
            this.u_lblAcount = new System.Windows.Forms.Label();
            this.u_cbUseLocalAccount = new System.Windows.Forms.CheckBox();
            this.u_strings = new  Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_dayOfMonth)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.u_timePicker);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.u_dayOfMonth);
            this.groupBox1.Controls.Add(this.u_dayofWeek);
            this.groupBox1.Controls.Add(this.u_rbDom);
            this.groupBox1.Controls.Add(this.u_rbDow);
            this.groupBox1.Controls.Add(this.u_rbDaily);
            this.groupBox1.Controls.Add(this.u_rbAtStartup);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // u_timePicker
            // 
            resources.ApplyResources(this.u_timePicker, "u_timePicker");
            this.u_timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.u_timePicker.Name = "u_timePicker";
            this.u_timePicker.ShowUpDown = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // u_dayOfMonth
            // 
            resources.ApplyResources(this.u_dayOfMonth, "u_dayOfMonth");
            this.u_dayOfMonth.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.u_dayOfMonth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_dayOfMonth.Name = "u_dayOfMonth";
            this.u_dayOfMonth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // u_dayofWeek
            // 
            resources.ApplyResources(this.u_dayofWeek, "u_dayofWeek");
            this.u_dayofWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_dayofWeek.FormattingEnabled = true;
            this.u_dayofWeek.Items.AddRange(new object[] {
            resources.GetString("u_dayofWeek.Items"),
            resources.GetString("u_dayofWeek.Items1"),
            resources.GetString("u_dayofWeek.Items2"),
            resources.GetString("u_dayofWeek.Items3"),
            resources.GetString("u_dayofWeek.Items4"),
            resources.GetString("u_dayofWeek.Items5"),
            resources.GetString("u_dayofWeek.Items6")});
            this.u_dayofWeek.Name = "u_dayofWeek";
            // 
            // u_rbDom
            // 
            resources.ApplyResources(this.u_rbDom, "u_rbDom");
            this.u_rbDom.Name = "u_rbDom";
            this.u_rbDom.TabStop = true;
            this.u_rbDom.UseVisualStyleBackColor = true;
            // 
            // u_rbDow
            // 
            resources.ApplyResources(this.u_rbDow, "u_rbDow");
            this.u_rbDow.Name = "u_rbDow";
            this.u_rbDow.TabStop = true;
            this.u_rbDow.UseVisualStyleBackColor = true;
            // 
            // u_rbDaily
            // 
            resources.ApplyResources(this.u_rbDaily, "u_rbDaily");
            this.u_rbDaily.Name = "u_rbDaily";
            this.u_rbDaily.TabStop = true;
            this.u_rbDaily.UseVisualStyleBackColor = true;
            // 
            // u_rbAtStartup
            // 
            resources.ApplyResources(this.u_rbAtStartup, "u_rbAtStartup");
            this.u_rbAtStartup.Name = "u_rbAtStartup";
            this.u_rbAtStartup.TabStop = true;
            this.u_rbAtStartup.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.u_btnBrowse);
            this.groupBox2.Controls.Add(this.u_txtPassword);
            this.groupBox2.Controls.Add(this.u_txtAccount);
            this.groupBox2.Controls.Add(this.u_lbPassword);
            this.groupBox2.Controls.Add(this.u_lblAcount);
            this.groupBox2.Controls.Add(this.u_cbUseLocalAccount);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // u_btnBrowse
            // 
            resources.ApplyResources(this.u_btnBrowse, "u_btnBrowse");
            this.u_btnBrowse.Name = "u_btnBrowse";
            this.u_btnBrowse.UseVisualStyleBackColor = true;
            this.u_btnBrowse.Click += new System.EventHandler(this.u_btnBrowse_Click);
            // 
            // u_txtPassword
            // 
            resources.ApplyResources(this.u_txtPassword, "u_txtPassword");
            this.u_txtPassword.Name = "u_txtPassword";
            this.u_txtPassword.Leave += new System.EventHandler(this.u_txtPassword_Leave);
            this.u_txtPassword.TextChanged += new System.EventHandler(this.u_txtPassword_TextChanged);
            // 
            // u_txtAccount
            // 
            resources.ApplyResources(this.u_txtAccount, "u_txtAccount");
            this.u_txtAccount.Name = "u_txtAccount";
            this.u_txtAccount.ReadOnly = true;
            // 
            // u_lbPassword
            // 
            resources.ApplyResources(this.u_lbPassword, "u_lbPassword");
            this.u_lbPassword.Name = "u_lbPassword";
            // 
            // u_lblAcount
            // 
            resources.ApplyResources(this.u_lblAcount, "u_lblAcount");
            this.u_lblAcount.Name = "u_lblAcount";
            // 
            // u_cbUseLocalAccount
            // 
            resources.ApplyResources(this.u_cbUseLocalAccount, "u_cbUseLocalAccount");
            this.u_cbUseLocalAccount.Name = "u_cbUseLocalAccount";
            this.u_cbUseLocalAccount.UseVisualStyleBackColor = true;
            this.u_cbUseLocalAccount.CheckedChanged += new System.EventHandler(this.u_cbUseLocalAccount_CheckedChanged);
            // Initialise the Strings in the StringDictionary
            this.u_strings["WarningMemoryOptimizationDayText"] = resources.GetString("WarningMemoryOptimizationDayText");
            this.u_strings["WarningMemoryOptimizationDayTitle"] = resources.GetString("WarningMemoryOptimizationDayTitle");

            //
            // OptimizationIntervalPage
            // 
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Name = "OptimizationIntervalPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_dayOfMonth)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
