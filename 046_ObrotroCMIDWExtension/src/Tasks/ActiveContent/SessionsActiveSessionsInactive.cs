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
    /// Graphs active and inactive sessions on a single server
    /// 
    /// </summary>
    public class SessionsActiveSessionsInactive : BaseTask
    {
        /// <summary>
        /// Built on the first read of ActiveContentSettings and kept until the setter replaces it.
        /// </summary>
        private ActiveContentSettings m_ActiveContentSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        public SessionsActiveSessionsInactive()
            : base("$ActiveSessionsInactiveSessionsMenuName",
                "$ActiveSessionsInactiveSessionsMenuDescription")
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
                    // Both counters come from the same category and are counts. Both bars
                    // therefore share the default scale and the Integer format, and differ only in
                    // colour and legend.
                    MetricCounter activeSessionsCounter = new MetricCounter("Terminal Services", "Active Sessions");
                    ActiveContentBarSettings lhsBarSettings = new ActiveContentBarSettings(
                        activeSessionsCounter,
                        DefaultLhsBarColor, 
                        MetricScale.Default, 
                        LocalisedString.Load("$ActiveSessionsLegendName"),
                        LocalisedString.Load("$ActiveSessionsLegendToolTip"),
                        60, MetricValueFormat.FormatType.Integer);

                    MetricCounter inactiveSessionsCounter = 
                        new MetricCounter("Terminal Services", "Inactive Sessions");
                    ActiveContentBarSettings rhsBarSettings = new ActiveContentBarSettings(
                        inactiveSessionsCounter, 
                        DefaultRhsBarColor,
                        MetricScale.Default,
                        LocalisedString.Load("$InactiveSessionsLegendName"),
                        LocalisedString.Load("$InactiveSessionsLegendToolTip"),
                        60, MetricValueFormat.FormatType.Integer);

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
                return new Guid("{72507F99-3757-4825-8BAE-BCB27556F759}");
            }
        }    
    }
}
