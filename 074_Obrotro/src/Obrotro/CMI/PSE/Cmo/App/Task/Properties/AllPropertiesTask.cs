/*
 * Opens the full property sheet for the selected applications. CreateDataModel builds an
 * AppDataModel in Properties mode, and CreatePageManager wraps the task's Model in an
 * AppPropertyPageManager. The private constructor makes the default instance with
 * ShowMMCProperties on. The protected constructor lets derived tasks reuse the model and the pages
 * while setting their own starting page.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Session.Task;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories;

namespace Obrotro.CMI.PSE.Cmo.App.Task.Properties
{
    public class AllPropertiesTask : PropertyTaskBase
    {
        private AllPropertiesTask()
            : base(
            PSESubsystem.PublishedApps,
            "$AllPropertiesTaskName",
            "$AllPropertiesTaskDesc")
        {
            // The protected constructor leaves this unset.
            ShowMMCProperties = true;
            MenuLocationLocalisedName = ResString.Get(PSESubsystem.PublishedApps, "$PropertiesMenuName");
        }

        /// <summary>A single-page property task: the same model and pages, opened on the task's own page.</summary>
        protected AllPropertiesTask(PSESubsystem subsystem, string localLocalisedNameKey, string localLocalisedDescriptionKey)
            : base(subsystem, localLocalisedNameKey, localLocalisedDescriptionKey)
        {
        }

        private static AllPropertiesTask s_instance = null;
        public static AllPropertiesTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new AllPropertiesTask();
                }
                return s_instance;
            }
        }

        public override IDataModel CreateDataModel(CollectionOfICmo cmos, ICmiExtension extension, ICmiFramework2 framework)
        {
            // All the selected objects go into one model.
            return AppDataModel.CreateInstance(cmos, AppDataModelMode.Properties);
        }

        public override IPageManager CreatePageManager(IPropertyDialog editor, ICmiExtension extension, ICmiFramework2 framework)
        {
            // Reads the task's Model, not the method's arguments. The manager casts it to
            // AppDataModel, so Model must hold the kind of model CreateDataModel returns.
            return AppPropertyPageManager.CreateInstance(this.Model);
        }
    }
}
