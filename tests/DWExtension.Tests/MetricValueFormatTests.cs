/*
 * Checks the tool tip text of metric values: the label, a colon and a space, then the value
 * formatted for the current culture. xUnit runs the constructor before each test, so the localised
 * strings are registered every time.
 */
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;
using Xunit;

namespace DWExtension.Tests
{
    /// <summary>The tool tips of the servers' active content bars, as the extension formats them.</summary>
    public class MetricValueFormatTests
    {
        public MetricValueFormatTests()
        {
            LocalisedString.Register();
        }

        [Fact]
        public void BytesAreShownAsMegabytes()
        {
            // 5242880 bytes is 5 × 1024 × 1024, which gives 5 MB.
            string text = MetricValueFormat.Format(MetricValueFormat.FormatType.BytesToMBytes, "Memory", 5242880);

            Assert.Equal("Memory: " + 5.0.ToString("n") + " MB", text);
        }

        [Fact]
        public void PercentagesOnAHundredScaleAreNotMultipliedAgain()
        {
            // 42 becomes 0.42, because the percent format multiplies by 100 again.
            string text = MetricValueFormat.Format(MetricValueFormat.FormatType.Percentage, "CPU", 42);

            Assert.Equal("CPU: " + 0.42.ToString("p"), text);
        }
    }
}
