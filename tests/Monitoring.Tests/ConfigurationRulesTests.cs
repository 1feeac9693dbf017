/*
 * Checks the bit-flag tests that Department and Device apply to DepartmentType and DeviceType
 * values, and the string conversions in ConvertUtility that loaded data passes through. Each test
 * combines flags the way stored values do and asserts which tests match, so a change to a flag
 * value or a mask shows up here.
 */
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Data;
using Xunit;

namespace Monitoring.Tests
{
    public class ConfigurationRulesTests
    {
        [Fact]
        public void FarmDevicesAreFiledUnderTheirFarmsAndTheGroupFlagTheLoaderSetsIsRecognised()
        {
            // The loader files XenApp servers and VDAs below their farm only when the farm test matches.
            Assert.True(Department.IsXAFarmDept(DepartmentType.XADevice));
            Assert.True(Department.IsXDFarmDept(DepartmentType.XDDevice));
            Assert.False(Department.IsXAFarmDept(DepartmentType.Device));
            // Root combined with XAFarms still counts as the XenApp farms root, so the extra root
            // bit does not stop the match.
            Assert.True(Department.IsXAFarmsRootDept(DepartmentType.Root | DepartmentType.XAFarms));
            // The loader marks desktop groups with XDDesktopGroupName; Department reads XDGroupName.
            Assert.True(Department.IsXDGroupDept((int)DepartmentType.XDDesktopGroupName));
        }

        [Fact]
        public void EndpointDeptIgnoresOnlyTheRootBit()
        {
            Assert.True(Department.IsEndpointDept(DepartmentType.Root | DepartmentType.Endpoint));
            // Endpoint plus Device fails, so any bit other than Root breaks the endpoint test.
            Assert.False(Department.IsEndpointDept(DepartmentType.Endpoint | DepartmentType.Device));
            // Endpoint alone is not the endpoint root, so the root test needs the Root bit as
            // well.
            Assert.False(Department.IsEndpointRootDept(DepartmentType.Endpoint));
        }

        [Fact]
        public void DeviceTypeTestsIgnoreThePooledBit()
        {
            // TerminalServer, XenApp and Pooled are all set, which lets the asserts below show
            // which bits each test ignores.
            int pooledXenApp = (int)(DeviceType.TerminalServer | DeviceType.XenApp | DeviceType.Pooled);
            Assert.True(Device.IsXenApp(pooledXenApp));
            // TerminalServer is set, yet the XenApp bit makes IsTerminalServer false, and
            // RenderDeviceType likewise names it "XenApp".
            Assert.False(Device.IsTerminalServer(pooledXenApp));
            Assert.True(Device.IsPooled(pooledXenApp));
            // Pooled alone is enough to count as an endpoint.
            Assert.True(Device.IsEndpoint((int)DeviceType.Pooled));
            Assert.Equal("XenApp", Device.RenderDeviceType(pooledXenApp));
        }

        [Fact]
        public void StoredFeatureValueReadsBackAsTheFeaturesItWasSavedFrom()
        {
            // DBConfig.UpdateFeatures stores the int; Load reads it through StringToTypedObject and
            // CurrentFeatures unboxes it to Features.
            Features saved = Features.EndpointAgents | Features.XDAgents;
            // The cast to Features can only unbox a boxed int or Features, so this also proves a
            // numeric string comes back as an int.
            object loaded = ConvertUtility.StringToTypedObject(((int)saved).ToString());
            Assert.Equal(saved, (Features)loaded);
            // "True" becomes a bool, while text that is neither a number nor a boolean stays a
            // string.
            Assert.Equal(true, ConvertUtility.StringToTypedObject("True"));
            Assert.Equal("abc", ConvertUtility.StringToTypedObject("abc"));
        }

        [Fact]
        public void AddressesStoredAsSignedIntsRenderInNetworkOrder()
        {
            Assert.Equal("192.168.1.10", ConvertUtility.LongToIPAddr(unchecked((int)0xC0A8010A)));
            // Each byte is written as a backslash and two lowercase hex digits: 1 gives \01 and
            // 255 gives \ff.
            Assert.Equal("\\01\\ff", ConvertUtility.ByteArrayToOctetString(new byte[] { 1, 255 }));
        }
    }
}
