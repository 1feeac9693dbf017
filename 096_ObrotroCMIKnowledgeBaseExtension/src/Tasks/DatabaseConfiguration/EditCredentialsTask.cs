/*
 * Lets the user change the login used for the farm's company database. Activate opens a login box
 * prefilled from the current DBCredentials. On OK it replaces the credentials with either a
 * parameterless-constructed DBCredentials or a new user name and password pair, then calls
 * NotifyCredentialsChanged. Unlike the other database tasks that change settings, it does not call
 * UpdateSmaSubsystem and shows no error box.
 */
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
    public class EditCredentialsTask : BaseTask
    {
        /// <summary>
        /// Private; the shared instance comes from Instance.
        /// </summary>
        private EditCredentialsTask()
            : base("$EditCredentialsTaskName", "$EditCredentialsTaskDescription")
        { }

        public static EditCredentialsTask Instance
        {
            get
            {
                // Created on the first read of Instance.
                if (s_instance == null)
                {
                    s_instance = new EditCredentialsTask();
                }
                return s_instance;
            }
        }

        static private EditCredentialsTask s_instance = null;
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
            // Fixed value, shared with CopyTask and SetPasswordTask.
            get { return 4110; }
        }

        public override bool CommonTask
        {
            get { return false; }
        }

        public override CMIInterface.ICmiTask Activate(object context, CMIInterface.ICmiExtension iCmiExtension, CMIInterface.CollectionOfICmo cmos)
        {
            // The first selected object must be a MonConfigCmo; the cast throws otherwise.
            MonConfigCmo monConfigCmo = (MonConfigCmo)cmos[0];
            Cmo farmCmo = monConfigCmo.FarmCmo;

            // DBCredentials must already be non-null, because three of its properties are read to
            // prefill the box.
            KnowledgeArticleLoginBox login = new KnowledgeArticleLoginBox((CMIExtension)iCmiExtension,
                                                                            farmCmo.AlertScope.CompanyDatabase.DBCredentials.UseIntegratedSecurity,
                                                                            farmCmo.AlertScope.CompanyDatabase.DBCredentials.UserName,
                                                                            farmCmo.AlertScope.CompanyDatabase.DBCredentials.Password
                                                                            );
            if (login.ShowDialog() == DialogResult.OK)
            {
                // When integrated security is chosen, the parameterless constructor is used and
                // the typed user name and password are not stored.
                if (login.IntegratedSecutity)
                {
                    farmCmo.AlertScope.CompanyDatabase.DBCredentials = new Obrotro.CMI.KnowledgeBaseExtension.Types.DBCredentials();
                }
                else
                {
                    farmCmo.AlertScope.CompanyDatabase.DBCredentials = new Obrotro.CMI.KnowledgeBaseExtension.Types.DBCredentials(login.Username, login.Password);
                }
                // Reached on both branches, only after the new credentials object is assigned.
                farmCmo.AlertScope.CompanyDatabase.NotifyCredentialsChanged();
            }
            return null;
        }

        #endregion
    }
}
