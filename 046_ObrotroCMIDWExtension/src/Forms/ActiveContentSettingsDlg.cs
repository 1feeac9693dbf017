/*
 * Two modal dialogs edit an ActiveContentSettings object: one has tabs for left and right bar
 * settings plus a shared refresh interval, the other a single settings control for the left bar.
 * Each constructor stores the framework and the settings. The Load handler copies the settings
 * into the controls. The OK handler validates and only then sets DialogResult.OK and closes.
 * Callers then read the ActiveContentSettings property, which writes the control data back into
 * the same settings object and returns it. The dual dialog also validates the tab being left on
 * every tab change and sends the user back to it if it is invalid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Forms
{
    /// <summary>
    /// Summary description for EditActiveContent.
    /// </summary>
    public class EditDualActiveContent : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button u_OKButton;
        private System.Windows.Forms.Button u_CancelButton;
        private System.ComponentModel.Container components;
        private System.Windows.Forms.TabControl u_TabControl;
        private System.Windows.Forms.TabPage LeftControlTabPage;
        private System.Windows.Forms.TabPage RightControlTabPage;
        private System.Windows.Forms.TabPage RefreshIntervalTabPage;
        private Obrotro.CMI.DWExtension.Controls.ActiveContentSettingsControl u_LhsSettingsControl;
        private Obrotro.CMI.DWExtension.Controls.ActiveContentSettingsControl u_RhsSettingsControl;
        private System.Windows.Forms.Label u_hoursLabel;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_RefreshIntervalHours;
        private System.Windows.Forms.Label u_MinutesLabel;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_RefreshIntervalMinutes;
        private Obrotro.WinFormsControls.Forms.TLabel u_RefreshIntervalLabel;

        /// <summary>
        /// Held from construction. Load reads from it, and the ActiveContentSettings getter writes
        /// into this same instance, so the caller's object is changed as well as returned.
        /// </summary>
        private ActiveContentSettings m_ActiveContentSettings;
        private ICmiFramework m_Framework;
        /// <summary>
        /// Tab that was selected before the latest change. SelectedIndexChanged does not report the
        /// old tab, so it is tracked here, starting from the tab selected at construction.
        /// </summary>
        private System.Windows.Forms.TabPage m_previousTabPage;

        private EditDualActiveContent() //just to stop the silly designer complaining
        {
            InitializeComponent(); 
        }

        public EditDualActiveContent(ICmiFramework framework, ActiveContentSettings settings) : this()
        {
            // Each control's own refresh interval is hidden because the third tab edits one
            // interval for both bars.
            u_LhsSettingsControl.HideRefreshInterval();
            u_RhsSettingsControl.HideRefreshInterval();

            m_previousTabPage = u_TabControl.SelectedTab;
            m_Framework = framework;
            m_ActiveContentSettings = settings;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditDualActiveContent));
            this.u_OKButton = new System.Windows.Forms.Button();
            this.u_CancelButton = new System.Windows.Forms.Button();
            this.u_TabControl = new System.Windows.Forms.TabControl();
            this.LeftControlTabPage = new System.Windows.Forms.TabPage();
            this.u_LhsSettingsControl = new Obrotro.CMI.DWExtension.Controls.ActiveContentSettingsControl();
            this.RightControlTabPage = new System.Windows.Forms.TabPage();
            this.u_RhsSettingsControl = new Obrotro.CMI.DWExtension.Controls.ActiveContentSettingsControl();
            this.RefreshIntervalTabPage = new System.Windows.Forms.TabPage();
            this.u_hoursLabel = new System.Windows.Forms.Label();
            this.u_RefreshIntervalHours = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_MinutesLabel = new System.Windows.Forms.Label();
            this.u_RefreshIntervalMinutes = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_RefreshIntervalLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_TabControl.SuspendLayout();
            this.LeftControlTabPage.SuspendLayout();
            this.RightControlTabPage.SuspendLayout();
            this.RefreshIntervalTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_RefreshIntervalHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_RefreshIntervalMinutes)).BeginInit();
            this.SuspendLayout();
            // 
            // u_OKButton
            // 
            this.u_OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_OKButton, "u_OKButton");
            this.u_OKButton.Name = "u_OKButton";
            this.u_OKButton.Click += new System.EventHandler(this.u_OKButton_Click);
            // 
            // u_CancelButton
            // 
            this.u_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_CancelButton, "u_CancelButton");
            this.u_CancelButton.Name = "u_CancelButton";
            // 
            // u_TabControl
            // 
            this.u_TabControl.Controls.Add(this.LeftControlTabPage);
            this.u_TabControl.Controls.Add(this.RightControlTabPage);
            this.u_TabControl.Controls.Add(this.RefreshIntervalTabPage);
            resources.ApplyResources(this.u_TabControl, "u_TabControl");
            this.u_TabControl.Name = "u_TabControl";
            this.u_TabControl.SelectedIndex = 0;
            this.u_TabControl.SelectedIndexChanged += new System.EventHandler(this.u_TabControl_SelectedIndexChanged);
            // 
            // LeftControlTabPage
            // 
            this.LeftControlTabPage.Controls.Add(this.u_LhsSettingsControl);
            resources.ApplyResources(this.LeftControlTabPage, "LeftControlTabPage");
            this.LeftControlTabPage.Name = "LeftControlTabPage";
            this.LeftControlTabPage.UseVisualStyleBackColor = true;
            // 
            // u_LhsSettingsControl
            // 
            resources.ApplyResources(this.u_LhsSettingsControl, "u_LhsSettingsControl");
            this.u_LhsSettingsControl.Name = "u_LhsSettingsControl";
            // 
            // RightControlTabPage
            // 
            this.RightControlTabPage.Controls.Add(this.u_RhsSettingsControl);
            resources.ApplyResources(this.RightControlTabPage, "RightControlTabPage");
            this.RightControlTabPage.Name = "RightControlTabPage";
            this.RightControlTabPage.UseVisualStyleBackColor = true;
            // 
            // u_RhsSettingsControl
            // 
            resources.ApplyResources(this.u_RhsSettingsControl, "u_RhsSettingsControl");
            this.u_RhsSettingsControl.Name = "u_RhsSettingsControl";
            // 
            // RefreshIntervalTabPage
            // 
            this.RefreshIntervalTabPage.Controls.Add(this.u_hoursLabel);
            this.RefreshIntervalTabPage.Controls.Add(this.u_RefreshIntervalHours);
            this.RefreshIntervalTabPage.Controls.Add(this.u_MinutesLabel);
            this.RefreshIntervalTabPage.Controls.Add(this.u_RefreshIntervalMinutes);
            this.RefreshIntervalTabPage.Controls.Add(this.u_RefreshIntervalLabel);
            resources.ApplyResources(this.RefreshIntervalTabPage, "RefreshIntervalTabPage");
            this.RefreshIntervalTabPage.Name = "RefreshIntervalTabPage";
            this.RefreshIntervalTabPage.UseVisualStyleBackColor = true;
            // 
            // u_hoursLabel
            // 
            resources.ApplyResources(this.u_hoursLabel, "u_hoursLabel");
            this.u_hoursLabel.Name = "u_hoursLabel";
            // 
            // u_RefreshIntervalHours
            // 
            resources.ApplyResources(this.u_RefreshIntervalHours, "u_RefreshIntervalHours");
            this.u_RefreshIntervalHours.CtxAccessibilityName = "";	//_#Code generator added to constructor
            this.u_RefreshIntervalHours.Maximum = new decimal(new int[] {
            48,
            0,
            0,
            0});
            this.u_RefreshIntervalHours.Name = "u_RefreshIntervalHours";
            // 
            // u_MinutesLabel
            // 
            resources.ApplyResources(this.u_MinutesLabel, "u_MinutesLabel");
            this.u_MinutesLabel.Name = "u_MinutesLabel";
            // 
            // u_RefreshIntervalMinutes
            // 
            resources.ApplyResources(this.u_RefreshIntervalMinutes, "u_RefreshIntervalMinutes");
            this.u_RefreshIntervalMinutes.CtxAccessibilityName = "";	//_#Code generator added to constructor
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
            // u_RefreshIntervalLabel
            // 
            this.u_RefreshIntervalLabel.AccessibleName = null;	//_#Code generator added to constructor
            this.u_RefreshIntervalLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_RefreshIntervalLabel, "u_RefreshIntervalLabel");
            this.u_RefreshIntervalLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_RefreshIntervalLabel.Name = "u_RefreshIntervalLabel";
            this.u_RefreshIntervalLabel.TruncatedToolTipText = null;	//_#Code generator added to constructor
            this.u_RefreshIntervalLabel.UnTruncatedToolTipText = null;	//_#Code generator added to constructor
            // 
            // EditDualActiveContent
            // 
            this.AcceptButton = this.u_OKButton;
            this.CancelButton = this.u_CancelButton;
            this.CausesValidation = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_TabControl);
            this.Controls.Add(this.u_OKButton);
            this.Controls.Add(this.u_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditDualActiveContent";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.EditDualActiveContent_HelpRequested);
            this.Load += new System.EventHandler(this.EditDualActiveContent_Load);
            this.u_TabControl.ResumeLayout(false);
            this.LeftControlTabPage.ResumeLayout(false);
            this.RightControlTabPage.ResumeLayout(false);
            this.RefreshIntervalTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_RefreshIntervalHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_RefreshIntervalMinutes)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The checks run in order: interval, then right, then left. Because &amp;&amp;
        /// short-circuits, only the first failing check shows its message.
        /// </summary>
        private void u_OKButton_Click(object sender, System.EventArgs e)
        {
            //do validatation
            if (this.ValidateRefreshInterval(m_Framework) 
                && u_RhsSettingsControl.ValidateDisplayName(m_Framework) 
                && u_LhsSettingsControl.ValidateDisplayName(m_Framework)) {

                DialogResult = DialogResult.OK;
                Close();

            } else {
                // None keeps the modal dialog open so the user can correct the input.
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Zero hours with zero minutes is the only rejected value. A null framework gives a silent
        /// check, used by the tab handler; with a framework it warns and focuses the minutes box.
        /// </summary>
        public bool ValidateRefreshInterval(ICmiFramework framework)
        {
            if (u_RefreshIntervalHours.Value == 0 
                && u_RefreshIntervalMinutes.Value == 0) {

                if (framework!=null) {
                    string message = LocalisedString.Load("$InvalidACRefreshInterval");
                    string errorCaption = LocalisedString.Load("$ErrorCaption");
                    framework.ShowErrorMessageBox(message, errorCaption, MessageBoxIcon.Warning, "", false );
                    u_RefreshIntervalMinutes.Focus();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// The previous page is recorded before anything else. Setting SelectedTab below raises
        /// this event again, and that nested call then treats the just-chosen page as the one being
        /// left.
        /// </summary>
        private void u_TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage tempTabPage = m_previousTabPage;
            m_previousTabPage = u_TabControl.SelectedTab;

            //RHS has been deselected, validate it
            if (tempTabPage == RightControlTabPage) { 

                // Passing null checks without a message. The second call with the framework runs
                // only after the tab is switched back, so the message appears over the page at
                // fault.
                if (!u_RhsSettingsControl.ValidateDisplayName(null)) { // no framework to prevent dialog popping up
                    u_TabControl.SelectedTab = RightControlTabPage; //make sure we always end up on RHS if it was deselected
                    u_RhsSettingsControl.ValidateDisplayName(m_Framework); //pop validation dlg              
                }

            //LHS has been deselected, validate it
            } else if (tempTabPage == LeftControlTabPage) { 

                if (!u_LhsSettingsControl.ValidateDisplayName(null)) { // no framework to prevent dialog popping up
                    u_TabControl.SelectedTab = LeftControlTabPage; //make sure we always end up on LHS if it was deselected
                    u_LhsSettingsControl.ValidateDisplayName(m_Framework); //pop validation dlg              
                }

            //refresh interval has been deselected, validate it
            } else {  
                // This branch covers leaving the refresh interval tab, the only remaining page.
                if (!this.ValidateRefreshInterval(null)) { //no framework so that dialog doesn't pop up
                    u_TabControl.SelectedTab = RefreshIntervalTabPage; //make sure we always end up on refresh interval if it was deselected
                    this.ValidateRefreshInterval(m_Framework); //pop validation dlg
                }
            }
        }

        private void EditDualActiveContent_Load(object sender, System.EventArgs e)
        {
            // Load runs when the form is first shown, after the constructor has stored the
            // settings. The interval is read only from the left bar settings.
            u_LhsSettingsControl.Data = m_ActiveContentSettings.LhsBarSettings;
            u_RhsSettingsControl.Data = m_ActiveContentSettings.RhsBarSettings;

            // The interval is stored in seconds. For 5400: 5400 % 3600 = 1800, and 1800 / 60 = 30
            // minutes; 5400 / 3600 = 1 hour. Integer division drops any leftover seconds.
            u_RefreshIntervalMinutes.Value = (m_ActiveContentSettings.LhsBarSettings.RefreshInterval % 3600)/60; // (% seconds) / minutes
            u_RefreshIntervalHours.Value = m_ActiveContentSettings.LhsBarSettings.RefreshInterval / 3600; // seconds / hours
        }

        private void EditDualActiveContent_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_Framework != null) {
		  // Both dialogs open the same help topic. Without a framework, F1 does nothing.
		  m_Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
	    }
        }

        /// <summary>
        /// Each read overwrites the stored bar settings with the control data and recomputes the
        /// interval. For 1 hour 30 minutes: (1*60 + 30) * 60 = 5400 seconds. Only LhsBarSettings
        /// receives the interval.
        /// </summary>
        public ActiveContentSettings ActiveContentSettings
        {
            get { 
                m_ActiveContentSettings.LhsBarSettings = u_LhsSettingsControl.Data;
                m_ActiveContentSettings.RhsBarSettings = u_RhsSettingsControl.Data;
                // hours*60 + mins = total mins ; mins * 60 = total secs
                m_ActiveContentSettings.LhsBarSettings.RefreshInterval = (int)( ( (u_RefreshIntervalHours.Value * 60) + u_RefreshIntervalMinutes.Value ) * 60 );
                return m_ActiveContentSettings;
            }
        }
    }

    /// <summary>
    /// Summary description for EditActiveContent.
    /// </summary>
    public class EditSingleActiveContent : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button u_CancelButton;
        private System.Windows.Forms.Button u_OKButton;
        private Obrotro.CMI.DWExtension.Controls.ActiveContentSettingsControl u_SettingsControl;
        private System.ComponentModel.Container components;

        private ActiveContentSettings m_ActiveContentSettings;
        private ICmiFramework m_Framework;


        private EditSingleActiveContent() //just to stop the silly designer complaining
        {
            InitializeComponent(); 
        }
        public EditSingleActiveContent(ICmiFramework framework, ActiveContentSettings settings) : this()
        {
            m_Framework = framework;
            m_ActiveContentSettings = settings;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSingleActiveContent));
			this.u_CancelButton = new System.Windows.Forms.Button();
			this.u_OKButton = new System.Windows.Forms.Button();
			this.u_SettingsControl = new Obrotro.CMI.DWExtension.Controls.ActiveContentSettingsControl();
			this.SuspendLayout();
			// 
			// u_CancelButton
			// 
			this.u_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.u_CancelButton, "u_CancelButton");
			this.u_CancelButton.Name = "u_CancelButton";
			// 
			// u_OKButton
			// 
			resources.ApplyResources(this.u_OKButton, "u_OKButton");
			this.u_OKButton.Name = "u_OKButton";
			this.u_OKButton.Click += new System.EventHandler(this.u_OKButton_Click);
			// 
			// u_SettingsControl
			// 
			resources.ApplyResources(this.u_SettingsControl, "u_SettingsControl");
			this.u_SettingsControl.Name = "u_SettingsControl";
			// 
			// EditSingleActiveContent
			// 
			this.AcceptButton = this.u_OKButton;
			this.CancelButton = this.u_CancelButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_SettingsControl);
			this.Controls.Add(this.u_OKButton);
			this.Controls.Add(this.u_CancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditSingleActiveContent";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.EditSingleActiveContent_HelpRequested);
			this.Load += new System.EventHandler(this.EditSingleActiveContent_Load);
			this.ResumeLayout(false);
		}
        #endregion

        /// <summary>
        /// Here the settings control validates its own refresh interval and display name, unlike
        /// the dual dialog, which checks a separate interval tab.
        /// </summary>
        private void u_OKButton_Click(object sender, System.EventArgs e)
        {
            //do validatation
            if (u_SettingsControl.ValidateRefreshInterval(m_Framework) && u_SettingsControl.ValidateDisplayName(m_Framework)) {
                DialogResult = DialogResult.OK;
                Close();
            } else {
                DialogResult = DialogResult.None;
            }
        }


        private void EditSingleActiveContent_Load(object sender, System.EventArgs e)
        {
            // Only the left bar settings are edited. The right bar settings pass through
            // unchanged.
            u_SettingsControl.Data = m_ActiveContentSettings.LhsBarSettings;
        }

        private void EditSingleActiveContent_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_Framework != null) {
		  m_Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
	    }
        }


        /// <summary>
        /// Writes the control data back into the stored settings before returning them, so read
        /// this only after the dialog has loaded.
        /// </summary>
        public ActiveContentSettings ActiveContentSettings
        {
            get { 
                m_ActiveContentSettings.LhsBarSettings = u_SettingsControl.Data;
                return m_ActiveContentSettings;
            }
        }



    }
}
