namespace Obrotro.CMI.DWExtension.CmoTypes.Config
{
    using Tasks.PerfmonMetrics;

    /// <summary>
    /// DCsoType for perfmon metric cmos.
    /// </summary>
    public class PerfmonMetricCmoType : BaseTypes.CmoTypeBase
    {
        private static PerfmonMetricCmoType s_instance = new PerfmonMetricCmoType();

        /// <summary>
        /// Private constructor to initialise array.
        /// </summary>
        private PerfmonMetricCmoType()
            : base(typeof(PerfmonMetricCmo), "PERFMON_METRIC", "$PerfmonMetricTitle", false)
        {
            AddTask(EditPerfmonMetricTask.Instance);
            AddTask(DeletePerfmonMetricTask.Instance);
            AddTask(EditServerDefaultPerfmonMetricTask.Instance);
            AddTask(DeleteDefaultServerPerfmonMetricTask.Instance);
        }


        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static PerfmonMetricCmoType Instance
        {
            get
            {
                return s_instance;
            }
        }
    }
}
