/*
 * Runs the connector's entry point in this process against management group files on disk, and
 * checks which alerts it inserts and which command lines it refuses. Each test writes the group
 * file for its own server name with Fill, runs the connector with arguments built by Alert or by
 * hand, then reads the inserted events back from the same file with Events. The connector finds
 * the files through SCOM_MANAGEMENT_GROUPS, which the constructor points at one temporary
 * directory shared by all tests, so each test uses its own group name to keep its file apart. Exit
 * code 0 comes with an insertion, 1 with none.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace SmallPrograms.Tests
{
    public class ScomConnectorTests
    {
        private const string ServerClass = "Obrotro.Library.ServerApplication";
        /// <summary>
        /// Static, so one directory serves every test of a run; the GUID keeps it apart from other
        /// runs in the same temporary folder.
        /// </summary>
        private static readonly string Groups = Path.Combine(Path.GetTempPath(), "scom-groups-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test; creating a
        /// directory that already exists does nothing.
        /// </summary>
        public ScomConnectorTests()
        {
            Directory.CreateDirectory(Groups);
            Environment.SetEnvironmentVariable("SCOM_MANAGEMENT_GROUPS", Groups);
        }

        // SCOMConnector.exe run as from the command line, in this process.
        private static int Run(params string[] args)
        {
            // The entry point takes the argument array as its single parameter and returns the
            // exit code boxed as an int.
            return (int)Assembly.Load("SCOMConnector").EntryPoint.Invoke(null, new object[] { args });
        }

        private static string[] Alert(string rms, string device, params string[] more)
        {
            // The flags every alert in these tests carries; optional flags such as /time or /user
            // are appended after them.
            return new[] { "/RMS", rms, "/id", "110", "/type", "Application Error", "/text", "Disk full", "/device", device }.Concat(more).ToArray();
        }

        // The management group file of server rms, as a user fills it: the server class holding the given objects.
        private static void Fill(string rms, params string[] servers)
        {
            new XElement("ManagementGroup", new XElement("MonitoringClass", new XAttribute("Name", ServerClass),
                servers.Select(s => new XElement("MonitoringObject", new XAttribute("Name", s))))).Save(Path.Combine(Groups, rms + ".xml"));
        }

        // The events read back from the file, inserted into the server's object.
        private static XElement[] Events(string rms, string server)
        {
            return XDocument.Load(Path.Combine(Groups, rms + ".xml")).Descendants("MonitoringObject")
                .Single(o => (string)o.Attribute("Name") == server).Elements("CustomMonitoringEvent").ToArray();
        }

        [Fact]
        public void AlertIsInsertedOnTheMonitoredServer()
        {
            Fill("rms.job", "PRODSVR1.corp.example", "prodsvr2.corp.example");

            int exitCode = Run(Alert("rms.job", "prodsvr1", "/time", "2008-11-04 13:24:33", "/context", "app", "/url", "http://obtano/alerts", "/dept", "IT", "/user", "jdoe"));

            Assert.Equal(0, exitCode);
            XElement inserted = Assert.Single(Events("rms.job", "PRODSVR1.corp.example"));
            Assert.Equal("110", (string)inserted.Element("Number"));
            Assert.Equal("Obrotro ObtaNo Server", (string)inserted.Element("PublisherName"));
            Assert.Equal("Application Error", (string)inserted.Element("Channel"));
            Assert.Equal("Disk full", (string)inserted.Element("Message"));
            // The device keeps the spelling given on the command line, though it matched the
            // qualified upper-case object.
            Assert.Equal("prodsvr1", (string)inserted.Element("LoggingComputer"));
            Assert.Equal("jdoe", (string)inserted.Element("User"));
            // The given time is read as local time, so both sides are converted to UTC before
            // comparing.
            Assert.Equal(new DateTime(2008, 11, 4, 13, 24, 33, DateTimeKind.Local).ToUniversalTime(), ((DateTime)inserted.Element("TimeGenerated")).ToUniversalTime());
            Assert.Equal("<ESAlertData><AlertContext>Alert Context: app;</AlertContext><AlertURL>Alert URL: http://obtano/alerts;</AlertURL>"
                + "<DeptName>Department Name: IT</DeptName></ESAlertData>", (string)inserted.Element("EventData"));
            Assert.Empty(Events("rms.job", "prodsvr2.corp.example"));
        }

        [Fact]
        public void DeviceMatchesOnTheHostNameWhenOnlyOneSideIsQualified()
        {
            // SRV1 is unqualified while the device is qualified, so they match on the host name
            // regardless of case; srv1.other.example is qualified in another domain, and srv2 has
            // another host.
            Fill("rms.match", "SRV1", "srv1.other.example", "srv2");

            Assert.Equal(0, Run(Alert("rms.match", "srv1.corp.example")));

            Assert.Single(Events("rms.match", "SRV1"));
            Assert.Empty(Events("rms.match", "srv1.other.example"));
            Assert.Empty(Events("rms.match", "srv2"));
        }

        [Theory]
        [InlineData("/rms rms.invalid /id 110 /type t /text x")]                      // required flag left out
        [InlineData("/rms rms.invalid /id 110 /type t /text /device srv1")]           // a flag where a value belongs
        [InlineData("/rms rms.invalid /id 110 /type t /text x /device srv1 /time")]   // flag with no value at the end
        public void InvalidCommandLinesInsertNothing(string commandLine)
        {
            Fill("rms.invalid", "srv1");

            // Splitting on single spaces gives one argument per word, as a shell would for these
            // lines.
            Assert.Equal(1, Run(commandLine.Split(' ')));
            Assert.Empty(Events("rms.invalid", "srv1"));
        }

        [Fact]
        public void AlertWithUnreadableIdOrTimeInsertsNothing()
        {
            Fill("rms.data", "srv1");

            Assert.Equal(1, Run("/rms", "rms.data", "/id", "abc", "/type", "t", "/text", "x", "/device", "srv1"));
            Assert.Equal(1, Run(Alert("rms.data", "srv1", "/time", "yesterday")));
            Assert.Empty(Events("rms.data", "srv1"));
        }

        [Fact]
        public void GroupWithoutTheManagementPackFails()
        {
            new XElement("ManagementGroup").Save(Path.Combine(Groups, "rms.nopack.xml"));

            Assert.Equal(1, Run(Alert("rms.nopack", "srv1")));
        }
    }
}
