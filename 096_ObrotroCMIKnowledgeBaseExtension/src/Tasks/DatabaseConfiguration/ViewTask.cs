/*
 * Shows the company database settings of the farm behind the selected monitoring-configuration
 * object. The dialog is chosen by the configured connection type. Activate itself assigns nothing
 * on the farm and always returns null once the modal dialog closes.
 */
using System;
using System.Windows.Forms;

using CMILib = Obrotro.CMI.CmiLib;
using CMIInterface = Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;


namespace Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration
{
    [Serializable]
    public class ViewTask : BaseTask
    {
        /// <summary>
        /// Private; instances come only from Instance.
        /// </summary>
        private ViewTask() : base("$ViewDatabaseTaskName", "$ViewDatabaseTaskDescription")
        { }

        public static ViewTask Instance
        {
            get
            {
                // Created on the first read and reused.
                if (s_instance == null)
                {
                    s_instance = new ViewTask();
                }
                return s_instance;
            }
        }

        static private ViewTask s_instance = null;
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
            // Highest of the fixed values among the sibling database tasks.
            get { return 4130; }
        }

        public override bool CommonTask
        {
            get { return false; }
        }

        public override CMIInterface.ICmiTask Activate(object context, CMIInterface.ICmiExtension iCmiExtension, CMIInterface.CollectionOfICmo cmos)
        {
            MonConfigCmo monConfigCmo = (MonConfigCmo)cmos[0];
            Cmo farmCmo = monConfigCmo.FarmCmo;
            // DBConfig must be non-null, because its connection type is read next.
            CompanyDatabase db = farmCmo.AlertScope.CompanyDatabase;
            Form dlg;
            // Only SQLSERVER selects the SQL dialog, which receives the configuration alone. Every
            // other type falls through to the Oracle dialog, which also receives the credentials.
            if (db.DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
                dlg = new ViewSQLDBConfiguration((CMIExtension)iCmiExtension, db.DBConfig);
            else
                dlg = new ViewOracleDBConfiguration((CMIExtension)iCmiExtension, db.DBConfig,db.DBCredentials);
            // Modal; Activate returns only after the dialog closes.
            dlg.ShowDialog();
            return null;
        }

        #endregion
    }
}
