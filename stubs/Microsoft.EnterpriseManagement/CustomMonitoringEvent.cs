// Stand-in for the Operations Manager SDK's CustomMonitoringEvent and CustomMonitoringEventMessage,
// the event that a client inserts into a monitored object of the ManagementGroup stand-in.
using System;

namespace Microsoft.EnterpriseManagement.Monitoring
{
    public class CustomMonitoringEvent
    {
        private DateTime timeGenerated;

        public CustomMonitoringEvent(string publisherName, int number)
        {
            PublisherName = publisherName;
            Number = number;
        }

        public string PublisherName { get; private set; }

        public int Number { get; private set; }

        public string Channel { get; set; }

        public int LevelId { get; set; }

        public CustomMonitoringEventMessage Message { get; set; }

        public string LoggingComputer { get; set; }

        public string User { get; set; }

        public string EventData { get; set; }

        /// <summary>
        /// Held as UTC.
        /// </summary>
        public DateTime TimeGenerated
        {
            get { return timeGenerated; }
            set { timeGenerated = value.ToUniversalTime(); }
        }
    }

    public class CustomMonitoringEventMessage
    {
        public CustomMonitoringEventMessage(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }

        public override string ToString()
        {
            return Message;
        }
    }
}
