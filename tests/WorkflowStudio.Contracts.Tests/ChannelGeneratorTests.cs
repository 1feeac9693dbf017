/*
 * Tests how WCFChannelGenerator builds client channels from the endpoint config beside the
 * contracts assembly. The constructor saves the shipped file text and starts a loopback listener
 * on a free port. Each test writes its own bindings and endpoints with WriteConfig, builds a
 * channel and checks its address or size limit. Dispose then stops the listener and restores the
 * saved file. The listener must be started before any channel is built.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Xunit;

namespace WorkflowStudio.Contracts.Tests
{
    // WCFChannelGenerator reads its endpoints from the .config beside the contracts assembly. Each
    // test writes that file for a listener on this machine (the channel connects when it is
    // created) and puts the shipped one back afterwards.
    public class ChannelGeneratorTests : IDisposable
    {
        readonly string configFile = typeof(WCFChannelGenerator).Assembly.Location + ".config";
        readonly string shipped;
        /// <summary>
        /// Port 0 lets the system choose a free port, which the constructor reads back after Start.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly int port;

        public ChannelGeneratorTests()
        {
            // The shipped text is read before any test writes the file, so Dispose can always put
            // it back, even when a test fails.
            shipped = File.ReadAllText(configFile);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Dispose()
        {
            listener.Stop();
            File.WriteAllText(configFile, shipped);
        }

        void WriteConfig(string bindings, string endpoints)
        {
            // The fragments are inserted as raw XML without escaping, so callers pass well-formed
            // markup and use single quotes to keep it inside C# strings.
            File.WriteAllText(configFile, "<configuration><system.serviceModel><bindings>" + bindings +
                "</bindings><client>" + endpoints + "</client></system.serviceModel></configuration>");
        }

        [Fact]
        public void WorkflowChannelTargetsTheAskedServerAndRuntime()
        {
            // The host wfhost and the path in the config are expected to be replaced: the server
            // argument becomes the host and the runtime name becomes the path, while the port is
            // kept.
            WriteConfig("<netTcpBinding><binding name='Tcp' /></netTcpBinding>",
                "<endpoint name='Tcp' address='net.tcp://wfhost:" + port + "/WCFWorkflowService/' binding='netTcpBinding' bindingConfiguration='Tcp' contract='IWCFWorkflowService' />");

            long maxSize;
            WorkflowManagementV2_0Channel channel = new WCFChannelGenerator().GetWorkflowServiceChannel("127.0.0.1", "SalesRuntime", out maxSize);

            Assert.Equal(new Uri("net.tcp://127.0.0.1:" + port + "/SalesRuntime/"), channel.RemoteAddress.Uri);
            // Abort ends the channel at once without a closing exchange, and the listener never
            // answers one.
            channel.Abort();
        }

        [Fact]
        public void SizeLimitComesFromTheEndpointsBindingConfiguration()
        {
            // Two bindings are given, so the limit must come from the one the endpoint names
            // (Large) and not from the first one.
            WriteConfig("<netTcpBinding><binding name='Small' maxBufferSize='1000' maxReceivedMessageSize='1000' />" +
                "<binding name='Large' maxBufferSize='1048576' maxReceivedMessageSize='1048576' /></netTcpBinding>",
                "<endpoint name='Tcp' address='net.tcp://localhost:" + port + "/WCFWorkflowService' binding='netTcpBinding' bindingConfiguration='Large' contract='IWCFWorkflowService' />");

            long maxSize;
            WorkflowManagementV2_0Channel channel = new WCFChannelGenerator().GetWorkflowServiceChannel("127.0.0.1", out maxSize);

            // 1048576 is the maxReceivedMessageSize of Large; Small's value of 1000 must not
            // appear.
            Assert.Equal(1048576, maxSize);
            channel.Abort();
        }

        [Fact]
        public void SecurityHelperChannelTargetsTheLocalHelper()
        {
            // The workflow endpoint points at port 1, where nothing listens, and only Helper uses
            // the listener's port, so a channel built from the wrong endpoint could not connect.
            WriteConfig("<netTcpBinding><binding name='Tcp' /></netTcpBinding>",
                "<endpoint name='Workflow' address='net.tcp://wfhost:1/WCFWorkflowService/' binding='netTcpBinding' bindingConfiguration='Tcp' contract='IWCFWorkflowService' />" +
                "<endpoint name='Helper' address='net.tcp://adhost:" + port + "/CTXADSecurityHelper/' binding='netTcpBinding' bindingConfiguration='Tcp' contract='ISecurityHelperService' />");

            IClientChannel channel = (IClientChannel)new WCFChannelGenerator().GetADHelperServiceChannel();

            // The host adhost from the config is replaced by localhost, while the port and the
            // path are kept.
            Assert.Equal(new Uri("net.tcp://localhost:" + port + "/CTXADSecurityHelper/"), channel.RemoteAddress.Uri);
            channel.Abort();
        }
    }
}
