/*
 * Runs activities from the provisioning-server, Active Directory, networking and math libraries
 * inside workflows built as markup, then checks their outputs or the message the workflow
 * terminated with. Run builds and starts each workflow from the shared namespace prefixes, and
 * Step pulls a named activity out of a completed one. The provisioning tests first seed
 * ProvisioningServerDouble's rows, then host it with WCF on net.tcp at the port after the one
 * FreePort picked. The host stays open for the whole run. The Wake-on-LAN test binds its UDP
 * listener before starting the workflow, so the packet has a socket to land in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory;
using Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions;
using Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer;
using SoapServer;
using WorkflowRuns;
using Xunit;

namespace ActivityLibraries2.Tests
{
    /// <summary>The provisioning server's command set on net.tcp, as ConnectToPVS (TCP) reaches it: devices kept as rows, got by their filters.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ProvisioningServerDouble : ICommandSet
    {
        /// <summary>
        /// Each row is one device as name/value pairs. The test fills this list before the host
        /// opens, and every call reads the same list because the service runs as a single instance.
        /// </summary>
        public List<KeyValuePair<string, string>[]> Devices = new List<KeyValuePair<string, string>[]>();

        /// <summary>
        /// Answers only the "device" command; any other command returns no records. A row is
        /// returned when it contains every parameter pair, compared by key and value. Empty
        /// parameters therefore return all rows, and in the devices test the Lab collection yields
        /// vd01 and vd02 but not vd03.
        /// </summary>
        public MapiReturn ExecuteGet(out KeyValuePair<string, string>[][] records, string command, KeyValuePair<string, string>[] parameters, string sortField, bool ascending, string[] fields)
        {
            records = Devices.Where(row => command == "device" && parameters.All(row.Contains)).ToArray();
            // A default MapiReturn is handed back whether or not any row matched.
            return new MapiReturn();
        }

        /// <summary>
        /// Only ExecuteGet and KeepAlive do anything. An activity that calls any of these
        /// operations gets a NotSupportedException from the service.
        /// </summary>
        public MapiReturn ExecuteMapiReturnNext(out KeyValuePair<string, MapiReturn>[] records, out string message, string nextGUID) => throw new NotSupportedException();
        public MapiReturn ExecuteAdd(out string resultId, string command, KeyValuePair<string, string>[] record) => throw new NotSupportedException();
        public MapiReturn ExecuteDelete(string command, KeyValuePair<string, string>[] parameters) => throw new NotSupportedException();
        public MapiReturn ExecuteGetFirst(out KeyValuePair<string, string>[][] records, out int totalCount, out string nextGUID, string command, KeyValuePair<string, string>[] parameters, string sortField, bool ascending, string[] fields) => throw new NotSupportedException();
        public MapiReturn ExecuteGetNext(out KeyValuePair<string, string>[][] records, string nextGUID) => throw new NotSupportedException();
        public MapiReturn ExecuteInfo(out KeyValuePair<string, string>[][] records, string command, KeyValuePair<string, string>[] parameters, string[] fields) => throw new NotSupportedException();
        public MapiReturn ExecuteRun(string command, KeyValuePair<string, string>[] parameters) => throw new NotSupportedException();
        public MapiReturn ExecuteRunWithReturn(out string rv, string command, KeyValuePair<string, string>[] parameters) => throw new NotSupportedException();
        public MapiReturn ExecuteRunByteArrayInput(string command, KeyValuePair<string, string>[] parameters, byte[] dataIn) => throw new NotSupportedException();
        public MapiReturn ExecuteRunByteArrayInputFirst(string command, KeyValuePair<string, string>[] parameters, byte[] dataIn, int totalLength, string nextGUID) => throw new NotSupportedException();
        public MapiReturn ExecuteRunByteArrayInputNext(string nextGUID, byte[] dataIn) => throw new NotSupportedException();
        public MapiReturn ExecuteRunByteArrayOutput(out byte[] dataOut, string command, KeyValuePair<string, string>[] parameters) => throw new NotSupportedException();
        public MapiReturn ExecuteRunByteArrayOutputFirst(out byte[] dataOut, out int totalLength, out string nextGUID, string command, KeyValuePair<string, string>[] parameters) => throw new NotSupportedException();
        public MapiReturn ExecuteRunByteArrayOutputNext(out byte[] dataOut, string nextGUID) => throw new NotSupportedException();
        public MapiReturn ExecuteSet(string command, KeyValuePair<string, string>[] parameters, KeyValuePair<string, string>[] fields) => throw new NotSupportedException();
        public MapiReturn ExecuteSetList(string command, KeyValuePair<string, string>[] parameters, KeyValuePair<string, string>[][] records) => throw new NotSupportedException();
        public MapiReturn ExecuteMacroSet(TransactionCommand[] commands) => throw new NotSupportedException();
        /// <summary>
        /// Echoes its argument, so a caller can see the channel is still usable by getting the same
        /// number back.
        /// </summary>
        public int KeepAlive(int data) => data;
    }

    // Each part's activity runs in a workflow made as markup, as the runtime gets it from the designer.
    public class ActivityRunTests
    {
        /// <summary>
        /// The p, ad, n and m prefixes used in the step markup resolve through these four namespace
        /// declarations to the activity assemblies.
        /// </summary>
        private const string Namespaces = "xmlns:p=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer;Assembly=Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer\""
            + " xmlns:ad=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory\""
            + " xmlns:n=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.Networking;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.Networking\""
            + " xmlns:m=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions\"";

        /// <summary>
        /// The returned args are WorkflowCompletedEventArgs or WorkflowTerminatedEventArgs, so
        /// tests can check either a finished workflow or the error it ended with.
        /// </summary>
        private static EventArgs Run(string steps)
        {
            return WorkflowRunner.Start(WorkflowRunner.Flow(Namespaces, steps)).Result;
        }

        /// <summary>
        /// Fails the test when the workflow did not complete, then finds the activity by its x:Name
        /// in the completed definition.
        /// </summary>
        private static T Step<T>(EventArgs result, string name) where T : Activity
        {
            return (T)Assert.IsType<WorkflowCompletedEventArgs>(result).WorkflowDefinition.GetActivityByName(name);
        }

        /// <summary>
        /// Binding to port 0 lets the operating system choose an unused port. The listener is
        /// stopped straight away so only the number is kept.
        /// </summary>
        private static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        [Fact]
        public void ProvisioningServerDevicesOfOneCollectionComeBackAndNeedAConnection()
        {
            int port = FreePort();
            ProvisioningServerDouble server = new ProvisioningServerDouble();
            // The first two rows share the Lab collection and the third is in Office, so the
            // filter has to exclude one row.
            server.Devices.Add(new[] { new KeyValuePair<string, string>("deviceName", "vd01"), new KeyValuePair<string, string>("deviceMac", "00-1A-2B-3C-4D-01"), new KeyValuePair<string, string>("collectionName", "Lab") });
            server.Devices.Add(new[] { new KeyValuePair<string, string>("deviceName", "vd02"), new KeyValuePair<string, string>("deviceMac", "00-1A-2B-3C-4D-02"), new KeyValuePair<string, string>("collectionName", "Lab") });
            server.Devices.Add(new[] { new KeyValuePair<string, string>("deviceName", "vd03"), new KeyValuePair<string, string>("collectionName", "Office") });
            using (ServiceHost host = new ServiceHost(server))
            {
                // ConnectToPVS over TCP reaches the port after the one it is given.
                host.AddServiceEndpoint(typeof(ICommandSet), new NetTcpBinding(), "net.tcp://127.0.0.1:" + (port + 1) + "/pvs/mapi/commandset");
                // The endpoint must be open before the workflow starts, because ConnectToPVS
                // connects during the run.
                host.Open();
                EventArgs result = Run("<p:ConnectToPVS x:Name=\"connect\" Hostname=\"127.0.0.1\" Port=\"" + port + "\" ConnectProtocol=\"TCP\" Username=\"admin\" Password=\"secret\" Domain=\"LAB\" />"
                    + "<p:GetPVSTargetDevices x:Name=\"devices\" CollectionName=\"Lab\" /><p:DisconnectFromPVS x:Name=\"disconnect\" />");
                List<PVSDevice> devices = Assert.IsType<List<PVSDevice>>(Step<GetPVSTargetDevices>(result, "devices").Output);
                // Joining name, MAC and collection into one string per device checks all three
                // fields and their order in a single assertion.
                Assert.Equal(new[] { "vd01 00-1A-2B-3C-4D-01 Lab", "vd02 00-1A-2B-3C-4D-02 Lab" }, devices.Select(d => d.deviceName + " " + d.deviceMac + " " + d.collectionName));
            }

            // Without a ConnectToPVS before it, the activity ends the workflow with its own error.
            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(Run("<p:GetPVSTargetDevices x:Name=\"devices\" CollectionName=\"Lab\" />"));
            // With no earlier ConnectToPVS, the run ends terminated rather than completed, and the
            // message is compared exactly.
            Assert.Equal("No PVS connection found.", terminated.Exception.Message);
        }

        [Fact]
        public void RandomPasswordStartsWithTheChosenClassAndRefusesOverMaximumLength()
        {
            // Number and CAPITAL_LETTER each choose the class of the first character, and
            // MinLength sets the lower bound of the length.
            EventArgs result = Run("<ad:CreateRandomPassword x:Name=\"numeric\" MinLength=\"14\" StartCharType=\"Number\" />"
                + "<ad:CreateRandomPassword x:Name=\"capital\" MinLength=\"12\" StartCharType=\"CAPITAL_LETTER\" />");
            string numeric = Step<CreateRandomPassword>(result, "numeric").Password;
            string capital = Step<CreateRandomPassword>(result, "capital").Password;
            // The length may reach six past MinLength: 14 gives at most 20, and 12 gives at most
            // 18.
            Assert.InRange(numeric.Length, 14, 20);
            Assert.True(char.IsDigit(numeric[0]), numeric);
            Assert.InRange(capital.Length, 12, 18);
            Assert.True(char.IsUpper(capital[0]), capital);
            foreach (string password in new[] { numeric, capital })
            {
                // Every class ends with two characters at least.
                Assert.True(password.Count(char.IsUpper) >= 2 && password.Count(char.IsLower) >= 2 && password.Count(char.IsDigit) >= 2 && password.Count(c => !char.IsLetterOrDigit(c)) >= 2, password);
            }

            // A MinLength of 129 is over the limit of 128, so the workflow terminates with an
            // error that names 128.
            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(Run("<ad:CreateRandomPassword x:Name=\"tooLong\" MinLength=\"129\" />"));
            Assert.Contains("128", terminated.Exception.Message);
        }

        [Fact]
        public void EnableDisableUserWithABlankPathSearchesTheNameInTheDomain()
        {
            // No directory server of the domain is here: the search by name ends at its connection, and no blank path is opened.
            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(Run("<ad:EnableDisableUser x:Name=\"user\" UserPath=\" \" UserName=\"jdoe\" UserDomain=\"lab.example\" />"));
            // The whole message is compared, so any change to the activity's error wording breaks
            // this test.
            Assert.Equal("Error: Some error: Connect Error", terminated.Exception.Message);
        }

        [Fact]
        public void WakeOnLanSendsTheMagicPacketOfTheAddressToThePort()
        {
            // Port 0 binds the listener to a free UDP port, which is then handed to the activity
            // as its target port.
            using (UdpClient listener = new UdpClient(0))
            {
                int port = ((IPEndPoint)listener.Client.LocalEndPoint).Port;
                // A 5000 ms receive timeout makes Receive throw instead of hanging when no packet
                // arrives.
                listener.Client.ReceiveTimeout = 5000;
                // The MAC is written with mixed separators and mixed case, and the expected packet
                // shows it normalised to six bytes.
                EventArgs result = Run("<n:WakeOnLAN x:Name=\"wake\" MACAddress=\"00:1a:2B-3C4D5E\" Port=\"" + port + "\" />");
                Activity wake = Step<Activity>(result, "wake");
                object response = wake.GetType().GetProperty("Output").GetValue(wake);   // a WOLResponse, internal to the library

                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] received = listener.Receive(ref from);
                // The magic packet is six 0xFF bytes followed by the MAC repeated sixteen times: 6
                // + 16 × 6 = 102 bytes.
                string expected = "FF FF FF FF FF FF" + string.Concat(Enumerable.Repeat(" 00 1A 2B 3C 4D 5E", 16));
                // BitConverter.ToString joins the bytes with dashes. Replacing them with spaces
                // makes the received bytes comparable with PacketData's format.
                Assert.Equal(expected, BitConverter.ToString(received).Replace("-", " "));
                Assert.Equal(expected, response.GetType().GetProperty("PacketData").GetValue(response));
                Assert.Equal(102, response.GetType().GetProperty("BytesSent").GetValue(response));
            }

            // 70000 is above the highest UDP port, 65535, so the activity rejects it and the
            // workflow terminates.
            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(Run("<n:WakeOnLAN x:Name=\"wake\" MACAddress=\"00:1A:2B:3C:4D:5E\" Port=\"70000\" />"));
            Assert.Contains("between 0 and 65535", terminated.Exception.Message);
        }

        [Fact]
        public void RoundNumberRoundsMidpointsByItsMode()
        {
            // The second step binds to the first step's InputNumber, so both round the same 1.245
            // to two places.
            EventArgs result = Run("<m:RoundNumber x:Name=\"awayFromZero\" InputNumber=\"1.245\" NumberofDecimalPlaces=\"2\" />"
                + "<m:RoundNumber x:Name=\"toEven\" InputNumber=\"{ActivityBind awayFromZero,Path=InputNumber}\" NumberofDecimalPlaces=\"2\" RoundingMode=\"ToEven\" />");
            // 1.245 sits exactly between 1.24 and 1.25. The default mode rounds away from zero to
            // 1.25, while ToEven picks 1.24 because its last digit, 4, is even.
            Assert.Equal("1.25", Step<RoundNumber>(result, "awayFromZero").Output);
            Assert.Equal("1.24", Step<RoundNumber>(result, "toEven").Output);
        }

        [Fact]
        public void ProvisioningServerConnectionStillAnswersAfterItIsSaved()
        {
            int port = FreePort();
            using (ServiceHost host = new ServiceHost(new ProvisioningServerDouble()))
            {
                // Same endpoint layout as the devices test: the service listens on the port after
                // the one given to the connection.
                host.AddServiceEndpoint(typeof(ICommandSet), new NetTcpBinding(), "net.tcp://127.0.0.1:" + (port + 1) + "/pvs/mapi/commandset");
                host.Open();
                // The connection is built directly rather than through a workflow, so the test can
                // reach its Channel.
                PVSConnection connection = new PVSConnection("127.0.0.1", port, "TCP", "admin", "secret", "LAB");
                // Persisting a workflow saves its connection; the running workflow goes on using it.
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(new System.IO.MemoryStream(), connection);
                // Getting 7 back from KeepAlive after serialization shows the channel still
                // carries calls to the service.
                Assert.Equal(7, connection.Channel.KeepAlive(7));
            }
        }
    }
}
