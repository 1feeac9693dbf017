using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
	/// <summary>
	// This class can cater for all of the FARM propety tasks (i.e. single FARM and multi FARM)
	/// </summary>
	public class AllPropertiesTask : FarmPropertyTaskBase
	{
        /// <summary>
        /// Created on first access to Instance and then shared by every farm selection.
        /// </summary>
        private static AllPropertiesTask s_instance;

        private AllPropertiesTask()
            : base("$AllPropertiesTaskName",
                   "$AllPropertiesTaskDesc")
        {
            ShowMMCProperties = true;
			MenuLocationLocalisedName = ResString.Get(PSESubsystem.Farm, "$PropertiesMenuName");
        }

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

		/// <summary>
		/// Create the Data model and return it to be used by the Page Manager for creating an area for displaying this information
		/// </summary>
		/// <param name="cmos"></param>
		/// <param name="extension"></param>
		/// <param name="framework"></param>
		/// <returns></returns>
		public override IDataModel CreateDataModel(CollectionOfICmo cmos, ICmiExtension extension, ICmiFramework2 framework)
		{   
			// The model is built from all selected farms, so this one task serves both single and
			// multiple farm selections.
			return FarmPropertyModel.CreateInstance(cmos);
		}
		/// <summary>
        /// Create a page manager based on non wizard editor page factories, which will
        /// be used to create register the pages with the control
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="extension"></param>
        /// <param name="framework"></param>
        /// <returns></returns>
		public override IPageManager CreatePageManager(IPropertyDialog editor, ICmiExtension extension, ICmiFramework2 framework)
		{
			// Pages are built from the base's Model. The editor, extension and framework arguments
			// are not used.
			return FarmPageManager.CreateInstance(Model);
		}
	}
}
