/*
 * Multi-select task under the reboot options menu that opens SetRSWizard for the selected servers
 * and applies the schedule only if the wizard returns OK. The class is a singleton reached through
 * Instance. It runs on the UI thread because it shows a modal dialog.
 */
#region Using directives

using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.Server;

#endregion

namespace Obrotro.CMI.PSE.Cmo.Server.Task
{
    public class SetRebootTask : BasicTaskBase
    {
        #region Contruction

        private SetRebootTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.No, PSESubsystem.Administrator, 
                    "$SetRebootTaskName", "$SetRebootTaskDesc", string.Empty)
        {
            // Required because ExecuteTask shows a modal wizard.
            InvokeOnUIThread = true;
            MenuLocationLocalisedName = ResString.Get(
                    PSESubsystem.Administrator, "$RebootOptionsMenu");
        }

        #endregion

        #region Singleton Instance

        public static SetRebootTask Instance
        {
            get
            {
                return s_instance;
            }
        }

        /// <summary>
        /// Created during type initialisation; the constructor is private, so this is the only
        /// instance.
        /// </summary>
        private static SetRebootTask s_instance = new SetRebootTask();

        #endregion

        #region BasicTaskBase Overrides

        protected override void ExecuteTask(ActivateContext context)
        {
            // The context's extension is cast to the PSE Extension type, and the selected Cmos
            // become the servers the wizard schedules.
            SetRSWizard rsWizard = new SetRSWizard((PSE.Assembly.Extension)context.CMIExtension, context.Cmos);
            // Must be called before ShowDialog, because the wizard's constructor does not add its
            // pages.
            rsWizard.SetupPages();

            // Any result other than OK, such as cancelling, leaves all servers untouched.
            if (rsWizard.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                rsWizard.WriteData();
            }
        }

        #endregion
    }
}
