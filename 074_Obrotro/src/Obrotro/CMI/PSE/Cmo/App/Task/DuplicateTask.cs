/*
 * Copies each selected published application under a new, unused name. ExecuteTask runs the work
 * in a BackgroundWorker through ProgressWorkerLauncher, with a progress text and a popup handler.
 * The worker calls LaunchTask, which opens each application's COM object and passes it to
 * PublishWithUniqueName. That method tries the name built from the $CopyOf resource first and then
 * numbered variants, each cut to 256 characters. It relies on Publish to tell a name clash apart
 * from other errors.
 */
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using System.Runtime.InteropServices;
using Obrotro.MfcomClient;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.Cmo.App.Task
{
    /// <summary>
    /// This method duplicates application in a farm
    /// </summary>
    public class DuplicateTask : BasicTaskBase
    {
        private static DuplicateTask s_instance = null;

        private DuplicateTask()
            : base(IsMultiSelectable.Yes,
            IsACommonTask.Yes,
            PSESubsystem.PublishedApps,
            "$DuplicateTaskName",
            "$DuplicateTaskDesc",
            string.Empty)
        {
            LocalizerSubsystem = PSESubsystem.PublishedApps;
            FailureErrorText = "$ErrorDuplicatingAppText";
            FailureErrorTitle = "$ErrorDuplicatingAppTitle";
            InvokeOnUIThread = true;
            PauseEventQueue = false;
        }

        public static DuplicateTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DuplicateTask();
                }
                return s_instance;
            }
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            using(BackgroundWorker worker = new BackgroundWorker())
            {                
                worker.WorkerSupportsCancellation = false;

                worker.DoWork += new DoWorkEventHandler(
                    (object sender, DoWorkEventArgs e) =>
                    {
                        // Runs on the worker thread and goes through Instance. Since the
                        // constructor is private and only Instance creates the object, this is the
                        // same task.
                        Instance.LaunchTask(context.Cmos);
                    }                    
                );

                ProgressWorkerLauncher.LaunchProgressWorker(
                    worker,
                    null,
                    ResString.GetGlobal("$CopyingObjectsText"),
                    ResString.GetGlobal("$CopyingObjectsTitle"),
                    PopupHandlerFactory.CreateInstance((Extension)context.CMIExtension)
                );
            }
        }
         
        private void LaunchTask(CollectionOfICmo apps)
        {
            foreach (ICmo cmo in apps)
            {        
                AppCmo app = (AppCmo)cmo;             
                // CurrentCmo is updated before each copy begins, so it names the application in
                // progress if an exception escapes.
                CurrentCmo = app;

                // Each application gets its own ComMgr, disposed before the next one. Any
                // exception other than a name clash leaves the loop, and later applications are
                // not copied.
                using (ComMgr comMgr = new ComMgr())    
                {
                    MetaFrameCOM.IMetaFrameApplication6 appCom = app.Farm.ComFactory.GetAppComByUid(comMgr, app.UID);
                    PublishWithUniqueName(app.AppName, appCom, 256);                    
                }                
            }
        }

        private static void PublishWithUniqueName(string baseName, MetaFrameCOM.IMetaFrameApplication6 appCom, int maxStrLen)
        {
            // With maxStrLen 256, a 300-character name is cut to 256 before formatting, and the
            // formatted name is cut again so that it also fits.
            baseName = CutStr(baseName, maxStrLen);
            string name = CutStr(ResString.Get(PSESubsystem.Common, "$CopyOf", baseName), maxStrLen);

            if (Publish(name, appCom)) return;

            // Retries with suffixes 0 through 999 in order. If every one clashes, the method
            // returns without a copy and without an error.
            for (int i = 0; i < 1000; ++i)
            {
                string suffix = i.ToString(CultureInfo.CurrentCulture);
                // The name is shortened by the suffix length first. For example, a 256-character
                // name with i = 12 keeps 254 characters and ends in "12".
                string nameWithSuffix = CutStr(name, maxStrLen - suffix.Length) + suffix;

                if (Publish(nameWithSuffix, appCom)) return;
            }
        }

        /// <summary>
        /// Returns true once SaveAs succeeds and false only for the name-exists COM code. Every
        /// other COM error is rethrown, and non-COM exceptions are not caught.
        /// </summary>
        private static bool Publish(string name, MetaFrameCOM.IMetaFrameApplication6 appCom)
        {
            try
            {
                appCom.SaveAs(name, 0);
                return true;
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode == unchecked((int) 0x820D0002)) // The application with the specified name already exists in the farm.
                {
                    return false;
                }
                throw;
            }
        }

        private static string CutStr(string str, int maxLen)
        {
            // Returns the string itself when it already fits; a null string throws.
            if (str.Length <= maxLen) return str;
            return str.Substring(0, maxLen);
        }
    }
}
