/*
 * A modal dialog that hosts a MetricConfig control to edit the settings of one or more perfmon
 * metric objects. The constructor passes the framework and the selected objects to that control
 * and builds the window title from the metric names. On OK, thresholds are validated first, and
 * the data is written only if they pass. Otherwise the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CpsSdk;
using Obrotro.CMI.DWExtension.Forms.MonitoringProfileFolder;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.Forms.PerfmonMetric
{
    public class MetricConfigDialog : Form
    {
        private Button u_okButton;
        private Button u_cancelButton;
        private Container components = null;
        private AssistiveText u_assistiveText;
        /// <summary>
        /// The embedded editor that holds the metric objects and does the validation and writing.
        /// </summary>
        private MetricConfig u_metricConfig;

        private ICmiFramework3 m_framework;

        private MetricConfigDialog()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();            
        }

        /// <summary>
        /// Every item in cmos must be a PerfmonMetricCmo, because both branches cast to it.
        /// </summary>
        public MetricConfigDialog(
            ICmiFramework3 framework,
            CollectionOfICmo cmos)
            : this()
        {
            m_framework = framework;           
            u_metricConfig.Framework = framework;
            u_metricConfig.MetricCmos = cmos;

            string title = null;
            // One metric puts its own name in the title. Any other count uses the joined list, so
            // an empty collection gives an empty name.
            if (cmos.Count == 1)
            {
                title = LocalisedString.Load(
                        "$EditMetricSettingsDialogTitle",
                        ((PerfmonMetricCmo)cmos[0]).MetricName);
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                int i = 0;
                foreach (PerfmonMetricCmo cmo in cmos)
                {
                    // The separator goes before every name except the first, so metrics A, B, C
                    // give "A, B, C".
                    if (i > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(cmo.MetricName);
                    i++;
                }
                title = LocalisedString.Load("$EditMetricSettingsDialogTitle", sb);
            }
            Text = title;
        }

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
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MetricConfigDialog));
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_assistiveText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_metricConfig = new Obrotro.CMI.DWExtension.Forms.PerfmonMetric.MetricConfig();
            this.SuspendLayout();
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.CausesValidation = false;
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // u_assistiveText
            // 
            resources.ApplyResources(this.u_assistiveText, "u_assistiveText");
            this.u_assistiveText.Name = "u_assistiveText";
            // 
            // u_metricConfig
            // 
            resources.ApplyResources(this.u_metricConfig, "u_metricConfig");
            this.u_metricConfig.Name = "u_metricConfig";
            this.u_metricConfig.ShowThresholdVisible = true;
            this.u_metricConfig.StorageVisible = true;
            // 
            // MetricConfigDialog
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_assistiveText);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_metricConfig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MetricConfigDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MetricConfigDialog_HelpRequested);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// WriteData runs only after ValidateThresholds succeeds. If validation fails, DialogResult
        /// is reset to None so the OK button does not close the form.
        /// </summary>
        private void u_okButton_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;                
                if (u_metricConfig.ValidateThresholds())
                {
                    u_metricConfig.WriteData();                    
                }
                else
                {
                    this.DialogResult = DialogResult.None;
                }
            }
            finally
            {
                // The cursor is restored even if validation or writing throws.
                Cursor.Current = Cursors.Default;
            }
        }

        private void MetricConfigDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Help is shown only when a framework was supplied through the public constructor.
            if (m_framework != null)
            {
                m_framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }
    }
}
