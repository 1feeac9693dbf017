/*
 * Lets the user edit the company database configuration and credentials of the farm behind the
 * selected monitoring-configuration object in a property sheet. Activate passes what Clone returns
 * for the current DBConfig and DBCredentials to the PropertyEditor, together with the farm. Only
 * when the editor closes with OK does it assign the editor's values back to the farm's
 * CompanyDatabase and call UpdateSmaSubsystem, showing an error box if that throws.
 */
using System;
using System.Windows.Forms;

using CMILib = Obrotro.CMI.CmiLib;
using CMIInterface = Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.PropertySheets;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;

namespace Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration
{
    [Serializable]
    public class EditTask : BaseTask
    {
        /// <summary>
        /// Private; use Instance.
        /// </summary>
        private EditTask() : base("$EditDatabaseTaskName", "$EditDatabaseTaskDescription")
        { }

        public static EditTask Instance
        {
            get
            {
                // Created on the first read and reused.
                if (s_instance == null)
                {
                    s_instance = new EditTask();
                }
                return s_instance;
            }
        }

        static private EditTask s_instance = null;
        /// <summary>
        /// Same menu path key as the sibling tasks, loaded once.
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
            // Fixed value, between the 4110 tasks and ViewTask's 4130.
            get { return 4120; }
        }

        public override bool CommonTask
        {
            get { return false; }
        }

        public override CMIInterface.ICmiTask Activate(object context, CMIInterface.ICmiExtension iCmiExtension, CMIInterface.CollectionOfICmo cmos)
        {
            MonConfigCmo monConfigCmo = (MonConfigCmo)cmos[0];
            Cmo farmCmo = monConfigCmo.FarmCmo;
            // DBConfig and DBCredentials must both be non-null here, because Clone is called on
            // each.
            Obrotro.CMI.KnowledgeBaseExtension.Types.DBConfiguration dbConfig = farmCmo.AlertScope.CompanyDatabase.DBConfig.Clone();
            Obrotro.CMI.KnowledgeBaseExtension.Types.DBCredentials creds = farmCmo.AlertScope.CompanyDatabase.DBCredentials.Clone();
            // The editor receives the farm and the cloned values, not the objects held by
            // CompanyDatabase.
            PropertyEditor propertyEditor = new PropertyEditor(farmCmo, dbConfig, creds, (CMIExtension)iCmiExtension);
            propertyEditor.ShowDialog();
            // On any result other than OK, the clones are dropped and CompanyDatabase's properties
            // are never reassigned.
            if (propertyEditor.DialogResult == DialogResult.OK)
            {
                // Configuration is assigned before credentials, the reverse of Copy and Create;
                // both are set before the update call.
                farmCmo.AlertScope.CompanyDatabase.DBConfig = propertyEditor.DBConfiguartion;
                farmCmo.AlertScope.CompanyDatabase.DBCredentials = propertyEditor.DBCredentials;
                try
                {
                    // SmaException is caught before the general Exception; the first shows
                    // Details, the second Message.
                    farmCmo.AlertScope.CompanyDatabase.UpdateSmaSubsystem();
                }
                catch (Obrotro.CMI.KnowledgeBaseExtension.Types.SmaException smaExc)
                {
                    string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                    string caption = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$EditDatabaseTask");
                    ((CMIExtension)iCmiExtension).Framework.ShowErrorMessageBox(caption, consoleCaption, smaExc.Details);
                }
                catch (Exception exc)
                {
                    string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                    string caption = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$EditDatabaseTask");
                    ((CMIExtension)iCmiExtension).Framework.ShowErrorMessageBox(caption, consoleCaption, exc.Message);
                }
            }
            return null;
        }

        #endregion
    }
}
