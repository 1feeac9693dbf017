/*
 * Checks which COM server version strings FarmCmo accepts for 32-bit icon colour depth: 4.5 and
 * later do, older versions and text that is not a version do not.
 */
using System;
using Obrotro.CMI.PSE.Cmo.Farm;
using Xunit;

namespace FarmExtension.Tests
{
    public class FarmRuleTests
    {
        [Theory]
        [InlineData("4.5", true)]
        [InlineData("4.0", false)]
        [InlineData("four", false)]
        public void ThirtyTwoBitIconsNeedAComServerOfVersion45OrLater(string version, bool supported)
        {
            // "four" does not parse as a version and gives false rather than an exception.
            Assert.Equal(supported, FarmCmo.VersionSupports32BitIconColorDepth(version));
        }
    }
}
