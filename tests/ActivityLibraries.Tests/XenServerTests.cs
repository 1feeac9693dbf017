using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using WorkflowRuns;
using Xunit;

namespace ActivityLibraries.Tests
{
    public class XenServerTests
    {
        // ConnectToServer logs on to the server (the hypervisor API stand-in: one pool per address, its host named after
        // the address); GetHost, after it in the workflow, finds that connection itself and lists the hosts whose name matches.
        [Fact]
        public void GetHostListsTheMatchingHostsOfTheConnectedServer()
        {
            string xoml = WorkflowRunner.Flow("xmlns:xs=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.XenServer\"",
                "<xs:ConnectToServer x:Name=\"connectToServer\" HostName=\"xs-flow.example\" UserName=\"root\" Password=\"" + SecurityElement.Escape(PasswordEditor.EncryptPassword("secret", null)) + "\" />"
                + "<xs:GetHost x:Name=\"getHost\" HostNameFilter=\"XS-F*\" />");
            WorkflowCompletedEventArgs completed = WorkflowRunner.Start(xoml).Completed();
            CTXHost host = Assert.Single((List<CTXHost>)((GetHost)completed.WorkflowDefinition.GetActivityByName("getHost")).ListOutput);
            Assert.Equal("xs-flow.example", host.name_label);
            Assert.NotEmpty(host.uuid);
        }

        // ConnectToServer hands its connection on as a CTXXSSession; a persisted workflow must get a
        // working session back, logged in again with the stored credentials.
        [Fact]
        public void ConnectionSurvivesWorkflowPersistence()
        {
            CTXXSSession connection = new CTXXSSession("xs-persist", 80, "root", "secret");
            Assert.NotEmpty(XenAPI.VM.get_all(connection.Session));

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, connection);
            stream.Position = 0;
            CTXXSSession restored = (CTXXSSession)formatter.Deserialize(stream);

            Assert.NotSame(connection.Session, restored.Session);
            Assert.Equal(XenAPI.Host.get_all(connection.Session)[0], XenAPI.Host.get_all(restored.Session)[0]);
        }
    }
}
