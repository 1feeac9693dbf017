/*
 * Provides a wizard or editor page that lists the trigger descriptions of the schedule reached
 * through ScheduleContext, and lets the user change them through the Define button. Activating the
 * page and clicking Define both follow the same path: redraw the list with DisplaySchedule, then
 * use UpdateState to enable Next only while at least one trigger exists. ValidatePage applies the
 * same rule and stores a localised message. OnValidationFailed shows that message, so it depends
 * on ValidatePage having failed first.
 */
namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.SchedulePages
{
    using Obrotro.CMI.ReportCentreExtension.Localisation;
    using Obrotro.WinFormsControls.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Class providing the editor page for the schedule period tab.
    /// </summary>
    internal class SchedulePeriod : EditorPage
    {
        #region Class variables

        /// <summary>
        /// Saved error message.
        /// </summary>
        private string m_errorMessage;

        private Label u_schedulePeriodLabel;
        /// <summary>
        /// Filled with a designer item from resources, then cleared and rebuilt by DisplaySchedule
        /// each time the page activates and after each Define click.
        /// </summary>
        private ListBox u_periodsListBox;
        /// <summary>
        /// Its click handler opens the schedule editor, then refreshes the list and Next state.
        /// </summary>
        private Button u_defineButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public SchedulePeriod()
        {
            // Must run before anything touches the u_ fields; the Context overload chains here
            // through this() so the controls exist before Context is assigned.
            InitializeComponent();

            // Makes the page fill whatever container hosts it.
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="contex">Editor context</param>
        public SchedulePeriod(Context contex)
            : this()
        {
            // Assigned only after the chained constructor has built the controls.
            Context = contex;
        }

        /// <summary>
        /// Performs dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the managed designer components are left alone and only the
            // base class runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Class methods

        /// <summary>
        /// Called when the page is activated.
        /// </summary>
        public override void OnWizardActivate()
        {
            // Display the current schedule
            DisplaySchedule();

            // Update the state of the buttons
            UpdateState();

            // Runs after the list and Next state are refreshed, so keyboard input starts on the
            // Define button.
            u_defineButton.Focus();
        }

        /// <summary>
        /// Called to validate the current schedule.
        /// </summary>
        /// <returns>true when the page is valid, false when not</returns>
        public override bool ValidatePage()
        {
            // An empty trigger list is the only failure case; the message is saved for
            // OnValidationFailed rather than shown here.
            if (ScheduleContext.Schedule.TriggerDescriptions.Length == 0)
            {
                // Return error
                m_errorMessage = LocalisedString.Load(@"ReportCentre_Error_", @"$NoTriggers");

                // Failed validation
                return false;
            }

            // Suceeded validation
            return true;
        }

        /// <summary>
        /// Called when validation of the editor page failed.
        /// </summary>
        public override void OnValidationFailed()
        {
            // Null until ValidatePage has failed at least once, in which case no dialog is shown.
            if (m_errorMessage != null)
            {
                // Use the standard title
                string title = LocalisedString.Load(@"ReportCentre_Global_", @"$MessageDialogCaption");

                // Show the validation error message
                CtxMessageBox.Show(m_errorMessage, title, Obrotro.WinFormsControls.Forms.CtxButton.Ok, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Updates the state of the buttons.
        /// </summary>
        private void UpdateState()
        {
            // Enable/Disable the Next button 
            EnableNext(ScheduleContext.Schedule.TriggerDescriptions.Length > 0 ? true : false);
        }

        /// <summary>
        /// Called when the Define button is clicked.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void u_defineButton_Click(object sender, System.EventArgs e)
        {
            // Edit the schedule
            ScheduleContext.Schedule.Edit(this.Handle);

            // Display the schedule
            DisplaySchedule();

            // Update the state of the controls
            UpdateState();
        }

        /// <summary>
        /// Displays the schedule.
        /// </summary>
        protected virtual void DisplaySchedule()
        {
            // Paired with ResumeLayout at the end so the clear and the re-adds lay out once.
            u_periodsListBox.SuspendLayout();

            // Clear the contents
            u_periodsListBox.Items.Clear();

            // A single trigger is shown without a number, for example "Daily" becomes "Daily  ".
            if (ScheduleContext.Schedule.TriggerDescriptions.Length == 1)
            {
                u_periodsListBox.Items.Add(ScheduleContext.Schedule.TriggerDescriptions[0]  + @"  ");
            }
            else
            {
                int index = 0;
                foreach (string triggerDescription in ScheduleContext.Schedule.TriggerDescriptions)
                {
                    // Pre-increment numbers from 1, so two triggers "Daily" and "Weekly" become
                    // "1. Daily  " and "2. Weekly  ".
                    u_periodsListBox.Items.Add((++index).ToString() + @". " + triggerDescription + @"  ");
                }
            }

            // Only reached with zero triggers, because the loop then adds nothing; a localised
            // placeholder is shown so the list is never blank.
            if (u_periodsListBox.Items.Count == 0)
            {
                u_periodsListBox.Items.Add(LocalisedString.Load(@"ReportCentre_Global_", @"$NotScheduled"));
            }

            u_periodsListBox.ResumeLayout();
        }
        #endregion

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SchedulePeriod));
            this.u_schedulePeriodLabel = new System.Windows.Forms.Label();
            this.u_periodsListBox = new System.Windows.Forms.ListBox();
            this.u_defineButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_schedulePeriodLabel
            // 
            this.u_schedulePeriodLabel.AccessibleDescription = resources.GetString("u_schedulePeriodLabel.AccessibleDescription");
            this.u_schedulePeriodLabel.AccessibleName = resources.GetString("u_schedulePeriodLabel.AccessibleName");
            this.u_schedulePeriodLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_schedulePeriodLabel.Anchor")));
            this.u_schedulePeriodLabel.AutoSize = ((bool)(resources.GetObject("u_schedulePeriodLabel.AutoSize")));
            this.u_schedulePeriodLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_schedulePeriodLabel.Dock")));
            this.u_schedulePeriodLabel.Enabled = ((bool)(resources.GetObject("u_schedulePeriodLabel.Enabled")));
            this.u_schedulePeriodLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_schedulePeriodLabel.Font")));
            this.u_schedulePeriodLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_schedulePeriodLabel.Image")));
            this.u_schedulePeriodLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_schedulePeriodLabel.ImageAlign")));
            this.u_schedulePeriodLabel.ImageIndex = ((int)(resources.GetObject("u_schedulePeriodLabel.ImageIndex")));
            this.u_schedulePeriodLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_schedulePeriodLabel.ImeMode")));
            this.u_schedulePeriodLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_schedulePeriodLabel.Location")));
            this.u_schedulePeriodLabel.Name = "u_schedulePeriodLabel";
            this.u_schedulePeriodLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_schedulePeriodLabel.RightToLeft")));
            this.u_schedulePeriodLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_schedulePeriodLabel.Size")));
            this.u_schedulePeriodLabel.TabIndex = ((int)(resources.GetObject("u_schedulePeriodLabel.TabIndex")));
            this.u_schedulePeriodLabel.Text = resources.GetString("u_schedulePeriodLabel.Text");
            this.u_schedulePeriodLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_schedulePeriodLabel.TextAlign")));
            this.u_schedulePeriodLabel.Visible = ((bool)(resources.GetObject("u_schedulePeriodLabel.Visible")));
            // 
            // u_periodsListBox
            // 
            this.u_periodsListBox.AccessibleDescription = resources.GetString("u_periodsListBox.AccessibleDescription");
            this.u_periodsListBox.AccessibleName = resources.GetString("u_periodsListBox.AccessibleName");
            this.u_periodsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_periodsListBox.Anchor")));
            this.u_periodsListBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_periodsListBox.BackgroundImage")));
            this.u_periodsListBox.ColumnWidth = ((int)(resources.GetObject("u_periodsListBox.ColumnWidth")));
            this.u_periodsListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_periodsListBox.Dock")));
            this.u_periodsListBox.Enabled = ((bool)(resources.GetObject("u_periodsListBox.Enabled")));
            this.u_periodsListBox.Font = ((System.Drawing.Font)(resources.GetObject("u_periodsListBox.Font")));
            this.u_periodsListBox.HorizontalExtent = ((int)(resources.GetObject("u_periodsListBox.HorizontalExtent")));
            this.u_periodsListBox.HorizontalScrollbar = ((bool)(resources.GetObject("u_periodsListBox.HorizontalScrollbar")));
            this.u_periodsListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_periodsListBox.ImeMode")));
            this.u_periodsListBox.IntegralHeight = ((bool)(resources.GetObject("u_periodsListBox.IntegralHeight")));
            this.u_periodsListBox.ItemHeight = ((int)(resources.GetObject("u_periodsListBox.ItemHeight")));
            this.u_periodsListBox.Items.AddRange(new object[] {
                                                                  resources.GetString("u_periodsListBox.Items")});
            this.u_periodsListBox.Location = ((System.Drawing.Point)(resources.GetObject("u_periodsListBox.Location")));
            this.u_periodsListBox.Name = "u_periodsListBox";
            this.u_periodsListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_periodsListBox.RightToLeft")));
            this.u_periodsListBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("u_periodsListBox.ScrollAlwaysVisible")));
            this.u_periodsListBox.Size = ((System.Drawing.Size)(resources.GetObject("u_periodsListBox.Size")));
            this.u_periodsListBox.TabIndex = ((int)(resources.GetObject("u_periodsListBox.TabIndex")));
            this.u_periodsListBox.Visible = ((bool)(resources.GetObject("u_periodsListBox.Visible")));
            // 
            // u_defineButton
            // 
            this.u_defineButton.AccessibleDescription = resources.GetString("u_defineButton.AccessibleDescription");
            this.u_defineButton.AccessibleName = resources.GetString("u_defineButton.AccessibleName");
            this.u_defineButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_defineButton.Anchor")));
            this.u_defineButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_defineButton.BackgroundImage")));
            this.u_defineButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_defineButton.Dock")));
            this.u_defineButton.Enabled = ((bool)(resources.GetObject("u_defineButton.Enabled")));
            this.u_defineButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_defineButton.FlatStyle")));
            this.u_defineButton.Font = ((System.Drawing.Font)(resources.GetObject("u_defineButton.Font")));
            this.u_defineButton.Image = ((System.Drawing.Image)(resources.GetObject("u_defineButton.Image")));
            this.u_defineButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_defineButton.ImageAlign")));
            this.u_defineButton.ImageIndex = ((int)(resources.GetObject("u_defineButton.ImageIndex")));
            this.u_defineButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_defineButton.ImeMode")));
            this.u_defineButton.Location = ((System.Drawing.Point)(resources.GetObject("u_defineButton.Location")));
            this.u_defineButton.Name = "u_defineButton";
            this.u_defineButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_defineButton.RightToLeft")));
            this.u_defineButton.Size = ((System.Drawing.Size)(resources.GetObject("u_defineButton.Size")));
            this.u_defineButton.TabIndex = ((int)(resources.GetObject("u_defineButton.TabIndex")));
            this.u_defineButton.Text = resources.GetString("u_defineButton.Text");
            this.u_defineButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_defineButton.TextAlign")));
            this.u_defineButton.Visible = ((bool)(resources.GetObject("u_defineButton.Visible")));
            this.u_defineButton.Click += new System.EventHandler(this.u_defineButton_Click);
            // 
            // $this
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_defineButton);
            this.Controls.Add(this.u_periodsListBox);
            this.Controls.Add(this.u_schedulePeriodLabel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SchedulePeriod";
            this.PageDescriptionEditor = resources.GetString("$this.PageDescriptionEditor");
            this.PageDescriptionWizard = resources.GetString("$this.PageDescriptionWizard");
            this.PageStepDescription = resources.GetString("$this.PageStepDescription");
            this.PageTitleEditor = resources.GetString("$this.PageTitleEditor");
            this.PageTitleWizard = resources.GetString("$this.PageTitleWizard");
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
        #endregion
    }
}
