using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent {

    /// <summary>
    /// Defines the priorities for the top level active content tasks
    /// </summary>
    public class TopLevelTaskPriority
    {
        /// <summary>
        /// Priority for the category of Performance Metric tasks, that are
        /// applied to a single server.
        /// </summary>
        public const int SingleServerPerformanceMetrics = 5000;

        /// <summary>
        /// Priority for the category of Performance Metric tasks, that are
        /// applied to two servers.
        /// </summary>
        public const int DualServerPerformanceMetrics = 5250;

        /// <summary>
        /// Priority for the category of End User Experience Metric tasks
        /// </summary>
        public const int EuemMetrics = 6000;

        /// <summary>
        /// Priority for the category of Custom Metric tasks
        /// </summary>
        public const int CustomMetrics = 5500;
    }
}
