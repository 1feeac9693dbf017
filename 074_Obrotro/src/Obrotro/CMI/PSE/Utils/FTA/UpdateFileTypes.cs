/*
 * Pushes file type association data to a server or a farm through the COM layer.
 * StartUpdateFileTypes runs a caller-supplied BackgroundWorker under a progress dialog and shows
 * an error unless both the launch and the worker's result report Complete. The worker's result
 * must therefore be a LaunchCompletionStatus. UpdateServer and UpdateFarm each handle one target:
 * they hold a ComMgr for the call and poll a cancel flag between COM steps. Any exception becomes
 * a posted FtaNotUpdated alert plus a Failed status rather than propagating.
 */
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Cmo.Alert;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.MfcomClient;
using MetaFrameCOM;
using NetRadePkg;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Utils.FTA
{
    public static class UpdateFileTypes
    {
        public static void StartUpdateFileTypes(BackgroundWorker worker, ActivateContext context)
        {
            if (worker == null)
            {
                throw new ArgumentNullException("worker");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            try
            {
                LaunchProgressResult result = ProgressWorkerLauncher.LaunchProgressWorker(worker, context, Services.ResString.GetGlobal("$UpdatingFtaText"), Services.ResString.GetGlobal("$UpdatingFtaTitle"), PopupHandlerFactory.CreateInstance((Extension)context.CMIExtension));
                // The && short-circuits, so result.Result is only cast when the launch itself
                // completed. Any other combination, such as a canceled launch or a worker
                // reporting Canceled or Failed, falls through to the error message below.
                if (result.Status == LaunchCompletionStatus.Complete && ((LaunchCompletionStatus)result.Result) == LaunchCompletionStatus.Complete)
                {
                    // The operation completed.  Alerts may have been submitted though depending on the cause of failure
                    return;
                }
            }
            catch (Exception ex)
            {
                // After an exception the detailed dialog is shown and execution still reaches the
                // generic error below, so the user sees both.
                Services.Exception.DisplayExceptionError(context.CMIExtension, ex, Services.ResString.GetGlobal("$UpdateFileTypesFailedText"), Services.ResString.GetGlobal("$UpdateFileTypesFailedTitle"));
            }

            Services.Message.ShowError(context.CMIExtension, "$UpdateFileTypesFailedText", "$UpdateFileTypesFailedTitle");
        }

        /// <summary>
        /// Returns Canceled if the cancel flag is set before or after the server's COM object is
        /// fetched; once UpdateFileTypesInfo starts it runs to the end. The using block disposes
        /// the ComMgr on every return path, including the one from the catch.
        /// </summary>
        public static LaunchCompletionStatus UpdateServer(DoWorkEventArgs args, ServerCmo serverCmo)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            if (serverCmo == null)
            {
                throw new ArgumentNullException("serverCmo");
            }

            using(ComMgr comMgr = new ComMgr())
            {
                try
                {
                    if (args.Cancel)
                    {
                        return LaunchCompletionStatus.Canceled;
                    }
                    IMetaFrameWinServer6 mfWinServerCom = serverCmo.Farm.ComFactory.GetWinServerCom(comMgr, serverCmo.Name);
                    if (args.Cancel)
                    {
                        return LaunchCompletionStatus.Canceled;
                    }
                    mfWinServerCom.UpdateFileTypesInfo();
                    return LaunchCompletionStatus.Complete;
                }
                catch (Exception ex)
                {
                    // Failure is reported as an alert on the server plus a Failed status, so
                    // callers branch on the return value instead of catching.
                    Services.Exception.DumpException(ex);
                    FtaNotUpdatedAlertCmo.PostAlert(serverCmo);
                    return LaunchCompletionStatus.Failed;
                }
            }
        }

        /// <summary>
        /// An empty list returns Complete with no COM work at all. Otherwise one file type object
        /// is built per FtaData and collected in ftas, and the farm receives them all in the single
        /// UpdateFileTypesInfo call at the end. A cancel seen before that call returns Canceled
        /// without making it.
        /// </summary>
        public static LaunchCompletionStatus UpdateFarm(CancelEventArgs args, FarmCmo farmCmo, Collection<FtaData> ftasToUpdate)
        {
            if (ftasToUpdate.Count == 0)
            {
                return LaunchCompletionStatus.Complete;
            }

            using (ComMgr comMgr = new ComMgr())
            {
                try
                {
                    MetaFrameFileTypes ftas = farmCmo.ComFactory.CreateAppFileTypes(comMgr);
                    // A null collection from the factory is handled like any other failure: alert
                    // on the farm, then Failed.
                    if (ftas == null)
                    {
                        FtaNotUpdatedAlertCmo.PostAlert(farmCmo);
                        return LaunchCompletionStatus.Failed;
                    }
                    foreach (FtaData ftaData in ftasToUpdate)
                    {
                        if (args.Cancel)
                        {
                            return LaunchCompletionStatus.Canceled;
                        }
                        MetaFrameFileType fta = farmCmo.ComFactory.CreateAppFileType(comMgr);
                        // The new object is filled in through its IMetaFrameFileType3 interface,
                        // which carries the Name2 to Executables2 properties set below.
                        IMetaFrameFileType3 ftaInfo = fta;
                        ftaInfo.Name2 = ftaData.Name;
                        ftaInfo.Description2 = ftaData.Description;
                        // These COM properties take object arrays, so each string list is
                        // converted first.
                        ftaInfo.Extensions2 = ConvertToObjectArray(ftaData.Extensions);
                        ftaInfo.MimeTypes2 = ConvertToObjectArray(ftaData.MimeTypes);
                        ftaInfo.Executables2 = ConvertToObjectArray(ftaData.Executables);

                        ftas.Add(fta);
                    }

                    IMetaFrameFarm7 mfFarmCom = farmCmo.ComFactory.GetFarmCom(comMgr);
                    if (args.Cancel)
                    {
                        return LaunchCompletionStatus.Canceled;
                    }
                    mfFarmCom.UpdateFileTypesInfo(ftas);
                    return LaunchCompletionStatus.Complete;
                }
                catch (Exception ex)
                {
                    Services.Exception.DumpException(ex);
                    FtaNotUpdatedAlertCmo.PostAlert(farmCmo);
                    return LaunchCompletionStatus.Failed;
                }
            }
        }

        /// <summary>
        /// Copies element i to slot i; e.g. ["txt", "log"] becomes an object[] of length 2 holding
        /// "txt" then "log", and an empty list gives an empty array.
        /// </summary>
        private static object[] ConvertToObjectArray(IList<string> collection)
        {
            // Convert to an object array and preserve order
            object[] returnArray = new object[collection.Count];
            for (int i = 0; i < collection.Count; i++)
            {
                returnArray[i] = collection[i];
            }
            return returnArray;
        }
    }
}
