/*
 * Dialog that collects a folder and a workflow name for saving a copy of a project. On
 * initialization it proposes the configured workflow folder and the first name of the form
 * original name, copy text, number whose folder does not yet exist there. OK runs its checks in
 * order: folder writability, name syntax, keywords, then an overwrite confirmation. Only when all
 * of them pass does it set DialogResult to true and close; any failure leaves the dialog open for
 * correction.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.WFSResources.Properties;

namespace WFSDesigner
{
    /// <summary>
    /// Interaction logic for SaveAsWindow.xaml
    /// </summary>
    public partial class SaveAsWindow : Window
    {
        private String initialWorkflowName;

        public SaveAsWindow(String initialWorkflowName)
        {
            // The name is stored before InitializeComponent because loading the XAML raises
            // OnInitialized, which reads this field.
            this.initialWorkflowName = initialWorkflowName;
            InitializeComponent();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Starts in the shared workflow folder, which is also where the copy-number search
            // below looks for existing folders.
            tbLocation.Text = Globals.WorkflowFoldersPath;

            // find copy number
            String baseString = initialWorkflowName + Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Copy;
            Int32 copynumber = 1;
            String newName = baseString + copynumber;
            // Example: for Orders, if the folders Orders plus the copy text plus 1 and plus 2 both
            // exist, the loop stops at 3 and proposes that name.
            while (Directory.Exists(Path.Combine(tbLocation.Text, newName)))
            {
                copynumber += 1;
                newName = baseString + copynumber;
            }
            baseString = newName;
            tbName.Text = baseString;
            // The suggested name is selected and focused so that typing replaces it at once.
            tbName.SelectAll();
            tbName.Focus();
        }


        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog openFolderDialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                openFolderDialog.ShowNewFolderButton = true;

                // Cancelling the folder dialog leaves the location unchanged, and the using block
                // disposes the Windows Forms dialog afterwards.
                if (openFolderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    tbLocation.Text = openFolderDialog.SelectedPath;
                }
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Each check shows its own message box, so the handler only returns on failure and the
            // dialog stays open.
            if (!IsDirectoryValid(tbLocation.Text))
            {
                return;
            }

            if (!ValidateWorkflowName())
            {
                return;
            }

            // Answering No keeps the dialog open to pick another name or folder, while Yes goes on
            // and may overwrite the existing project.
            if (GlobalUtilities.ProjectExists(tbLocation.Text, tbName.Text))
            {
                // potential overwrite warning
                MessageBoxResult result = MessageBox.Show(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.DuplicateWorkflowNameWithOverwritePromptMsg, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowAlreadyExists,
                                         MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.No)
                {
                    return;
                }
            }

            DialogResult = true;

            Close();
        }

        private bool ValidateWorkflowName()
        {
            String strMessage = ""; // default
            // The name must start with a letter and may continue with letters, decimal digits,
            // connector punctuation, modifier letters and underscores. Order_1 passes, while
            // 1Order and an empty name fail.
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(tbName.Text, @"^[\p{Ll}\p{Lu}\p{Lt}\p{Lo}][\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}\p{Pc}\p{Lm}_]*$");

            // check for illegal characters in the workflow name
            if (!match.Success)
            {
                strMessage = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowNameIllegalCharMsg;
                MessageBox.Show(strMessage, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SaveWorkflowError, MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            
            // check for keywords in the workflow name
            match = System.Text.RegularExpressions.Regex.Match(tbName.Text, @"\b(?<KEYWORD>abstract|event|new|struct|as|explicit|null|switch|base|extern|object|this|bool|false|operator|throw|break|finally|out|true|byte|fixed|override|try|case|float|params|typeof|catch|for|private|uint|char|foreach|protected|ulong|checked|goto|public|unchecked|class|if|readonly|unsafe|const|implicit|ref|ushort|continue|in|return|using|decimal|int|sbyte|virtual|default|interface|sealed|volatile|delegate|internal|short|void|do|is|sizeof|while|double|lock|stackalloc|else|long|static|enum|namespace|string)\b");
            // A name that passed the first check is made only of word characters, so the word
            // boundaries fall at its two ends. This test therefore rejects only a name exactly
            // equal to one of the listed keywords, case-sensitively: class fails, while classes
            // and Class pass.
            if (match.Success)
            {
                strMessage = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowNameIncludesKeywordMsg;
                MessageBox.Show(strMessage, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SaveWorkflowError, MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tests that the path is valid
        /// </summary>
        /// <param name="path">The path the user entered.</param>
        /// <returns>true if the the directory is valid, false otherwise</returns>
        private bool IsDirectoryValid(string path)
        {
            // validate directory validation
            bool bValid = false;

            // Any exception from the probe, such as a denied permission, is traced and reported
            // with its message, and the folder is treated as invalid.
            try
            {
                if (Directory.Exists(path))
                {
                    // Proves create, write and delete rights by round-tripping a scratch file
                    // with a unique name, so no existing file in the folder is touched.
                    string testFile = Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp");
                    // test create
                    FileStream fs = File.Create(testFile);
                    // Each stream is closed before the next step, because the reopen and the
                    // delete would otherwise meet the still-open handle.
                    fs.Close();

                    // test write
                    fs = File.OpenWrite(testFile);
                    fs.Close();
                    File.Delete(testFile);

                    bValid = true;
                }
                else
                {
                    MessageBox.Show(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.TheSelectedFolderDoesNotExist, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Information, ex, EventID.GeneralError);
                MessageBox.Show(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ThereIsAProblemWithTheSelectedFolder + System.Environment.NewLine + System.Environment.NewLine + ex.Message, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // True only after create, write and delete all succeeded. A missing folder or any
            // exception leaves it false.
            return bValid;
        }
    }
}
