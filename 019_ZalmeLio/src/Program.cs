/*
 * Asks for confirmation, then finds the products to remove and runs MainForm over them, turning
 * the form's result into the process exit code. Declining and finding nothing both return 0. The
 * installer UI level is set to None for the whole search and the form's lifetime.
 */
using System;
using System.Windows.Forms;
using ZalmeLio.WindowsInstaller;

namespace ZalmeLio
{
    public static class Program
    {
        enum ExitCode
        {
            Success = 0,
            Cancel = -1,
            Failure = -2,
        }

        /// <summary>
        /// Windows Forms requires a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static int Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            DialogResult confirmationResult = MessageBox.Show(ZalmeLio.Properties.Resources.Confirmation, ZalmeLio.Properties.Resources.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (confirmationResult != DialogResult.Yes)
            {
                // Declining is reported as success, not as a cancel.
                return (int)ExitCode.Success;
            }

            int exitCode = InternalMain();
            LocalDebug.WriteLine("ZalmeLio - Exit Code = {0}", exitCode.ToString());

            return exitCode;
        }

        private static int InternalMain()
        {
            // Held while the finder and the form run, and disposed only after the exit code is
            // computed.
            using (new InternalUIContext(InstallUILevel.None, IntPtr.Zero))
            {
                AmcExtension[] extensions = AmcExtensionFinder.GetExtensionsForUninstall();

                if (extensions.Length == 0)
                {
                    // Nothing to do.
                    return (int)ExitCode.Success;
                }

                MainForm mainForm = new MainForm(extensions);
                Application.Run(mainForm);

                return GetExitCodeFromDialogResult(mainForm.DialogResult);
            }
        }

        /// <summary>
        /// OK gives 0 and Cancel gives -1; Abort, None or any other result gives -2.
        /// </summary>
        private static int GetExitCodeFromDialogResult(DialogResult dialogResult)
        {
            if (dialogResult == DialogResult.OK)
            {
                return (int)ExitCode.Success;
            }
            else if (dialogResult == DialogResult.Cancel)
            {
                return (int)ExitCode.Cancel;
            }
            else
            {
                return (int)ExitCode.Failure;
            }
        }
    }
}
