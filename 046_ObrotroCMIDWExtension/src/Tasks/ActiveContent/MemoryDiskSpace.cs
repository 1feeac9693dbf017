using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server.Metric;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent
{
    /// <summary>
    /// Graphs Memory and DiskSpace for a single server
    /// 
    /// </summary>
    public class MemoryDiskSpace : BaseTask
    {
        /// <summary>
        /// Built on the first read of ActiveContentSettings and then kept, so the counters and
        /// legends are created once per task instance unless the setter replaces them.
        /// </summary>
        private ActiveContentSettings m_ActiveContentSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        public MemoryDiskSpace()
            : base("$MemoryDiskSpaceMenuName", "$MemoryDiskSpaceMenuDescription")
        {
        }

        /// <summary>
        /// Priority of the task on the action menu.
        /// The higher the number, the more likely the task will appear at the
        /// top of the action menu.
        /// </summary>
        public override int TaskPriority
        {
            get
            {
                // Uses the dual priority because this task charts two counters, one per bar.
                return DualActiveContentTaskPriority;
            }
        }

        /// <summary>
        /// Active content settings into which the tasks will be interrogated.
        /// </summary>
        public override object ActiveContentSettings
        {
            get
            {
                if (m_ActiveContentSettings == null)
                {
                    // Left bar: available memory, on the memory scale and shown in megabytes. The
                    // right bar uses a percentage, so the two bars need different scales and
                    // formats.
                    MetricCounter memoryCounter = new MetricCounter("Memory", "Available Bytes");
                    ActiveContentBarSettings lhsBarSettings = new ActiveContentBarSettings(
                        memoryCounter, 
                        DefaultLhsBarColor, 
                        MetricScale.MemoryDefault,  
                        LocalisedString.Load("$MemoryLegendName"),
                        LocalisedString.Load("$MemoryLegendToolTip"),
                        60, MetricValueFormat.FormatType.BytesToMBytes);

                    // "_Total" covers all logical disks rather than a single drive.
                    MetricCounter diskspaceCounter = 
                        new MetricCounter("LogicalDisk", "% Free Space", "_Total");
                    ActiveContentBarSettings rhsBarSettings = new ActiveContentBarSettings(
                        diskspaceCounter, 
                        DefaultRhsBarColor, 
                        MetricScale.Default, 
                        LocalisedString.Load("$DiskSpaceLegendName"),
                        LocalisedString.Load("$DiskSpaceLegendToolTip"),
                        60, MetricValueFormat.FormatType.Percentage);

                    m_ActiveContentSettings = new ActiveContentSettings(lhsBarSettings, rhsBarSettings);
                }

                // Callers get the result of Convert, and the setter converts back, so the field
                // always holds the Types form.
                return Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(m_ActiveContentSettings);
            }
            
            set
            {
                m_ActiveContentSettings = Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(value);
            }
        }

        /// <summary>
        /// Unique identifier for the task. Used to identify the task when saving
        /// sets of tasks associated with a scope of management to persisten 
        /// storage.
        /// </summary>
        public override Guid Guid
        {
            get
            {
                // The same value is returned on every call. It identifies this task among saved
                // task sets, so a new value would make saved sets treat it as a different task.
                return new Guid("{12E2A9B1-6ADD-4be2-B1AC-D1215CDE7E50}");
            }
        }
    }
}
