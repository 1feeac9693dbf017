/*
 * Publishes an application through ComFactory with the current user's account, then reads it back
 * two ways. The factory must give its accounts by UID. CIMAApplicationClass must give its data
 * XML, with name and folder.
 */
using System.Collections.ObjectModel;
using System.Linq;
using MetaFrameCOM;
using Obrotro.MfcomClient;
using ObrotroIMACOM;
using Xunit;

namespace MfcomClient.Tests
{
    /// <summary>An application published through the farm's COM library, as the console's publishing wizard does it.</summary>
    [Collection("Farm")]
    public class PublishedApplicationTests
    {
        [Fact]
        public void AnApplicationPublishedWithAUserId_IsReadThroughTheImaFarmWithItsUserAndFolder()
        {
            var factory = new ComFactory("localhost");
            // Resolves the current user's name on this machine in the NT authority to a DN, which
            // AddAccounts then takes.
            string[] ids = new CIMAUserClass().BatchResolveAccountNamesToDNs(System.Environment.MachineName, "NT", null, null, null,
                new[] { System.Environment.UserName }, new[] { 1 });
            long uid;
            using (var comMgr = new ComMgr())
            {
                IMetaFrameApplication6 app = factory.CreateNewAppCom(MetaFrameObjectType.MFOT_WINDOWSAPP, null, "Applications", comMgr);
                app.AppName = "Published editor";
                app.AddAccounts(ids.Cast<object>().ToArray());
                app.SaveData2();
                // The UID is read after SaveData2 and inside the ComMgr scope.
                uid = app.AppID.ID64;
            }

            Assert.Equal(System.Environment.UserName, Assert.Single(factory.GetAppAccounts(uid)).Name);
            int[] results = null;
            // A request keyed by AppUID gets one result code per key, 0 here. The XML must name
            // the application and place it in the applications root folder.
            string data = System.Text.Encoding.UTF8.GetString(new CIMAApplicationClass().GetApplicationsComData(
                System.Text.Encoding.UTF8.GetBytes("<ApplicationKeys><ApplicationKey><AppUID>" + uid + "</AppUID></ApplicationKey></ApplicationKeys>"), ref results));
            Assert.Equal(0, Assert.Single(results));
            Assert.Contains("<FriendlyName>Published editor</FriendlyName>", data);
            Assert.Contains("<FolderUID>" + ImaFarm.RootFolderUid(ImaFarm.AppFolderType) + "</FolderUID>", data);
            // A name that is not a resolved DN makes AddAccounts throw COMException.
            Assert.Throws<System.Runtime.InteropServices.COMException>(() => new MetaFrameApplicationClass().AddAccounts(new object[] { "bin" }));
        }
    }
}
