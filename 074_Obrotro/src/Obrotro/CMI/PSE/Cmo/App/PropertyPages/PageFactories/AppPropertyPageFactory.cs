/*
 * Builds the full set of property pages for editing an application. Callers get a factory through
 * CreateInstance, passing the dialog and the AppDataModel, and the base class reads that model
 * through the DataModel override. CreatePages first points the page cache at the farm's extension.
 * It then registers six category nodes, adds eighteen page types fetched from the cache, and
 * finally prewarms the cache.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories
{
    public class AppPropertyPageFactory : BaseClasses.PageFactoryBase
    {
        #region Constructor
        private AppDataModel m_dataModel;

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="AppPropertyPageFactory"/> class. Protected
        /// constructor to the factory.
        /// </summary>
        /// <param name="editor">The property dialog.</param>
        /// <param name="dataModel">The data model.</param>
        protected AppPropertyPageFactory(IPropertyDialog editor, AppDataModel dataModel)
            : base(editor)
        {
            m_dataModel = dataModel;
        }
        #endregion

        #region Public static methods
        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="editor">The property dialog.</param>
        /// <param name="dataModel">The data model.</param>
        public static AppPropertyPageFactory CreateInstance(IPropertyDialog editor, AppDataModel dataModel)
        {
            return new AppPropertyPageFactory(editor, dataModel);
        }
        #endregion

        #region PageFactoryBase Members

        /// <summary>
        /// Gets the data model.
        /// </summary>
        protected override BaseClasses.PropertyModelBase DataModel
        {
            get { return m_dataModel; }
        }

        /// <summary>
        /// Creates the pages to be added to the property dialog.
        /// </summary>
        protected override void CreatePages()
        {
            // Done first so the cache already has the farm's extension when the GetPage calls
            // below run.
            PropertyPageCache.Extension = m_dataModel.Farm.Extension;

            // Category nodes are registered before the pages. Pages such as LUAPage and
            // ServersUnavailablePage return these ids from DynamicParentId, choosing between a
            // Basic or Advanced node and its streaming or server-access child.
            AddCategoryPage(new BasicCategoryPage());
            AddCategoryPage(new BasicStreamingCategoryPage());
            AddCategoryPage(new BasicServerAccessCategoryPage());
            AddCategoryPage(new AdvancedCategoryPage());
            AddCategoryPage(new AdvancedStreamingCategoryPage());
            AddCategoryPage(new AdvancedServerAccessCategoryPage());

            // Every page type is added here unconditionally; pages such as LUAPage and
            // ServersUnavailablePage carry their own CanIncludePage test against the model.
            AddPage(PropertyPageCache.GetPage(typeof(NamePropertyPage)));
            AddPage(PropertyPageCache.GetPage(typeof(CpsTypePage)));
            AddPage(PropertyPageCache.GetPage(typeof(StreamedLocationPage)));
            AddPage(PropertyPageCache.GetPage(typeof(OfflineAccessPage)));
            AddPage(PropertyPageCache.GetPage(typeof(ContentLocationPage)));
            AddPage(PropertyPageCache.GetPage(typeof(InstalledICALocationPage)));
            AddPage(PropertyPageCache.GetPage(typeof(ServersPage)));
            AddPage(PropertyPageCache.GetPage(typeof(ServerBindingsPage)));
            AddPage(PropertyPageCache.GetPage(typeof(ServersUnavailablePage)));
            AddPage(PropertyPageCache.GetPage(typeof(UsersPage)));
            AddPage(PropertyPageCache.GetPage(typeof(ShortcutPresentationPage)));
            AddPage(PropertyPageCache.GetPage(typeof(AccessControlPage)));
            AddPage(PropertyPageCache.GetPage(typeof(ContentRedirectionPage)));
            AddPage(PropertyPageCache.GetPage(typeof(AlternatePackagePage)));
            AddPage(PropertyPageCache.GetPage(typeof(LUAPage)));
            AddPage(PropertyPageCache.GetPage(typeof(LimitsPage)));
            AddPage(PropertyPageCache.GetPage(typeof(ClientOptionsPage)));
            AddPage(PropertyPageCache.GetPage(typeof(AppearancePage)));

            // Runs after every page has been requested from the cache.
            PropertyPageCache.Prewarm();
        }
        #endregion
    }
}
