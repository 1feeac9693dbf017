/*
 * Active content task showing one bar with the free space percentage of the _Total logical disk
 * instance, in the default single-bar colour and refresh interval. Settings are built on the first
 * read and kept until the host assigns new ones. They are converted through
 * ActiveContentSettings.Convert in both directions.
 */
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent
{
    public class DiskSpace : BaseTask
    {
        #region Constructors
        public DiskSpace()
            : base("$DiskSpaceMenuName", "$DiskSpaceMenuDescription")
        {
        }
        #endregion

        #region Overrides of BaseTask
        private ActiveContentSettings m_ActiveContentSettings;
        public override object ActiveContentSettings
        {
            get
            {
                // Defaults are built only while no settings are stored, so an assigned value is
                // never overwritten here.
                if (m_ActiveContentSettings == null)
                {
                    MetricCounter counter = new MetricCounter("LogicalDisk", "% Free Space", "_Total");
                    ActiveContentBarSettings activeContentBarSettings =
                        new ActiveContentBarSettings(counter, DefaultSingleBarColor,
                        //Let the drawing logic deal with MetricScale.Default
                        MetricScale.Default,
                        LocalisedString.Load("$DiskSpaceLegendName"), LocalisedString.Load("$DiskSpaceLegendToolTip"),
                        DefaultRefreshInterval, MetricValueFormat.FormatType.Percentage);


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
        /// Shares the single-bar priority 6200 with CPULoad and Memory.
        /// </summary>
        public override int TaskPriority
        {
            get { return SingleActiveContentTaskPriority; }
        }

        public override System.Guid Guid
        {
            // A fixed Guid gives this task the same identity in every instance.
            get { return new System.Guid("{AAA56FBD-D584-4d68-8293-3C3FEA0991EC}"); }
        }
    }
}
