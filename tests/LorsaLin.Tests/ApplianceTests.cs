/*
 * Runs an in-process appliance server on loopback and checks it two ways: directly through the
 * NSConfigService and NSStatService SOAP clients, and through the LorsaLin cmdlets run in a shell
 * by CmdletShellRunner. xUnit creates one ApplianceFixture per test class and shares it across
 * that class's tests. Objects therefore persist between tests, so each test uses its own names
 * (web1, vs1, shell1, coweb1).
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using NSConfigAppliance;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using WorkflowStudio.Cmdlets.Tests;
using Xunit;

namespace LorsaLin.Tests
{
    /// <summary>Starts the appliance stand-in on a free loopback port; the clients reach it as the cmdlets do, by NSIP.</summary>
    public sealed class ApplianceFixture : IDisposable
    {
        public ApplianceFixture()
        {
            // Port 0 lets the operating system pick a free port; the probe listener is then
            // stopped so that ApplianceServer can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // These credentials are the ones every successful login in these tests uses.
            Server = new ApplianceServer(port, "nsroot", "secret");
            Server.Start();
            NSIP = "127.0.0.1:" + port;
        }

        public ApplianceServer Server { get; private set; }
        public string NSIP { get; private set; }

        public NSConfigService LoggedIn()
        {
            NSConfigService client = new NSConfigService();
            // The SOAP URL is the NSIP with the http scheme and the /soap/ path.
            client.Url = String.Concat("http://", NSIP, "/soap/");
            // Every call returns a result with an unsigned rc, and 0 means success, hence the
            // comparison with 0u.
            Assert.Equal(0u, client.login("nsroot", "secret").rc);
            return client;
        }

        /// <summary>
        /// xUnit calls this once, after the last test of the class that shares the fixture.
        /// </summary>
        public void Dispose() { Server.Dispose(); }
    }

    public class ApplianceTests : IClassFixture<ApplianceFixture>
    {
        private readonly ApplianceFixture appliance;

        public ApplianceTests(ApplianceFixture appliance) { this.appliance = appliance; }

        [Fact]
        public void ServerAddedThenReadBackDisabledAndRemoved()
        {
            NSConfigService client = appliance.LoggedIn();
            Assert.NotNull(client.Cookie);

            Assert.Equal(0u, client.addserver("web1", "10.0.0.5", null, enabledisabledEnum.ENABLED).rc);
            Assert.Equal(0u, client.disableserver("web1", 0).rc);

            server read = client.getserver("web1", false).List.Single();
            Assert.Equal("web1", read.name);
            Assert.Equal("10.0.0.5", read.ipaddress);
            Assert.Equal(enabledisabledEnum.DISABLED, read.state);

            Assert.Equal(0u, client.rmserver("web1").rc);
            // Once the server is removed, getserver reports a non-zero rc rather than an empty
            // list.
            Assert.NotEqual(0u, client.getserver("web1", false).rc);
        }

        [Fact]
        public void VServerBindsAndUnbindsServices()
        {
            NSConfigService client = appliance.LoggedIn();
            Assert.Equal(0u, client.addlbvserver("vs1", vservicetypeEnum.HTTP, "10.0.0.100", 80, 1, enabledisabledEnum.ENABLED, null).rc);
            Assert.Equal(0u, client.addservice("svc1", "10.0.0.11", null, servicetypeEnum.HTTP, 80, null, cachtypeEnum.VALNOTSET, enabledisabledEnum.ENABLED).rc);
            Assert.Equal(0u, client.addservice("svc2", "10.0.0.12", null, servicetypeEnum.HTTP, 80, null, cachtypeEnum.VALNOTSET, enabledisabledEnum.ENABLED).rc);
            Assert.Equal(0u, client.bindlbvserver_service("vs1", "svc1", 1).rc);
            // Weights 1 and 3 are bound. After svc1 is unbound, only svc2 remains, and the
            // servicename and weight arrays stay parallel: ["svc2"] and [3].
            Assert.Equal(0u, client.bindlbvserver_service("vs1", "svc2", 3).rc);
            Assert.Equal(0u, client.unbindlbvserver_service("vs1", "svc1").rc);
            Assert.Equal(0u, client.setlbvserver_ipaddress("vs1", "10.0.0.101").rc);

            lbvserver vs = client.getlbvserver("vs1").List.Single();
            Assert.Equal("10.0.0.101", vs.ipaddress);
            Assert.Equal(new[] { "svc2" }, vs.servicename);
            Assert.Equal(new uint[] { 3 }, vs.weight);

            // Statistics go through a separate client with its own login on the same URL.
            NSStatService stats = new NSStatService();
            stats.Url = String.Concat("http://", appliance.NSIP, "/soap/");
            Assert.Equal(0u, stats.login("nsroot", "secret").rc);
            Assert.Contains("svc2", stats.statservice(null).List.Select(s => s.name));
        }

        [Fact]
        public void CmdletsRunInTheShell_TheConnectionOfTheSessionServesTheNextCmdlets()
        {
            // Each string is one shell line. The first connection attempt uses the wrong password.
            // The second adds -so, which the last line needs to pipe the vserver into the
            // statistics cmdlet. The cmdlets that follow run on the connection the session keeps.
            string output = CmdletShellRunner.Run("075_ObrotroWorkflowStudioCmdletsLors/bin/Debug/net48/Obrotro.WorkflowStudio.Cmdlets.LorsaLin.dll", null,
                "Initialize-LorsaLin.Connection " + appliance.NSIP + " -user nsroot -pwd wrong -co",
                "Initialize-LorsaLin.Connection " + appliance.NSIP + " -user nsroot -pwd secret -co -so",
                "Add-LorsaLin.Server -na shell1 -addr 10.0.1.1",
                "Disable-LorsaLin.Server shell1",
                "Get-LorsaLin.Server shell1",
                "Add-LorsaLin.LBVServer -na shellvs -addr 10.0.1.100 -po 80 -vst HTTP",
                "Get-LorsaLin.LBVServer shellvs | Get-LorsaLin.LBVServerStatistics");

            // The wrong password is the cmdlet's own error, and the only one.
            Assert.Contains("FullyQualifiedErrorId : The LorsaLin device did not give a valid response to the login.", output);
            // Exactly one ERROR appears, so the failed login leaves the cmdlets after it
            // unaffected.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "ERROR:"));
            Assert.Matches(@"name\s+: shell1\s+ipaddress\s+: 10.0.1.1\s+state\s+: DISABLED", output);
            Assert.Matches(@"PS> Get-LorsaLin.LBVServer shellvs \| Get-LorsaLin.LBVServerStatistics\s+name\s+: shellvs", output);
        }

        // A connection opened for configuration alone (-co, no statistics login) serves Add-LorsaLin.Server.
        [Fact]
        public void ServerIsAddedOnAConfigurationOnlyConnection()
        {
            string output = CmdletShellRunner.Run("075_ObrotroWorkflowStudioCmdletsLors/bin/Debug/net48/Obrotro.WorkflowStudio.Cmdlets.LorsaLin.dll", null,
                "Initialize-LorsaLin.Connection " + appliance.NSIP + " -user nsroot -pwd secret -co",
                "Add-LorsaLin.Server -na coweb1 -addr 10.0.2.1");

            Assert.DoesNotContain("ERROR:", output);
            // A new SOAP client confirms that the server the cmdlet added really exists on the
            // appliance.
            Assert.Equal("10.0.2.1", appliance.LoggedIn().getserver("coweb1", false).List.Single().ipaddress);
        }
    }
}
