/*
 * Offers, for one selected monitoring-configuration object, to copy the company database settings
 * of another discovered farm onto that object's farm. Activate gathers the candidate source farms
 * and passes them to the copy wizard. Only when the wizard returns OK does it write the wizard's
 * credentials and configuration onto the destination's CompanyDatabase and call
 * UpdateSmaSubsystem, showing an error box if that throws. It then raises a child change
 * notification for the destination farm. The single instance and the menu path text are held in
 * static fields that every caller shares.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration;
using CMILib = Obrotro.CMI.CmiLib;
using CMIInterface = Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.CopyWizard;
using Obrotro.CMI.KnowledgeBaseExtension.Types;

namespace Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration
{
    [Serializable]
    public class CopyTask : BaseTask
    {        
        /// <summary>
        /// Private, so instances come only through Instance; passes the task name and description
        /// keys to BaseTask.
        /// </summary>
        private CopyTask() : base("$CopyDatabaseTaskName", "$CopyDatabaseTaskDescription")
        { }

        public static CopyTask Instance
        {
            get
            {
                // Created on the first read of Instance and returned unchanged on every later
                // read.
                if (s_instance == null)
                {
                    s_instance = new CopyTask();
                }
                return s_instance;
            }
        }

        static private CopyTask s_instance = null;
        /// <summary>
        /// Loaded once when the type is initialised. It uses the same prefix and key as the sibling
        /// database tasks, so they all return the same menu location text.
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
            // Fixed value; among the sibling tasks, Create and Delete use 4100, Edit 4120 and View
            // 4130.
            get { return 4110; }
        }

        public override bool CommonTask
        {
            get { return false; }
        }

        public override CMIInterface.ICmiTask Activate(object context, CMIInterface.ICmiExtension iCmiExtension, CMIInterface.CollectionOfICmo cmos)
        {
            CMIExtension extension = iCmiExtension as CMIExtension;

            // Expects the first selected object to be a MonConfigCmo; only one object arrives
            // because MultiSelectAllowed is false.
            MonConfigCmo monConfigCmo =  cmos[0] as MonConfigCmo;
            Cmo dstFarmCmo = monConfigCmo.FarmCmo;
            CMIInterface.CollectionOfICmo farmCollection = new CMIInterface.CollectionOfICmo();
            foreach (CMIInterface.CmoTreeNode node in extension.DiscoveredFarms.Values)
            {
                Cmo curentFarm = node.Cmo as Cmo;
                // The destination is skipped by identifier, and a farm is offered only when its
                // AlertScope, CompanyDatabase and DBConfig are all non-null. For example,
                // discovered farms A (destination), B (fully configured) and C (no AlertScope)
                // yield just B.
                if (curentFarm.GlobalObjectIdentifier != dstFarmCmo.GlobalObjectIdentifier)
                {
                    if (curentFarm.AlertScope != null)
                    {
                        if (curentFarm.AlertScope.CompanyDatabase != null)
                        {
                            if (curentFarm.AlertScope.CompanyDatabase.DBConfig != null)
                            {
                                farmCollection.Add(curentFarm);
                            }
                        }
                    }
                }
            }
            Wizard wizard = new Wizard(extension.Framework, dstFarmCmo, farmCollection);
            wizard.ShowDialog();
            // For any other dialog result the destination is left unchanged and no notification is
            // raised.
            if (wizard.DialogResult == DialogResult.OK)
            {
                dstFarmCmo.AlertScope.CompanyDatabase.DBCredentials = wizard.DBCredentials;
                dstFarmCmo.AlertScope.CompanyDatabase.DBConfig = wizard.DBConfiguration;
                try
                {
                    // SmaException must be caught before the general Exception, because C#
                    // requires the narrower clause first; it reports Details instead of Message.
                    dstFarmCmo.AlertScope.CompanyDatabase.UpdateSmaSubsystem();
                }
                catch (Obrotro.CMI.KnowledgeBaseExtension.Types.SmaException smaExc)
                {
                    string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                    string caption = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$CopyDatabaseTask");
                    ((CMIExtension)iCmiExtension).Framework.ShowErrorMessageBox(caption, consoleCaption, smaExc.Details);
                }
                catch (Exception exc)
                {
                    string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                    string caption = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$CopyDatabaseTask");
                    ((CMIExtension)iCmiExtension).Framework.ShowErrorMessageBox(caption, consoleCaption, exc.Message);
                }
                // Runs after the try block, so it fires even when the update failed, since the new
                // settings were already assigned.
                extension.DiscoveryManager.NoteCmoChanged(dstFarmCmo, CMIInterface.NotificationFlags.Child);
            }
            return null;
        }

        #endregion
    }
}
