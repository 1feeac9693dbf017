using System.Threading;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes.Server.Metric;

namespace Obrotro.CMI.DWExtension.Tasks.Server
{
    /// <summary>
    /// Implements a task that launches the Metric Graph
    /// </summary>
    public class MetricGraph : BaseTask
    {
        /// <summary>
        /// Created on the first read of Instance and shared by every caller.
        /// </summary>
        private static MetricGraph s_instance = null;

        /// <summary>
        /// Constructor
        /// </summary>
        private MetricGraph() : base("$MetricGraphTaskName", "$MetricGraphTaskDescription")
        {
        }

        /// <summary>
        /// Static instance property
        /// </summary>
        public static MetricGraph Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new MetricGraph();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Returns Info task type, for our MetricGraph to only be available as an informational task
        /// </summary>
        public override TaskType TaskType
        {
            get
            {
                return TaskType.Info;
            }
        }

        /// <summary>
        /// Invokes the task
        /// </summary>
        /// <param name="context">Can be of any type. Its use is up to you, but it can be used to indicate where the task was selected, eg MMC(Task / View), TaskPad</param>
        /// <param name="theCmos">The objects to which the task is being activated for, the framework passes your task all objects which match the task's SupportedCmoTypes()</param>
        /// <param name="iCmiExtension">To allow tasks to call any function in the extension itself (instead of delegation)</param>
        /// <returns>Return an IActiveContentTask if you want to run a task for IC to show or null if you just want to update the screen with controls</returns>
        public override ICmiTask Activate(object context, ICmiExtension iCmiExtension, CollectionOfICmo theCmos)
        {
            // Only the first object is used, and it must be a metric Cmo or the cast throws.
            GraphFormLoader loader = new GraphFormLoader((DWCmiExtension)iCmiExtension, (CmoTypes.Server.Metric.Cmo)theCmos[0]);
            // The form runs on its own thread, so Activate returns at once without waiting for the
            // graph.
            Thread thr = new Thread(new ThreadStart(loader.ShowMetricGraph));
            // Windows Forms needs a single-threaded apartment, and the apartment state must be set
            // before Start.
            thr.SetApartmentState(ApartmentState.STA);
            // A new Thread is a foreground thread by default, so the process keeps running while
            // the graph is open.
            thr.Start();
            return null;
        }
    }


    /// <summary>
    /// Class used to invoke mmgraph
    /// </summary>
    class GraphFormLoader
    {
        /// <summary>
        /// Held here because ThreadStart takes no arguments.
        /// </summary>
        CmoTypes.Server.Metric.Cmo m_cmo;
        DWCmiExtension m_extension;

        /// <summary>
        /// Start up method for metric graph
        /// </summary>
        public void ShowMetricGraph()
        {
            GraphForm.CreateAndShowModelessDialog(m_extension, m_cmo);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GraphFormLoader(DWCmiExtension extension, CmoTypes.Server.Metric.Cmo cmo)
        {
            m_extension = extension;
            m_cmo = cmo;
        }
    }
}
