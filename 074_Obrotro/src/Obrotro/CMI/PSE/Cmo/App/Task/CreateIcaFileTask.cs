/*
 * Lets a user export an Ica file for one selected application. ExecuteTask shows
 * CreateIcaFileDialog, and if the user confirms it, runs CreateFile on a BackgroundWorker under a
 * progress dialog. CreateFile looks the application up through the farm's COM factory and passes
 * the application's stored display settings to ExportICAFile. The window-size helpers turn the
 * application's WindowSize into either an absolute height and width or a percentage scale, and
 * fill the form that is not used with zero. Callers reach the task through the lazily created
 * Instance, so they all share one object and its CurrentCmo.
 */
using System;
using System.ComponentModel;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.App.Dialog;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using Obrotro.MfcomClient;
using MetaFrameCOM;

namespace Obrotro.CMI.PSE.Cmo.App.Task
{
    /// <summary>
    /// A task implementation that creates an Ica file for an application
    /// </summary>
    public class CreateIcaFileTask : BasicTaskBase
    {
        /// <summary>The singleton instance.</summary>
        private static CreateIcaFileTask s_instance;

        // Constructors

        // Construct the task, setting up its failure messages.
        private CreateIcaFileTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, PSESubsystem.App, "$CreateIcaFileName", "$CreateIcaFileDesc", string.Empty)
        {
            // The failure text and title below are $ resource keys, like the $CreatingIcaFile key
            // that ExecuteTask looks up under the App subsystem.
            InvokeOnUIThread = true;
            LocalizerSubsystem = PSESubsystem.App;
            FailureErrorText = "$FailedCreateIcaText";
            FailureErrorTitle = "$FailedCreateIcaTitle";
        } // CreateIcaFileTask

        // Properties

        /// <summary>Gets and returns the Singleton instance.</summary>
        /// <value> instance of the Singleton.</value>
        public static CreateIcaFileTask Instance
        {
            get
            {
                // The task is created on the first read, and every later read returns that same
                // object.
                if (s_instance == null)
                {
                    s_instance = new CreateIcaFileTask();
                }
                return s_instance;
            } // get
        } // Instance

        // Methods

