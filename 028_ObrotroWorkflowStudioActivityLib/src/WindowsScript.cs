using System;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    #region Designer attributes

    [ActivityTreePath("ActivityTreePath_Windows", typeof(WindowsScript))]
    [ToolboxBitmap(typeof(WindowsScript), "Resources.WindowsScript16.png")]
    [LocDisplayName("ActivityName_WindowsScript", typeof(WindowsScript))]
    [LocDescription("ActivityDesc_WindowsScript", typeof(WindowsScript))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.WindowsScript32.png", AssemblyType = typeof(WindowsScript))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(WindowsScriptValidator))]
    #endregion
    /// <summary>
    /// Custom activity to run Windows Scripts
    /// </summary>
    public class WindowsScript : ActivityBase
    {
        #region Private members

        /// <summary>
        /// Plain field, not a dependency property, so unlike the string properties it cannot be
        /// bound. Only embedded scripts use it.
        /// </summary>
        ScriptLanguage _scriptLanguage;

        #endregion

        public WindowsScript()
        {
            InitializeComponent();
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "windowsScript";
        }

        #region Properties

        /// <summary>
        /// Dependency properties let workflow bindings supply the inputs and consume StringOutput,
        /// which Execute writes.
        /// </summary>
        public static DependencyProperty ScriptParametersProperty = DependencyProperty.Register("ScriptParameters", typeof(string), typeof(WindowsScript));
        public static DependencyProperty EmbeddedScriptProperty = DependencyProperty.Register("EmbeddedScript", typeof(string), typeof(WindowsScript));
        public static DependencyProperty ScriptFileProperty = DependencyProperty.Register("ScriptFile", typeof(string), typeof(WindowsScript));
        public static DependencyProperty StringOutputProperty = DependencyProperty.Register("StringOutput", typeof(string), typeof(WindowsScript));

        [LocCategory("Parameters", typeof(WindowsScript))]
        [LocDisplayName("PropName_ScriptLanguage", typeof(WindowsScript))]
        [LocDescription("PropDesc_ScriptLanguage", typeof(WindowsScript))]
        [LocDefaultValue(typeof(string), "ScriptLanguage_VBScript", typeof(WindowsScript))]
        public ScriptLanguage ScriptLanguage
        {
            get { return _scriptLanguage; }
            set { _scriptLanguage = value; }
        }

        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_ScriptParameters", typeof(WindowsScript))]
        [LocDescription("PropDesc_ScriptParameters", typeof(WindowsScript))]
        [LocCategory("Parameters", typeof(WindowsScript))]
        public string ScriptParameters
        {
            get { return ((string)(GetValue(ScriptParametersProperty))); }
            set { SetValue(ScriptParametersProperty, value); }
        }

        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_ScriptCode", typeof(WindowsScript))]
        [LocDescription("PropDesc_ScriptCode", typeof(WindowsScript))]
        [LocCategory("Parameters", typeof(WindowsScript))]
        public string EmbeddedScript
        {
            get { return ((string)(GetValue(EmbeddedScriptProperty))); }
            set { SetValue(EmbeddedScriptProperty, value); }
        }

        [Browsable(true)]
        [Editor(typeof(OpenFileEditor), typeof(UITypeEditor))]
        [OpenFileEditorConfiguration(typeof(Resources), "ScriptOpenFileDlgID", "ScriptOpenFileDlgFilterID")]
        [LocDisplayName("PropName_ScriptFile", typeof(WindowsScript))]
        [LocDescription("PropDesc_ScriptFile", typeof(WindowsScript))]
        [LocCategory("Parameters", typeof(WindowsScript))]
        public string ScriptFile
        {
            get { return ((string)(GetValue(ScriptFileProperty))); }
            set { SetValue(ScriptFileProperty, value); }
        }

        [Output]
        [ShowInWFSEditors]
        [ReadOnly(true)] 
        [LocDisplayName("PropName_ScriptOutput", typeof(WindowsScript))]
        [LocDescription("PropDesc_ScriptOutput", typeof(WindowsScript))]
        [LocCategory("Category_ReadOnlyOutput", typeof(WindowsScript))]
        public string StringOutput
        {
            get { return ((string)(GetValue(StringOutputProperty))); }
            set { SetValue(StringOutputProperty, value); }
        }

        #endregion

        #region Event handler (to run after each OutputDataReceived)

        /// <summary>
        /// Per activity instance, so each run keeps its own output. Execute resets both before each run.
        /// </summary>
        StringBuilder scriptOutput = null;
        int numOfOutputStrs = 0;

        private void ScriptOutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Data is null when the stream closes; empty lines are dropped as well, so they don't
            // count toward numOfOutputStrs.
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                numOfOutputStrs++;
                scriptOutput.Append(outLine.Data + Environment.NewLine);
                // Only the second counted line gets an extra line break. For example, output lines
                // A, B, C build A, B, blank, C.
                if (numOfOutputStrs == 2)
                {
                    scriptOutput.Append(Environment.NewLine);
                }
            }
        }

        #endregion

        #region Execution

        /// <summary>
        /// File mode wins when both ScriptFile and EmbeddedScript are set. Any failure, including
        /// text on stderr, surfaces as one Exception built in the catch below; otherwise the
        /// activity closes at once.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expand the string properties
            this.ExpandStringProperties(executionContext.Activity);

            ProcessStartInfo pcs_StartInfo;
            string userScriptFile = "";
            string userScriptFileBase = null;
            // Every cscript command line starts with the logo switch and a space. The quoted
            // script path and then the parameters are appended after it.
            string cmdLineArgsForScript = EnglishOnly.NoLogo + EnglishOnly.EmptySpace; // All cscript calls must have this. It enables/suppresses the cscript banner output

            try
            {
                // Initialize the output state
                scriptOutput = new StringBuilder("");
                scriptOutput.Remove(0, scriptOutput.Length);
                numOfOutputStrs = 0;

                // Check if we are working with a file based or an embedded script
                if (ScriptFile != null && ScriptFile.Trim().Length > 0)
                {
                    // This is a file-based script
                    FileInfo sysScriptFile = new FileInfo(ScriptFile.Trim());
                    // A missing file fails before cscript starts, and the message names the
                    // ScriptFile property.
                    if (!sysScriptFile.Exists)
                        throw new Exception(string.Format(Resources.ERR_ScriptFileDoesNotExist, Resources.PropName_ScriptFile));
                    // Quoted so a path containing spaces stays a single argument.
                    cmdLineArgsForScript = cmdLineArgsForScript + EnglishOnly.DoubleQuote + ScriptFile.Trim() + EnglishOnly.DoubleQuote + EnglishOnly.EmptySpace;
                }
                else if (EmbeddedScript != null && EmbeddedScript.Trim().Length > 0)
                {
                    // This is an embedded script, get the user-entered code
                    string userEmbeddedScript = EmbeddedScript.Trim();

                    // Ok get a file to temporarily put our embedded script
                    userScriptFile = System.IO.Path.GetTempFileName();

                    // Get the base filename for this temp file and add the appropriate extension
                    userScriptFileBase = userScriptFile.Substring(0, userScriptFile.Length-3);
                    // GetTempFileName returns a name ending in ".tmp", so dropping 3 characters
                    // keeps the trailing dot. For example, tmp1A2.tmp becomes tmp1A2. followed by
                    // the extension. cscript picks the engine from that extension, which is the
                    // only place ScriptLanguage is used.
                    if (ScriptLanguage == ScriptLanguage.VBScript)
                        userScriptFileBase = userScriptFileBase + EnglishOnly.VBSFileExtension;
                    else
                        userScriptFileBase = userScriptFileBase + EnglishOnly.JSFileExtension;

                    // Write the scrip to the file
                    System.IO.File.WriteAllText(userScriptFileBase, userEmbeddedScript);

                    // Include this file as the cscript argument
                    cmdLineArgsForScript = cmdLineArgsForScript + EnglishOnly.DoubleQuote + userScriptFileBase + EnglishOnly.DoubleQuote + EnglishOnly.EmptySpace;
                }

                // Parameters go in unquoted after the script path, so the user's own quoting
                // decides how cscript splits them.
                if (ScriptParameters != null && ScriptParameters.Trim().Length > 0)
                {
                    cmdLineArgsForScript = cmdLineArgsForScript + ScriptParameters.Trim();
                }

                // Call cscript to run this script. Include all the arguments here.
                pcs_StartInfo = new ProcessStartInfo(EnglishOnly.CScriptEXE);
                pcs_StartInfo.Arguments = cmdLineArgsForScript;
                pcs_StartInfo.RedirectStandardOutput = true;
                pcs_StartInfo.RedirectStandardError = true;
                // Redirecting stdout and stderr requires UseShellExecute to be false.
                pcs_StartInfo.UseShellExecute = false;
                pcs_StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                pcs_StartInfo.ErrorDialog = false;
                // Keeps the console host from showing a window while the script runs.
                pcs_StartInfo.CreateNoWindow = true;

                // Execute the process
                Process process = Process.Start(pcs_StartInfo);

                // This is event-driven, so we need to set up the process to call the event handler function for each
                //  OutputDataReceived line
                process.OutputDataReceived += new DataReceivedEventHandler(ScriptOutputHandler);

                // Start capturing output
                process.BeginOutputReadLine();

                // Capture the Standard error synchronously since we need it before waiting for exit below
                string operationError = process.StandardError.ReadToEnd();

                // Wait for the process to exit
                process.WaitForExit();

                // If we encountered an error (stderr output), throw an exception at this point so user knows there was a problem 
                if (operationError.Length > 0)
                {
                    // Only stderr text decides failure; the exit code is not read. The catch below
                    // rewraps this message.
                    throw new ApplicationException(operationError);
                }

                // Clean up the data (strip newlines and carriage returns)
                string scriptOutput_FinalString = scriptOutput.Replace(EnglishOnly.NewLine, "").ToString();
                // Together with the line above, this removes the line breaks, so output lines A
                // and B end up as AB.
                scriptOutput_FinalString = scriptOutput_FinalString.Replace(EnglishOnly.CarriageReturn, "").ToString();

                // Assign the StringOutput activity property to support WF binding
                StringOutput = scriptOutput_FinalString;
            }
            catch (Exception ex)
            {
                // Handle the exception here (or pass it to the user)
                string sOpsError = string.Format(Resources.ERR_SomeError, ex.Message.ToString());

                // Is there an inner exception? If there is, see if we have any additional info to display to the user
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    // The inner exception's full ToString text, including its stack trace, is
                    // appended. Only text is carried into the new exception, not the exception
                    // object.
                    sOpsError = sOpsError + string.Format(Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
                }

                // Throw a custom exception
                throw new Exception(sOpsError);
            }
            finally
            {
                // The file written for EmbeddedScript, and the .tmp file that reserved its name,
                // are removed whether the script ran or failed.
                if (userScriptFileBase != null)
                {
                    System.IO.File.Delete(userScriptFileBase);
                    System.IO.File.Delete(userScriptFile);
                }
            }

            // Indicate that the activity has Closed
            return ActivityExecutionStatus.Closed;
        }
        #endregion
    }
}
