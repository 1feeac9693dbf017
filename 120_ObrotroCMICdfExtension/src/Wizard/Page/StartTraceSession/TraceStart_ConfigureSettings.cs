/*
 * Wizard page that edits the log file mode (sequential or circular) and the maximum log file size
 * in the wizard's shared TraceSettings, beside a trace provider panel bound to the same settings.
 * On activation the panel is loaded and the controls are copied from the settings. The radio
 * handlers write the mode back at once, and Next writes both the mode and the size. The wizard
 * reference comes from the Load handler, so activation and the handlers assume Load has run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WinFormsControls.Wizard;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.Dialog;
using Obrotro.CMI.CdfExtension.Data;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.UI;




namespace Obrotro.CMI.CdfExtension.Wizard.Page.StartTraceSession
{    
    public class TraceStart_ConfigureSettings : WizardPage
    {
        /// <summary>
        /// Returns null until the page's Load handler has run.
        /// </summary>
        public WizStartTraceSession Wizard
        {
            get { return m_wiz; }
        }

        #region member variables
        private WizStartTraceSession  m_wiz;
        #endregion // member variables

        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private RadioButton radioButtonSequential;
        private RadioButton radioButtonCircular;
        private TraceProviderPanel traceProviderPanel;
        private Label label3;
        /// <summary>
        /// Accepts values from 1 to 10000 and starts at 50 until settings are copied in.
        /// </summary>
        private IntegerUpDown integerMaxFileSize;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public TraceStart_ConfigureSettings()
        {
            //
            // Required for Windows FormsClassUtils designer support
            //
            InitializeComponent();

            // The two mode buttons form one group.
            ButtonBase[] bb = { this.radioButtonSequential, this.radioButtonCircular };
            ButtonHandler.CreateButtonGroup(bb);

            this.PageTitle = Localizer.Load("CDF_WIZ_START_TRACE_", "$PAGE2_TITLE");
            this.PageDescription = Localizer.Load("CDF_WIZ_START_TRACE_", "$PAGE2_DESCRIPTION");
            this.PageStepDescription = Localizer.Load("CDF_WIZ_START_TRACE_", "$PAGE2_STEP_DESC");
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceStart_ConfigureSettings));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonSequential = new System.Windows.Forms.RadioButton();
            this.radioButtonCircular = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.traceProviderPanel = new Obrotro.CMI.CdfExtension.Dialog.TraceProviderPanel();
            this.integerMaxFileSize = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.integerMaxFileSize)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.integerMaxFileSize);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.radioButtonSequential);
            this.groupBox1.Controls.Add(this.radioButtonCircular);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // radioButtonSequential
            // 
            resources.ApplyResources(this.radioButtonSequential, "radioButtonSequential");
            this.radioButtonSequential.Name = "radioButtonSequential";
            this.radioButtonSequential.CheckedChanged += new System.EventHandler(this.radioButtonSequential_CheckedChanged);
            // 
            // radioButtonCircular
            // 
            resources.ApplyResources(this.radioButtonCircular, "radioButtonCircular");
            this.radioButtonCircular.Checked = true;
            this.radioButtonCircular.Name = "radioButtonCircular";
            this.radioButtonCircular.TabStop = true;
            this.radioButtonCircular.CheckedChanged += new System.EventHandler(this.radioButtonCircular_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // traceProviderPanel
            // 
            resources.ApplyResources(this.traceProviderPanel, "traceProviderPanel");
            this.traceProviderPanel.Name = "traceProviderPanel";
            // 
            // integerMaxFileSize
            // 
            resources.ApplyResources(this.integerMaxFileSize, "integerMaxFileSize");
            this.integerMaxFileSize.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.integerMaxFileSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.integerMaxFileSize.Name = "integerMaxFileSize";
            this.integerMaxFileSize.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // TraceStart_ConfigureSettings
            // 
            this.Controls.Add(this.traceProviderPanel);
            this.Controls.Add(this.groupBox1);
            this.Name = "TraceStart_ConfigureSettings";
            this.ParentSize = Obrotro.WinFormsControls.Wizard.WizardSize.SMALL;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.TraceStart_ConfigureSettings_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.integerMaxFileSize)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void TraceStart_ConfigureSettings_Load(object sender, EventArgs e)
        {
            m_wiz = this.ParentWizard as WizStartTraceSession;
        }

        private void textBoxMaxFileSize_Validating(object sender, CancelEventArgs e)
        {
            m_wiz.TraceSettings.LogFileSize = (int)this.integerMaxFileSize.Value;
        }

        public void UpdateControlStates()
        {
            // Any mode other than Sequential is shown as Circular.
            if (m_wiz.TraceSettings.LogFileMode == TraceSettings.LogFileModeEnum.Sequential)
            {
                // Checking a button here fires its handler, which writes the same mode straight
                // back to the settings.
                radioButtonSequential.Checked = true;
            }
            else
            {
                radioButtonCircular.Checked = true;
            }
            this.integerMaxFileSize.Value = m_wiz.TraceSettings.LogFileSize;
        }

        public override void OnActivate()
        {
            // The panel loads first with this page and the shared settings, then the mode and size
            // controls are refreshed from them.
            traceProviderPanel.OnLoad(this, m_wiz.TraceSettings);
            UpdateControlStates();
        }

        public override bool OnWizardNext()
        {
            if (radioButtonSequential.Checked)
            {
                m_wiz.TraceSettings.LogFileMode = TraceSettings.LogFileModeEnum.Sequential;
            }
            else
            {
                m_wiz.TraceSettings.LogFileMode = TraceSettings.LogFileModeEnum.Circular;
            }

            // The control bounds the value to 1 through 10000, so the cast to int cannot overflow.
            m_wiz.TraceSettings.LogFileSize = (int)this.integerMaxFileSize.Value;
            return base.OnWizardNext();
        }

        /// <summary>
        /// When the selection switches, both mode handlers fire, one for the button checked and one
        /// for the button cleared; each writes the same resulting mode, so their order does not
        /// matter.
        /// </summary>
        private void radioButtonSequential_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSequential.Checked)
            {
                m_wiz.TraceSettings.LogFileMode = TraceSettings.LogFileModeEnum.Sequential;
            }
            else
            {
                m_wiz.TraceSettings.LogFileMode = TraceSettings.LogFileModeEnum.Circular;
            }
        }

        /// <summary>
        /// The designer checks Circular before attaching this handler, so it does not run inside
        /// InitializeComponent while m_wiz is still null.
        /// </summary>
        private void radioButtonCircular_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonCircular.Checked)
            {
                m_wiz.TraceSettings.LogFileMode = TraceSettings.LogFileModeEnum.Circular;
            }
            else
            {
                m_wiz.TraceSettings.LogFileMode = TraceSettings.LogFileModeEnum.Sequential;
            }
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            base.OnHelpRequested(hevent);
            CdfExtension.Framework.ShowHelp(null);	
        }
    }
}
