using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.IO;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Helpers;
using DAL;
using WFSDesigner.Properties;
using WFSDesignerLibrary;
using Obrotro.WorkflowStudio.WFSResources;

namespace WFSDesigner
{
    /// <summary>
    /// Interaction logic for NewWorkflowPrompt.xaml
    /// </summary>
    public partial class NewWorkflowPrompt : Window
    {
        /// <summary>
        /// Null means folder mode. SetDataStoreMode sets it, which switches validation in
        /// btnOK_Click from a folder check to a check for a unique name in the store.
        /// </summary>
        private WFStoreDB workflowStore;
       
        /// <summary>
        /// Suggests a free name under Globals.WorkflowFoldersPath before creating that folder. If
        /// the folder is missing, the first name (prefix + "1") is chosen.
        /// </summary>
        public NewWorkflowPrompt()
        {
            InitializeComponent();

            // Create the Workflow unique directory
            string newWorkflowFolderName = GetUniqueWorkflowFolderName();
            tbName.Text = newWorkflowFolderName;
            // Default the directory path
            tbLocation.Text = Globals.WorkflowFoldersPath;
            if (!Directory.Exists(Globals.WorkflowFoldersPath))
            {
                Directory.CreateDirectory(Globals.WorkflowFoldersPath);
            }
        }

        //When creating the project from Studio menu it is possible it has default path for saving projects (not only for uploading) 
        public NewWorkflowPrompt(string defaultWorkflowProjectFolder)
        {
            InitializeComponent();

            // Overwrites the shared Globals.WorkflowFoldersPath before the name is picked, because
            // GetUniqueWorkflowFolderName and the Browse dialog read it from there.
            Globals.WorkflowFoldersPath = defaultWorkflowProjectFolder;

            // Create the Workflow unique directory
            string newWorkflowFolderName = GetUniqueWorkflowFolderName();
            tbName.Text = newWorkflowFolderName;
            // Default the directory path
            tbLocation.Text = Globals.WorkflowFoldersPath;
            if (!Directory.Exists(Globals.WorkflowFoldersPath))
            {
                Directory.CreateDirectory(Globals.WorkflowFoldersPath);
            }
        }

        // Dialog for the db version of workflows
        public NewWorkflowPrompt(WFStoreDB workflowStore)
        {
            // Database mode: no default name is suggested and no folder is created.
            InitializeComponent();

            // Focus is set once the window has loaded, not in the constructor.
            this.Loaded += NewWorkflowPrompt_Loaded;
            SetDataStoreMode(workflowStore);
        }

        private void NewWorkflowPrompt_Loaded(object sender, RoutedEventArgs e)
        {
            tbName.Focus();
        }

        #region Properties

        public string WorkflowName
        {
            get { return tbName.Text; }
        }

        public string WorkflowLocation
        {
            get { return tbLocation.Text; }
        }

        public WorkflowProject.WorkflowTypeEnum WorkflowType
        {
            // SelectedIndex is cast straight to the enum, so combo items must be inserted in the
            // enum's order.
            get { return (WorkflowProject.WorkflowTypeEnum)cbWorkflowType.SelectedIndex; }
        }

        public WorkflowProject.CodeTypeEnum WorkflowCode
        {
            get { return (WorkflowProject.CodeTypeEnum)cbWorkflowCode.SelectedIndex; }
        }

        public WorkflowProject.CodeLanguageEnum WorkflowLanguage
        {
            get { return (WorkflowProject.CodeLanguageEnum)cbWorkflowLanguage.SelectedIndex; }
        }


        #endregion Properties

