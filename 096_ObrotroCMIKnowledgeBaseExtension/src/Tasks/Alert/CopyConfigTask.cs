/*
 * Copies the SMA alert prototype configuration from one farm to other farms picked in a dialog.
 * Activate takes the source farm from the first selected monitoring configuration object. It fills
 * the dialog with each other discovered farm whose administrator information grants the write
 * privilege, adds the source farm itself, and preselects it. After OK it reads back the chosen
 * source and targets and calls CopyConfigTo for every prototype of the source farm against each
 * target's AlertScope. Failures are collected per target farm into one error box, so one failing
 * farm does not stop the others.
 */
using System;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.UI.AlertingConfiguration;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration;
using System.Windows.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert
{
    /// <summary>
    /// Singleton, single-select task that is not a common task. It appears under a localised menu
    /// path.
    /// </summary>
    public class CopyConfigTask : BaseTask
    {
        private CopyConfigTask()
            : base("$CopyConfigTaskName", "$CopyConfigTaskDescription")
        {
        }

        public static CopyConfigTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new CopyConfigTask();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// The path is loaded once from localised resources into a static field and returned
        /// unchanged.
        /// </summary>
        public override System.String MenuLocationLocalisedName { get { return s_MenuPath; } }

        /// <summary>
        /// allow multiselect?
        /// </summary>
        public override bool MultiSelectAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// task priority
        /// </summary>
        public override Int32 TaskPriority { get { return 3110; } }

        /// <summary>
        /// is a common task
        /// </summary>
        public override Boolean CommonTask { get { return false; } }

        /// <summary>
        /// Activate method
        /// </summary>
        public override CmiInterface.ICmiTask Activate(object context, CmiInterface.ICmiExtension extension, CmiInterface.CollectionOfICmo cmos)
        {
            try
            {
                if (cmos.Count > 0)
                {
                    MonConfigCmo monConfigCmo = cmos[0] as MonConfigCmo;
                    // The source farm comes from the first selected object. With an empty
                    // selection nothing happens.
                    Cmo srcFarm = monConfigCmo.FarmCmo;

                    if (srcFarm != null)
                    {
                        CopyAlertingConfigurationControl dialog = new CopyAlertingConfigurationControl((CMIExtension)extension);

                        //put discovered farms with the required admin privilege into control
                        foreach (Obrotro.CMI.CmiInterface.CmoTreeNode node in ((CMIExtension)extension).DiscoveredFarms.Values)
                        {
                            Cmo farm = node.Cmo as Cmo;
                            // Reference comparison. The source farm is left out here and added
                            // after the loop, so this loop does not add it a second time.
                            if (farm != srcFarm)
                            {
                                // Farms with no administrator information, or without
                                // AdmPrivFram_WriteADMAndFarm, are not offered as targets.
                                if ((farm.AlertScope.AdministratorInformation != null) && (farm.AlertScope.AdministratorInformation.HasPrivilege(MetaFrameCOM.MetaFrameAdminPrivilege.AdmPrivFram_WriteADMAndFarm)))
                                {
                                    dialog.AddAvailableFarm(farm);
                                }
                            }
                        }

						//选中当前农场，并添加农场
						dialog.AddAvailableFarm(srcFarm);
                        dialog.SelectedSourceFarm = srcFarm;

                        // Starts with a newline so the failed farm names begin on their own line
                        // below the message, each one indented.
                        String failedFarmList = "\n";
                        String failInfo = "";
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // The source is read back because the selection in the dialog may
                            // differ from the preselected farm.
                            srcFarm = dialog.SelectedSourceFarm;

                            foreach (Cmo dstFarm in dialog.SelectedTargetFarms)
                            {
                                try
                                {
                                    // If one prototype fails, the prototypes already copied to
                                    // that target stay copied. The remaining prototypes for that
                                    // target are skipped, and the loop moves on to the next
                                    // target.
                                    foreach (SmaAlertPrototypeCmo prototype in srcFarm.AlertScope.SmaAlertPrototypes.Values)
                                    {
                                        prototype.CopyConfigTo(dstFarm.AlertScope);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    failedFarmList += "\n     " + dstFarm.Name;
                                    // The details text gathers each failing farm's name followed
                                    // by its full exception text.
                                    failInfo += dstFarm.Name + "\n" + ex.ToString();
                                }
                            }

                            // The error box appears only when at least one target failed. It shows
                            // the localised message with the farm list under the console caption
                            // and passes the details separately.
                            if(failInfo.Length > 0)
                            {
                                String consoleName = Localisation.LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                                String exceptionMessage = Localisation.LocalisedString.Load("KnowledgeCenterExtension_Task_", "$CopyConfigTaskErrorMessage");
                                ((CMIExtension)extension).Framework.ShowErrorMessageBox(exceptionMessage + failedFarmList, consoleName, failInfo);
                            }
                        }
                    }
                }
            }
            catch (Exception )
            {
            }

            return null;
        }

        private static String s_MenuPath = Localisation.LocalisedString.Load("KnowledgeCenterExtension_Task_", "$CopyConfigTaskMenuPath");
        private static CopyConfigTask s_instance = null;

    }
}
