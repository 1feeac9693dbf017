/*
 * Picks and builds the property pages for a server's properties dialog, based on the farm type.
 * CreateInstance refreshes the server data, then returns a CpsServerPages builder for a Hydra farm
 * or a TarponServerPages builder for an MFCOM farm, and throws for any other type. Both builders
 * fetch pages from PropertyPageCache: they first set its Extension from the model's farm, then add
 * pages in display order, and finally call Prewarm. The Tarpon builder inherits the model plumbing
 * but replaces the page list with at most two pages, each gated by a permission flag on the model.
 */
using System;

using Obrotro.CMI.CmiInterface;

using Obrotro.CpsSdk.Common;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties.HCA;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages.PageFactories
{
    public sealed class ServerPageFactory
    {
        private ServerPageFactory()
        {
        }

        /// <summary>
        /// A null model throws ArgumentNullException; editor is passed on unchecked. The refresh
        /// runs before the type test, so it happens even when the farm type turns out to be
        /// unsupported.
        /// </summary>
        public static PageFactoryBase CreateInstance(IPropertyDialog editor, ServerPropertyModel model)
        {
            if (null == model)
            {
                throw new ArgumentNullException("model");
            }
            model.Server.RefreshHmrDataOnly();

            // Hydra is tested first, so a FarmType reporting both flags gets the full CPS page
            // set.
            if (model.FarmType[ProductTypes.Hydra])
            {
                return new CpsServerPages(editor, model);
            }
            else if (model.FarmType[ProductTypes.MFCOM])
            {
                return new TarponServerPages(editor, model);
            }
            else
            {
                throw new NotSupportedException("Unsupported FarmType: " + model.FarmType);
            }
        }

        /// <summary>
        /// Builds the full page tree: top-level pages plus category pages, each with child pages
        /// attached by the category's PageId.
        /// </summary>
        class CpsServerPages : PageFactoryBase
        {
            private ServerPropertyModel m_model;

            public CpsServerPages(IPropertyDialog editor, ServerPropertyModel model)
                : base(editor)
            {
                m_model = model;
            }


            protected override void CreatePages()
            {
                // This is set before any GetPage call so that every page fetched below sees this
                // farm's extension.
                PropertyPageCache.Extension = Model.Farm.Extension;

                // The order of the calls here is the order in which pages and sections are added
                // to the dialog.
                CreateICASection();

                AddPage(PropertyPageCache.GetPage(typeof(LicenseServerPage)));

                AddPage(PropertyPageCache.GetPage(typeof(HCAPage)));

                CreateMemorySection();

                CreatePresentationServerSection();

                AddPage(PropertyPageCache.GetPage(typeof(SnmpPage)));

                CreateSpeedScreenSection();

                AddPage(PropertyPageCache.GetPage(typeof(VirtualIPPage)));

                AddPage(PropertyPageCache.GetPage(typeof(XMLServicePage)));

                AddPage(PropertyPageCache.GetPage(typeof(ServerRebootPage)));

                // Speedup loading
                PropertyPageCache.Prewarm();

            }

            private void CreateICASection()
            {
                // AddCategoryPage returns the added category; its PageId is the parent key for the
                // child pages that follow.
                CategoryPageBase icaPage = AddCategoryPage(new ICACategoryPage());
                AddPage(icaPage.PageId, PropertyPageCache.GetPage(typeof(IcaAutoClientReconnectPage)));
                AddPage(icaPage.PageId, PropertyPageCache.GetPage(typeof(IcaBrowserPage)));
                AddPage(icaPage.PageId, PropertyPageCache.GetPage(typeof(IcaDisplayPage)));
                AddPage(icaPage.PageId, PropertyPageCache.GetPage(typeof(IcaKeepAlivePage)));
                AddPage(icaPage.PageId, PropertyPageCache.GetPage(typeof(IcaPrinterBandwidthPage)));
            }

            private void CreateMemorySection()
            {
                CategoryPageBase memoryPageCategory = AddCategoryPage(new MemoryAndCPUCategoryPage());
                AddPage(memoryPageCategory.PageId, PropertyPageCache.GetPage(typeof(CpuUtilizationPage)));
                AddPage(memoryPageCategory.PageId, PropertyPageCache.GetPage(typeof(MemoryOptimizationPage)));
            }

            private void CreatePresentationServerSection()
            {
                CategoryPageBase presentationPageCategory = AddCategoryPage(new PresentationServerCategoryPage());
                AddPage(presentationPageCategory.PageId, PropertyPageCache.GetPage(typeof(ContentRedirectionPage)));
                AddPage(presentationPageCategory.PageId, PropertyPageCache.GetPage(typeof(RemoteConnectionsPage)));
                AddPage(presentationPageCategory.PageId, PropertyPageCache.GetPage(typeof(ShadowLoggingPage)));
            }

            void CreateSpeedScreenSection()
            {
                CategoryPageBase speedScreenPageCategory = AddCategoryPage(new SpeedScreenCategoryPage());
                AddPage(speedScreenPageCategory.PageId, PropertyPageCache.GetPage(typeof(SpeedScreenBrowserPage)));
                AddPage(speedScreenPageCategory.PageId, PropertyPageCache.GetPage(typeof(SpeedScreenFlashPage)));
                AddPage(speedScreenPageCategory.PageId, PropertyPageCache.GetPage(typeof(SpeedScreenMultimediaPage)));
            }

            public ServerPropertyModel Model
            {
                get { return m_model; }
            }

            /// <summary>
            /// Gives the base class the same ServerPropertyModel through its PropertyModelBase
            /// view.
            /// </summary>
            protected override PropertyModelBase DataModel
            {
                get { return Model; }
            }
        }

        /// <summary>
        /// Reuses the Model and DataModel members but overrides CreatePages, so none of the
        /// category sections are built.
        /// </summary>
        class TarponServerPages : CpsServerPages
        {
            public TarponServerPages(IPropertyDialog editor, ServerPropertyModel model) : base(editor, model) {}

            protected override void CreatePages()
            {
                PropertyPageCache.Extension = Model.Farm.Extension;

                // The license page is added only when the model allows editing license server
                // settings; otherwise this builder may end up with no pages.
                if (Model.CanEditLicenseSeverSettings)
                {
                    AddPage(PropertyPageCache.GetPage(typeof(LicenseServerPage)));
                }

                // XMLServicePage is gated separately by the flag for other server settings.
                if (Model.CanEditOtherServerSettings)
                {
                    AddPage(PropertyPageCache.GetPage(typeof(XMLServicePage)));
                }

                // Speedup loading
                PropertyPageCache.Prewarm();
            }
        }
    }
}
