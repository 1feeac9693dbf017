using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;
using Xunit;

namespace DWExtension.Tests
{
    /// <summary>A monitored counter's name as the monitoring extension shows it in its titles and lists.</summary>
    public class MetricCounterTextTests
    {
        public MetricCounterTextTests()
        {
            LocalisedString.Register();
        }

        [Fact]
        public void ACounterReadsAsObjectCounterAndInstance()
        {
            Assert.Equal(@"Processor \ % Processor Time (_Total)", new MetricCounter("Processor", "% Processor Time", "_Total").ToString());
            Assert.Equal(@"Memory \ Available Bytes", new MetricCounter("Memory", "Available Bytes").ToString());
        }
    }
}
