using System.Collections.Generic;
using System.Collections.ObjectModel;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories
{
    /// <summary>
    /// Builds the wizard pages for changing an application's type. Pages for a type the app already
    /// had are left out.
    /// </summary>
    public class AppChangeTypePageFactory : BaseClasses.PageFactoryBase
    {
        #region Constructor
        private AppDataModel m_dataModel;
        
        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="AppChangeTypePageFactory"/> class. Protected
        /// constructor to the factory.
        /// </summary>
        /// <param name="pageCache">The page cache.</param>
        /// <param name="dataModel">The data model.</param>
        protected AppChangeTypePageFactory(IDictionary<System.Type, BaseClasses.ValidatingPageBase> pageCache, AppDataModel dataModel
            , ReadOnlyCollection<AppProtocolTypes> originalType)
            : base(pageCache)
        {
            m_dataModel = dataModel;
            m_originalType = originalType;
        }
        /// <summary>
        /// Types the app had before the change. This must not be null, since CreatePages calls
        /// Contains on it.
        /// </summary>
        private ReadOnlyCollection<AppProtocolTypes> m_originalType;
        #endregion
        
        #region Public static methods
        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="pageCache">The page cache.</param>
        /// <param name="dataModel">The data model.</param>
        public static AppChangeTypePageFactory CreateInstance(System.Collections.Generic.IDictionary<System.Type, BaseClasses.ValidatingPageBase> pageCache, AppDataModel dataModel
            , ReadOnlyCollection<AppProtocolTypes> originalType)
        {
            return new AppChangeTypePageFactory(pageCache, dataModel, originalType);
        }
        #endregion

        #region PageFactoryBase Members

        /// <summary>
        /// Gets the data model.
        /// </summary>
        /// <value></value>
        protected override BaseClasses.PropertyModelBase DataModel
        {
            get { return m_dataModel; }
        }


        /// <summary>
        /// Creates the pages to be added to the property dialog. This
        /// method should be overriden to implement each specific factory  
        /// </summary>
        protected override void CreatePages()
        {
            // Only the streaming and server access groups are registered here, not the basic or
            // advanced groups.
            AddCategoryPage(new BasicStreamingCategoryPage());
            AddCategoryPage(new BasicServerAccessCategoryPage());
            
            AddPage(typeof(ChangeTypeWelcomePage));   // Page 0 is the Welcome page
            AddPage(typeof(CpsTypePage));
            // The streamed location is asked for only if the app was neither Streamed nor
            // ServerStreamed before.
            if (!m_originalType.Contains(AppProtocolTypes.Streamed) &&
                !m_originalType.Contains(AppProtocolTypes.ServerStreamed))
            {
                AddPage(typeof(StreamedLocationPage));
            }
            // An app that was already File keeps its content location and skips this page.
            if (!m_originalType.Contains(AppProtocolTypes.File))
            {
                AddPage(typeof(ContentLocationPage));
            }
            if (!m_originalType.Contains(AppProtocolTypes.Installed))
            {
                AddPage(typeof(InstalledICALocationPage));
            }
            // Server choice and bindings are skipped if the original types include Server,
            // Installed, AccessSuiteFileType or ServerStreamed. Both pages are added or neither
            // is.
            if (!m_originalType.Contains(AppProtocolTypes.Server) &&
                !m_originalType.Contains(AppProtocolTypes.Installed) &&
                !m_originalType.Contains(AppProtocolTypes.AccessSuiteFileType) &&
                !m_originalType.Contains(AppProtocolTypes.ServerStreamed))
            {
                AddPage(typeof(ServersPage));
                AddPage(typeof(ServerBindingsPage));
            }
        }
        #endregion
    }
}
