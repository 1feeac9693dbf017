/*
 * Creates an isolation environment through ComFactory inside a ComMgr scope, saves it, adds an
 * application to it by its uid, then finds both again through the environment folder. The uid
 * stays 0 until SaveData runs. The application is linked only by EnvironmentID64, so it has to be
 * set after the environment is saved.
 */
using System.Linq;
using System.Runtime.InteropServices;
using MetaFrameCOM;
using Obrotro.MfcomClient;
using Xunit;

namespace FarmExtension.Tests
{
    public class IsolationEnvironmentTests
    {
        [Fact]
        public void ASavedIsolationEnvironmentIsFoundInItsFolderWithItsApplications()
        {
            FarmStore.Clear();
            ComFactory factory = new ComFactory("localhost");
            // Every COM call in the test uses this ComMgr. The using block disposes of it when the
            // test ends.
            using (ComMgr mgr = new ComMgr())
            {
                IMetaFrameAIE2 aie = factory.CreateIsolationEnvironment(mgr, "Office", "Isolation Environments");
                // The environment has no uid before it is saved.
                Assert.Equal(0, factory.GetIsolationEnvironmentUid(mgr, aie).ID64);
                aie.SaveData();
                long uid = factory.GetIsolationEnvironmentUid(mgr, aie).ID64;
                Assert.NotEqual(0, uid);

                MetaFrameAIEAppClass app = new MetaFrameAIEAppClass();
                app.AppName = "Word";
                // The uid read after saving is what links the application to the environment.
                app.EnvironmentID64 = uid;
                app.SaveData();

                // "Isolation Environments" is the folder given to CreateIsolationEnvironment
                // above. Single fails if the folder holds anything else.
                IMetaFrameFolder6 root = factory.GetFolderCom(mgr, "Isolation Environments", MetaFrameObjectType.FolderAll);
                IMetaFrameAIE2 found = factory.GetIsolationEnvironments(mgr, root).Single();
                Assert.Equal("Office", found.AIEName);
                Assert.Equal(uid, factory.GetIsolationEnvironmentUid(mgr, found).ID64);

                IMetaFrameAIEApp foundApp = factory.GetIsolationEnvironmentApps(mgr, found).Single();
                Assert.Equal("Word", foundApp.AppName);
            }
        }
    }
}
