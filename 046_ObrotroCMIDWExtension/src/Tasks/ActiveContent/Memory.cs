/*
 * Active content task showing one bar of available memory, read in bytes and displayed in
 * megabytes on the memory default scale. Its settings follow the same lazy build and Convert round
 * trip as the other single-bar tasks.
 */
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent
{
    public class Memory : BaseTask
    {
        #region Constructors

        public Memory()
            : base("$MemoryMenuName", "$MemoryMenuDescription")
        {           
        }
        #endregion

        #region Overrides of BaseTask
        private ActiveContentSettings m_ActiveContentSettings;

        public override object ActiveContentSettings
        {
            get
            {
                // Defaults appear only until settings are assigned; the legend texts are the same
                // ones CPULoadMemory uses for its memory bar.
                if (m_ActiveContentSettings == null)
                {
                    MetricCounter counter = new MetricCounter("Memory", "Available Bytes");
                    ActiveContentBarSettings activeContentBarSettings =
                        new ActiveContentBarSettings(counter, DefaultSingleBarColor,
                        //Let the drawing logic deal with MetricScale.MemoryDefault
                        MetricScale.MemoryDefault,
                        LocalisedString.Load("$MemoryLegendName"), LocalisedString.Load("$MemoryLegendToolTip"),
                        DefaultRefreshInterval, MetricValueFormat.FormatType.BytesToMBytes);


                    m_ActiveContentSettings = new ActiveContentSettings(activeContentBarSettings);
                }
                return Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(m_ActiveContentSettings);
            }

            set
            {
                m_ActiveContentSettings = Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(value);
            }
        }

        #endregion
        /// <summary>
        /// Single-bar priority 6200, which three of the shown tasks share.
        /// </summary>
        public override int TaskPriority
        {
            get { return SingleActiveContentTaskPriority; }
        }

        public override System.Guid Guid
        {
            get { return new System.Guid("{1FB5FAB9-125A-4b74-B7DD-1E1BE434A7CE}"); }
        }

    }
}
