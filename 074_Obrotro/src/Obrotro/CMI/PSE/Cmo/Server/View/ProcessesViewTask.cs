using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.CmiInterface;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using MetaFrameCOM;
using Obrotro.CMI.PSE.Cmo.Process;
using Obrotro.CMI.PSE.Core.ServiceManager;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Server.View
{
    public class ProcessesViewTask : ViewTaskBase
    {
        #region Members

        private static ProcessesViewTask s_instance = null;

        #endregion Members

        #region Constructor

        private ProcessesViewTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.No, "$ProcessTaskName",
                   "$ListProcessesOnServerDesc")
        {
        }

        #endregion // Constructor

        #region CmiInterface Overrides

        /// <summary>
        /// Lists the processes on the online selected servers, each with its share of that server's
        /// total CPU time. The first pass sums the times and the second pass turns them into
        /// percentages, because the total must be known before any share can be computed.
        /// </summary>
        protected override SearchStatus CreateView(CreateViewContext context)
        {
            uint numException = 0;
            using (ComMgr comManager = new ComMgr())
            {
                IList<ServerCmo> onlineServers = FindOnlineServers(context.QueryCmos);
                foreach (ServerCmo curServerCmo in onlineServers)
                {
                    try
                    {
                        IComFactory comFactory = curServerCmo.Farm.ComFactory;
                        ComProcessCollection processCol = comFactory.GetServerProcesses(comManager, curServerCmo.Name);

                        //Calc the total CpuTime in this server.
                        double totalCpuTime = 0;
                        // Each time is kept so the second pass does not fetch it again.
                        double[] cpuTimeArray = new double[processCol.Count];
                        for (int i = 0; i < processCol.Count; i++)
                        {
                            if (context.UserAborted == SearchStatus.UserAborted)
                            {
                                return SearchStatus.UserAborted;
                            }
                            cpuTimeArray[i] = ProcessCmo.GetCpuTime(processCol[i], comFactory);
                            totalCpuTime = totalCpuTime + cpuTimeArray[i];
                        }

                        for (int i = 0; i < processCol.Count; i++)
                        {
                            // Example: times of 30 and 90 give a total of 120, so the shares are
                            // 25 and 75. A zero total would yield NaN, so an empty string is shown
                            // instead.
                            string percentCpuUsage;

                            // Bug 518012 and 378621 - If CPU time on this server is 0 divide by zero errors could happen.  If that is the case, display an empty string.
                            if (totalCpuTime == 0)
                                percentCpuUsage = string.Empty;
                            else
                                percentCpuUsage = (Math.Round(cpuTimeArray[i] * 100 / totalCpuTime, 2)).ToString(CultureInfo.CurrentCulture);

                            ProcessCmo newProcessCmo = ProcessCmo.CreateInstance(
                                                                curServerCmo.Farm, 
                                                                processCol[i],
                                                                percentCpuUsage,
                                                                curServerCmo.Permissions);

                            if (context.AddMatchingCmo(newProcessCmo) == SearchStatus.UserAborted)
                                return SearchStatus.UserAborted;
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure on one server is counted, and the other servers are still
                        // listed.
                        Services.Exception.DumpException(e);
                        numException++;
                        // Continue processing each server.
                    }//__try-catch
                }//__for
            }//__using
            if (numException > 0)
            {
                Message.ShowError(context.Extension, "$TaskErrorMessage");
            }
            return SearchStatus.DoneSearching;
        }

        /// <summary>
        /// Bug 518012: Filter the selected servers which are the offline servers.
        /// </summary>
        private static IList<ServerCmo> FindOnlineServers(CollectionOfICmo servers)
        {
            // Keeps only the servers that their zone reports as online. Each farm-and-zone pair is
            // queried until one query answers. If that lookup throws, the server is still kept, and
            // any failure in the later query is handled by CreateView.
            if (servers == null)
            {
                throw new ArgumentNullException("servers");
            }

            // Keys of the zones whose online servers have already been queried
            List<string> processedZones = new List<string>();
            List<string> onlineServerList = new List<string>();
            List<ServerCmo> filteredServers = new List<ServerCmo>();

            foreach (ICmo currCmo in servers)
            {
                ServerCmo currServerCmo = (ServerCmo)currCmo;
                try
                {
                    // A name already seen in an earlier online list is accepted without another
                    // query.
                    if (onlineServerList.Contains(currServerCmo.Name) == false)
                    {
                        string zoneName = currServerCmo.CpsServer.Zone.Name;
                        // Files server can be displayed in different farms. but their zone name are the same.
                        // Make a combination key using farm name and zone name
                        string key = currServerCmo.Farm.Name + ":" + zoneName;

                        // This zone was already queried and did not list this server, so the
                        // server is offline and is dropped.
                        if (processedZones.Contains(key))
                        {
                            continue;
                        }

                        ReadOnlyCollection<string> curOnlineList 
                            = currServerCmo.Farm.ComFactory.GetOnlineServers(zoneName);
                        processedZones.Add(key);
                        // All names from the zone are kept so that later servers in the same zone
                        // pass the check above.
                        onlineServerList.AddRange(curOnlineList);
                        if (curOnlineList.Contains(currServerCmo.Name) == false)
                        {
                            continue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Services.Exception.DumpException(ex);
                }

                filteredServers.Add(currServerCmo);
            }

            return filteredServers;
        }

        #endregion CmiInterface Overrides

        #region Singleton Instance Property

        public static ProcessesViewTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ProcessesViewTask();
                }
                return s_instance;
            }
        }

        #endregion // Singleton Instance Property

    }//__class

}//__namespace