        // Ask for the file details, then export the Ica file in the background.
        protected override void ExecuteTask(ActivateContext context)
        {
            // Only the first selected object is used, because the task is built as not
            // multi-selectable. That object must be an AppCmo, or the cast on the next line
            // throws.
            this.CurrentCmo = context.Cmos[0];
            var application = (AppCmo) this.CurrentCmo;

            var fileDialog = new CreateIcaFileDialog(application.Farm, application.Name);
            // Any result other than OK, such as closing the dialog, ends the task without writing
            // a file.
            if (fileDialog.ShowDialog(context.CMIExtension.MainWindow) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            using (var worker = new BackgroundWorker())
            {
                // Set the properties of the progress dialog
                worker.WorkerSupportsCancellation = false;
                // The handler reads the file name, server and port from the dialog after it has
                // closed, so the exported values are the ones the user confirmed.
                worker.DoWork += (o, e) => CreateFile(application, fileDialog.IcaFileName, fileDialog.XmlServerName, fileDialog.XmlServerPort);

                // And go!
                ProgressWorkerLauncher.LaunchProgressWorker(worker, /*InteractivePropertyPage*/null, ResString.Get(PSESubsystem.App, "$CreatingIcaFile"), fileDialog.Text,
                                                            PopupHandlerFactory.CreateInstance(application.Farm.Extension));
            }
        }

        /// <summary>
        /// Exports the Ica file for app to icaFileName. The COM objects come from a ComMgr that
        /// lives only for the using block, so the export call must stay inside that block. The
        /// window arguments come from the helpers below. For example, Std800x600 gives height 600,
        /// width 800, scale 0 and absolute flag 1, while FullScreen gives height 0, width 0, scale
        /// 100 and flag 0.
        /// </summary>
        internal static void CreateFile(AppCmo app, string icaFileName, string xmlServerName, int xmlServerPort)
        {
            IComFactory farmComFactory = app.Farm.ComFactory;
            using (var comMgr = new ComMgr())
            {
                // The application is found by its UID, and its Windows application object is then
                // taken from it. ExportICAFile is called on that second object.
                var appCOM = farmComFactory.GetAppComByUid(comMgr, app.UID);

                var winCOM = farmComFactory.GetWinAppCom(comMgr, appCOM);
                // EncryptionLevel is converted through the AppCmo encryption map.
                // EnableLegacyAudio set to true selects best quality sound; false selects standard
                // quality.
                winCOM.ExportICAFile(icaFileName,
                    GetHeight(app.WindowSize, app.CustomWindowHeight),
                    GetWidth(app.WindowSize, app.CustomWindowWidth),
                    GetWindowScale(app.WindowSize, app.PercentWindowSize),
                    (int) app.ColorDepths,
                    AppCmo.EnumMapping.EncryptionMap.From(app.EncryptionLevel),
                    app.EnableLegacyAudio ? MFWinSoundType.MF_BEST_QUALITY_SOUND : MFWinSoundType.MF_STANDARD_QUALITY_SOUND,
                    IsAbsoluteWindowSize(app.WindowSize) ? 1 : 0,
                    IsSeamless(app) ? 1 : 0,
                    1,
                    xmlServerName,
                    xmlServerPort
                    );
            }
        }

        /// <summary>
        /// Returns the pixel height for a standard size and the caller's customHeight for Custom.
        /// Percent and FullScreen return 0, because GetWindowScale covers those sizes instead.
        /// </summary>
        private static int GetHeight(WindowSize windowSize, int customHeight)
        {
            if (!IsAbsoluteWindowSize(windowSize))
            {
                return 0;
            }

            switch (windowSize)
            {
                case WindowSize.Std640x480:
                    return 480;
                case WindowSize.Std800x600:
                    return 600;
                case WindowSize.Std1024x768:
                    return 768;
                case WindowSize.Std1280x1024:
                    return 1024;
                case WindowSize.Std1600x1200:
                    return 1200;
                case WindowSize.Custom:
                    return customHeight;
                default:
                    throw new ArgumentOutOfRangeException("windowSize");
            }
        }

        /// <summary>
        /// Works like GetHeight but for widths. For example, Std1280x1024 gives 1280, Custom gives
        /// customWidth, and Percent or FullScreen give 0.
        /// </summary>
        private static int GetWidth(WindowSize windowSize, int customWidth)
        {
            if (!IsAbsoluteWindowSize(windowSize))
            {
                return 0;
            }

            switch (windowSize)
            {
                case WindowSize.Std640x480:
                    return 640;
                case WindowSize.Std800x600:
                    return 800;
                case WindowSize.Std1024x768:
                    return 1024;
                case WindowSize.Std1280x1024:
                    return 1280;
                case WindowSize.Std1600x1200:
                    return 1600;
                case WindowSize.Custom:
                    return customWidth;
                default:
                    throw new ArgumentOutOfRangeException("windowSize");
            }
        }

        /// <summary>
        /// Returns a percentage for the relative sizes: Percent passes percentScale through and
        /// FullScreen gives 100. Every absolute size gives 0, so only one form of size is ever set.
        /// </summary>
        private static int GetWindowScale(WindowSize windowSize, int percentScale)
        {
            if (IsAbsoluteWindowSize(windowSize))
            {
                return 0;
            }

            switch (windowSize)
            {
                case WindowSize.Percent:
                    return percentScale;
                case WindowSize.FullScreen:
                    return 100;
                default:
                    throw new ArgumentOutOfRangeException("windowSize");
            }
        }

        /// <summary>
        /// Splits WindowSize into absolute and relative sizes, and any value outside these eight
        /// throws. The three helpers above call this first, so an unknown size fails here before it
        /// reaches their own switches.
        /// </summary>
        private static bool IsAbsoluteWindowSize(WindowSize windowSize)
        {
            switch (windowSize)
            {
                case WindowSize.Std640x480:
                case WindowSize.Std800x600:
                case WindowSize.Std1024x768:
                case WindowSize.Std1280x1024:
                case WindowSize.Std1600x1200:
                case WindowSize.Custom:
                    return true;
                case WindowSize.Percent:
                case WindowSize.FullScreen:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("windowSize");
            }
        }

        /// <summary>
        /// An application counts as seamless when it is ICA and its types do not include Desktop. A
        /// published desktop therefore gets 0.
        /// </summary>
        private static bool IsSeamless(AppCmo app)
        {
            return app.IsIca && !app.AppTypes.Contains(AppProtocolTypes.Desktop);
        }
    } // CreateIcaFileTask
}
