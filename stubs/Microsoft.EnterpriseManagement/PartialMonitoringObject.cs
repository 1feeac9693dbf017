// Stand-in for the Operations Manager SDK's PartialMonitoringObject, a monitored object: a
// MonitoringObject element of the ManagementGroup stand-in's file. An inserted event is written
// under it as a CustomMonitoringEvent element, and the file is saved.
using System;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.EnterpriseManagement.Monitoring
{
    public class PartialMonitoringObject
    {
        private readonly ManagementGroup managementGroup;
        private readonly XElement element;

        internal PartialMonitoringObject(ManagementGroup managementGroup, XElement element)
        {
            this.managementGroup = managementGroup;
            this.element = element;
            Name = (string)element.Attribute("Name");
        }

        public string Name { get; private set; }

        /// <summary>
        /// Unlike the Operations Manager SDK, which sends the event to the management group's
        /// server, this stub only records it in its local XML, with no server call or validation.
        /// </summary>
        public void InsertCustomMonitoringEvent(CustomMonitoringEvent customMonitoringEvent)
        {
            element.Add(new XElement("CustomMonitoringEvent",
                new XElement("PublisherName", customMonitoringEvent.PublisherName),
                new XElement("Number", customMonitoringEvent.Number),
                new XElement("Channel", customMonitoringEvent.Channel),
                new XElement("LevelId", customMonitoringEvent.LevelId),
                new XElement("Message", customMonitoringEvent.Message),
                new XElement("LoggingComputer", customMonitoringEvent.LoggingComputer),
                customMonitoringEvent.User == null ? null : new XElement("User", customMonitoringEvent.User),
                customMonitoringEvent.TimeGenerated == default(DateTime) ? null
                    : new XElement("TimeGenerated", XmlConvert.ToString(customMonitoringEvent.TimeGenerated, XmlDateTimeSerializationMode.Utc)),
                customMonitoringEvent.EventData == null ? null : new XElement("EventData", customMonitoringEvent.EventData)));
            managementGroup.Save();
        }
    }
}
