/*
 * Reads application lists and FTA data from package files, running each read on a BackgroundWorker
 * inside a progress dialog. BrowseForPackage asks the user for a file and hands it to
 * ReadPackagedApps, and ReadFtaData reads the FTA data for one named app. Both go through
 * ExecuteWorkerWithProgress, which returns whatever the worker put in DoWorkEventArgs.Result, or
 * null if the progress run did not complete. The workers report their outcome in that one object.
 * A collection means success, and null means missing input. True means the package could not be
 * opened, and false means a logged FileNotFoundException or MissingMethodException.
 */
#region -------------- Imports  -------------------
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
#endregion

namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    public static class PackageReader
    {
        #region Methods (9) 

        /// <summary>
        /// Returns null and sets fileName to null when the dialog is not confirmed. Otherwise it
        /// returns the result of ReadPackagedApps, which can also be null after an error has been
        /// shown.
        /// </summary>
        public static ReadOnlyCollection<PackagedApp> BrowseForPackage(IPopupHandler popupHandler, out string fileName)
        {
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.Filter = ResString.Get(PSESubsystem.App, "$StreamedPackageFileFilter");
                openDialog.FilterIndex = 0;
                openDialog.Multiselect = false;
                openDialog.RestoreDirectory = true;
                openDialog.Title = ResString.Get(PSESubsystem.App, "$StreamedPackageFileOpenTitle");
                openDialog.ValidateNames = true;

                if (popupHandler.ShowDialog(openDialog) == DialogResult.OK)
                {
                    fileName = openDialog.FileName;
                    return ReadPackagedApps(popupHandler, fileName);
                }
            }

            fileName = null;
            return null;
        }

        /// <summary>
        /// The file and app are packed into one PackageToRead because the worker takes a single
        /// argument. The cast gives null for a null result, for false, or for an incomplete run, so
        /// callers see only a collection or null, and this path shows no error.
        /// </summary>
        public static ReadOnlyCollection<NetRadePkg.FtaData> ReadFtaData(IPopupHandler popupHandler, string fileName, string app)
        {
            PackageToRead package = new PackageToRead();
            package.FileName = fileName;
            package.App = app;

            return ExecuteWorkerWithProgress(popupHandler, GetPackagedAppFtaWorker, package) as ReadOnlyCollection<NetRadePkg.FtaData>;
        }

        public static ReadOnlyCollection<PackagedApp> ReadPackagedApps(IPopupHandler popupHandler, string fileName)
        {
            object result = ExecuteWorkerWithProgress(popupHandler, GetPackageApplicationsWorker, fileName);
            ReadOnlyCollection<PackagedApp> apps = result as ReadOnlyCollection<PackagedApp>;

            if (apps == null)
            {
                // A false result means the package library could not be loaded,
                // a true result means the file is not a valid package
                bool invalidPackage = result == null || (bool)result;
                // Null is counted as an invalid package together with true, so an empty file name
                // or an incomplete progress run also shows the invalid-package message.
                if (!invalidPackage)
                {
                    popupHandler.ShowError(ResString.Get(PSESubsystem.App, "$ErrorLoadLibrary", fileName), "$ErrorLoadLibraryTitle");
                }
                else
                {
                    popupHandler.ShowError(ResString.Get(PSESubsystem.App, "$ErrorInvalidPackageText", fileName), "$ErrorInvalidPackageTitle");
                }
                return null;
            }

            // Apps with empty names are skipped, so a readable package can still give an empty
            // collection. That case is reported and turned into null, so callers only have to test
            // for null.
            if (apps.Count < 1)
            {
                popupHandler.ShowError("$ErrorNoAppsInPackageText", "$ErrorNoAppsInPackageTitle");
                apps = null;
            }

            return apps;
        }

        /// <summary>
        /// The progress dialog is disposed before the result is checked, and only the
        /// LaunchProgressResult is kept. Any status other than Complete gives null, which callers
        /// cannot tell apart from a worker's own null result.
        /// </summary>
        private static object ExecuteWorkerWithProgress(IPopupHandler popupHandler, BackgroundWorker worker, object args)
        {
            LaunchProgressResult result;
            using (ProgressDialog progress = new ProgressDialog())
            {
                progress.Description = ResString.Get(PSESubsystem.App, "$ReadingPackageText");
                progress.Title = ResString.Get(PSESubsystem.App, "$ReadingPackageTitle");
                progress.Worker = worker;
                progress.Args = args;

                result = popupHandler.StartProgress(progress);
            }

            if (result.Status != LaunchCompletionStatus.Complete)
            {
                return null;
            }

            return result.Result;
        }

        /// <summary>
        /// A new worker is built on every get, so each read has its own single DoWork subscription.
        /// Cancellation is not supported, so the worker cannot be asked to stop partway through.
        /// </summary>
        private static BackgroundWorker GetPackageApplicationsWorker
        {
            get
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += new DoWorkEventHandler(GetPackageApplications);
                return worker;
            }
        }

        private static void GetPackageApplications(object contextObj, DoWorkEventArgs args)
        {
            string fileName = (string)args.Argument;
            // Result is reset first so that every early return reports null unless it sets
            // something else.
            args.Result = null;

            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            List<PackagedApp> apps = new List<PackagedApp>();
            try
            {
                using (NetRadePkg.NetRadePackage package = NetRadePkg.NetRadePackage.CreateInstance(fileName))
                {
                    if (package == null)
                    {
                        // True is the invalid-package signal that ReadPackagedApps turns into the
                        // invalid-package error.
                        args.Result = true;
                        return;
                    }

                    foreach (NetRadePkg.NetRadePkgApp pkgApp in package.PkgApps)
                    {
                        if (!string.IsNullOrEmpty(pkgApp.Name))
                        {
                            // The file name is stored as the app's Address.
                            // PackagedApp.ReadFtaDatas later passes it back as the file to reopen.
                            PackagedApp app = new PackagedApp(GetDefaultIcon(pkgApp), fileName, pkgApp.Name);
                            app.PopulateFtaDatas(pkgApp.FTAs);
                            apps.Add(app);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Only these two exception types are logged and turned into false. Any other
                // exception is rethrown by the bare throw, keeping its stack.
                if (ex is FileNotFoundException || ex is System.MissingMethodException)
                {
                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(ex);
                    args.Result = false;
                    return;
                }
                throw;
            }

            args.Result = new ReadOnlyCollection<PackagedApp>(apps);
        }

        /// <summary>
        /// The loop returns on its first pass, so only the first icon's bytes are used. With no
        /// icons it falls back to the app's DefaultIcon, and then to the cached PubApp icon when
        /// that is null.
        /// </summary>
        private static CtxIcon GetDefaultIcon(NetRadePkg.NetRadePkgApp app)
        {
            // Use the first icon in the package if there is one
            foreach (byte[] iconBytes in app.Icons)
            {
                return new CtxIcon(iconBytes);
            }

            Icon defaultIcon = app.DefaultIcon;
            return new CtxIcon(defaultIcon ?? ResIcon.GetCachedIcon(IconId.PubApp));
        }

        private static BackgroundWorker GetPackagedAppFtaWorker
        {
            get
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += new DoWorkEventHandler(GetPackagedAppFta);
                return worker;
            }
        }

        /// <summary>
        /// Finds the app by an exact, case-sensitive name match. The loop does not stop at a match,
        /// so if several apps share the name the last one wins, and with no match the result stays
        /// null.
        /// </summary>
        private static void GetPackagedAppFta(object contextObj, DoWorkEventArgs args)
        {
            PackageToRead packageToRead = (PackageToRead)args.Argument;
            args.Result = null;

            if (string.IsNullOrEmpty(packageToRead.FileName) || string.IsNullOrEmpty(packageToRead.App))
            {
                return;
            }

            try
            {
                using (NetRadePkg.NetRadePackage package = NetRadePkg.NetRadePackage.CreateInstance(packageToRead.FileName))
                {
                    if (package == null)
                    {
                        // Unlike GetPackageApplications, a null package leaves the result as null
                        // here instead of setting it to true.
                        return;
                    }

                    foreach (NetRadePkg.NetRadePkgApp pkgApp in package.PkgApps)
                    {
                        if (pkgApp.Name == packageToRead.App)
                        {
                            // The FTAs are copied into a new list while the package is still open,
                            // before the using block disposes it.
                            args.Result = new ReadOnlyCollection<NetRadePkg.FtaData>(new List<NetRadePkg.FtaData>(pkgApp.FTAs));
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (ex is FileNotFoundException || ex is System.MissingMethodException)
                {
                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(ex);
                    // ReadFtaData's cast turns this false into null, so the caller sees the same
                    // result as a missing app.
                    args.Result = false;
                    return;
                }
                throw;
            }
        }

        #endregion Methods 

        #region Nested Classes (1) 

        /// <summary>
        /// Carries both inputs of the FTA worker as the single DoWork argument.
        /// </summary>
        public class PackageToRead
        {
            private string m_fileName;
            private string m_app;

            public string FileName
            {
                get { return m_fileName; }
                set { m_fileName = value; }
            }

            public string App
            {
                get { return m_app; }
                set { m_app = value; }
            }
        }

        #endregion Nested Classes 
    }
}
