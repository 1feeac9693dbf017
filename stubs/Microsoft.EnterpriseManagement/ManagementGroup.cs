// Stand-in for the Operations Manager SDK's ManagementGroup, the connection to a Root Management
// Server, which cannot be had here. Each server name opens one management group held in this
// process's memory. It starts as a server with no management pack imported and no server
// discovered; ImportMonitoringClass and AddMonitoringObject (stand-in only) put in what an
// imported management pack and a discovered server would.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace Microsoft.EnterpriseManagement
{
    public class ManagementGroup
    {
        private class Store
        {
            public readonly List<MonitoringClass> Classes = new List<MonitoringClass>();
            public readonly List<PartialMonitoringObject> Objects = new List<PartialMonitoringObject>();
        }

        private static readonly Dictionary<string, Store> Servers = new Dictionary<string, Store>(StringComparer.OrdinalIgnoreCase);
        private readonly Store store;

        public ManagementGroup(string serverName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }
            lock (Servers)
            {
                if (!Servers.TryGetValue(serverName, out store))
                {
                    store = new Store();
                    Servers.Add(serverName, store);
                }
            }
        }

        /// <summary>
        /// The classes of that name; empty when no imported management pack defines it.
        /// </summary>
        public ReadOnlyCollection<MonitoringClass> GetMonitoringClasses(string name)
        {
            lock (store)
            {
                return store.Classes.FindAll(c => c.Name == name).AsReadOnly();
            }
        }

        public ReadOnlyCollection<PartialMonitoringObject> GetPartialMonitoringObjects(MonitoringClass monitoringClass)
        {
            lock (store)
            {
                return store.Objects.FindAll(o => o.MonitoringClass == monitoringClass).AsReadOnly();
            }
        }

        /// <summary>
        /// Stand-in only: what importing a management pack that defines the class adds.
        /// </summary>
        public MonitoringClass ImportMonitoringClass(string name)
        {
            MonitoringClass monitoringClass = new MonitoringClass(name);
            lock (store)
            {
                store.Classes.Add(monitoringClass);
            }
            return monitoringClass;
        }

        /// <summary>
        /// Stand-in only: what discovering a monitored object of the class adds.
        /// </summary>
        public PartialMonitoringObject AddMonitoringObject(MonitoringClass monitoringClass, string name)
        {
            PartialMonitoringObject monitoringObject = new PartialMonitoringObject(monitoringClass, name);
            lock (store)
            {
                store.Objects.Add(monitoringObject);
            }
            return monitoringObject;
        }
    }
}
