/*
 * A WinForms user control edits one ActiveContentBarSettings object. The Data setter copies its
 * bar color, display name, metric object, counter and instance, scale factor and refresh interval
 * into child controls. The getter writes the edited values back into that same object. The refresh
 * interval is stored in seconds but shown as hours (0 to 48) and minutes (0 to 59).
 * ValidateRefreshInterval and ValidateDisplayName check the inputs and, given a framework, show a
 * localised error. HideRefreshInterval removes the interval fields from view and moves the rest
 * down once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;

namespace Obrotro.CMI.DWExtension.Controls
{
    public class ActiveContentSettingsControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.ComboBox u_ScaleFactorComboBox;
        private System.Windows.Forms.Label u_Label3;
        private System.Windows.Forms.Label u_Label2;
        private System.Windows.Forms.Label u_Label1;
        private System.Windows.Forms.Label u_CounterLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_MetricObjectName;
        private Obrotro.WinFormsControls.Forms.TLabel u_MetricCounterName;
        private System.Windows.Forms.Label u_label6;
        private System.Windows.Forms.Label label1;
        private Obrotro.WinFormsControls.Forms.TLabel u_MetricInstanceName;
        private System.Windows.Forms.TextBox u_DisplayNameTextBox;
        private System.ComponentModel.Container components = null;
        private Obrotro.WinFormsControls.Forms.TLabel u_RefreshIntervalLabel;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_RefreshIntervalMinutes;
        private Label u_MinutesLabel;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_RefreshIntervalHours;
        private Label u_hoursLabel;
        private Obrotro.WinFormsControls.Forms.ColorLabel.ColorCell u_ColorLabel;
        private System.Windows.Forms.Button u_EditColorButton;
        /// <summary>
        /// Holds the object passed to the Data setter. It stays null until then, and while it is
        /// null the getter returns null without reading any control.
        /// </summary>
        private ActiveContentBarSettings m_BarSettings = null;
        /// <summary>
        /// Sixteen custom color slots, all white at first, stored as Win32 color values because
        /// ColorDialog.CustomColors uses that form. The array is replaced after each dialog, so
        /// custom colors carry over between openings.
        /// </summary>
        private int[] m_CustomColorSet =
        {
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255)),
            ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255))
        };
        /// <summary>
        /// Stays true until HideRefreshInterval first runs, so the controls are shifted down only
        /// once.
        /// </summary>
        private bool m_displayRefreshInterval;

        public ActiveContentSettingsControl()
        {
            InitializeComponent();
            m_displayRefreshInterval = true;

            // Limits the display name to 30 characters at entry time.
            u_DisplayNameTextBox.MaxLength = 30;


            // Localised accessibility names for the hour and minute fields are loaded only outside
            // design mode.
            if (!this.DesignMode)
            {
                u_RefreshIntervalHours.CtxAccessibilityName = LocalisedString.Load("$RefreshIntervalHours");
                u_RefreshIntervalMinutes.CtxAccessibilityName = LocalisedString.Load("$RefreshIntervalMinutes");

            }
            // The designer sets TabStop to false on the color cell; turning it on here lets
            // keyboard users tab to it.
            u_ColorLabel.TabStop = true;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveContentSettingsControl));
            this.u_ScaleFactorComboBox = new System.Windows.Forms.ComboBox();
            this.u_DisplayNameTextBox = new System.Windows.Forms.TextBox();
            this.u_Label3 = new System.Windows.Forms.Label();
            this.u_Label2 = new System.Windows.Forms.Label();
            this.u_Label1 = new System.Windows.Forms.Label();
            this.u_MetricObjectName = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_CounterLabel = new System.Windows.Forms.Label();
            this.u_MetricCounterName = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.u_MetricInstanceName = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ColorLabel = new Obrotro.WinFormsControls.Forms.ColorLabel.ColorCell();
            this.u_EditColorButton = new System.Windows.Forms.Button();
            this.u_RefreshIntervalLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_RefreshIntervalMinutes = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_MinutesLabel = new System.Windows.Forms.Label();
            this.u_RefreshIntervalHours = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_hoursLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.u_RefreshIntervalMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_RefreshIntervalHours)).BeginInit();
            this.SuspendLayout();
            // 
            // u_ScaleFactorComboBox
            // 
            resources.ApplyResources(this.u_ScaleFactorComboBox, "u_ScaleFactorComboBox");
            this.u_ScaleFactorComboBox.Name = "u_ScaleFactorComboBox";
            // 
            // u_DisplayNameTextBox
            // 
            resources.ApplyResources(this.u_DisplayNameTextBox, "u_DisplayNameTextBox");
            this.u_DisplayNameTextBox.Name = "u_DisplayNameTextBox";
            // 
            // u_Label3
            // 
            resources.ApplyResources(this.u_Label3, "u_Label3");
            this.u_Label3.Name = "u_Label3";
            // 
            // u_Label2
            // 
            resources.ApplyResources(this.u_Label2, "u_Label2");
            this.u_Label2.Name = "u_Label2";
            // 
            // u_Label1
            // 
            resources.ApplyResources(this.u_Label1, "u_Label1");
            this.u_Label1.Name = "u_Label1";
            // 
            // u_MetricObjectName
            // 
            resources.ApplyResources(this.u_MetricObjectName, "u_MetricObjectName");
            this.u_MetricObjectName.BackColor = System.Drawing.SystemColors.Control;
            this.u_MetricObjectName.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MetricObjectName.Name = "u_MetricObjectName";
            this.u_MetricObjectName.TruncatedToolTipText = null;
            this.u_MetricObjectName.UnTruncatedToolTipText = null;
            this.u_MetricObjectName.UText = "";
            // 
            // u_CounterLabel
            // 
            resources.ApplyResources(this.u_CounterLabel, "u_CounterLabel");
            this.u_CounterLabel.Name = "u_CounterLabel";
            // 
            // u_MetricCounterName
            // 
            resources.ApplyResources(this.u_MetricCounterName, "u_MetricCounterName");
            this.u_MetricCounterName.BackColor = System.Drawing.SystemColors.Control;
            this.u_MetricCounterName.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MetricCounterName.Name = "u_MetricCounterName";
            this.u_MetricCounterName.TruncatedToolTipText = null;
            this.u_MetricCounterName.UnTruncatedToolTipText = null;
            this.u_MetricCounterName.UText = "";
            // 
            // u_label6
            // 
            resources.ApplyResources(this.u_label6, "u_label6");
            this.u_label6.Name = "u_label6";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // u_MetricInstanceName
            // 
            resources.ApplyResources(this.u_MetricInstanceName, "u_MetricInstanceName");
            this.u_MetricInstanceName.BackColor = System.Drawing.SystemColors.Control;
            this.u_MetricInstanceName.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MetricInstanceName.Name = "u_MetricInstanceName";
            this.u_MetricInstanceName.TruncatedToolTipText = null;
            this.u_MetricInstanceName.UnTruncatedToolTipText = null;
            this.u_MetricInstanceName.UText = "";
            // 
            // u_ColorLabel
            // 
            this.u_ColorLabel.Accessible = true;
            this.u_ColorLabel.AccessibleContext = "Bar Color";
            resources.ApplyResources(this.u_ColorLabel, "u_ColorLabel");
            this.u_ColorLabel.BackColor = System.Drawing.Color.White;
            this.u_ColorLabel.Name = "u_ColorLabel";
            this.u_ColorLabel.TabStop = false;
            this.u_ColorLabel.Click += new System.EventHandler(this.u_EditColorButton_Click);
            // 
            // u_EditColorButton
            // 
            resources.ApplyResources(this.u_EditColorButton, "u_EditColorButton");
            this.u_EditColorButton.Name = "u_EditColorButton";
            this.u_EditColorButton.Click += new System.EventHandler(this.u_EditColorButton_Click);
            // 
            // u_RefreshIntervalLabel
            // 
            this.u_RefreshIntervalLabel.AccessibleName = null;
            this.u_RefreshIntervalLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_RefreshIntervalLabel, "u_RefreshIntervalLabel");
            this.u_RefreshIntervalLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_RefreshIntervalLabel.MultiLine = true;
            this.u_RefreshIntervalLabel.Name = "u_RefreshIntervalLabel";
            this.u_RefreshIntervalLabel.TruncatedToolTipText = null;
            this.u_RefreshIntervalLabel.UnTruncatedToolTipText = null;
            // 
            // u_RefreshIntervalMinutes
            // 
            resources.ApplyResources(this.u_RefreshIntervalMinutes, "u_RefreshIntervalMinutes");
            this.u_RefreshIntervalMinutes.CtxAccessibilityName = "";
            this.u_RefreshIntervalMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.u_RefreshIntervalMinutes.Name = "u_RefreshIntervalMinutes";
            this.u_RefreshIntervalMinutes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // u_MinutesLabel
            // 
            resources.ApplyResources(this.u_MinutesLabel, "u_MinutesLabel");
            this.u_MinutesLabel.Name = "u_MinutesLabel";
            // 
            // u_RefreshIntervalHours
            // 
            resources.ApplyResources(this.u_RefreshIntervalHours, "u_RefreshIntervalHours");
            this.u_RefreshIntervalHours.CtxAccessibilityName = "";
            this.u_RefreshIntervalHours.Maximum = new decimal(new int[] {
            48,
            0,
            0,
            0});
            this.u_RefreshIntervalHours.Name = "u_RefreshIntervalHours";
            // 
            // u_hoursLabel
            // 
            resources.ApplyResources(this.u_hoursLabel, "u_hoursLabel");
            this.u_hoursLabel.Name = "u_hoursLabel";
            // 
            // ActiveContentSettingsControl
            // 
            this.Controls.Add(this.u_RefreshIntervalLabel);
            this.Controls.Add(this.u_hoursLabel);
            this.Controls.Add(this.u_RefreshIntervalHours);
            this.Controls.Add(this.u_MinutesLabel);
            this.Controls.Add(this.u_RefreshIntervalMinutes);
            this.Controls.Add(this.u_EditColorButton);
            this.Controls.Add(this.u_ColorLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.u_MetricInstanceName);
            this.Controls.Add(this.u_label6);
            this.Controls.Add(this.u_MetricCounterName);
            this.Controls.Add(this.u_CounterLabel);
            this.Controls.Add(this.u_MetricObjectName);
            this.Controls.Add(this.u_ScaleFactorComboBox);
            this.Controls.Add(this.u_DisplayNameTextBox);
            this.Controls.Add(this.u_Label3);
            this.Controls.Add(this.u_Label2);
            this.Controls.Add(this.u_Label1);
            this.Name = "ActiveContentSettingsControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.u_RefreshIntervalMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_RefreshIntervalHours)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        /// <summary>
        /// Verifies an active content bar's refresh interval is valid.
        /// </summary>
        /// <param name="framework">The framework.</param>
        /// <returns><c>true</c> if the refresh interval is valid, <c>false</c> otherwise.</returns>
        public bool ValidateRefreshInterval(ICmiFramework framework)
        {
            // A zero interval is rejected. The designer starts the minutes field at 1, so this
            // happens only after the user clears both fields.
            if(u_RefreshIntervalHours.Value == 0 && u_RefreshIntervalMinutes.Value == 0)
            {
                // With a null framework the check runs silently and only the return value reports
                // the failure.
                if (framework != null)
                {
                    string text = LocalisedString.Load("$InvalidACRefreshInterval");
                    string caption = LocalisedString.Load("$ErrorCaption");

                    framework.ShowErrorMessageBox(text, caption, System.Windows.Forms.MessageBoxIcon.Exclamation, "", false);

                    // Moves focus to the minutes field so the user can correct the value.
                    u_RefreshIntervalMinutes.Focus();
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects an empty display name, reporting the error in the same way as
        /// ValidateRefreshInterval.
        /// </summary>
        public bool ValidateDisplayName(ICmiFramework framework)
        {
            // Only a zero-length name fails; a name made only of spaces passes.
            if (u_DisplayNameTextBox.Text.Length == 0)
            {
                if (framework != null)
                {
                    string text = LocalisedString.Load("$EmptyDisplayName");
                    string caption = LocalisedString.Load("$ErrorCaption");

                    framework.ShowErrorMessageBox(text, caption, System.Windows.Forms.MessageBoxIcon.Exclamation, "", false);

                    u_DisplayNameTextBox.Focus();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both the edit button and a click on the color cell itself open this dialog.
        /// </summary>
        private void u_EditColorButton_Click(object sender, System.EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = u_ColorLabel.Color;
            colorDialog.AllowFullOpen = true;
            colorDialog.ShowHelp = false;
            colorDialog.CustomColors = m_CustomColorSet;

            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // The color cell is assigned only when the chosen color differs from the current
                // one.
                if (u_ColorLabel.Color != colorDialog.Color)
                {
                    u_ColorLabel.Color = colorDialog.Color;
                }
            }

            // Runs even when the dialog is cancelled, so custom colors defined in it are kept.
            m_CustomColorSet = colorDialog.CustomColors;
        }

        /// <summary>
        /// Hidden from the property grid and left out of designer serialization, because the value
        /// is set only at run time.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ActiveContentBarSettings Data
        {
            get
            {
                if (m_BarSettings != null)
                {
                    m_BarSettings.BarColor = u_ColorLabel.Color;
                    m_BarSettings.DisplayName = u_DisplayNameTextBox.Text;
                    m_BarSettings.ScaleFactor = MetricScale.GetValue((string)u_ScaleFactorComboBox.SelectedItem);
                    // Hours and minutes are turned into minutes, then seconds. For example, 1 h 30
                    // m gives (60 + 30) * 60 = 5400.
                    m_BarSettings.RefreshInterval = (int)(u_RefreshIntervalHours.Value * 60 + u_RefreshIntervalMinutes.Value) * 60;
                }

                return m_BarSettings;


            }
            set
            {
                // A null value is ignored, leaving the previous settings and control contents in
                // place.
                if (value != null)
                {
                    m_BarSettings = value;
                    u_ColorLabel.Color = value.BarColor;
                    u_DisplayNameTextBox.Text = value.DisplayName;

		    u_MetricObjectName.UText = value.MetricCounter.Object;
                    u_MetricCounterName.UText = value.MetricCounter.Counter;
                    u_MetricInstanceName.UText = value.MetricCounter.Instance;

                    // The list is cleared before it is refilled so repeated sets do not duplicate
                    // the scale entries.
                    u_ScaleFactorComboBox.Items.Clear();
                    u_ScaleFactorComboBox.Items.AddRange(MetricScale.Strings);
                    u_ScaleFactorComboBox.SelectedIndex = MetricScale.IndexOf(value.ScaleFactor);
                    // For 5400 s the minutes are (5400 % 3600) / 60 = 30 and the hours are 5400 /
                    // 3600 = 1. Leftover seconds are dropped, so 5430 s shows as 1 h 30 m and
                    // reads back as 5400.
                    u_RefreshIntervalMinutes.Value = (value.RefreshInterval % 3600) / 60;
                    u_RefreshIntervalHours.Value = value.RefreshInterval / 3600;


                }
            }
        }
        /// <summary>
        /// Hides the refresh interval label, both number fields and their unit labels. On the first
        /// call only, it also moves the layout.
        /// </summary>
        public void HideRefreshInterval()
        {
            u_RefreshIntervalHours.Visible = false;
            u_RefreshIntervalMinutes.Visible = false;
            u_RefreshIntervalLabel.Visible = false;
            u_hoursLabel.Visible = false;
            u_MinutesLabel.Visible = false;
            if (m_displayRefreshInterval) //Set flag to true for updating location only the first time this is called.
            {
                m_displayRefreshInterval = false; //Set flag to false, so this loop doesn't get executed again.
                // Every child control moves down 10 pixels, including the ones just hidden.
                foreach (Control ctrl in this.Controls)
                {
                    ctrl.Location = new Point(ctrl.Location.X, ctrl.Location.Y + 10);
                }
            }
        }
    }
}
