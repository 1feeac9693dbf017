/*
 * Tests the cmdlets' helpers without an appliance: mapping display names to appliance enums,
 * turning an nsfeature flag object into named features, and choosing a connection by NSIP.
 */
using System.Linq;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;
using Xunit;

namespace LorsaLin.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void DisplayNamesMapToTheApplianceEnums()
        {
            Assert.Equal(featureEnum.LOADBALANCING, EnumWrapper.getFeatureEnum("Load Balancing"));
            // The lookup is case-sensitive: the lower-case display name gives VALNOTSET.
            Assert.Equal(featureEnum.VALNOTSET, EnumWrapper.getFeatureEnum("load balancing"));
            Assert.Equal(iptypeEnum.SNIP, EnumWrapper.getIPTypeEnum("Subnet IP"));
            Assert.Equal(iptypeEnum.VALNOTSET, EnumWrapper.getIPTypeEnum("no such type"));
            Assert.Equal(enabledisabledEnum.DISABLED, EnumWrapper.getStateTypeEnum("Disabled"));
            // The state lookup falls back to ENABLED for an unknown name, while the feature and IP
            // type lookups give VALNOTSET.
            Assert.Equal(enabledisabledEnum.ENABLED, EnumWrapper.getStateTypeEnum("unknown"));
        }

        [Fact]
        public void FeatureFlagsBecomeNamedFeatures()
        {
            nsfeature flags = new nsfeature();
            flags.lb = true;
            var features = new CustomNSFeatureBuilder().BuildCustomNSFeature(flags);
            Assert.True(features.Single(f => f.acronym == "LB").value);
            // Features whose flag was left unset are still listed, with value false; Single would
            // throw if SSL were missing.
            Assert.False(features.Single(f => f.acronym == "SSL").value);
            Assert.Equal("Load Balancing", features.Single(f => f.acronym == "LB").description);
        }

        [Fact]
        public void ConnectionWithoutNSIPIsTheFirstOneOpened()
        {
            LorsaLinConnections connections = new LorsaLinConnections("10.1.1.1", new LorsaLinConnection("config", "stat"));
            connections.AddConnection("10.1.1.2", new LorsaLinConnection("config2", null));
            string nsip = null;
            // A null NSIP is filled in through ref with the address of the first connection, here
            // 10.1.1.1.
            Assert.Equal("config", connections.GetConnection(ref nsip).NSConfigCookie);
            Assert.Equal("10.1.1.1", nsip);
            nsip = "10.1.1.9";
            // An NSIP that no connection was added under gives null.
            Assert.Null(connections.GetConnection(ref nsip));
        }
    }
}
