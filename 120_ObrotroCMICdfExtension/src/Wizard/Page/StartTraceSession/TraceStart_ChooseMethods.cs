/*
 * Wizard page where the user picks how a trace session's settings are obtained: from a saved
 * setting file, from a template file, or by creating new settings. Every radio change, successful
 * browse and page activation runs UpdateControlStates. That method enables the matching path
 * controls, reroutes the wizard's next page and allows Next only once a path is chosen. Choosing a
 * setting file skips the page that normally follows, or makes this page a finish page when nothing
 * lies beyond it. On Next the chosen path, empty for new settings, goes to the wizard's
 * UseSettingFile, and a false result keeps the user here.
 */
using System;
using System.Windows.Forms;

using Obrotro;
using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WinFormsControls.Wizard;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.Data;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.UI;

namespace Obrotro.CMI.CdfExtension.Wizard.Page.StartTraceSession
{    
    public class TraceStart_ChooseMethods : WizardPage
    {
        #region member variables
        /// <summary>
        /// Assigned in the Load handler; UpdateControlStates dereferences it, so that method must
        /// not run before Load.
        /// </summary>
        private WizStartTraceSession m_wiz;
        /// <summary>
        /// Both paths start as empty strings rather than null, so the Length checks that gate Next
        /// work before any browse.
        /// </summary>
        private string m_strSettingFile = "";
        private string m_strTemplateFile = "";
        private OpenFileDialog m_ofdBrowse;
        /// <summary>
        /// Index of the page this one leads to by default, captured at Load so the default route
        /// can be restored after a reroute.
        /// </summary>
        int originalNext;

        private Label label2;
        private RadioButton radioButtonUseSettingFile;
        private Button buttonBrowseSettingFile;
        private TextBox textBoxSettingFile;
        private RadioButton radioButtonUseTemplateFile;
        private TextBox textBoxTemplateFile;
        private RadioButton radioButtonCreateNewSettings;
        private Button buttonBrowseTemplateFile;
        private Label label1;
        private Label label4;
        private Label label3;
        private Label label5;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion // member variables

        public TraceStart_ChooseMethods()
        {
            //
            // Required for Windows FormsClassUtils designer support
            //
            InitializeComponent();

            // Each browse button forms its own group, while the three radio buttons share one
            // group.
            ButtonBase[] bb1 = { this.buttonBrowseSettingFile };
            ButtonHandler.CreateButtonGroup(bb1);
            ButtonBase[] bb2 = { this.buttonBrowseTemplateFile };
            ButtonHandler.CreateButtonGroup(bb2);
            ButtonBase[] rb0 = { this.radioButtonUseSettingFile, this.radioButtonUseTemplateFile, this.radioButtonCreateNewSettings };
            ButtonHandler.CreateButtonGroup(rb0);

            this.PageTitle = Localizer.Load("CDF_WIZ_START_TRACE_", "$PAGE1_TITLE");
            this.PageDescription = Localizer.Load("CDF_WIZ_START_TRACE_", "$PAGE1_DESCRIPTION");
            this.PageStepDescription = Localizer.Load("CDF_WIZ_START_TRACE_", "$PAGE1_STEP_DESC");

            m_ofdBrowse = new OpenFileDialog();
            m_ofdBrowse.Multiselect = false;
            m_ofdBrowse.Filter = TraceSettings.Filter;
        }