        /// <summary>
        /// Only hides the location controls; tbLocation.Text keeps whatever it held.
        /// </summary>
        public void SetDataStoreMode(WFStoreDB workflowStore)
        {
            this.workflowStore = workflowStore;

            // Collapse controls not needed for db version
            lblLocation.Visibility = Visibility.Collapsed;
            tbLocation.Visibility = Visibility.Collapsed;
            btnBrowse.Visibility = Visibility.Collapsed;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {            
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.SelectedPath = Globals.WorkflowFoldersPath;
            dialog.Description = Properties.Resources.SelectFolder;
            
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tbLocation.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Only the first failing check shows a message, because each one returns before the
            // next runs.
            if (workflowStore != null)
            {
                if (!IsWorkflowNameUniqueInDatabase(tbName.Text))
                {
                    return;
                }
            }
            else
            {
                if (!IsDirectoryValid(tbLocation.Text))
                {
                    return;
                }
            }

            if (!ValidateWorkflowName())
            {
                return;
            }

            // Answering Yes accepts the dialog with the name of the existing project.
            if (GlobalUtilities.ProjectExists(tbLocation.Text, tbName.Text))
            {
                MessageBoxResult rtn = MessageBox.Show(Properties.Resources.WorkflowExists, Properties.Resources.WorkflowExistsTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (rtn == MessageBoxResult.No)
                {
                    return;
                }
            }

            DialogResult = true;
            this.Close();
        }

        private bool IsWorkflowNameUniqueInDatabase(string workflowName)
        {
            bool isNameUnique = true;
            // Names are compared ignoring case, so "Flow1" clashes with an existing "flow1".
            var currentWorkflows = workflowStore.GetWorkflows(null);
            foreach (Workflow workflow in currentWorkflows)
            {
                if (string.Compare(workflow.Name, workflowName, true) == 0)
                {
                    isNameUnique = false;
                    break;
                }
            }

            if (!isNameUnique)
            {
                MessageBox.Show(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.DuplicateWorkflowNameMsg, Properties.Resources.WorkflowNameError, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check if name user has just entered is correct (not having illegal characters or it is now C# keyword) 
        /// </summary>
        /// The syntax is following
        /// ^    # Beginning of line/string
        /// [\p{Ll}\p{Lu}\p{Lt}\p{Lo}]    # Any character that is a valid beginning character for an identifier
        /// [\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}\p{Pc}\p{Lm}_]*    # Any character that is valid for the body of an identifier
        /// $    # End of line/string
        /// <returns><code>true</code> if the text matches and <code>false</code> if it does not.</returns>
        private bool ValidateWorkflowName()
        {
            string strErrorMsg = "";
            // The first character must be a letter, and the name must not be empty. For example,
            // "1Flow" and "_Flow" fail, while "Flow_1" passes.
            Match m = Regex.Match(WorkflowName, @"^[\p{Ll}\p{Lu}\p{Lt}\p{Lo}][\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}\p{Pc}\p{Lm}_]*$");
            if (!m.Success)
            {
                strErrorMsg = string.Format(Properties.Resources.IllegalCharactersInName, Environment.NewLine);
                MessageBox.Show(strErrorMsg, Properties.Resources.WorkflowNameError, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            string words = @"abstract|event|new|struct|as|explicit|null|switch|";
            words += @"base|extern|object|this|bool|false|operator|throw|break|finally|out|true|";
            words += @"byte|fixed|override|try|case|float|params|typeof|catch|for|private|uint|";
            words += @"char|foreach|protected|ulong|checked|goto|public|unchecked|class|if|readonly|";
            words += @"unsafe|const|implicit|ref|ushort|continue|in|return|using|decimal|int|sbyte|";
            words += @"virtual|default|interface|sealed|volatile|delegate|internal|short|void|";
            words += @"do|is|sizeof|while|double|lock|stackalloc|else|long|static|enum|namespace|string";

            // Search related words  
            m = Regex.Match(WorkflowName, @"\b(?<KEYWORD>" + words + @")\b");
            if (m.Success)
            {
                strErrorMsg = Properties.Resources.WorkflowNameCSharpKeyword;
                MessageBox.Show(strErrorMsg, Properties.Resources.WorkflowNameError, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        #region Private Methods

        /// <summary>
        /// Validate the user's entered path
        /// </summary>
        private bool IsDirectoryValid(string path)
        {
            bool result = false;

            try
            {
                // Validate source directory exists.
                if (Directory.Exists(path))
                {
                    // Verify we have write access by creating a temp file
                    string tempFilePath = Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp");
                    // Proves that a file can be created and reopened for writing. The file has a
                    // unique name and is created only if absent, so no existing file is touched.
                    FileStream fs = new FileStream(tempFilePath, FileMode.CreateNew);
                    fs.Close();
                    fs.Dispose();
                    fs = File.OpenWrite(tempFilePath);
                    fs.Close();
                    fs.Dispose();
                    File.Delete(tempFilePath);

                    result = true;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.FolderDoesNotExist, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Information, ex, Obrotro.WorkflowStudio.Helpers.EventID.GeneralError);
                MessageBox.Show(Properties.Resources.FolderProblem + Environment.NewLine + Environment.NewLine + ex.Message, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return result;
        }

        /// <summary>
        /// Create the default project name
        /// </summary>
        private string GetUniqueWorkflowFolderName()
        {

            string workflowFolderPath = Globals.WorkflowFoldersPath;


            // Returns the first free number. For example, if folders prefix+"1" and prefix+"2"
            // exist, the result is prefix+"3". Only directories are checked, not files.
            int counter = 1;
            while (true)
            {
                // generates and returns Workflow1, Workflow2, ...
                string pathShortName = Properties.Resources.WorkflowNamePrefix + counter.ToString();

                // try to check enumerated directories
                if (!Directory.Exists(Path.Combine(workflowFolderPath, pathShortName)))
                {
                    return pathShortName;
                }
                counter++;
            }
        }

        /// <summary>
        /// Initialized new workflow prompt window dialog and fills the combo boxes with initial values
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            // This runs during InitializeComponent, so the combos are filled before any
            // constructor code. Each combo holds one item at index 0, so the enum properties
            // return value 0.
            base.OnInitialized(e);

            cbWorkflowType.Items.Insert(0, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SequentialWorkflow);
            cbWorkflowType.SelectedIndex = 0;
 
            cbWorkflowCode.Items.Insert(0, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowWithCodeSeparation);
            cbWorkflowCode.SelectedIndex = 0;

            cbWorkflowLanguage.Items.Insert(0, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.CSharp);
            cbWorkflowLanguage.SelectedIndex = 0; 
        }

        #endregion
    }
}
