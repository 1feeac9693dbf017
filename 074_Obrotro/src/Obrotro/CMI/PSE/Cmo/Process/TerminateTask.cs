/*
 * Terminates the selected processes, and several may be selected at once. Each selected object is
 * cast to ProcessCmo, fetched again on its server by process ID through one shared ComMgr, and
 * terminated. Only processes whose lookup and termination both succeeded are reported to the
 * extension as deleted. Failures are logged and summarised in one error message after that
 * notification. The constructor passes a confirmation resource key, and one lazily created
 * instance is exposed through Instance.
 */
using System;

using MetaFrameCOM;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Extension;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Process;
using Obrotro.MfcomClient;

namespace Obrotro.CMI.PSE.Cmo.Process
{
    public class TerminateTask : BasicTaskBase
    {
        static private TerminateTask s_instance;

        private TerminateTask()
            : base(IsMultiSelectable.Yes,
                    IsACommonTask.Yes,
                    "$ProcessTerminateTaskName",
                    "$ProcessTerminateTaskDesc",
                    "$ConfirmTerminateProcess")
        {
        }

        protected override void ExecuteTask(Core.Classes.ActivateContext context)
        {
            CMIExtension ext = context.CMIExtension;
            using (ComMgr mgr = new ComMgr())
            {
                CollectionOfICmo actuallyTerminatedCmos = new CollectionOfICmo();
                // Counts failed processes so the user sees a single message, not one per process.
                uint errorCount = 0;

                foreach (ICmo qsCmo in context.Cmos)
                {
                    // A selected object that is not a ProcessCmo throws InvalidCastException here,
                    // outside the try, which ends the whole task before any notification is sent.
                    ProcessCmo cmo = (ProcessCmo)qsCmo;
                    try
                    {
                        IMetaFrameProcess3 procCom = cmo.Farm.ComFactory.GetProcess(mgr, cmo.ServerName, cmo.ProcessId, true);
                        procCom.Terminate();
                        //If an exception was thrown it won't make it into this collection so will not be included
                        //in the notify below
                        actuallyTerminatedCmos.Add(cmo);
                    }
                    catch (System.Exception e)
                    {
                        Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
                        errorCount++;
                    }
                }

                //only include successfully terminated
                ext.NoteCmosChanged(actuallyTerminatedCmos, NotificationFlags.Deleted);

                // The error message follows the deleted notification, so the successful
                // terminations are reported even when some fail.
                if (errorCount > 0)
                {
                    Message.ShowError(context.CMIExtension, "$TaskErrorMessage");
                }
            }
        }

        public static TerminateTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new TerminateTask();
                }
                return s_instance;
            }
        }
    }
}
