/*
 * Defines the singleton type record for published application objects and the identifier used to
 * map such objects in node subscriptions. The private constructor registers the application tasks
 * once, when the static instance is initialized. AppCmoIdentifier only forwards to its base with
 * the MFAPP type name.
 */
using Obrotro.MfcomClient;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.CommonUI.Tasks.Folders;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories;
using Obrotro.CMI.PSE.Cmo.App.Task;
using Obrotro.CMI.PSE.Cmo.App.Task.Properties;
using Obrotro.CMI.PSE.Cmo.Session.Task;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App
{
    /// <summary>
    /// CmoType Description:
    /// Application
    /// </summary>
    public sealed class AppCmoType : CmoTypeBase
    {
        private static AppCmoType s_instance = new AppCmoType();

        private AppCmoType()
            : base(typeof(AppCmo),
                   CmoTypeName.MFAPP,
                   "$AppCmoType")
        {
            // For tasks with lazy Instance properties, such as EnableTask and DuplicateTask, this
            // registration is what first creates them.
            AddTask(EnableTask.Instance);
            AddTask(DisableTask.Instance);
            AddTask(DuplicateTask.Instance);
            AddTask(ServerViewTask.Instance);
            AddTask(UserViewTask.Instance);
            AddTask(SessionViewTask.Instance);
            AddTask(AllPropertiesTask.Instance);
            // MoveTask and AutoRefreshTask are built for this type object, and the latter is
            // marked as not a common task.
            AddTask(MoveTask.Instance(this));
            AddTask(DeleteTask.Instance);
            AddTask(ServersPropertiesTask.Instance);
            AddTask(ServerBindingsPropertiesTask.Instance);
            AddTask(UsersPropertiesTask.Instance);
            AddTask(AccessControlPropertiesTask.Instance);
            AddTask(ContentRedirectionPropertiesTask.Instance);
            AddTask(PublishInSameFolderTask.Instance);
            AddTask(LoadEvaluatorTask.Instance);
            AddTask(ChangeTypeTask.Instance);
            AddTask(ExportAllAppSettingsTask.Instance);
            AddTask(ExportAppUsersTask.Instance);
            AddTask(ExportAppServerSettingsTask.Instance);
            AddTask(XmlImportSettingsTask.Instance);
            AddTask(ReadOnlyPropertiesTask.Instance);
            AddTask(AutoRefreshTask.Instance(this, IsACommonTask.No));
        }

        public static AppCmoType Instance
        {
            get
            {
                return s_instance;
            }
        }
    }

    /// <summary>
    /// Implementation of ICmoIdentifier
    /// This is used for mapping Cmo when managing node subscriptions
    /// Used approach in PSE to implement ICmoIdentifier 
    /// </summary>
    public class AppCmoIdentifier : CmoBaseIdentifier
    {
        /// <summary>
        /// Builds the same kind of key in three ways: from a live object, from a farm name and
        /// numeric uid, or from a goid string. Every form is tagged with CmoTypeName.MFAPP.
        /// </summary>
        public AppCmoIdentifier(AppCmo cmo)
            : base(CmoTypeName.MFAPP, cmo)
        {
        }
        public AppCmoIdentifier(string farmName, long uid)
            : base(CmoTypeName.MFAPP, farmName, uid)
        {
        }
        public AppCmoIdentifier(string goid)
            : base(CmoTypeName.MFAPP, goid)
        {
        }
    }
}
