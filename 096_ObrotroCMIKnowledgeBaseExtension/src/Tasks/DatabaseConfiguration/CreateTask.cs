/*
 * Lets the user create company database settings for the farm behind the single selected
 * monitoring-configuration object. Activate shows the database wizard first and reads the
 * selection only after the wizard returns OK. It then stores the wizard's credentials and
 * configuration on the farm's CompanyDatabase, calls UpdateSmaSubsystem, shows an error box if
 * that throws, and raises a child change notification for the farm. The single instance and the
 * menu path text live in static fields.
 */
using System;
using System.Windows.Forms;

using CMILib = Obrotro.CMI.CmiLib;
using CMIInterface = Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;


namespace Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration
{
    [Serializable]
    public class CreateTask : BaseTask
    {        
        /// <summary>
        /// Private, so the only instance is the one created by Instance.
        /// </summary>
        private CreateTask() : base("$CreateDatabaseTaskName", "$CreateDatabaseTaskDescription")
        { }

        public static CreateTask Instance
        {
            get
            {
                // Built on the first read and reused afterwards.
                if (s_instance == null)
                {
                    s_instance = new CreateTask();
                }
                return s_instance;
            }
        }

        static private CreateTask s_instance = null;
        /// <summary>
        /// Same prefix and key as the sibling database tasks, loaded once at type initialisation.
        /// </summary>
        static private string s_MenuPath = LocalisedString.Load("KnowledgeCenterExtension_Task_", "$MenuPath");

        #region CmiInterface.ICmiTask Members

        public override string MenuLocationLocalisedName
        {
            get { return s_MenuPath; }
        }

        public override bool MultiSelectAllowed
        {
            get { return false; }
        }

        public override int TaskPriority
        {
            // Same fixed value as DeleteTask; Copy, EditCredentials and SetPassword use 4110.
            get { return 4100; }
        }

        public override bool CommonTask
        {
            get { return false; }
        }

        public override CMIInterface.ICmiTask Activate(object context, CMIInterface.ICmiExtension iCmiExtension, CMIInterface.CollectionOfICmo cmos)
        {
            // The wizard receives only the extension, not the selected farm; on cancel nothing is
            // touched.
            Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard.Wizard wizard = new Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard.Wizard((CMIExtension)iCmiExtension);
            wizard.ShowDialog();
            if (wizard.DialogResult == DialogResult.OK)
            {
                // Hard cast: a first object that is not a MonConfigCmo throws here, outside the
                // try block.
                MonConfigCmo monConfigCmo = (MonConfigCmo)cmos[0];
                Cmo farmCmo = monConfigCmo.FarmCmo;
                // Credentials and configuration are both assigned before UpdateSmaSubsystem is
                // called.
                farmCmo.AlertScope.CompanyDatabase.DBCredentials = wizard.DBCredentials;
                farmCmo.AlertScope.CompanyDatabase.DBConfig = wizard.DBConfiguration;

                try
                {
                    // The SmaException clause precedes the general one and shows Details; any
                    // other exception shows its Message.
                    farmCmo.AlertScope.CompanyDatabase.UpdateSmaSubsystem();
                }
                catch (Obrotro.CMI.KnowledgeBaseExtension.Types.SmaException smaExc)
                {
                    string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                    string caption = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$CreateDatabaseTask");
                    ((CMIExtension)iCmiExtension).Framework.ShowErrorMessageBox(caption, consoleCaption, smaExc.Details);
                }
                catch (Exception exc)
                {
                    string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                    string caption = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$CreateDatabaseTask");
                    ((CMIExtension)iCmiExtension).Framework.ShowErrorMessageBox(caption, consoleCaption, exc.Message);
                }
                // The notification follows the try block, so it is raised whether or not the
                // update succeeded.
                CMIExtension extension2 = iCmiExtension as CMIExtension;
                extension2.DiscoveryManager.NoteCmoChanged(farmCmo, CMIInterface.NotificationFlags.Child);
            }
            return null;
        }

        #endregion
    }
}
