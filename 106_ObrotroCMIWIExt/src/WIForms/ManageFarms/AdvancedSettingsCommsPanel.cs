/*
 * A user control that edits three connection settings: a socket pooling checkbox, a retry count
 * and a timeout duration. Callers push values in with PopulateFromData and read them back through
 * the out parameters of UpdateConfiguration. The panel keeps no copy of its own, so each read
 * comes straight from the controls. A flag can hide the socket pooling group, but its checkbox is
 * still set and read.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.ManageFarms;

using Obrotro.WinFormsControls.Forms;
using Obrotro.WI.ConfigLibraryImpl;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    /// <summary>
    /// Summary description for AdvancedSettingsCommsPanel.
    /// </summary>
    public class AdvancedSettingsCommsPanel : System.Windows.Forms.UserControl
    {
        #region designer created members

        private System.Windows.Forms.GroupBox u_SocketPoolingGroup;
        private Obrotro.WinFormsControls.Forms.TLabel u_PoolingAssistiveText;
        private System.Windows.Forms.CheckBox u_socPoolingCheckbox;
        private System.Windows.Forms.GroupBox u_ConnectionsGroup;
        private Obrotro.CMI.WIExt.Forms.Controls.DurationPicker u_timeoutValue;
        private System.Windows.Forms.Label u_RetriesLabel;
        private System.Windows.Forms.Label u_timeoutLabel;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_retryValue;
        private Obrotro.WinFormsControls.Forms.TLabel u_ConnectionsAssistiveText;
        private System.Windows.Forms.Panel u_ConnectionsPanel;
        private System.ComponentModel.Container components = null;
        #endregion

        #region constructors and destructors

        public AdvancedSettingsCommsPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.MaintainAccessibility();
            // Ranges are applied again after InitializeComponent, so they hold whatever the
            // resources set. A minimum of zero rules out negative values.
            this.u_timeoutValue.Minimum = 0;
            this.u_timeoutValue.Maximum = 2147483;

            this.u_retryValue.Minimum = 0;
            // Capping the maximum at int.MaxValue lets UpdateConfiguration cast Value to int
            // without overflow.
            this.u_retryValue.Maximum = int.MaxValue;
        }

        #endregion

        #region public methods

        internal void PopulateFromData(bool useSocketPooling, int retryCount,
            int timeoutPeriod)
        {
            // This overload always leaves the socket pooling group visible.
            PopulateFromData(useSocketPooling, retryCount, timeoutPeriod, true);
        }

        internal void PopulateFromData(bool useSocketPooling, int retryCount,
            int timeoutPeriod, bool showSocketPooling)
        {
            u_socPoolingCheckbox.Checked = useSocketPooling;
            u_retryValue.Value = retryCount;
            this.u_timeoutValue.Duration = timeoutPeriod;
            // Hiding the group leaves the checkbox state untouched, so UpdateConfiguration still
            // returns the useSocketPooling value passed in here unless it is changed.
            this.u_SocketPoolingGroup.Visible = showSocketPooling;
        }

        internal void UpdateConfiguration(out bool useSocketPooling, out int retryCount,
            out int timeoutPeriod)
        {
            useSocketPooling = u_socPoolingCheckbox.Checked;
            retryCount = (int)u_retryValue.Value;
            timeoutPeriod = this.u_timeoutValue.Duration;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Accessible names are copied from the label text, so this must run after
        /// InitializeComponent has loaded the localized labels. Otherwise the names would not match
        /// what is shown.
        /// </summary>
        private void MaintainAccessibility()
        {
            this.u_timeoutValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(this.u_timeoutLabel.Text);
            this.u_retryValue.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_RetriesLabel.Text);
        }

        #endregion

        #region overrides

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

        #endregion

        #region designer created methods

        /// <summary>
        /// The retry picker's BeginInit and EndInit bracket its setup so that its properties are
        /// applied together.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSettingsCommsPanel));
            this.u_ConnectionsGroup = new System.Windows.Forms.GroupBox();
            this.u_ConnectionsAssistiveText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_timeoutValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.u_RetriesLabel = new System.Windows.Forms.Label();
            this.u_timeoutLabel = new System.Windows.Forms.Label();
            this.u_retryValue = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_SocketPoolingGroup = new System.Windows.Forms.GroupBox();
            this.u_PoolingAssistiveText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_socPoolingCheckbox = new System.Windows.Forms.CheckBox();
            this.u_ConnectionsPanel = new System.Windows.Forms.Panel();
            this.u_ConnectionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_retryValue)).BeginInit();
            this.u_SocketPoolingGroup.SuspendLayout();
            this.u_ConnectionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_ConnectionsGroup
            // 
            this.u_ConnectionsGroup.Controls.Add(this.u_ConnectionsAssistiveText);
            this.u_ConnectionsGroup.Controls.Add(this.u_timeoutValue);
            this.u_ConnectionsGroup.Controls.Add(this.u_RetriesLabel);
            this.u_ConnectionsGroup.Controls.Add(this.u_timeoutLabel);
            this.u_ConnectionsGroup.Controls.Add(this.u_retryValue);
            resources.ApplyResources(this.u_ConnectionsGroup, "u_ConnectionsGroup");
            this.u_ConnectionsGroup.Name = "u_ConnectionsGroup";
            this.u_ConnectionsGroup.TabStop = false;
            // 
            // u_ConnectionsAssistiveText
            // 
            this.u_ConnectionsAssistiveText.AccessibleName = null;
            resources.ApplyResources(this.u_ConnectionsAssistiveText, "u_ConnectionsAssistiveText");
            this.u_ConnectionsAssistiveText.BackColor = System.Drawing.SystemColors.Control;
            this.u_ConnectionsAssistiveText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_ConnectionsAssistiveText.MultiLine = true;
            this.u_ConnectionsAssistiveText.Name = "u_ConnectionsAssistiveText";
            this.u_ConnectionsAssistiveText.TruncatedToolTipText = null;
            this.u_ConnectionsAssistiveText.UnTruncatedToolTipText = null;
            // 
            // u_timeoutValue
            // 
            this.u_timeoutValue.CtxAccessibilityName = "";
            this.u_timeoutValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_timeoutValue.Duration = 0;
            this.u_timeoutValue.GreatestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Hours;
            resources.ApplyResources(this.u_timeoutValue, "u_timeoutValue");
            this.u_timeoutValue.Maximum = 2147483;
            this.u_timeoutValue.Minimum = 0;
            this.u_timeoutValue.Name = "u_timeoutValue";
            this.u_timeoutValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            // 
            // u_RetriesLabel
            // 
            resources.ApplyResources(this.u_RetriesLabel, "u_RetriesLabel");
            this.u_RetriesLabel.Name = "u_RetriesLabel";
            // 
            // u_timeoutLabel
            // 
            resources.ApplyResources(this.u_timeoutLabel, "u_timeoutLabel");
            this.u_timeoutLabel.Name = "u_timeoutLabel";
            // 
            // u_retryValue
            // 
            resources.ApplyResources(this.u_retryValue, "u_retryValue");
            this.u_retryValue.CtxAccessibilityName = "";
            this.u_retryValue.Name = "u_retryValue";
            // 
            // u_SocketPoolingGroup
            // 
            this.u_SocketPoolingGroup.Controls.Add(this.u_PoolingAssistiveText);
            this.u_SocketPoolingGroup.Controls.Add(this.u_socPoolingCheckbox);
            resources.ApplyResources(this.u_SocketPoolingGroup, "u_SocketPoolingGroup");
            this.u_SocketPoolingGroup.Name = "u_SocketPoolingGroup";
            this.u_SocketPoolingGroup.TabStop = false;
            // 
            // u_PoolingAssistiveText
            // 
            this.u_PoolingAssistiveText.AccessibleName = null;
            resources.ApplyResources(this.u_PoolingAssistiveText, "u_PoolingAssistiveText");
            this.u_PoolingAssistiveText.BackColor = System.Drawing.SystemColors.Control;
            this.u_PoolingAssistiveText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_PoolingAssistiveText.MultiLine = true;
            this.u_PoolingAssistiveText.Name = "u_PoolingAssistiveText";
            this.u_PoolingAssistiveText.TruncatedToolTipText = null;
            this.u_PoolingAssistiveText.UnTruncatedToolTipText = null;
            // 
            // u_socPoolingCheckbox
            // 
            resources.ApplyResources(this.u_socPoolingCheckbox, "u_socPoolingCheckbox");
            this.u_socPoolingCheckbox.Name = "u_socPoolingCheckbox";
            // 
            // u_ConnectionsPanel
            // 
            this.u_ConnectionsPanel.Controls.Add(this.u_ConnectionsGroup);
            resources.ApplyResources(this.u_ConnectionsPanel, "u_ConnectionsPanel");
            this.u_ConnectionsPanel.Name = "u_ConnectionsPanel";
            // 
            // AdvancedSettingsCommsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ConnectionsPanel);
            this.Controls.Add(this.u_SocketPoolingGroup);
            this.MinimumSize = new System.Drawing.Size(385, 0);
            this.Name = "AdvancedSettingsCommsPanel";
            this.u_ConnectionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_retryValue)).EndInit();
            this.u_SocketPoolingGroup.ResumeLayout(false);
            this.u_ConnectionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
