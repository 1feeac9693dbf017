using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Security;
using System.Workflow.Runtime;
using NSConfigAppliance;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using WorkflowRuns;
using Xunit;

namespace ActivityLibraries.Tests
{
    public class LorsaLinTests
    {
        private const string Namespace = "xmlns:ll=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin\"";

        // ConnectToDevice logs on to the appliance (the stand-in, on a free loopback port) through the snap-in's
        // Initialize-LorsaLin.Connection; the two Add steps find its connection and add their virtual servers.
        [Fact]
        public void VirtualServersAddedAfterConnectToDeviceAreHeldByTheAppliance()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (ApplianceServer server = new ApplianceServer(port, "nsroot", "secret"))
            {
                server.Start();
                // The designer keeps the password encrypted (DPAPI, for this user) in Password.
                EncryptedPasswordInfo password = new EncryptedPasswordInfo();
                password.SetPassword("secret");
                WorkflowRunner.Start(WorkflowRunner.Flow(Namespace,
                    "<ll:ConnectToDevice x:Name=\"connectToDevice\" NSIP=\"127.0.0.1:" + port + "\" UserName=\"nsroot\" Password=\"" + SecurityElement.Escape(password.GetString()) + "\" />"
                    + "<ll:AddLorsaLinLBVServer x:Name=\"addWeb\" ServerName=\"vsweb\" IPAddress=\"10.0.0.100\" Port=\"80\" />"
                    + "<ll:AddLorsaLinLBVServer x:Name=\"addMail\" ServerName=\"vsmail\" IPAddress=\"10.0.0.101\" Port=\"25\" />")).Completed();

                Appliance appliance = server.Appliance;
                string session = appliance.Call("login", new List<Param> { new Param("username", new Value("nsroot", "xsd:string")), new Param("password", new Value("secret", "xsd:string")) }, null).NewSession;
                List<Entity> held = appliance.Call("getlbvserver", new List<Param>(), session).List;
                Assert.Equal(new[] { "vsweb 10.0.0.100:80", "vsmail 10.0.0.101:25" },
                    held.Select(e => e.Key + " " + e.Get("ipaddress").Text + ":" + e.Get("port").Text));
            }
        }

        // A whole group is disabled when the optional member is left empty: the cmdlet gets no -MemberName, as with Port.
        [Fact]
        public void DisableServiceGroupWithEmptyMemberNamePassesNoMemberToTheCmdlet()
        {
            DisableLorsaLinServiceGroup activity = new DisableLorsaLinServiceGroup { ServiceGroupName = "webgroup", MemberName = "", Port = "", Delay = "30" };
            Command cmd = new Command("Disable-LorsaLin.ServiceGroup");
            typeof(PSActivityBase).GetMethod("AddParameters", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activity, new object[] { cmd });
            Assert.Equal(new[] { "Name webgroup", "Delay 30" }, cmd.Parameters.Select(p => p.Name + " " + p.Value));
        }

        // ConnectToDevice checks its own mandatory properties before it opens its runspace; the workflow ends with that error.
        [Fact]
        public void ConnectToDeviceWithoutPasswordEndsTheWorkflowWithItsOwnError()
        {
            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(WorkflowRunner.Start(WorkflowRunner.Flow(Namespace,
                "<ll:ConnectToDevice x:Name=\"connectToDevice\" NSIP=\"127.0.0.1:8090\" UserName=\"nsroot\" />"
                + "<ll:GetLorsaLinHostName x:Name=\"getHostName\" />")).Result);
            Assert.Equal("The mandatory \"Password\" property was not provided.", terminated.Exception.Message);
        }
    }
}
