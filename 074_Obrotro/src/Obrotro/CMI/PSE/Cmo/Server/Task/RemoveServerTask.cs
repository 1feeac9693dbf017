/*
 * Removes the selected servers from their farms on a background worker while a progress window is
 * shown. ExecuteTask runs on the UI thread and hands the worker to the progress launcher. The
 * worker groups the selected servers by farm and issues one removal per farm. Failures caused only
 * by servers already absent from the farm are dropped; any other failure is rethrown, which leaves
 * the loop, so later farms are not attempted.
 */
namespace Obrotro.CMI.PSE.Cmo.Server.Task
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    using Obrotro.CMI.CmiInterface;

    using Obrotro.CMI.PSE.Assembly;
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.CMI.PSE.Utils;

    using Obrotro.CpsSdk;
    using Obrotro.CpsSdk.Exceptions;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

    internal class RemoveServerTask : BasicTaskBase
    {
        /// <summary>
        /// Error code that is ignored wherever it appears, both on the top-level inner exception
        /// and on each per-object exception.
        /// </summary>
        private const int UnknownServerErrorCode = -2147483641;

        private static RemoveServerTask s_instance;

        private RemoveServerTask() :
                base(
                IsMultiSelectable.Yes,
                IsACommonTask.No,
                PSESubsystem.COMMONPROPS,
                "$RemoveTaskName",
                "$RemoveTaskDesc",
                "$RemoveTaskConfirm")
        {
            InvokeOnUIThread = true;
            FailureErrorText = "$ErrorRemoveFailedText";
            FailureErrorTitle = "$ErrorRemoveFailedTitle";
            LocalizerSubsystem = PSESubsystem.COMMONPROPS;
        }


        public static RemoveServerTask Instance
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new RemoveServerTask();
                }
                return s_instance;
            }
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            using (BackgroundWorker removeServersWorker = new BackgroundWorker())
            {
                // The context passed to the launcher is expected to reach RemoveServersWorker as
                // e.Argument.
                removeServersWorker.DoWork += new DoWorkEventHandler(RemoveServersWorker);
                ProgressWorkerLauncher.LaunchProgressWorker(
                    removeServersWorker,
                    context,
                    ResString.Get(PSESubsystem.COMMONPROPS, "$RemovingServersText"),
                    ResString.Get(PSESubsystem.COMMONPROPS, "$RemovingServersTitle"),
                    PopupHandlerFactory.CreateInstance((Extension)context.CMIExtension));
            }
        }

        private void RemoveServersWorker(object sender, DoWorkEventArgs e)
        {
            // This cast assumes the launcher started the worker with the ActivateContext as its
            // argument.
            ActivateContext context = (ActivateContext)e.Argument;

            // Grouping by farm lets each farm's servers be removed with a single RemoveFromFarm
            // call.
            IDictionary<string, CollectionOfICmo> serversByFarm = CmosByFarm.Sort(context.Cmos);
            foreach (CollectionOfICmo cmos in serversByFarm.Values)
            {
                // Build up a list of all the selected servers.
                ServerCollection serversToRemove = new ServerCollection();
                foreach (ICmo cmo in cmos)
                {
                    // Every selected item must be a ServerCmo; any other type throws
                    // InvalidCastException and stops the removal.
                    ServerCmo serverCmo = (ServerCmo)cmo;
                    serversToRemove.Add(serverCmo.CpsServer);
                }

                // Remove them all!
                try
                {
                    serversToRemove.RemoveFromFarm();
                }
                catch (ServerException se)
                {
                    // When the top-level inner error carries the ignored code, this farm's whole
                    // batch is skipped without looking at the per-object errors.
                    ImaException ie = se.InnerException as ImaException;
                    if ((ie != null) && (ie.ErrorCode == UnknownServerErrorCode))
                    {
                        // If the server is not in the farm, then we shouldn't
                        // produce an error pop-up when trying to remove it
                        continue;
                    }

                    // When ObjectExceptions is null there is nothing to filter, and the exception
                    // is rethrown as it is.
                    if (se.ObjectExceptions != null)
                    {
                        List<Object> resolvedErrors = new List<Object>();
                        foreach (KeyValuePair<Object, Exception> kvp in se.ObjectExceptions)
                        {
                            ie = kvp.Value as ImaException;
                            if ((ie != null) && (ie.ErrorCode == UnknownServerErrorCode))
                            {
                                // This error doesn't concern us, so skip it

                                // Record it for deletion afterwards, since we cannot
                                // currently remove an item whilst we're iterating
                                // through the collection
                                resolvedErrors.Add(kvp.Key);
                            }
                        }
                        foreach (Object resolvedError in resolvedErrors)
                        {
                            // Remove the resolved error from the collection
                            se.ObjectExceptions.Remove(resolvedError);
                        }

                        // For example, with three failed servers, two of them with the ignored
                        // code, one entry remains and the exception is rethrown. If all three had
                        // that code, the count reaches zero and this farm counts as done.
                        if (se.ObjectExceptions.Count == 0)
                        {
                            // The collection is now empty, so skip to the
                            // next set of servers to remove
                            continue;
                        }
                    }

                    // If we didn't explicitly skip the item above, then something went wrong
                    throw;
                }
            }
        }
    }
}