        private void TraceStart_ChooseMethods_Load(object sender, EventArgs e)
        {
            m_wiz = this.ParentWizard as WizStartTraceSession;
            // Captured before any reroute, because UpdateControlStates overwrites NextPageIndex
            // and this field is then the only record of the default.
            this.originalNext = NextPageIndex;

            // Checking the button raises CheckedChanged and so UpdateControlStates, which needs
            // m_wiz and originalNext already assigned above.
            radioButtonUseSettingFile.Checked = true;
            radioButtonUseSettingFile.Focus();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceStart_ChooseMethods));
            this.radioButtonUseSettingFile = new System.Windows.Forms.RadioButton();
            this.buttonBrowseSettingFile = new System.Windows.Forms.Button();
            this.textBoxSettingFile = new System.Windows.Forms.TextBox();
            this.radioButtonUseTemplateFile = new System.Windows.Forms.RadioButton();
            this.textBoxTemplateFile = new System.Windows.Forms.TextBox();
            this.radioButtonCreateNewSettings = new System.Windows.Forms.RadioButton();
            this.buttonBrowseTemplateFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // radioButtonUseSettingFile
            // 
            resources.ApplyResources(this.radioButtonUseSettingFile, "radioButtonUseSettingFile");
            this.radioButtonUseSettingFile.Name = "radioButtonUseSettingFile";
            this.radioButtonUseSettingFile.TabStop = true;
            this.radioButtonUseSettingFile.CheckedChanged += new System.EventHandler(this.radioButtonUseSettingFile_CheckedChanged);
            // 
            // buttonBrowseSettingFile
            // 
            resources.ApplyResources(this.buttonBrowseSettingFile, "buttonBrowseSettingFile");
            this.buttonBrowseSettingFile.Name = "buttonBrowseSettingFile";
            this.buttonBrowseSettingFile.Click += new System.EventHandler(this.buttonBrowseSettingFile_Click);
            // 
            // textBoxSettingFile
            // 
            resources.ApplyResources(this.textBoxSettingFile, "textBoxSettingFile");
            this.textBoxSettingFile.Name = "textBoxSettingFile";
            this.textBoxSettingFile.ReadOnly = true;
            // 
            // radioButtonUseTemplateFile
            // 
            resources.ApplyResources(this.radioButtonUseTemplateFile, "radioButtonUseTemplateFile");
            this.radioButtonUseTemplateFile.Name = "radioButtonUseTemplateFile";
            this.radioButtonUseTemplateFile.CheckedChanged += new System.EventHandler(this.radioButtonUseTemplateFile_CheckedChanged);
            // 
            // textBoxTemplateFile
            // 
            resources.ApplyResources(this.textBoxTemplateFile, "textBoxTemplateFile");
            this.textBoxTemplateFile.Name = "textBoxTemplateFile";
            this.textBoxTemplateFile.ReadOnly = true;
            // 
            // radioButtonCreateNewSettings
            // 
            resources.ApplyResources(this.radioButtonCreateNewSettings, "radioButtonCreateNewSettings");
            this.radioButtonCreateNewSettings.Name = "radioButtonCreateNewSettings";
            this.radioButtonCreateNewSettings.CheckedChanged += new System.EventHandler(this.radioButtonCreateNewSettings_CheckedChanged);
            // 
            // buttonBrowseTemplateFile
            // 
            resources.ApplyResources(this.buttonBrowseTemplateFile, "buttonBrowseTemplateFile");
            this.buttonBrowseTemplateFile.Name = "buttonBrowseTemplateFile";
            this.buttonBrowseTemplateFile.Click += new System.EventHandler(this.buttonBrowseTemplateFile_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // TraceStart_ChooseMethods
            // 
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButtonUseSettingFile);
            this.Controls.Add(this.buttonBrowseSettingFile);
            this.Controls.Add(this.textBoxSettingFile);
            this.Controls.Add(this.radioButtonUseTemplateFile);
            this.Controls.Add(this.textBoxTemplateFile);
            this.Controls.Add(this.radioButtonCreateNewSettings);
            this.Controls.Add(this.buttonBrowseTemplateFile);
            this.Controls.Add(this.label2);
            this.Name = "TraceStart_ChooseMethods";
            this.ParentSize = Obrotro.WinFormsControls.Wizard.WizardSize.SMALL;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.TraceStart_ChooseMethods_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void buttonBrowseSettingFile_Click(object sender, EventArgs e)
        {
            // On cancel the stored path and the control states stay as they were.
            if (m_ofdBrowse.ShowDialog() == DialogResult.OK)
            {
                // The field, not the text box, is what gates Next and what OnWizardNext passes on.
                textBoxSettingFile.Text = m_strSettingFile = m_ofdBrowse.FileName;
                UpdateControlStates();
            }
        }

