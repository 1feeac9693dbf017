/*
 * Removes the company database settings from the farm behind the single selected
 * monitoring-configuration object, after the user confirms. Activate builds a localised
 * confirmation text that includes the farm name and shows it with OK and Cancel. Only on OK does
 * it clear DBConfig and DBCredentials on the farm's CompanyDatabase and call UpdateSmaSubsystem,
 * reporting any failure in an error box. The single instance and the menu path text are held in
 * static fields.
 */
using System;
using System.Windows.Forms;

using CMILib = Obrotro.CMI.CmiLib;
using CMIInterface = Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard;


namespace Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration
{
    [Serializable]
    public class DeleteTask : BaseTask
    {
        /// <summary>
        /// Private; instances are obtained through Instance.
        /// </summary>
        private DeleteTask() : base("$DeleteDatabaseTaskName", "$DeleteDatabaseTaskDescription")
        { }

        public static DeleteTask Instance
        {
            get
            {
                // Created lazily on the first read.
                if (s_instance == null)
                {
                    s_instance = new DeleteTask();
                }
                return s_instance;
            }
        }

        static private DeleteTask s_instance = null;
        /// <summary>
        /// Loaded once, with the same key as the other database tasks.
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
            // Same fixed value as CreateTask.
            get { return 4100; }
        }

        public override bool CommonTask
        {
            get { return false; }
        }

        public override CMIInterface.ICmiTask Activate(object context, CMIInterface.ICmiExtension iCmiExtension, CMIInterface.CollectionOfICmo cmos)
        {
            // Precondition: the first selected object is a MonConfigCmo, otherwise the cast
            // throws.
            MonConfigCmo monConfigCmo = (MonConfigCmo)cmos[0];
            Cmo farmCmo = monConfigCmo.FarmCmo;
            // The farm name is passed as an argument to the localised confirmation text.
            string message = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConfirmDeleteDBConfig", farmCmo.Name);
            string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
            // Any result other than OK, including Cancel, leaves the settings as they were.
            CtxButton decision = CtxMessageBox.Show(message, consoleCaption, CtxButton.Cancel | CtxButton.OK, MessageBoxIcon.Question);
            if (decision == CtxButton.OK)
            {
                // Both values are cleared before UpdateSmaSubsystem runs.
                farmCmo.AlertScope.CompanyDatabase.DBConfig = null;
                farmCmo.AlertScope.CompanyDatabase.DBCredentials = null;
                try
                {
                    // If the update throws, the cleared values stay on CompanyDatabase and the
                    // error is only shown. SmaException is caught first and shows Details.
                    farmCmo.AlertScope.CompanyDatabase.UpdateSmaSubsystem();
                }
                catch (Obrotro.CMI.KnowledgeBaseExtension.Types.SmaException smaExc)
                {
                    // Named consoleCaption2 because consoleCaption is already declared in the
                    // enclosing scope, and C# forbids a nested local with the same name.
                    string consoleCaption2 = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                    string caption = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$DeleteDatabaseTask");
                    ((CMIExtension)iCmiExtension).Framework.ShowErrorMessageBox(caption, consoleCaption2, smaExc.Details);
                }
                catch (Exception exc)
                {
                    string consoleCaption2 = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                    string caption = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$DeleteDatabaseTask");
                    ((CMIExtension)iCmiExtension).Framework.ShowErrorMessageBox(caption, consoleCaption2, exc.Message);
                }
            }
            return null;
        }

        #endregion
    }
}
