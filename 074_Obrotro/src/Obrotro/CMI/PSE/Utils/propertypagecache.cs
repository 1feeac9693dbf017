/*
 * Keeps one ready-built instance of each property page type, so a later request finds the page
 * already constructed. Prewarm needs Extension set first; it starts a background worker that
 * builds a fixed list of pages one after another through AddPage. GetPage hands out a cached page
 * and removes it, or builds a new one when none is cached. Two lists under m_sync share the state:
 * m_pageCache holds finished pages and m_pendingCreations holds types being built, so no type is
 * built twice for the cache at once. Construction goes through the extension's UiThreadHelper.
 */
namespace Obrotro.CMI.PSE.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.ComponentModel;
    using System.Threading;

    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Assembly;

    using Obrotro.CMI.PSE.Cmo.Server.PropertyPages;
    using Obrotro.CMI.PSE.Cmo.Farm.PropertyPages;
    using Obrotro.CMI.PSE.Cmo.App.PropertyPages;
    using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
    using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties.HCA;

    public static class PropertyPageCache
    {
        /// <summary>
        /// Static, so one Extension serves the whole process; Prewarm, AddPage and GetPage throw
        /// until it, and for the page methods its UiThreadHelper, are set.
        /// </summary>
        private static Extension m_extension = null;
        /// <summary>
        /// An entry is removed when GetPage returns it, so each cached page goes to only one
        /// caller.
        /// </summary>
        private static IDictionary<Type, ValidatingPageBase> m_pageCache = new Dictionary<Type, ValidatingPageBase>();
        /// <summary>
        /// Types whose build has started in AddPage but not finished; AddPage checks this list as
        /// well as m_pageCache before building.
        /// </summary>
        private static List<Type> m_pendingCreations = new List<Type>();
        private static object m_sync = new object();

        public static Extension Extension
        {
            get { return m_extension; }
            set { m_extension = value; }
        }

        public static void Prewarm()
        {
            if (m_extension == null)
            {
                throw new InvalidOperationException("Extension not set");
            }

            // RunWorkerAsync returns at once, so Prewarm does not wait for any page to be built.
            using (BackgroundWorker prewarmWorker = new BackgroundWorker())
            {
                prewarmWorker.DoWork += new DoWorkEventHandler(
                    (object sender, DoWorkEventArgs e) =>
                    {
                        // Wait a little to show that we're not hogging HMR startup time
                        Thread.Sleep(1000);

                        // Precreate all property pages
                        AddPage(typeof(ConfigurationLoggingPage));
                        AddPage(typeof(ConnectionAccessPage));
                        AddPage(typeof(ConnectionLimitsPage));
                        // The two ContentRedirectionPage entries name different types in different
                        // namespaces, so both are cached.
                        AddPage(typeof(Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties.ContentRedirectionPage));
                        AddPage(typeof(CpsGeneralPage));
                        AddPage(typeof(CpuUtilizationPage));
                        AddPage(typeof(ExcludeApplicationsPage));
                        AddPage(typeof(FarmHCAPage));
                        AddPage(typeof(HCAPage));
                        AddPage(typeof(IcaAutoClientReconnectPage));
                        AddPage(typeof(IcaBrowserPage));
                        AddPage(typeof(IcaDisplayPage));
                        AddPage(typeof(IcaKeepAlivePage));
                        AddPage(typeof(IcaPrinterBandwidthPage));
                        AddPage(typeof(LicenseServerPage));
                        AddPage(typeof(MemoryOptimizationPage));
                        AddPage(typeof(OfflineLicenseSettingsPage));
                        AddPage(typeof(OfflineUsersPage));
                        AddPage(typeof(OptimizationIntervalPage));
                        AddPage(typeof(RemoteConnectionsPage));
                        AddPage(typeof(SessionReliabilityPage));
                        AddPage(typeof(ShadowLoggingPage));
                        AddPage(typeof(ShadowPoliciesPage));
                        AddPage(typeof(SnmpPage));
                        AddPage(typeof(SpeedScreenBrowserPage));
                        AddPage(typeof(SpeedScreenFlashPage));
                        AddPage(typeof(SpeedScreenMultimediaPage));
                        AddPage(typeof(TarponGeneralPage));
                        AddPage(typeof(TarponPage));
                        AddPage(typeof(VirtualIPAddressPage));
                        AddPage(typeof(VirtualIPPage));
                        AddPage(typeof(VirtualIPProcessPage));
                        AddPage(typeof(VirtualLoopbackPage));
                        AddPage(typeof(XMLServicePage));
                        AddPage(typeof(ServerRebootPage));
                        AddPage(typeof(NamePropertyPage));
                        AddPage(typeof(CpsTypePage));
                        AddPage(typeof(StreamedLocationPage));
                        AddPage(typeof(OfflineAccessPage));
                        AddPage(typeof(ContentLocationPage));
                        AddPage(typeof(ServersPage));
                        AddPage(typeof(ServerBindingsPage));
                        AddPage(typeof(UsersPage));
                        AddPage(typeof(ShortcutPresentationPage));
                        AddPage(typeof(AccessControlPage));
                        AddPage(typeof(Obrotro.CMI.PSE.Cmo.App.PropertyPages.ContentRedirectionPage));
                        AddPage(typeof(AlternatePackagePage));
                        AddPage(typeof(LUAPage));
                        AddPage(typeof(LimitsPage));
                        AddPage(typeof(ClientOptionsPage));
                        AddPage(typeof(AppearancePage));
                    }
                );
                prewarmWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Matches CreatePage so it can be handed to UiThreadHelper.Invoke with the ConstructorInfo
        /// as its one argument.
        /// </summary>
        private delegate object CreatePageInvoker(ConstructorInfo ci);

        /// <summary>
        /// Checks and reservation happen under m_sync, the build happens outside it, and the result
        /// is stored under the lock again, so GetPage is never blocked while a page is being
        /// constructed.
        /// </summary>
        private static void AddPage(Type pageType)
        {
            if ((m_extension == null) || (m_extension.UiThreadHelper == null))
            {
                throw new InvalidOperationException("UiThreadHelper not set");
            }

            if (!typeof(ValidatingPageBase).IsAssignableFrom(pageType))
            {
                throw new ArgumentException("Type \"" + pageType.FullName + "\" is not a ValidatingPageBase", "pageType");
            }

            if (m_extension.UiThreadHelper.InvokeRequired)
            {
                Thread.Sleep(100); // Wait for cache threads to catch up
            }

            lock (m_sync)
            {
                // Example: if two threads add CpuUtilizationPage, the first records it as pending
                // and the second returns here, so Prewarm can be called again without duplicates
                // while the page is still cached.
                if (m_pageCache.ContainsKey(pageType) || m_pendingCreations.Contains(pageType))
                {
                    return; // Return early, page is already added or pending addition
                }

                m_pendingCreations.Add(pageType);
            }

            ConstructorInfo ci = pageType.GetConstructor(Type.EmptyTypes);
            if (ci == null)
            {
                throw new ArgumentException("Page type \"" + pageType.FullName + "\" has no parameterless constructor", "pageType");
            }

            // Always goes through Invoke, unlike GetPage, which calls the constructor directly
            // when InvokeRequired is false.
            ValidatingPageBase page = (ValidatingPageBase)m_extension.UiThreadHelper.Invoke(
                (CreatePageInvoker)CreatePage,
                new object[] { ci }
            );

            lock (m_sync)
            {
                // Dictionary.Add throws on a duplicate key; the pending reservation keeps a second
                // AddPage for this type from reaching this line.
                m_pageCache.Add(pageType, page);
                m_pendingCreations.Remove(pageType);
            }
        }

        private static object CreatePage(ConstructorInfo ci)
        {
            return ci.Invoke(null);
        }

        /// <summary>
        /// Example: the first call for a prewarmed type takes the cached page, and a second call
        /// builds a fresh one. A type still pending in AddPage is not waited for; GetPage builds
        /// its own, and the prewarmed page stays cached for the next caller.
        /// </summary>
        public static ValidatingPageBase GetPage(Type pageType)
        {
            if ((m_extension == null) || (m_extension.UiThreadHelper == null))
            {
                throw new InvalidOperationException("UiThreadHelper not set");
            }

            if (!typeof(ValidatingPageBase).IsAssignableFrom(pageType))
            {
                throw new ArgumentException("Type \"" + pageType.FullName + "\" is not a ValidatingPageBase", "pageType");
            }

            lock (m_sync)
            {
                ValidatingPageBase page;
                if (m_pageCache.TryGetValue(pageType, out page))
                {
                    m_pageCache.Remove(pageType);
                    return page;
                }
            }

            ConstructorInfo ci = pageType.GetConstructor(Type.EmptyTypes);
            if (ci == null)
            {
                throw new ArgumentException("Page type \"" + pageType.FullName + "\" has no parameterless constructor", "pageType");
            }

            if (m_extension.UiThreadHelper.InvokeRequired)
            {
                return (ValidatingPageBase)m_extension.UiThreadHelper.Invoke(
                    (CreatePageInvoker)CreatePage,
                    new object[] { ci }
                );
            }

            return (ValidatingPageBase)CreatePage(ci);
        }
    }
}
