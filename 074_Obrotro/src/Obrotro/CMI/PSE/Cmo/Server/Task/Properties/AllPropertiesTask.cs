/*
 * A server property task, created lazily as a singleton, that shows the full property sheet under
 * the Properties menu. CreateDataModel builds a ServerPropertyModel from the selected CMOs, and
 * CreatePageManager builds the server pages over the base class's Model.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Cmo.Server.Task.Properties
{
    public class AllPropertiesTask : ServerPropertyTaskBase
    {
        static AllPropertiesTask s_instance;

        private AllPropertiesTask() : base("$AllPropertiesTaskName", "$AllPropertiesTaskDesc")
        {
            MenuLocationLocalisedName = ResString.Get(PSESubsystem.CMO_SERVER, "$PropertiesMenuName");
            ShowMMCProperties = true;
        }

        public static AllPropertiesTask Instance
        {
            get
            {
                // The instance is created on first access and the same one is returned afterwards.
                if (s_instance == null)
                {
                    s_instance = new AllPropertiesTask();
                }
                return s_instance;
            }
        }

        public override IDataModel CreateDataModel(CollectionOfICmo cmos, ICmiExtension extension, ICmiFramework2 framework)
        {
            return ServerPropertyModel.CreateInstance(cmos);
        }

        public override IPageManager CreatePageManager(IPropertyDialog editor, ICmiExtension extension, ICmiFramework2 framework)
        {
            return ServerPageManager.CreateInstance(Model);
        }
    }
}
