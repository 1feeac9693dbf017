using System.Windows.Forms;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiLib.CustomControls;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Forms.PerfmonMetric.AddWizardPages
{
    public partial class EditMetric : PageBase
    {
        /// <summary>
        /// A framework is required: the chained private constructor builds the controls first, so
        /// u_metricConfig exists before it is configured here.
        /// </summary>
        public EditMetric(ICmiFramework3 framework)
            : this()
        {
            u_metricConfig.Framework = framework;
            u_metricConfig.HideVisualThresholdConfigButton();

            // These properties may not be optional forever, but for now force
            // these to be true.
            u_metricConfig.RecordInSummaryDatabase = true;
            // The wizard header shows only the localised title, with an empty description.
            this.WizardHeaderDescription = "";
            WizardPageTitle = LocalisedString.Load("$ConfigurePerfMetricsTitle");
        }

        /// <summary>
        /// Note: this constructor is private, An instance of this class must be 
        /// created by the other public constructor using a parameter that
        /// implements ICmiFramework3.
        /// </summary>
        private EditMetric()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Thresholds are checked only when OK is pressed, so any other navigation passes this page
        /// even with invalid thresholds.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            if (navigation == EditorNavigation.OKButton)
            {
                if (!u_metricConfig.ValidateThresholds())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Write the GUI controls on this form into the metric object.
        /// </summary>
        /// <param name="metric"></param>
        public void WriteToMetricComObject(ServerPerformanceMetric metric)
        {
            // The metric object belongs to the caller and is written in place; nothing is
            // returned.
            u_metricConfig.WriteToMetricComObject(metric);
        }
    }
}
