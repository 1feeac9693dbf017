/*
 * A modal dialog that wraps a FileEditorControl for editing a hotfix configuration file.
 * OpenFromFile is the entry point: it asks for a file, loads its configurations into the control,
 * puts the file name in the title, and then shows the form modally, returning the result. OK
 * checks the control's ChangesSaved flag and asks for confirmation before closing with unsaved
 * edits.
 */
namespace Obrotro.CMI.HotfixExtension.Dialogs
{
    #region Using derectives
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using Obrotro.CMI;
    using Obrotro.WinFormsControls.Forms;
    using Obrotro.CMI.HotfixExtension.Localisation;
    using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
    #endregion

    /// <summary>
    /// Summary description for CompareFileEditor.
    /// </summary>
    public class CompareFileEditor : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button m_bttnOK;
        private System.Windows.Forms.Button m_bttnCancel;
		private FileEditorControl m_fileEditorControl;
        private System.Windows.Forms.OpenFileDialog m_openFileDialog;
        private Obrotro.WinFormsControls.Forms.TLabel m_tLabelDescription;
        private System.ComponentModel.Container components = null;

        public CompareFileEditor()
        {
            InitializeComponent();

            // The OK and Cancel buttons.
            ButtonHandler.CreateButtonGroup(new ButtonBase[] {m_bttnOK, m_bttnCancel});             
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose (disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompareFileEditor));
            this.m_bttnOK = new System.Windows.Forms.Button();
            this.m_bttnCancel = new System.Windows.Forms.Button();
            this.m_fileEditorControl = new Obrotro.CMI.HotfixExtension.Dialogs.FileEditorControl();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_tLabelDescription = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // m_bttnOK
            // 
            resources.ApplyResources(this.m_bttnOK, "m_bttnOK");
            this.m_bttnOK.Name = "m_bttnOK";
            this.m_bttnOK.Click += new System.EventHandler(this.m_bttnOK_Click);
            // 
            // m_bttnCancel
            // 
            this.m_bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_bttnCancel, "m_bttnCancel");
            this.m_bttnCancel.Name = "m_bttnCancel";
            // 
            // m_fileEditorControl
            // 
            resources.ApplyResources(this.m_fileEditorControl, "m_fileEditorControl");
            this.m_fileEditorControl.Name = "m_fileEditorControl";
            // 
            // m_openFileDialog
            // 
            this.m_openFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.m_openFileDialog, "m_openFileDialog");
            // 
            // m_tLabelDescription
            // 
            this.m_tLabelDescription.AccessibleName = null;
            this.m_tLabelDescription.BackColor = System.Drawing.SystemColors.Control;
            this.m_tLabelDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.m_tLabelDescription, "m_tLabelDescription");
            this.m_tLabelDescription.MultiLine = true;
            this.m_tLabelDescription.Name = "m_tLabelDescription";
            this.m_tLabelDescription.TruncatedToolTipText = null;
            this.m_tLabelDescription.UnTruncatedToolTipText = null;
            // 
            // CompareFileEditor
            // 
            this.AcceptButton = this.m_bttnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_bttnCancel;
            this.Controls.Add(this.m_fileEditorControl);
            this.Controls.Add(this.m_bttnCancel);
            this.Controls.Add(this.m_bttnOK);
            this.Controls.Add(this.m_tLabelDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompareFileEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CompareFileEditor_HelpRequested);
            this.ResumeLayout(false);

        }
        #endregion

        #region Methods
        /// <summary>
        /// When the file dialog is cancelled, no file is loaded, but the editor is still shown with
        /// whatever the control already holds. A failed check returns Cancel without showing the
        /// editor.
        /// </summary>
        internal DialogResult OpenFromFile()
        {
            DialogResult result = this.m_openFileDialog.ShowDialog();
            if(result == DialogResult.OK)
            {
                // The trimmed name is used only for the empty and exists checks. FilePath and the
                // title use the untrimmed FileName.
                string hotfixConfigFile = this.m_openFileDialog.FileName.Trim();
                if(hotfixConfigFile.Length == 0)
                {
                    // Load error title and text for error message.
                    string errorTitle = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string errorMsgToDisplay = LocalisedString.Load("Hotfix_Global_", "$ErrorConfigFileNotFound");
                    CtxMessageBox.Show(errorMsgToDisplay, errorTitle, CtxButton.OK, MessageBoxIcon.Warning);
                    return DialogResult.Cancel;
                }
                
                if(!File.Exists(hotfixConfigFile))
                {
                    // Load error title and text for error message.
                    string errorTitle = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string errorMsgToDisplay = LocalisedString.Load("Hotfix_Global_", "$ErrorConfigFileNotFound");
                    CtxMessageBox.Show(errorMsgToDisplay, errorTitle, CtxButton.OK, MessageBoxIcon.Warning);
                    return DialogResult.Cancel;
                }
                
                // Read from file and set the hotfix configurations to the fileEditorControl.
                CollectionOfHotfixConfiguration hotfixes = HotfixConfiguration.GetHotfixConfigurationFromFile(hotfixConfigFile);
                if(hotfixes == null)
                {
                    // Load error title and text for error message.
                    string errorTitle = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string errorMsgToDisplay = LocalisedString.Load("Hotfix_Global_", "$ErrorHotfixConfigurationFromFile");
                    CtxMessageBox.Show(errorMsgToDisplay, errorTitle, CtxButton.OK, MessageBoxIcon.Warning);
                    return DialogResult.Cancel;
                }
                else
                {
                    // The collection and path are assigned before UpdateListView, so the list is
                    // rebuilt from the newly loaded data.
                    this.m_fileEditorControl.HotfixConfigurations = hotfixes;
                    this.m_fileEditorControl.FilePath = this.m_openFileDialog.FileName;
                    this.m_fileEditorControl.UpdateListView();

                    string fileName = Path.GetFileName(this.m_openFileDialog.FileName);
                    // The title is the localised prefix joined directly to the bare file name,
                    // with no separator added here.
                    this.Text = LocalisedString.Load("Hotfix_Config_", "$EditHotfixList_Text") + fileName;
                }
            }

            return this.ShowDialog();
        }
        #endregion

        #region Event Handlers

        private void m_bttnOK_Click(object sender, System.EventArgs e)
        {
            // Answering No keeps the editor open. Answering Yes closes it with OK without saving
            // the changes.
            if (!m_fileEditorControl.ChangesSaved)
            {
                // Load error title and text for error message.
                string caption = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                string message = LocalisedString.Load("Hotfix_Global_", "$QuestionChangesNotSaved");
                CtxButton result = CtxMessageBox.Show(message, caption, CtxButton.YesNo, MessageBoxIcon.Question);

                if (result == CtxButton.No) // not saved changes
                    return;
            }
            
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region HelpRequested
        /// <summary>
        /// Shows help with a null argument, the same as the add dialog does.
        /// </summary>
        private void CompareFileEditor_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            HotfixExtension.Framework.ShowHelp(null);
        }
        #endregion
    }
}
