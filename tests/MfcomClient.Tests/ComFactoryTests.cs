using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using MetaFrameCOM;
using Obrotro.MfcomClient;
using Xunit;

namespace MfcomClient.Tests
{
    public class ComFactoryTests
    {
        [Fact]
        public void AnApplicationPublishedThroughTheFactoryIsFoundByItsBrowserName()
        {
            FarmStore.Clear();
            var factory = new ComFactory("localhost");
            using (var comMgr = new ComMgr())
            {
                IMetaFrameApplication6 app = factory.CreateNewAppCom(MetaFrameObjectType.WinApp, new ReadOnlyCollection<MetaFrameAppProtocol>(new MetaFrameAppProtocol[0]), "Applications", comMgr);
                app.AppName = "Notepad";
                app.SaveData2();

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
                var ex = Assert.Throws<COMException>(() => factory.GetAppComByBrowserName(comMgr, "Nothing"));
                Assert.Equal(-2147220889, ex.ErrorCode);
                Assert.Throws<ArgumentException>(() => factory.GetAppComByUidNoLoadData(comMgr, ComFactory.UnitializedFarmUID));
            }
        }
    }
}
