// Stand-in for the Operations Manager SDK's PartialMonitoringObject, a monitored object of the
// in-memory ManagementGroup stand-in. It keeps the events inserted into it in memory.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.EnterpriseManagement.Configuration;

namespace Microsoft.EnterpriseManagement.Monitoring
{
    public class PartialMonitoringObject
    {
        private readonly List<CustomMonitoringEvent> events = new List<CustomMonitoringEvent>();

        internal PartialMonitoringObject(MonitoringClass monitoringClass, string name)
        {
            MonitoringClass = monitoringClass;
            Name = name;
        }

        public string Name { get; private set; }

        internal MonitoringClass MonitoringClass { get; private set; }

        public void InsertCustomMonitoringEvent(CustomMonitoringEvent customMonitoringEvent)
        {
            lock (events)
            {
                events.Add(customMonitoringEvent);
            }
        }

        /// <summary>
        /// Stand-in only: the events inserted so far, oldest first.
        /// </summary>
        public ReadOnlyCollection<CustomMonitoringEvent> InsertedEvents
        {
            get
            {
                lock (events)
                {
                    return new List<CustomMonitoringEvent>(events).AsReadOnly();
                }
            }
        }
    }
}
