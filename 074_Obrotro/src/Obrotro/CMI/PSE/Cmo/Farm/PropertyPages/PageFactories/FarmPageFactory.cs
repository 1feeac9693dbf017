/*
 * Builds the set of property pages shown when a farm is edited. CreateInstance refreshes the farm,
 * reads its product type and returns one of two nested factories: CpsFarmPages for Cps farms and
 * TarponFarmPages for per-server farms; any other type throws. Each CreatePages sets the page
 * cache's extension from the farm and adds top-level and nested category pages. It attaches
 * content pages from PropertyPageCache under each category's PageId and finally calls Prewarm.
 * TarponFarmPages derives from CpsFarmPages to share its model handling but replaces the page
 * layout with a shorter one.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties.HCA;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages.PageFactories
{
    /// <summary>
    /// Factory to create the pages needed based on the product type of the farm
    /// being edited.
    /// </summary>
    public sealed class FarmPageFactory
    {
        #region Private construction
        /// <summary>
        /// Only the static factory method is used.
        /// </summary>
        private FarmPageFactory()
        {
        }
        #endregion

        /// <summary>
        /// Create a farm page factory, choosing between CPS or Tarpon farms
        /// depending on the product type in the model/farm
        /// </summary>        
        public static PageFactoryBase CreateInstance(IPropertyDialog editor, FarmPropertyModel model)
        {
            // A null model is rejected before anything is read from it.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // Runs before FarmType is checked, so the choice below is made after the farm's
            // refresh.
            model.Farm.RefreshHmrDataOnly();
            // Cps is checked first, so a model whose FarmType reports both Cps and PerServer gets
            // the Cps pages.
            if (model.FarmType[ProductTypes.Cps])
            {
                return new CpsFarmPages(editor, model);
            }

            // Any type that is neither Cps nor PerServer falls through to the exception below,
            // whose message includes the FarmType's text.
            if (model.FarmType[ProductTypes.PerServer])
            {
                return new TarponFarmPages(editor, model);
            }
            // unsupported or invalid farm type
            throw new NotSupportedException("Unsupported FarmType: " + model.FarmType);
        }

        #region CpsFarmPages
        /// <summary>
        /// Page layout for Cps farms. It keeps the model so CreatePages can read the farm and the
        /// base class can reach it through DataModel.
        /// </summary>
        private class CpsFarmPages : PageFactoryBase
        {
            private FarmPropertyModel m_model;

            public CpsFarmPages(IPropertyDialog editor, FarmPropertyModel model)
                : base(editor)
            {
                m_model = model;
            }

            /// <summary>
            /// The cache's extension is assigned before any GetPage call in this method. Sections
            /// are built in order: farm-wide, server defaults, then offline access. Prewarm comes
            /// last, after every page has been requested. The using block disposes the profiler
            /// section when page creation ends, also when an exception is thrown.
            /// </summary>
            protected override void CreatePages()
            {
                using (Profiler.Section("CreatePages"))
                {
                    PropertyPageCache.Extension = m_model.Farm.Extension;
                    CreateFarmWideSection();
                    CreateServerDefaultSection();
                    CreateOfflineAccessSection();

                    // Kick off a thread to pre-initialize some pages.
                    PropertyPageCache.Prewarm();
                }
            }

            /// <summary>
            /// Exposed so the derived TarponFarmPages can read the model, since m_model is private
            /// to this class.
            /// </summary>
            public FarmPropertyModel Model
            {
                get { return m_model; }
            }

            /// <summary>
            /// Returns the same FarmPropertyModel as Model, typed as the base class expects.
            /// </summary>
            protected override PropertyModelBase DataModel
            {
                get { return Model; }
            }

            #region Create your category pages and their associated content pages
            /// <summary>
            /// Adds the top-level farm-wide category and puts its pages under its PageId. The
            /// memory, presentation server and virtual IP helpers add nested categories under the
            /// same PageId, placed among the plain pages in the order shown.
            /// </summary>
            private void CreateFarmWideSection()
            {
                CategoryPageBase fwCategoryPage = AddCategoryPage(new FarmWideCategoryPage());
                // ConnectionAccess categoryPage
                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(ConnectionAccessPage)));
                // Connection Limits            
                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(ConnectionLimitsPage)));
                // High Component usage Alert            
                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(FarmHCAPage)));
                // ConfigurationLogging            
                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(ConfigurationLoggingPage)));

                // The farm-wide memory section is where OptimizationIntervalPage is added, next to
                // ExcludeApplicationsPage.
                CreateFarmWideMemorySection(fwCategoryPage);
                CreateFarmWidePresentationServerSection(fwCategoryPage);

                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(SessionReliabilityPage)));

                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(TarponPage)));
                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(RebootPage)));

                CreateVirtualIPSection(fwCategoryPage);
            }

            /// <summary>
            /// A nested category takes the parent's PageId as the first argument to
            /// AddCategoryPage, and its own pages then go under the nested category's PageId. Every
            /// Create...Section helper that takes a parent follows this pattern.
            /// </summary>
            private void CreateFarmWideMemorySection(CategoryPageBase parentCatPage)
            {
                CategoryPageBase cpage = AddCategoryPage(parentCatPage.PageId, new FarmWideMemoryAndCPUCategoryPage());
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(ExcludeApplicationsPage)));
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(OptimizationIntervalPage)));
            }

            private void CreateFarmWidePresentationServerSection(CategoryPageBase parentCatPage)
            {
                CategoryPageBase cpage = AddCategoryPage(parentCatPage.PageId, new FarmWidePresentationServerCategoryPage());
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(CpsGeneralPage)));
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(ShadowPoliciesPage)));
            }

            private void CreateVirtualIPSection(CategoryPageBase parentCatPage)
            {
                CategoryPageBase cpage = AddCategoryPage(parentCatPage.PageId, new VirtualIPCategoryPage());
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(VirtualIPAddressPage)));
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(VirtualIPProcessPage)));
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(VirtualLoopbackPage)));
            }

            private void CreateServerDefaultSection()
            {
                CategoryPageBase sdCategoryPage = AddCategoryPage(new ServerDefaultCategoryPage());

                CreateServerDefaultICASection(sdCategoryPage);
                AddPage(sdCategoryPage.PageId, PropertyPageCache.GetPage(typeof(LicenseServerPage)));
                // Holds CpuUtilizationPage and MemoryOptimizationPage, separate from the farm-wide
                // memory section that holds OptimizationIntervalPage.
                CreateServerDefaultMemorySection(sdCategoryPage);

                // HCA Pages
                AddPage(sdCategoryPage.PageId, PropertyPageCache.GetPage(typeof(HCAPage)));

                CreateServerDefaultPresentationServerSection(sdCategoryPage);
                //Snmp Server Page
                AddPage(sdCategoryPage.PageId, PropertyPageCache.GetPage(typeof(SnmpPage)));
                CreateServerDefaultSpeedScreenSection(sdCategoryPage);
            }


            private void CreateServerDefaultICASection(CategoryPageBase parentCatPage)
            {
                CategoryPageBase cpage = AddCategoryPage(
                    parentCatPage.PageId,
                    new ServerDefaultICACategoryPage());

                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(IcaAutoClientReconnectPage)));
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(IcaDisplayPage)));
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(IcaKeepAlivePage)));
            }

            private void CreateServerDefaultMemorySection(CategoryPageBase parentCatPage)
            {
                CategoryPageBase cpage = AddCategoryPage(
                    parentCatPage.PageId,
                    new ServerDefaultMemoryAndCPUCategoryPage());

                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(CpuUtilizationPage)));
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(MemoryOptimizationPage)));
            }
            
            private void CreateServerDefaultPresentationServerSection(CategoryPageBase parentCatPage)
            {
                CategoryPageBase cpage = AddCategoryPage(parentCatPage.PageId, new ServerDefaultPresentationServerCategoryPage());
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(ContentRedirectionPage)));
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(RemoteConnectionsPage)));
            }

            private void CreateServerDefaultSpeedScreenSection(CategoryPageBase parentCatPage)
            {
                CategoryPageBase cpage = AddCategoryPage(parentCatPage.PageId, new ServerDefaultSpeedScreenCategoryPage());
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(SpeedScreenBrowserPage)));
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(SpeedScreenFlashPage)));
                AddPage(cpage.PageId, PropertyPageCache.GetPage(typeof(SpeedScreenMultimediaPage)));
            }

            /// <summary>
            /// TarponFarmPages.CreatePages builds the same offline access layout itself instead of
            /// calling this helper.
            /// </summary>
            private void CreateOfflineAccessSection()
            {
                // Offline Access category page and its associated pages
                CategoryPageBase oaCategoryPage = AddCategoryPage(new OfflineAccessCategoryPage());
                AddPage(oaCategoryPage.PageId, PropertyPageCache.GetPage(typeof(OfflineUsersPage)));
                AddPage(oaCategoryPage.PageId, PropertyPageCache.GetPage(typeof(OfflineLicenseSettingsPage)));
            }
            #endregion
        }
        #endregion

        #region TarponFarmPages
        /// <summary>
        /// Inherits the constructor, Model and DataModel from CpsFarmPages. It overrides
        /// CreatePages without calling the base, so none of the Cps section helpers run for
        /// per-server farms.
        /// </summary>
        private class TarponFarmPages : CpsFarmPages
        {
            public TarponFarmPages(IPropertyDialog editor, FarmPropertyModel model)
                : base(editor, model)
            {
            }

            /// <summary>
            /// Adds three categories: farm-wide with four pages (TarponPage first), server defaults
            /// with only LicenseServerPage, and offline access with its two pages. As in the Cps
            /// layout, the extension is set before any page is fetched and Prewarm runs last, but
            /// here there is no profiler section.
            /// </summary>
            protected override void CreatePages()
            {
                // Model is used because m_model is private to CpsFarmPages.
                PropertyPageCache.Extension = Model.Farm.Extension;

                // Tarpon farm wide pages only
                CategoryPageBase fwCategoryPage = AddCategoryPage(new FarmWideCategoryPage());
                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(TarponPage)));
                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(ConnectionAccessPage)));
                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(TarponGeneralPage)));
                AddPage(fwCategoryPage.PageId, PropertyPageCache.GetPage(typeof(ConfigurationLoggingPage)));

                CategoryPageBase spdCategoryPage = AddCategoryPage(new ServerDefaultCategoryPage());
                // Tarpon specific common pages
                AddPage(spdCategoryPage.PageId, PropertyPageCache.GetPage(typeof(LicenseServerPage)));
               
                // Offline Access category page and its associated pages
                CategoryPageBase oaCategoryPage = AddCategoryPage( new OfflineAccessCategoryPage());
                AddPage(oaCategoryPage.PageId, PropertyPageCache.GetPage(typeof(OfflineUsersPage)));
                AddPage(oaCategoryPage.PageId, PropertyPageCache.GetPage(typeof(OfflineLicenseSettingsPage)));

                // Kick off a thread to pre-initialize some pages.
                PropertyPageCache.Prewarm();
            }
        }
        #endregion
    }
}
