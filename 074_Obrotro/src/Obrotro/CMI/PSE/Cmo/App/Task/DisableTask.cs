/*
 * Disables each selected published application by setting its EnableApp flag to 0 through the
 * farm's COM interface and saving it. A failure is logged, counted and does not stop the loop. One
 * error message is shown at the end if any application failed. The task is a singleton created on
 * first access.
 */
using System;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.MfcomClient;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Cmo.App.Task
{
    /// <summary>
    /// This task disables applications
    /// </summary>
    public class DisableTask : BasicTaskBase
    {
        private static DisableTask s_instance = null;

        private DisableTask()
        : base(IsMultiSelectable.Yes,
               IsACommonTask.Yes,
               PSESubsystem.PublishedApps,
               "$DisableTaskName",
               "$DisableTaskDesc",
               "$DisableTaskConfirm")
        {
        }
        
        protected override void ExecuteTask(ActivateContext context)
        {
            uint fails = 0;

            // One ComMgr serves every lookup in the loop and is disposed once all the applications
            // are processed.
            using (ComMgr comMgr = new ComMgr())
            {
                foreach (ICmo cmo in context.Cmos)
                {
                    // The cast is outside the try, so a selected object that is not an AppCmo ends
                    // the task with an exception.
                    AppCmo appCmo = (AppCmo)cmo;

                    try
                    {
                        MetaFrameCOM.IMetaFrameApplication6 appCom = appCmo.Farm.ComFactory.GetAppComByUid(comMgr, appCmo.UID);
                        appCom.EnableApp = 0;
                        appCom.SaveData2(0);
                    }
                    catch (System.Exception comEx)
                    {
                        PSE.Core.ServiceManager.Services.Exception.DumpException(comEx);
                        fails++;
                    }
                }
            }

            // One failure or many produce the same single message; the count only decides whether
            // the message appears.
            if (fails > 0)
            {
                Message.ShowError(context.CMIExtension,
                                  PSESubsystem.PublishedApps,
                                  "$ErrorDisableFailedText",
                                  "$ErrorDisableFailedTitle");
            }
        }

        public static DisableTask Instance
        {
            get
            {
                // Created on the first access and reused afterwards.
                if (s_instance == null)
                {
                    s_instance = new DisableTask();
                }
                return s_instance;
            }
        }
    }
}