        private void buttonBrowseTemplateFile_Click(object sender, EventArgs e)
        {
            if (m_ofdBrowse.ShowDialog() == DialogResult.OK)
            {
                textBoxTemplateFile.Text = m_strTemplateFile = m_ofdBrowse.FileName;
                UpdateControlStates();
            }
        }

        private void radioButtonUseSettingFile_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void radioButtonUseTemplateFile_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void radioButtonCreateNewSettings_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        /// <summary>
        /// Everything is derived from the current radio and path state, so repeated calls give the
        /// same result.
        /// </summary>
        private void UpdateControlStates()
        {
            if (radioButtonUseSettingFile.Checked)
            {
                radioButtonUseSettingFile.Focus();
            }

            if (radioButtonUseTemplateFile.Checked)
            {
                radioButtonUseTemplateFile.Focus();
            }

            // Only the checked option's path box and browse button are enabled; creating new
            // settings leaves all four disabled.
            textBoxSettingFile.Enabled = radioButtonUseSettingFile.Checked;
            buttonBrowseSettingFile.Enabled = radioButtonUseSettingFile.Checked;

            textBoxTemplateFile.Enabled = radioButtonUseTemplateFile.Checked;
            buttonBrowseTemplateFile.Enabled = radioButtonUseTemplateFile.Checked;

            // this is to support complete trace session setting
            // dynamically change the next page, once it is set, TraceStart_Confirm
            // page is displayed with a complete trace session settings retrieved
            if (radioButtonUseSettingFile.Checked)
            {
                // Skips one page: with originalNext 1 and Pages[1].NextPageIndex 2, choosing a
                // setting file makes Next jump straight to page 2.
                int nNext = this.ParentWizard.Pages[originalNext].NextPageIndex;
                // A target at or past Pages.Count means no page follows the skipped one, so this
                // page must offer Finish instead.
                if (nNext >= this.ParentWizard.Pages.Count)
                {
                    MakeFinishPage();
                }
                SetNextPage(nNext);
            }
            else
            {
                // Any other choice restores the default route, so the skipped page is shown again.
                SetNextPage(originalNext);
            }
            // The steps and the title's page count follow the pages the choice leads through.
            m_wiz.UpdateButtonsAndSteps();


            if (radioButtonUseSettingFile.Checked)
            {
                // Next stays disabled until a path has been browsed for the checked option; new
                // settings need no file.
                m_wiz.SetNextEnabled((m_strSettingFile.Length == 0) ? false : true);
            }
            else if (radioButtonUseTemplateFile.Checked)
            {
                m_wiz.SetNextEnabled((m_strTemplateFile.Length == 0) ? false : true);
            }
            else
            {
                m_wiz.SetNextEnabled(true);
            }
        }

        public override void OnActivate()
        {
            UpdateControlStates();
        }

        public override bool OnWizardNext()
        {
            // Stays empty when creating new settings, so UseSettingFile receives an empty path for
            // that choice.
            string strFile = "";
            if (radioButtonUseSettingFile.Checked)
            {
                strFile = m_strSettingFile;
            }
            else if (radioButtonUseTemplateFile.Checked)
            {
                strFile = m_strTemplateFile;
            }

            // A false result cancels the move, leaving the user on this page to choose again.
            if (false == m_wiz.UseSettingFile(strFile))
            {
                return false;
            }

            return base.OnWizardNext();
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            base.OnHelpRequested(hevent);
            // Help opens through the extension framework with no topic argument.
            CdfExtension.Framework.ShowHelp(null);	
        }
    }
}
