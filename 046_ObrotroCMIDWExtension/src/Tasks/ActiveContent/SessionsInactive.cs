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
    /// Graphs inactive sessions on a single server
    /// 
    /// </summary>
    public class SessionsInactive : BaseTask
    {
        /// <summary>
        /// Built on the first read of ActiveContentSettings and kept until the setter replaces it.
        /// </summary>
        private ActiveContentSettings m_ActiveContentSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        public SessionsInactive()
            : base("$InactiveSessionsMenuName",
                "$InactiveSessionionsMenuDescription")
        {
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
                    // There is only one counter, so it takes the single-bar colour rather than the
                    // left/right colours of the two-counter tasks.
                    MetricCounter inactiveSessionsCounter = 
                        new MetricCounter("Terminal Services", "Inactive Sessions");
                    ActiveContentBarSettings lhsBarSettings = new ActiveContentBarSettings(
                        inactiveSessionsCounter, 
                        DefaultSingleBarColor,
                        MetricScale.Default,
                        LocalisedString.Load("$InactiveSessionsLegendName"),
                        LocalisedString.Load("$InactiveSessionsLegendToolTip"),
                        60,
                        MetricValueFormat.FormatType.Integer
                        );

                    m_ActiveContentSettings = new ActiveContentSettings(lhsBarSettings);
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
        /// Priority of the task on the action menu.
        /// The higher the number, the more likely the task will appear at the
        /// top of the action menu.
        /// </summary>
        public override int TaskPriority
        {
            get
            {
                // Single-counter priority. The two-counter tasks return
                // DualActiveContentTaskPriority.
                return SingleActiveContentTaskPriority;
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
                return new Guid("{819B2548-8244-4d59-BB2B-BFB5C9BF3855}");
            }
        }    
    }
}
