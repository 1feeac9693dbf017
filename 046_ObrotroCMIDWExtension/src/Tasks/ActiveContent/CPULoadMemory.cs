/*
 * Active content task showing two bars. The first is total processor time as a percentage, and the
 * second is available memory converted from bytes to megabytes. BaseTask opens the dual-bar editor
 * for it because its settings hold two bars. Default settings are created on the first read and
 * kept until they are replaced.
 */
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Localisation;
namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent
{
    public class CPULoadMemory : BaseTask
    {
        #region Private Fields
        private ActiveContentSettings m_ActiveContentSettings;
        #endregion
        #region Constructors

        public CPULoadMemory()
            : base("$CPULoadMemoryMenuName", "$CPULoadMemoryMenuDescription")
        {
        }
        #endregion



        #region Overrides of BaseTask

        public override int TaskPriority
        {
            // Ranked just below the single-bar tasks (6100 against 6200).
            get { return DualActiveContentTaskPriority; }
        }
        
        public override object ActiveContentSettings
        {
            get
            {
                if (m_ActiveContentSettings == null)
                {
                    // Uses the same counter, legend texts and percentage format as CPULoad.
                    MetricCounter cpuCounter = new MetricCounter("Processor", "% Processor Time", "_Total");
                    ActiveContentBarSettings cpuBarSettings = new ActiveContentBarSettings(
                        cpuCounter, DefaultLhsBarColor,
                        //Let the drawing logic deal with MetricScale.Default
                        MetricScale.Default,
                        LocalisedString.Load("$CPULoadLegendName"), LocalisedString.Load("$CPULoadLegendToolTip"),
                        DefaultRefreshInterval, MetricValueFormat.FormatType.Percentage);

                    // No instance name is given here, unlike the processor counter, which names
                    // _Total.
                    MetricCounter memoryCounter = new MetricCounter("Memory", "Available Bytes");
                    ActiveContentBarSettings memoryBarSettings = new ActiveContentBarSettings(
                        memoryCounter, DefaultRhsBarColor,
                        //Let the drawing logic deal with MetricScale.MemoryDefault
                        MetricScale.MemoryDefault,
                        LocalisedString.Load("$MemoryLegendName"), LocalisedString.Load("$MemoryLegendToolTip"),
                        DefaultRefreshInterval, MetricValueFormat.FormatType.BytesToMBytes);

                    // The CPU bar, coloured with the left-hand default, is passed first; the
                    // memory bar, with the right-hand default, is passed second.
                    m_ActiveContentSettings = new ActiveContentSettings(cpuBarSettings, memoryBarSettings);
                }
                return Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(m_ActiveContentSettings);
            }

            set
            {
                m_ActiveContentSettings = Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(value);
            }
        }

        #endregion

        public override System.Guid Guid
        {
            // A fixed Guid gives this task the same identity in every instance.
            get { return new System.Guid("{F37D8291-3042-4d8f-954A-355CF2D5C22E}"); }
        }
    }
}
