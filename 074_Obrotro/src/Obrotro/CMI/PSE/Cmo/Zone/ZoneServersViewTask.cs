/*
 * Lists the servers of each selected zone as search results. For every zone it asks the farm's COM
 * factory for that zone's servers, looks each one up by name among the farm's server objects and
 * hands it to the view context. One ComMgr is shared by the whole query. A zone that fails is
 * logged and counted without stopping the others, and a single error message is shown at the end
 * if any zone failed.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using MetaFrameCOM;
using Obrotro.CMI.PSE.Assembly;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Zone
{
    // These are the tasks associated with zones. ZoneServersViewTask allows an administrator to list servers
    // based on what zone it belongs to.
    public class ZoneServersViewTask : ViewTaskBase
    {

        private ZoneServersViewTask() : base(IsMultiSelectable.Yes, IsACommonTask.Yes, "$ZoneListServers", "$ZoneListServersDesc") { }

        protected override SearchStatus CreateView(CreateViewContext context)
        {
            uint errors = 0;

            using (ComMgr com = new ComMgr())
            {
                foreach (ZoneCmo zone in context.QueryCmos)
                {
                    try
                    {
                        ComServerCollection serversInZone = zone.Farm.ComFactory.GetServersForZone(com, zone.Name);
                        foreach (IMetaFrameServer6 metaFrameServer in serversInZone)
                        {
                            // A name that the farm's server lookup does not resolve gives null and
                            // is skipped.
                            ICmo server = zone.Farm.Servers[metaFrameServer.ServerName];
                            // Returns as soon as the context reports its result limit; the
                            // remaining zones are not queried, and no error message is shown even
                            // if earlier zones failed.
                            if (server != null && context.AddMatchingCmo(server) == SearchStatus.LimitExceeded)
                                return SearchStatus.LimitExceeded;
                        }
                    }
                    catch (Exception e)
                    {
                        ServiceManager.Services.Exception.DumpException(e);
                        // Counting failures, instead of showing each one, keeps the user to at
                        // most one message per query.
                        ++errors;
                    }
                }
            }

            if (errors > 0) ServiceManager.Services.Message.ShowError(context.Extension, "$TaskErrorMessage");

            // Reached once every zone has been handled, whether or not some of them failed.
            return SearchStatus.NoMoreMatches;
        }

        #region Instance

        /// <summary>
        /// Returns the Singleton instance of this class.
        /// </summary>
        public static ZoneServersViewTask Instance
        {
            get { return s_instance; }
        }
        // Create the single instance of this class.
        private static ZoneServersViewTask s_instance = new ZoneServersViewTask();

        #endregion
    }
}
