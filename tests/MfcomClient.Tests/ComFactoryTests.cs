/*
 * Exercises ComFactory over the process's farm data in FarmStore, ImaFarm and CpsFarm. The tests
 * publish and find an application, read not-found errors, enumerate accounts in pages, convert
 * UIDs, find accounts held only by CpsFarm and read icons from a file. Tests that call
 * FarmStore.Clear start from an empty farm. The others add records under fresh UIDs from
 * ImaFarm.NewUid or under names of their own. The Farm collection keeps every class that shares
 * this state from running alongside the others.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using MetaFrameCOM;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using ObrotroCPSCOM;
using ObrotroIMACOM;
using Xunit;

namespace MfcomClient.Tests
{
    // The classes that change the stand-in's one farm of the process run one after another.
    [Collection("Farm")]
    public class ComFactoryTests
    {
        [Fact]
        public void AnApplicationPublishedThroughTheFactoryIsFoundByItsBrowserName()
        {
            // An empty farm, so the name Notepad and its DN are not already taken.
            FarmStore.Clear();
            var factory = new ComFactory("localhost");
            using (var comMgr = new ComMgr())
            {
                // No protocols and the folder Applications; the DN found below is that folder
                // joined to the application name.
                IMetaFrameApplication6 app = factory.CreateNewAppCom(MetaFrameObjectType.WinApp, new ReadOnlyCollection<MetaFrameAppProtocol>(new MetaFrameAppProtocol[0]), "Applications", comMgr);
                app.AppName = "Notepad";
                app.SaveData2();

                // Looking up the browser name Notepad gives the DN "Applications/Notepad", and
                // AppDNExists accepts that same string.
                IMetaFrameApplication6 found = factory.GetAppComByBrowserName(comMgr, "Notepad");
                Assert.Equal("Applications/Notepad", found.DistinguishedName);
                Assert.True(factory.AppDNExists("Applications/Notepad"));
            }
        }

        [Fact]
        public void AMissingApplicationIsReportedAsNotFound()
        {
            FarmStore.Clear();
            var factory = new ComFactory("localhost");
            using (var comMgr = new ComMgr())
            {
                // A browser name that is not in the farm throws COMException with this exact error
                // code instead of returning null.
                var ex = Assert.Throws<COMException>(() => factory.GetAppComByBrowserName(comMgr, "Nothing"));
                Assert.Equal(-2147220889, ex.ErrorCode);
                // The uninitialised farm UID constant is refused as an argument rather than looked
                // up.
                Assert.Throws<ArgumentException>(() => factory.GetAppComByUidNoLoadData(comMgr, ComFactory.UnitializedFarmUID));
            }
        }

        [Fact]
        public void AnAccountListLongerThanAPageIsReadInTwoPages()
        {
            // 501 accounts, user000 to user500, go into an authority of their own, so a page of
            // 500 leaves exactly one for the second call.
            ImaFarm.AccountAuthorities.Add("AAName", "PAGED", "AAType", "NT");
            for (int i = 0; i <= 500; i++)
                ImaFarm.AddAccount("PAGED", "NT", "user" + i.ToString("000"), 0x5, "");
            var factory = new ComFactory("localhost");
            AccountAuthority aa = factory.GetAccountAuthorities().Single(a => a.Name == "PAGED");

            // The first call returns a full page of 500 marked Incomplete. Continuing from that
            // collection returns only user500 and clears Incomplete.
            ImaComAccountCollection first = factory.EnumerateAccounts(aa, null, AcctTypes.EnumStandardUsers, new ImaCredentials());
            Assert.Equal(500, first.Count);
            Assert.True(first.Incomplete);
            ImaComAccountCollection rest = factory.ContinueAccountEnumeration(first);
            Assert.Equal("user500", Assert.Single(rest).Name);
            Assert.False(rest.Incomplete);
        }

        [Fact]
        public void AnApplicationUidWithoutACommonUidConvertsToZero()
        {
            // Only uid has an application; uid + 1000 has none. It converts to 0 while uid
            // converts to itself, and the order of the input is kept.
            long uid = ImaFarm.NewUid(4);
            ImaFarm.Applications.Add("AppUID", uid, "BrowserName", "Converted");
            long[] common = new ComFactory("localhost").ConvertMFAppUidsToCommonAppUids(new[] { uid, uid + 1000 });
            Assert.Equal(new[] { uid, 0L }, common);
        }

        [Fact]
        public void AppUsersKnownOnlyToThePresentationServerAreStillFound()
        {
            // The application in ImaFarm has no accounts, and its one account is held only by
            // CpsFarm's record under the same UID. GetAppAccounts must still return it.
            long uid = ImaFarm.NewUid(4);
            ImaFarm.Applications.Add("AppUID", uid, "BrowserName", "CpsUsers");
            CpsFarm.Applications.Add("AppUID", uid, "BrowserName", "CpsUsers", "Accounts/Account/AcctName", "alice",
                "Accounts/Account/AcctType", 1, "Accounts/Account/AAName", "DOM", "Accounts/Account/AAType", "NT");
            ImaComAccountCollection users = new ComFactory("localhost").GetAppAccounts(uid);
            Assert.Equal("alice", Assert.Single(users).Name);
        }

        [Fact]
        public void AFileThatIsNotOnTheServerHasNoIcons()
        {
            // A four-byte file in the temp folder comes back as one icon holding those bytes, and
            // a path that does not exist gives an empty list rather than an exception.
            string icon = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "MfcomClientTests.ico");
            System.IO.File.WriteAllBytes(icon, new byte[] { 0, 0, 1, 0 });
            var factory = new ComFactory("localhost");
            using (var comMgr = new ComMgr())
            {
                Assert.Equal(new byte[] { 0, 0, 1, 0 }, Assert.Single(factory.GetIconsForFile("localhost", icon, comMgr)).IconStream);
                Assert.Empty(factory.GetIconsForFile("localhost", icon + ".missing", comMgr));
            }
            System.IO.File.Delete(icon);
        }
    }
}
