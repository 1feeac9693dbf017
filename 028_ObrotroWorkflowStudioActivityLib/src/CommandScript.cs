using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;
using System.IO;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    /// <summary>
    /// This activity executes a line of Dos Script, a .cmd file or a .bat file.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.CommandScript32.png", AssemblyType = typeof(CommandScript))]
    [LocDisplayName("ActivityName_CommandScript", typeof(CommandScript))]
    [LocDescription("ActivityDesc_CommandScript", typeof(CommandScript))]
    [ActivityTreePath("ActivityTreePath_Windows", typeof(CommandScript))]
    [ToolboxBitmap(typeof(CommandScript), "Resources.CommandScript16.png")]
    [ActivityValidator(typeof(CommandScriptValidator))]
    public class CommandScript : ActivityBase
    {

        #region Dependency Properties
        //Pattern: "Public Name" + Property
        public static DependencyProperty BatchParametersProperty = DependencyProperty.Register("BatchParameters", typeof(System.String), typeof(CommandScript));
        /// <summary>
        /// When BatchFile is non-blank, Execute runs that file and ignores this text.
        /// </summary>
        public static DependencyProperty CommandCodeProperty = DependencyProperty.Register("CommandCode", typeof(System.String), typeof(CommandScript));
        public static DependencyProperty BatchFileProperty = DependencyProperty.Register("BatchFile", typeof(System.String), typeof(CommandScript));
        /// <summary>
        /// Execute fills this with all collected standard output joined into one string, with the
        /// NewLine and CarriageReturn values removed.
        /// </summary>
        public static DependencyProperty StringOutputProperty = DependencyProperty.Register("StringOutput", typeof(System.String), typeof(CommandScript));
        #endregion Dependency Properties

        #region Fields
        /// <summary>
        /// Each CommandScript has its own buffer. Execute replaces it at the start of each run,
        /// and BatchOutputHandler appends to it.
        /// </summary>
        private StringBuilder batchOutput = null;
        #endregion

        /// <summary>
        /// This method sets the activity name
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "commandScript";

        }

        #region Constructors
        public CommandScript()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Public Properties

        [Browsable(true)]
        [LocDisplayName("PropName_BatchParameters", typeof(CommandScript))]
        [LocDescription("PropDesc_BatchParameters", typeof(CommandScript))]
        [LocCategory("Parameters", typeof(CommandScript))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string BatchParameters
        {
            get { return (string)base.GetValue(CommandScript.BatchParametersProperty); }
            set { base.SetValue(CommandScript.BatchParametersProperty, value); }
        }

        [Browsable(true)]
        [LocDescription("PropDesc_CommandCode", typeof(CommandScript))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(CommandScript))]
        [LocDisplayName("PropName_CommandCode", typeof(CommandScript))]
        public string CommandCode
        {
            get { return (string)base.GetValue(CommandScript.CommandCodeProperty); }
            set { base.SetValue(CommandScript.CommandCodeProperty, value); }
        }

        [LocDescription("PropDesc_CommandFilebatorcmd", typeof(CommandScript))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_CommandFilebatorcmd", typeof(CommandScript))]
        [LocCategory("Parameters", typeof(CommandScript))]
        public string BatchFile
        {
            get { return (string)base.GetValue(CommandScript.BatchFileProperty); }
            set { base.SetValue(CommandScript.BatchFileProperty, value); }
        }

        [LocDescription("PropDesc_CommandOutput", typeof(CommandScript))]
        [LocDisplayName("PropName_CommandOutput", typeof(CommandScript))]
        [Output()]
        [ShowInWFSEditors()]
        [ReadOnly(true)]
        [LocCategory("Category_ReadOnlyOutput", typeof(CommandScript))]
        public string StringOutput
        {
            get { return (string)base.GetValue(CommandScript.StringOutputProperty); }
            set { base.SetValue(CommandScript.StringOutputProperty, value); }
        }
        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Null Data marks the end of the stream. Empty lines are skipped as well, so blank output
        /// lines never reach the buffer.
        /// </summary>
        private void BatchOutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Collect the batch command output.
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                batchOutput.Append(outLine.Data + Environment.NewLine);
            }
        }


        /// <summary>
        /// These are the required execution methods for the Activity
        /// </summary>
        /// <param name="executionContext">The runtime context for the activity.</param>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // This runs before BatchFile, CommandCode and BatchParameters are read, so all three
            // see its result.
            base.ExpandStringProperties(executionContext.Activity);

            string tempFilePath = null;
            string batchFilePath = null;
            try
            {

                //Initializing the StringBuilder object here, in case this activity is invoked multiple times (e.g. multiple calls in a loop).
                batchOutput = new StringBuilder("");
                batchOutput.Remove(0, batchOutput.Length);

                string cmdName = ""; //File Path to cmd File ("H:\\blahblah.cmd")
                // A non-blank BatchFile wins. Its path is wrapped in DoubleQuote and followed by
                // EmptySpace before being used as the program to start.
                if (BatchFile != null && BatchFile.Trim().Length > 0)
                {
                    cmdName = cmdName + EnglishOnly.DoubleQuote + BatchFile.Trim() + EnglishOnly.DoubleQuote + EnglishOnly.EmptySpace;

                }
                else
                {
                    // This is reached only when BatchFile is blank; a null CommandCode throws
                    // here.
                    string cmd = CommandCode.Trim();

                    // GetTempFileName creates an empty .tmp file and returns its path.
                    tempFilePath = Path.GetTempFileName();

                    // The last three characters, "tmp", are replaced with BATFileExtension. For
                    // example, C:\Temp\tmp3A2F.tmp becomes C:\Temp\tmp3A2F. followed by that
                    // extension.
                    batchFilePath = tempFilePath.Substring(0, tempFilePath.Length - 3) + EnglishOnly.BATFileExtension;
                    // WriteAllText creates or overwrites the script file and writes UTF-8 without
                    // a byte order mark.
                    System.IO.File.WriteAllText(batchFilePath, cmd);

                    cmdName = cmdName + EnglishOnly.DoubleQuote + batchFilePath + EnglishOnly.DoubleQuote + EnglishOnly.EmptySpace;
                }

                string cmdArguments = "";
                if (BatchParameters != null && BatchParameters.Trim().Length > 0)
                {
                    cmdArguments += BatchParameters.Trim();
                }

                ProcessStartInfo startInfo = new ProcessStartInfo(cmdName);
                startInfo.Arguments = cmdArguments;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                // Redirecting standard output and error requires UseShellExecute to be false;
                // otherwise Start throws InvalidOperationException.
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.ErrorDialog = false;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Process process = Process.Start(startInfo);

                // The handler is attached before BeginOutputReadLine. No events fire until reading
                // begins, so early lines are not lost.
                process.OutputDataReceived += new DataReceivedEventHandler(BatchOutputHandler);
                process.BeginOutputReadLine();

                // Wait for the child process to complete
                //
                // First capture the standarderrror output into file ore memory and then wait.
                // Otherwise for a large enough output the child process will be come blocked by the pipe and the main thread will hang.
                string errorOutput = process.StandardError.ReadToEnd();
                // WaitForExit with no timeout also waits for the asynchronous output to reach end
                // of stream, so batchOutput is complete afterwards. A script that never ends
                // blocks this call.
                process.WaitForExit();

                // Any text on standard error fails the activity. The exit code is never read.
                if (errorOutput.Length > 0)
                {
                    throw new ApplicationException(errorOutput);
                }

                //Convert output from utf16 (.net string) to unicode
                byte[] byteOutput = System.Text.Encoding.UTF8.GetBytes(batchOutput.ToString().ToCharArray());
                batchOutput.Remove(0, batchOutput.Length);
                // The text is turned into UTF-8 bytes and read back as UTF-8, so accented and other
                // non-ASCII output comes through unchanged.
                batchOutput.Append(System.Text.Encoding.UTF8.GetString(byteOutput));

                //Replace New Liness and CarrirageReturns
                string tempOutput = batchOutput.Replace(EnglishOnly.NewLine, "").ToString();
                // With line breaks removed, output of several lines becomes one string with no
                // separator between them.
                tempOutput = tempOutput.Replace(EnglishOnly.CarriageReturn, "").ToString();

                StringOutput = tempOutput.ToString();
            }
            catch (Exception ex)
            {
                // All failures, including standard error text, are rewrapped with ERR_SomeError.
                string theException = String.Format(Resources.ERR_SomeError, ex.Message.ToString());

                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    theException += String.Format(Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
                }

                // The new exception has no InnerException; the inner exception's details survive
                // only as text.
                throw new Exception(theException);
            }
            finally
            {
                // The script file written for CommandCode, and the .tmp file that reserved its
                // name, are removed whether the script ran or failed.
                if (batchFilePath != null)
                {
                    File.Delete(batchFilePath);
                    File.Delete(tempFilePath);
                }
            }
            return ActivityExecutionStatus.Closed;
        }
        #endregion
    }
}
