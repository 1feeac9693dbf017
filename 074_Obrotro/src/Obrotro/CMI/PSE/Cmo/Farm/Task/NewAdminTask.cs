/*
 * Defines the farm-level task that starts the new-administrator wizard. A separate task object is
 * kept for each CMO type in a static dictionary and is handed out by Instance. When the task runs,
 * it takes the farm of the first selected object, builds an administrator wizard model over that
 * farm and passes it to the view together with the main window. The view is disposed as soon as
 * Act returns.
 */
using System;
using System.Collections.Generic;

using MetaFrameCOM;

using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.Extension;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.Farm.PropertyPages;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Admin;
using Obrotro.MfcomClient;

using Obrotro.CMI.PSE.Utils;

using Obrotro.CMI.PSE.Cmo.Admin.View;
using Obrotro.CMI.PSE.Cmo.Admin.Model;


namespace Obrotro.CMI.PSE.Cmo.Farm.Task
{
    public class NewAdminTask : BasicTaskBase
    {
        /// <summary>
        /// Maps each CMO type to its own task object. Entries are added on first request and never
        /// removed.
        /// </summary>
        private static Dictionary<CmoTypeBase, NewAdminTask> s_instances = new Dictionary<CmoTypeBase, NewAdminTask>();

        private NewAdminTask()
            : base(IsMultiSelectable.No, IsACommonTask.Yes, PSESubsystem.Admin,
                    "$FarmNewAdmin",
                   "$FarmNewAdminDesc", String.Empty)
        {
            LocalizerSubsystem = PSESubsystem.Admin;
            FailureErrorText = "$FailedNewAdminText";
            FailureErrorTitle = "$FailedNewAdminTitle";
			MenuLocationLocalisedName = ResString.GetGlobal("$NewMenuName");
			InvokeOnUIThread = true;
        }

        public override string MMCNewMenuName
        {
            get
            {
                return ResString.Get(PSESubsystem.Admin, "$FarmNewAdmin");
            }
        }

        protected override void ExecuteTask(Core.Classes.ActivateContext context)
        {
	        //Use method on new CmoInFarm interface
	        ICmoInFarm cof = (ICmoInFarm) context.Cmos[0];
            // The farm is reached through ICmoInFarm, so the selected object need not be a FarmCmo
            // itself. A selection that lacks that interface throws InvalidCastException at the
            // cast just above.
            FarmCmo fCmo = cof.Farm;

            using (IAdminWizardView view = new AdminWizardView())
            {
                IAdminWizardModel model = new AdminWizardModel(fCmo);
                view.Act(context.CMIExtension.MainWindow, model);
            }
        }

        // Note: There is no default instance.
        public static NewAdminTask Instance(CmoTypeBase cmo)
        {
            // A null key makes ContainsKey throw ArgumentNullException. A repeated key returns the
            // cached object.
            if (!s_instances.ContainsKey(cmo))
            {
                s_instances[cmo] = new NewAdminTask();
            }
            return s_instances[cmo];
        }
    }
}
