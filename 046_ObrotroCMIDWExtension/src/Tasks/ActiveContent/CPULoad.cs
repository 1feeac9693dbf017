/*
 * Active content task showing one bar of total processor time as a percentage, refreshed at the
 * default interval. Its settings are built on the first read and replaced by whatever the host
 * assigns.
 */
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent
{
    public class CPULoad : BaseTask
    {
        #region Constructors
        public CPULoad() :
            base("$CPULoadMenuName", "$CPULoadMenuDescription")
        {
        }
        #endregion


        #region Overrides of BaseTask

        private ActiveContentSettings m_ActiveContentSettings;
        public override object ActiveContentSettings
        {
            get
            {
                // Defaults are created only while nothing is stored, so settings that have been
                // assigned survive later reads.
                if (m_ActiveContentSettings == null)
                {
                    MetricCounter counter = new MetricCounter("Processor", "% Processor Time", "_Total");
                    ActiveContentBarSettings activeContentBarSettings =
                        new ActiveContentBarSettings(counter, DefaultSingleBarColor,
                        //Let the drawing logic deal with MetricScale.Default
                        MetricScale.Default,
                        LocalisedString.Load("$CPULoadLegendName"), LocalisedString.Load("$CPULoadLegendToolTip"),
                        DefaultRefreshInterval, MetricValueFormat.FormatType.Percentage);


                    m_ActiveContentSettings = new ActiveContentSettings(activeContentBarSettings);
                }
                // Both the read and the write pass through ActiveContentSettings.Convert, so the
                // host sees an object while the task keeps the typed settings.
                return Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(m_ActiveContentSettings);
            }

            set
            {
                m_ActiveContentSettings = Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(value);
            }
        }



        #endregion
        public override int TaskPriority
        {
            get { return SingleActiveContentTaskPriority; }
        }

        public override System.Guid Guid
        {
            // A fixed Guid keeps this task's identity the same in every instance, unlike the
            // random one BaseTask creates.
            get { return new System.Guid("{F5599B8E-6C10-4edf-A07E-6CB3E71074C3}"); }
        }
    }
}
