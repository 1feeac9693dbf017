namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    partial class SchedulePage
    {
        private System.ComponentModel.IContainer components;
        private Obrotro.WinFormsControls.Forms.TLabel u_mainLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_selectionDisplayTextBox;
        private System.Windows.Forms.Label whiteSquareLabel;
        private System.Windows.Forms.Label blueSquareLabel;
        private Obrotro.CMI.PSE.CommonUI.ScheduleControl.ScheduleGrid u_scheduleGrid;
        private System.Windows.Forms.Button u_resetButton;
        private System.Windows.Forms.Button u_unScheduleButton;
        private System.Windows.Forms.Button u_scheduleButton;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel nonWeeklyHelplabel;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary u_strings;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulePage));
            this.u_mainLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_selectionDisplayTextBox = new Obrotro.WinFormsControls.Forms.TLabel();
            this.whiteSquareLabel = new System.Windows.Forms.Label();
            this.blueSquareLabel = new System.Windows.Forms.Label();
            this.u_scheduleGrid = new Obrotro.CMI.PSE.CommonUI.ScheduleControl.ScheduleGrid();
            this.u_resetButton = new System.Windows.Forms.Button();
            this.u_unScheduleButton = new System.Windows.Forms.Button();
            this.u_scheduleButton = new System.Windows.Forms.Button();
            this.nonWeeklyHelplabel = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.SuspendLayout();
            // 
            // u_mainLabel
            // 
            this.u_mainLabel.AccessibleName = null;
            resources.ApplyResources(this.u_mainLabel, "u_mainLabel");
            this.u_mainLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_mainLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_mainLabel.MultiLine = true;
            this.u_mainLabel.Name = "u_mainLabel";
            this.u_mainLabel.TruncatedToolTipText = null;
            this.u_mainLabel.UnTruncatedToolTipText = null;
            // 
            // u_selectionDisplayTextBox
            // 
            resources.ApplyResources(this.u_selectionDisplayTextBox, "u_selectionDisplayTextBox");
            this.u_selectionDisplayTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.u_selectionDisplayTextBox.AccessibleName = null;
            this.u_selectionDisplayTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.u_selectionDisplayTextBox.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_selectionDisplayTextBox.MultiLine = true;
            this.u_selectionDisplayTextBox.Name = "u_selectionDisplayTextBox";
            this.u_selectionDisplayTextBox.TruncatedToolTipText = null;
            this.u_selectionDisplayTextBox.UnTruncatedToolTipText = null;
            // 
            // whiteSquareLabel
            // 
            this.whiteSquareLabel.BackColor = System.Drawing.SystemColors.Window;
            this.whiteSquareLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.whiteSquareLabel, "whiteSquareLabel");
            this.whiteSquareLabel.Name = "whiteSquareLabel";
            // 
            // blueSquareLabel
            // 
            this.blueSquareLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.blueSquareLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.blueSquareLabel, "blueSquareLabel");
            this.blueSquareLabel.Name = "blueSquareLabel";
            // 
            // u_scheduleGrid
            // 
            resources.ApplyResources(this.u_scheduleGrid, "u_scheduleGrid");
            this.u_scheduleGrid.Name = "u_scheduleGrid";
            this.u_scheduleGrid.ReadOnly = false;
            this.u_scheduleGrid.SelectionChanged += new System.EventHandler(this.ScheduleGrid_SelectionChanged);
            this.u_scheduleGrid.ControlDirty += new System.EventHandler(this.PageDirty);
            // 
            // u_resetButton
            // 
            resources.ApplyResources(this.u_resetButton, "u_resetButton");
            this.u_resetButton.Name = "u_resetButton";
            this.u_resetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // u_unScheduleButton
            // 
            resources.ApplyResources(this.u_unScheduleButton, "u_unScheduleButton");
            this.u_unScheduleButton.Name = "u_unScheduleButton";
            this.u_unScheduleButton.MouseLeave += new System.EventHandler(this.UnScheduleButton_MouseLeave);
            this.u_unScheduleButton.Click += new System.EventHandler(this.UnScheduleButton_Click);
            this.u_unScheduleButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UnScheduleButton_MouseDown);
            this.u_unScheduleButton.Leave += new System.EventHandler(this.UnScheduleButton_Leave);
            this.u_unScheduleButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UnScheduleButton_MouseUp);
            // 
            // u_scheduleButton
            // 
            resources.ApplyResources(this.u_scheduleButton, "u_scheduleButton");
            this.u_scheduleButton.Name = "u_scheduleButton";
            this.u_scheduleButton.MouseLeave += new System.EventHandler(this.ScheduleButton_MouseLeave);
            this.u_scheduleButton.Click += new System.EventHandler(this.ScheduleButton_Click);
            this.u_scheduleButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScheduleButton_MouseDown);
            this.u_scheduleButton.Leave += new System.EventHandler(this.ScheduleButton_Leave);
            this.u_scheduleButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ScheduleButton_MouseUp);
            // 
            // u_strings
            // 
            this.u_strings["NoRebootTimesSelectedErrorCaption"] = resources.GetString("NoRebootTimesSelectedErrorCaption");
            this.u_strings["NoRebootTimesSelectedErrorMsg"] = resources.GetString("NoRebootTimesSelectedErrorMsg");
            this.u_strings["NeedSameRebootTimesEveryDayErrorCaption"] = resources.GetString("NeedSameRebootTimesEveryDayErrorCaption");
            this.u_strings["NeedSameRebootTimesEveryDayErrorMsg"] = resources.GetString("NeedSameRebootTimesEveryDayErrorMsg");
            this.u_strings["SelectedScheduleFormat"] = resources.GetString("SelectedScheduleFormat");
            // 
            // nonWeeklyHelplabel
            // 
            resources.ApplyResources(this.nonWeeklyHelplabel, "nonWeeklyHelplabel");
            this.nonWeeklyHelplabel.HelpTopic = null;
            this.nonWeeklyHelplabel.Name = "nonWeeklyHelplabel";
            this.nonWeeklyHelplabel.TabStop = true;
            // 
            // SchedulePage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.nonWeeklyHelplabel);
            this.Controls.Add(this.u_mainLabel);
            this.Controls.Add(this.u_selectionDisplayTextBox);
            this.Controls.Add(this.whiteSquareLabel);
            this.Controls.Add(this.blueSquareLabel);
            this.Controls.Add(this.u_scheduleGrid);
            this.Controls.Add(this.u_resetButton);
            this.Controls.Add(this.u_unScheduleButton);
            this.Controls.Add(this.u_scheduleButton);
            this.Name = "SchedulePage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
