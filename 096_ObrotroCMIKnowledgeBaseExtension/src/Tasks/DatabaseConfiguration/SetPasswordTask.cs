/*
 * Lets the user set a new password for the existing database user of the farm's company database.
 * Activate prefills a password-change dialog with the current user name, password and save flag,
 * plus whether the administrator holds the TASK_ON_LICENSE_MANAGEMENT privilege. On OK it replaces
 * DBCredentials with the same user name and the dialog's password and save flag, then calls
 * NotifyCredentialsChanged. UpdateSmaSubsystem runs only when saving was chosen and the privilege
 * is held, and any failure is shown in an error box.
 */
using System;
using System.Windows.Forms;

using CMILib = Obrotro.CMI.CmiLib;
using CMIInterface = Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.Wizard;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;

namespace Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration
{
    public class SetPasswordTask : BaseTask
    {
        /// <summary>
        /// Public, so callers can create instances besides the one returned by Instance; passes the
        /// name and description keys to BaseTask.
        /// </summary>
        public SetPasswordTask() : base("$SetPasswordTaskName", "$SetPasswordTaskDescription")
        { }

        public static SetPasswordTask Instance
        {
            get
            {
                // Created on the first read of Instance.
                if (s_instance == null)
                {
                    s_instance = new SetPasswordTask();
                }
                return s_instance;
            }
        }

        static private SetPasswordTask s_instance = null;
        /// <summary>
        /// Loaded once at type initialisation, with the same key as the sibling tasks.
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
            // Fixed value, shared with CopyTask and EditCredentialsTask.
            get { return 4110; }
        }

        public override bool CommonTask
        {
            get { return false; }
        }

        public override CMIInterface.ICmiTask Activate(object context, CMIInterface.ICmiExtension iCmiExtension, CMIInterface.CollectionOfICmo cmos)
        {
            // Precondition: the first selected object is a MonConfigCmo.
            MonConfigCmo monConfigCmo = (MonConfigCmo)cmos[0];
            Cmo farmCmo = monConfigCmo.FarmCmo;

            // Three DBCredentials properties are read, so the credentials must already exist. The
            // last argument is the privilege check, evaluated once when the dialog is built.
            KnowledgeArticleOraclePasswordChange login = new KnowledgeArticleOraclePasswordChange((CMIExtension)iCmiExtension,
                                                                                                    farmCmo.AlertScope.CompanyDatabase.DBCredentials.UserName,
                                                                                                    farmCmo.AlertScope.CompanyDatabase.DBCredentials.Password,
                                                                                                    farmCmo.AlertScope.CompanyDatabase.DBCredentials.SavePassword,
                                                                                                    farmCmo.AlertScope.AdministratorInformation.HasPrivilege(MetaFrameCOM.MetaFrameAdminPrivilege.TASK_ON_LICENSE_MANAGEMENT)
                                                                                                 );
            if (login.ShowDialog() == DialogResult.OK)
            {
                // The right-hand side reads UserName from the current credentials before the
                // assignment replaces them, so the user name carries over. Only the password and
                // the save flag come from the dialog.
                farmCmo.AlertScope.CompanyDatabase.DBCredentials = new Obrotro.CMI.KnowledgeBaseExtension.Types.DBCredentials(farmCmo.AlertScope.CompanyDatabase.DBCredentials.UserName, login.Password, login.PasswordSaving);
                // Raised on every OK, whether or not the update below runs.
                farmCmo.AlertScope.CompanyDatabase.NotifyCredentialsChanged();
                // The privilege is checked again here rather than reusing the earlier result. If
                // PasswordSaving is false, the update is skipped; if it is true but the privilege
                // is missing, the update is also skipped.
                if (login.PasswordSaving && farmCmo.AlertScope.AdministratorInformation.HasPrivilege(MetaFrameCOM.MetaFrameAdminPrivilege.TASK_ON_LICENSE_MANAGEMENT))
                {
                    try
                    {
                        // SmaException is caught first and shows Details; any other exception
                        // shows its Message.
                        farmCmo.AlertScope.CompanyDatabase.UpdateSmaSubsystem();
                    }
                    catch (Obrotro.CMI.KnowledgeBaseExtension.Types.SmaException smaExc)
                    {
                        string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                        string caption = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$SetPasswordTask");
                        ((CMIExtension)iCmiExtension).Framework.ShowErrorMessageBox(caption, consoleCaption, smaExc.Details);
                    }
                    catch (Exception exc)
                    {
                        string consoleCaption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
                        string caption = LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$SetPasswordTask");
                        ((CMIExtension)iCmiExtension).Framework.ShowErrorMessageBox(caption, consoleCaption, exc.Message);
                    }
                }

            }
            return null;
        }

        #endregion

    }
}
