/*
 * Edits the application refresh policy of a PNA client configuration in a dialog. The two-argument
 * constructor copies the policy's launch, enumeration and polling settings into checkboxes and a
 * duration picker. OnClosing writes them back only when the dialog closes with OK. The polling
 * period is stored in whole hours in the configuration but shown in seconds in the picker, so it
 * is multiplied by 3600 on load and divided by 3600 on save. UpdateControlState enables the
 * interval picker only while periodic refresh is checked, both on load and on every change of that
 * checkbox.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient;

namespace Obrotro.CMI.WIExt.WIForms.PNAAppRefresh
{
    /// <summary>
    /// Form for setting the application list refresh policy.
    /// </summary>
    public class AppRefreshForm : BasicForm
    {
        /// <summary>
        /// Set only by the two-argument constructor; the parameterless one leaves it null, and an
        /// OK close reads it in UpdateConfiguration.
        /// </summary>
        private IPNAClientConfiguration m_Config = null;
        private System.Windows.Forms.Panel u_bodyPanel;
        private System.Windows.Forms.CheckBox u_pnaStart;
        private System.Windows.Forms.CheckBox u_pnaStartCustomise;
        private System.Windows.Forms.CheckBox u_periodically;
        private System.Windows.Forms.CheckBox u_periodCustomise;
        private System.Windows.Forms.Label u_intervalLabel;
        private System.Windows.Forms.CheckBox u_ResourceRequestCustomise;
        private System.Windows.Forms.CheckBox u_ResourceRequest;
        private System.Windows.Forms.GroupBox u_PeriodicallyGroup;
        private System.Windows.Forms.GroupBox u_ResourceRequestGroup;
        private System.Windows.Forms.GroupBox u_pnaStartGroup;
        private Obrotro.CMI.WIExt.Forms.Controls.DurationPicker u_intervalValue;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AppRefreshForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MaintainAccessibility();

            // These settings must follow InitializeComponent, which sets the picker to seconds
            // with a minimum of 0. Setting them here makes the picker work in hours and reject
            // anything under one hour (3600 seconds).
            u_intervalValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Hours;
            u_intervalValue.Minimum = 3600; //1 hour
            u_intervalValue.Maximum = int.MaxValue;
        }

        /// <summary>
        /// This is the constructor to be used for performing actions during
        /// launch of this Form.
        /// </summary>
        public AppRefreshForm(IPNAClientConfiguration config)
            : this()
        {
            // Reads config.Name for the title, so config must not be null. The config is stored
            // before PopulateFromData, which reads it.
            FormTitle = Obrotro.CMI.WIExt.Util.UIStringsHelper.CreateWindowTitle(FormTitle, config.Name);
            m_Config = config;
            PopulateFromData();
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppRefreshForm));
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_PeriodicallyGroup = new System.Windows.Forms.GroupBox();
            this.u_intervalValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.u_periodCustomise = new System.Windows.Forms.CheckBox();
            this.u_periodically = new System.Windows.Forms.CheckBox();
            this.u_intervalLabel = new System.Windows.Forms.Label();
            this.u_ResourceRequestGroup = new System.Windows.Forms.GroupBox();
            this.u_ResourceRequestCustomise = new System.Windows.Forms.CheckBox();
            this.u_ResourceRequest = new System.Windows.Forms.CheckBox();
            this.u_pnaStartGroup = new System.Windows.Forms.GroupBox();
            this.u_pnaStartCustomise = new System.Windows.Forms.CheckBox();
            this.u_pnaStart = new System.Windows.Forms.CheckBox();
            this.u_bodyPanel.SuspendLayout();
            this.u_PeriodicallyGroup.SuspendLayout();
            this.u_ResourceRequestGroup.SuspendLayout();
            this.u_pnaStartGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(this.u_PeriodicallyGroup);
            this.u_bodyPanel.Controls.Add(this.u_ResourceRequestGroup);
            this.u_bodyPanel.Controls.Add(this.u_pnaStartGroup);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_PeriodicallyGroup
            // 
            resources.ApplyResources(this.u_PeriodicallyGroup, "u_PeriodicallyGroup");
            this.u_PeriodicallyGroup.Controls.Add(this.u_intervalValue);
            this.u_PeriodicallyGroup.Controls.Add(this.u_periodCustomise);
            this.u_PeriodicallyGroup.Controls.Add(this.u_periodically);
            this.u_PeriodicallyGroup.Controls.Add(this.u_intervalLabel);
            this.u_PeriodicallyGroup.Name = "u_PeriodicallyGroup";
            this.u_PeriodicallyGroup.TabStop = false;
            // 
            // u_intervalValue
            // 
            this.u_intervalValue.CtxAccessibilityName = "";
            this.u_intervalValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_intervalValue.Duration = 0;
            this.u_intervalValue.GreatestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Years;
            resources.ApplyResources(this.u_intervalValue, "u_intervalValue");
            this.u_intervalValue.Maximum = int.MaxValue;
            this.u_intervalValue.Minimum = 0;
            this.u_intervalValue.Name = "u_intervalValue";
            this.u_intervalValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            // 
            // u_periodCustomise
            // 
            resources.ApplyResources(this.u_periodCustomise, "u_periodCustomise");
            this.u_periodCustomise.Name = "u_periodCustomise";
            // 
            // u_periodically
            // 
            resources.ApplyResources(this.u_periodically, "u_periodically");
            this.u_periodically.Name = "u_periodically";
            this.u_periodically.CheckedChanged += new System.EventHandler(this.u_periodically_CheckedChanged);
            // 
            // u_intervalLabel
            // 
            resources.ApplyResources(this.u_intervalLabel, "u_intervalLabel");
            this.u_intervalLabel.Name = "u_intervalLabel";
            // 
            // u_ResourceRequestGroup
            // 
            resources.ApplyResources(this.u_ResourceRequestGroup, "u_ResourceRequestGroup");
            this.u_ResourceRequestGroup.Controls.Add(this.u_ResourceRequestCustomise);
            this.u_ResourceRequestGroup.Controls.Add(this.u_ResourceRequest);
            this.u_ResourceRequestGroup.Name = "u_ResourceRequestGroup";
            this.u_ResourceRequestGroup.TabStop = false;
            // 
            // u_ResourceRequestCustomise
            // 
            resources.ApplyResources(this.u_ResourceRequestCustomise, "u_ResourceRequestCustomise");
            this.u_ResourceRequestCustomise.Name = "u_ResourceRequestCustomise";
            // 
            // u_ResourceRequest
            // 
            resources.ApplyResources(this.u_ResourceRequest, "u_ResourceRequest");
            this.u_ResourceRequest.Name = "u_ResourceRequest";
            // 
            // u_pnaStartGroup
            // 
            resources.ApplyResources(this.u_pnaStartGroup, "u_pnaStartGroup");
            this.u_pnaStartGroup.Controls.Add(this.u_pnaStartCustomise);
            this.u_pnaStartGroup.Controls.Add(this.u_pnaStart);
            this.u_pnaStartGroup.Name = "u_pnaStartGroup";
            this.u_pnaStartGroup.TabStop = false;
            // 
            // u_pnaStartCustomise
            // 
            resources.ApplyResources(this.u_pnaStartCustomise, "u_pnaStartCustomise");
            this.u_pnaStartCustomise.Name = "u_pnaStartCustomise";
            // 
            // u_pnaStart
            // 
            resources.ApplyResources(this.u_pnaStart, "u_pnaStart");
            this.u_pnaStart.Name = "u_pnaStart";
            // 
            // AppRefreshForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AppRefreshForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_PeriodicallyGroup.ResumeLayout(false);
            this.u_ResourceRequestGroup.ResumeLayout(false);
            this.u_pnaStartGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private methods

        private void MaintainAccessibility()
        {
            u_intervalValue.CtxAccessibilityName = Obrotro.CMI.WIExt.Util.UIStringsHelper.TrimAccessibleName(u_intervalLabel.Text);
        }

        private void PopulateFromData()
        {
            // Each checkbox pair mirrors one setting: the first box holds its Value and the
            // "Customise" box its Modifiable flag.
            IRefreshPolicy refreshPolicy = m_Config.RequestConfig.Enumeration.Refresh;
            u_pnaStart.Checked = refreshPolicy.OnApplicationLaunch.Value;
            u_pnaStartCustomise.Checked = refreshPolicy.OnApplicationLaunch.Modifiable;
            u_ResourceRequest.Checked = refreshPolicy.OnApplicationEnumeration.Value;
            u_ResourceRequestCustomise.Checked = refreshPolicy.OnApplicationEnumeration.Modifiable;
            u_periodically.Checked = refreshPolicy.Poll.Enabled;
            u_periodCustomise.Checked = refreshPolicy.Poll.Modifiable;
            // Hours to seconds: a Period of 6 gives a Duration of 21600.
            u_intervalValue.Duration = refreshPolicy.Poll.Period * 3600; //Interval in Hours, converting into seconds

            // Setting Checked above raises CheckedChanged only when the value actually changes.
            // This call makes the picker's enabled state match even when polling stays unchecked.
            UpdateControlState();   
        }

        /// <summary>
        /// Accepts every input, so an OK close always reaches UpdateConfiguration.
        /// </summary>
        private bool ValidateInput()
        {
            return true;
        }

        private void UpdateConfiguration()
        {
            IRefreshPolicy refreshPolicy = m_Config.RequestConfig.Enumeration.Refresh;

            refreshPolicy.OnApplicationLaunch.Value = u_pnaStart.Checked;
            bool isModifiable = u_pnaStartCustomise.Checked;
            refreshPolicy.OnApplicationLaunch.Modifiable = isModifiable;
            // ForceDefault is written as the inverse of Modifiable, here and for the enumeration
            // setting below.
            refreshPolicy.OnApplicationLaunch.ForceDefault = !isModifiable;
            refreshPolicy.OnApplicationEnumeration.Value = u_ResourceRequest.Checked;
            bool isEnumModifiable = u_ResourceRequestCustomise.Checked;
            refreshPolicy.OnApplicationEnumeration.Modifiable = isEnumModifiable;
            refreshPolicy.OnApplicationEnumeration.ForceDefault = !isEnumModifiable;
            refreshPolicy.Poll.Enabled = u_periodically.Checked;
            refreshPolicy.Poll.Modifiable = u_periodCustomise.Checked;
            // Integer division back to hours drops any remainder: 21600 seconds gives 6, while
            // 5400 seconds gives 1.
            refreshPolicy.Poll.Period = u_intervalValue.Duration / 3600;  //Interval in seconds , converting into hours
        }

        private void UpdateControlState()
        {
            u_intervalValue.Enabled = u_periodically.Checked;
        }

        #endregion Private methods

        #region Event handlers
        private void u_periodically_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlState();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK close writes the controls into the configuration; any other result leaves
            // it unchanged. A failed validation would set Cancel and keep the dialog open.
            if (DialogResult == DialogResult.OK)
            {
                if (ValidateInput())
                {
                     UpdateConfiguration();        
                }
                else
                {
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }
        #endregion	
    }
}
