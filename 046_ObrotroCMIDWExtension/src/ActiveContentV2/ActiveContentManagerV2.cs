using System;
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Controls;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;

namespace Obrotro.CMI.DWExtension.ActiveContentV2
{
    /// <summary>
    /// Routes server active content bar requests. Older servers go to the legacy manager. Ohio
    /// servers share one v2 data provider for each farm and host pair.
    /// </summary>
    internal class ActiveContentManagerV2
    {
        //Data providers for server active content bars - one active content
        //bar will be displayed for each data provider in an AC node...
        private List<ActiveContentDataProviderV2> m_DataProviders;
        //we need to keep reference to the managerV1 adapters for handling requests of
        //sever control content controls until we remove support for 4.0.x servers...
        private Obrotro.CMI.DWExtension.WMI.ActiveContentManager m_ManagerV1;
        /// <summary>
        /// Extension passed to each v2 data provider this manager creates.
        /// </summary>
        private DWCmiExtension m_Extension;

        /// <summary>
        /// Class that handles requests for server active content bars
        /// (both v1 servers and v2 servers).
        /// </summary>
        /// <param name="extension">The core Cmi extension object</param>
        public ActiveContentManagerV2(DWCmiExtension extension)
        {
            m_ManagerV1 = new Obrotro.CMI.DWExtension.WMI.ActiveContentManager();
            m_DataProviders = new List<ActiveContentDataProviderV2>();
            m_Extension = extension;
        }

        /// <summary>
        /// Registers a server control for (v1 or v2) server active content data
        /// This delegates to the manager V1 for V1 servers - otherwise creates a data
        /// provider and a bar configuration for the server in question... 
        /// </summary>
        public void RegisterActiveContentControl(ServerActiveContentControl control,
            CmoTypes.Server.Cmo server, ActiveContentBarSettings bar, bool left)
        {
            // Versions up to the v1 cutoff go to the legacy manager, except NoRM. Any version that
            // is neither v1 nor Ohio registers nothing.
            if (server.CpsServerVersion <= CpsVersion.PreHudson && server.CpsServerVersion != CpsVersion.NoRM)
            {
                //server is a v1 server - delegate to manager V1
                m_ManagerV1.RegisterActiveContentControl(control, server, bar, left);
            }
            else if (control.Server.CpsServerVersion == CpsVersion.Ohio)
            {
                //server is a v2 server - find/create a v2 data provider.
                ActiveContentDataProviderV2 dp = GetProvider(control.Server.FarmCmo, control.ActiveContentHost);
                // The counter's object, counter and instance are passed to the provider as
                // separate values.
                MetricCounter counter = bar.MetricCounter;

                //create one if it doesnt exist...
                if (dp == null)
                {
                    dp = new ActiveContentDataProviderV2(
                        server.FarmCmo, control.ActiveContentHost, m_Extension);
                    m_DataProviders.Add(dp);
                }
                //register the control in the dataprovider and also update counter used...
                dp.AddServerControl(control);

                //left or right bar?
                if (left)
                    dp.SetLeftMetric(bar, counter.Object, counter.Counter, counter.Instance);
                else
                    dp.SetRightMetric(bar, counter.Object, counter.Counter, counter.Instance);
            }
        }

        /// <summary>
        /// Unregisters a server control from being updated with active content data.
        /// This delegates to the mamanger V1 for V1 servers - otherwise removes the control
        /// from its data provider first, and if it was the last control registered for the
        /// data provider the data provider is removed...
        /// </summary>
        public void UnregisterActiveContentControl(ServerActiveContentControl control)
        {
            // This must use the same version split as registration, so a control is removed from
            // the manager that holds it.
            if (control.Server.CpsServerVersion <= CpsVersion.PreHudson && control.Server.CpsServerVersion != CpsVersion.NoRM)
            {
                //server is a v1 server - delegate to manager V1
                m_ManagerV1.UnregisterActiveContentControl(control);
            }
            else if (control.Server.CpsServerVersion == CpsVersion.Ohio)
            {
                ActiveContentDataProviderV2 dp =
                    GetProvider(control.Server.FarmCmo, control.ActiveContentHost);

                // No provider means nothing is registered for this farm and host, so there is
                // nothing to remove.
                if (dp != null)
                {
                    dp.RemoveControl(control);
                    //remove the data provider if none of its controls are active...
                    if (dp.ControlCount == 0)
                        m_DataProviders.Remove(dp);
                }
            }
        }

        /// <summary>
        /// Tells a control to update itself if it's state has changed - eg if the user has
        /// changed the displayable metrics for the control...
        /// </summary>
        public bool UpdateActiveContentControl(ServerActiveContentControl control, ActiveContentBarSettings bar, bool left)
        {
            // Returns true only if the legacy manager handled the update or a v2 provider exists.
            // Any other version returns false.
            if (control.Server.CpsServerVersion <= CpsVersion.PreHudson && control.Server.CpsServerVersion != CpsVersion.NoRM)
            {
                //server is v1 - delegate to manager
                return m_ManagerV1.UpdateActiveContentControl(control, bar, left);
            }
            else if (control.Server.CpsServerVersion == CpsVersion.Ohio)
            {
                ActiveContentDataProviderV2 dp =
                    GetProvider(control.Server.FarmCmo, control.ActiveContentHost);

                if (dp != null)
                {
                    // No control is passed here, so the new settings apply to the provider shared
                    // by every control on this farm and host.
                    dp.UpdateSettings(bar, left);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Refreshes the data of the legacy manager V1 in case it has
        /// cached data that has become stale...
        /// </summary>
        public void Refresh()
        {
            //refresh legacy manager - it handles active content for v1 servers...
            m_ManagerV1.Refresh();
        }

        /// <summary>
        /// Starts all ac data timers for the specified host...
        /// </summary>
        internal void StartProvidersForHost(IActiveContentHost host)
        {
            // Only starts providers that already exist for this host. Providers created later are
            // not started by this call.
            foreach (ActiveContentDataProviderV2 dp in m_DataProviders)
            {
                if (dp.Host == host)
                    dp.Start();
            }
        }

        /// <summary>
        /// Tries to aquire an active content data provider for the specified
        /// host and farm combination...
        /// </summary>
        /// <returns>The provider</returns>
        private ActiveContentDataProviderV2 GetProvider(CmoTypes.Farm.Cmo farm, IActiveContentHost host)
        {
            foreach (ActiveContentDataProviderV2 dp in m_DataProviders)
            {
                // Both farm and host must match. There is at most one provider per pair, because
                // registration reuses existing ones.
                if (dp.Farm == farm && dp.Host == host)
                    return dp;
            }
            // Null tells the caller to create and add a provider.
            return null;
        }
    }
}
