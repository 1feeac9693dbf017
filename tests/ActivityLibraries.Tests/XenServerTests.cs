using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2;
using Xunit;

namespace ActivityLibraries.Tests
{
    public class XenServerTests
    {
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
