using System;
using System.Linq;
using System.Reflection;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Xunit;

namespace SmallPrograms.Tests
{
    public class ScomConnectorTests
    {
        private const string ServerClass = "Obrotro.Library.ServerApplication";

        // SCOMConnector.exe run as from the command line, in this process so that the in-memory
        // management group stand-in is shared.
        private static int Run(params string[] args)
        {
            return (int)Assembly.Load("SCOMConnector").EntryPoint.Invoke(null, new object[] { args });
        }

        private static string[] Alert(string rms, string device, params string[] more)
        {
            return new[] { "/RMS", rms, "/id", "110", "/type", "Application Error", "/text", "Disk full", "/device", device }.Concat(more).ToArray();
        }

        [Fact]
        public void AlertIsInsertedOnTheMonitoredServer()
        {
            ManagementGroup group = new ManagementGroup("rms.job");
            MonitoringClass servers = group.ImportMonitoringClass(ServerClass);
            PartialMonitoringObject server = group.AddMonitoringObject(servers, "PRODSVR1.corp.example");

            int exitCode = Run(Alert("rms.job", "prodsvr1", "/time", "2008-11-04 13:24:33", "/context", "app", "/url", "http://obtano/alerts", "/dept", "IT", "/user", "jdoe"));

            Assert.Equal(0, exitCode);
            CustomMonitoringEvent inserted = Assert.Single(server.InsertedEvents);
            Assert.Equal(110, inserted.Number);
            Assert.Equal("Obrotro ObtaNo Server", inserted.PublisherName);
            Assert.Equal("Application Error", inserted.Channel);
            Assert.Equal("Disk full", inserted.Message.Message);
            Assert.Equal("prodsvr1", inserted.LoggingComputer);
            Assert.Equal("jdoe", inserted.User);
            Assert.Equal(new DateTime(2008, 11, 4, 13, 24, 33, DateTimeKind.Local).ToUniversalTime(), inserted.TimeGenerated);
            Assert.Equal("<ESAlertData><AlertContext>Alert Context: app;</AlertContext><AlertURL>Alert URL: http://obtano/alerts;</AlertURL>"
                + "<DeptName>Department Name: IT</DeptName></ESAlertData>", inserted.EventData);
        }

        [Fact]
        public void DeviceMatchesOnTheHostNameWhenOnlyOneSideIsQualified()
        {
            ManagementGroup group = new ManagementGroup("rms.match");
            MonitoringClass servers = group.ImportMonitoringClass(ServerClass);
            PartialMonitoringObject shortName = group.AddMonitoringObject(servers, "SRV1");
            PartialMonitoringObject otherDomain = group.AddMonitoringObject(servers, "srv1.other.example");
            PartialMonitoringObject otherHost = group.AddMonitoringObject(servers, "srv2");

            Assert.Equal(0, Run(Alert("rms.match", "srv1.corp.example")));

            Assert.Single(shortName.InsertedEvents);
            Assert.Empty(otherDomain.InsertedEvents);
            Assert.Empty(otherHost.InsertedEvents);
        }

        [Theory]
        [InlineData("/rms rms.invalid /id 110 /type t /text x")]                      // required flag left out
        [InlineData("/rms rms.invalid /id 110 /type t /text /device srv1")]           // a flag where a value belongs
        [InlineData("/rms rms.invalid /id 110 /type t /text x /device srv1 /time")]   // flag with no value at the end
        public void InvalidCommandLinesInsertNothing(string commandLine)
        {
            ManagementGroup group = new ManagementGroup("rms.invalid");
            PartialMonitoringObject server = group.AddMonitoringObject(group.ImportMonitoringClass(ServerClass), "srv1");

            Assert.Equal(1, Run(commandLine.Split(' ')));
            Assert.Empty(server.InsertedEvents);
        }

        [Fact]
        public void AlertWithUnreadableIdOrTimeInsertsNothing()
        {
            ManagementGroup group = new ManagementGroup("rms.data");
            PartialMonitoringObject server = group.AddMonitoringObject(group.ImportMonitoringClass(ServerClass), "srv1");

            Assert.Equal(1, Run("/rms", "rms.data", "/id", "abc", "/type", "t", "/text", "x", "/device", "srv1"));
            Assert.Equal(1, Run(Alert("rms.data", "srv1", "/time", "yesterday")));
            Assert.Empty(server.InsertedEvents);
        }

        [Fact]
        public void GroupWithoutTheManagementPackFails()
        {
            Assert.Equal(1, Run(Alert("rms.nopack", "srv1")));
        }
    }
}
