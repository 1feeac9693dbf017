/*
 * Sends an EventNotificationRequest holding a user event record through DataContractSerializer in
 * memory, then reads it back as a receiver would. The record's value is an object of a test-only
 * type. The test expects it to arrive as the text its ToString gives, with the record's concrete
 * type and data name kept.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Xunit;

namespace WorkflowStudio.Contracts.Tests
{
    public class EventNotificationRequestTests
    {
        class Reading
        {
            public override string ToString() { return "42 degrees"; }
        }

        [Fact]
        public void UserEventValueTravelsAsItsText()
        {
            UserEventNotificationRecord record = new UserEventNotificationRecord(DateTime.Now, 1, Guid.NewGuid(),
                "Workflow1.code1", Guid.NewGuid(), Guid.Empty, "Temperature", new Reading(), true);
            DataContractSerializer serializer = new DataContractSerializer(typeof(EventNotificationRequest),
                new Type[] { typeof(UserEventNotificationRecord) });

            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, new EventNotificationRequest(record));
            // The stream is rewound so ReadObject starts at the first written byte.
            stream.Position = 0;
            EventNotificationRequest received = (EventNotificationRequest)serializer.ReadObject(stream);

            UserEventNotificationRecord receivedRecord = Assert.IsType<UserEventNotificationRecord>(received.EventNotificationRecord);
            // The received value is compared with the text from Reading.ToString, not with a
            // Reading object.
            Assert.Equal("42 degrees", receivedRecord.DataValue);
            Assert.Equal("Temperature", receivedRecord.DataName);
        }
    }
}
