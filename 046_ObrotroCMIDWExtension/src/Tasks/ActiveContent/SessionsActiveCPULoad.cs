using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes.Server.Metric;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;


namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent
{
    /// <summary>
    /// Graphs active sessions and CPU load on a single server
    /// 
    /// </summary>
    public class SessionsActiveCPULoad : BaseTask
    {
        /// <summary>
        /// Built on the first read of ActiveContentSettings and kept until the setter replaces it.
        /// </summary>
        private ActiveContentSettings m_ActiveContentSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        public SessionsActiveCPULoad()
            : base("$ActiveSessionsCPULoadMenuName", "$ActiveSessionsCPULoadMenuDescription")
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
                // Uses the dual priority because this task charts two counters.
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
                    // Left bar: a session count, so it uses the Integer format. The right bar is a
                    // percentage.
                    MetricCounter activeSessionsCounter = new MetricCounter("Terminal Services", "Active Sessions");
                    ActiveContentBarSettings lhsBarSettings = new ActiveContentBarSettings(
                        activeSessionsCounter,
                        DefaultLhsBarColor, 
                        MetricScale.Default, 
                        LocalisedString.Load("$ActiveSessionsLegendName"),
                        LocalisedString.Load("$ActiveSessionsLegendToolTip"),
                        60, MetricValueFormat.FormatType.Integer);
                    

                    // "_Total" covers all processors, so the bar shows load for the whole server
                    // rather than one processor.
                    MetricCounter cpuLoadCounter = 
                        new MetricCounter("Processor", "% Processor Time", "_Total");
                    ActiveContentBarSettings rhsBarSettings = new ActiveContentBarSettings(
                        cpuLoadCounter, 
                        DefaultRhsBarColor, 
                        MetricScale.Default, 
                        LocalisedString.Load("$CPULoadLegendName"),
                        LocalisedString.Load("$CPULoadLegendToolTip"),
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
                // The same value is returned on every call. It identifies this task in saved task
                // sets, so changing it makes saved sets see a different task.
                return new Guid("{06195BC3-CEC8-46c0-B97F-A87126CC3B2F}");
            }
        }    
    }
}
