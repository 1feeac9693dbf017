using Obrotro.SNMP.SNMPCommon;
using Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Utilities;
using Xunit;

namespace ActivityLibraries.Tests
{
    public class SNMPManagerTests
    {
        // The activities' Version property text decides the packet version; anything unknown is SNMPv1.
        [Theory]
        [InlineData("1", snmpVersion.one)]
        [InlineData(" 2 ", snmpVersion.two)]
        [InlineData("3", snmpVersion.three)]
        [InlineData("v2c", snmpVersion.one)]
        public void VersionTextMapsToPacketVersion(string text, snmpVersion expected)
        {
            Assert.Equal(expected, VersionHandler.getVersionTypeEnum(text));
        }
    }
}
