/*
 * Checks that TimePeriod reads as a count and its unit: singular for one minute, plural for two
 * weeks.
 */
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>The alert configuration's time periods, as the knowledge-base extension words them.</summary>
    public class KnowledgeTextTests
    {
        [Fact]
        public void TimePeriodsReadAsANumberAndItsUnit()
        {
            // The localised strings are registered before any ToString call.
            LocalisedString.Register();

            Assert.Equal("1 minute", new TimePeriod(1, TimePeriod.TimeUnit.Minute).ToString());
            Assert.Equal("2 weeks", new TimePeriod(2, TimePeriod.TimeUnit.Week).ToString());
        }
    }
}
