using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes.Server.Metric;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Tasks.ActiveContent;
using Obrotro.CMI.DWExtension.Types;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent
{
    /// <summary>
    /// Graphs active sessions on a single server
    /// 
    /// </summary>
    public class SessionsActive : BaseTask
    {
        /// <summary>
        /// Built on the first read of ActiveContentSettings and kept until the setter replaces it.
        /// </summary>
        private ActiveContentSettings m_ActiveContentSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        public SessionsActive()
            : base("$ActiveSessionsMenuName", "$ActiveSessionsMenuDescription")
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
                    // There is only one counter, so the single-bar colour is used instead of the
                    // left/right pair used by the two-counter tasks.
                    MetricCounter activeSessionsCounter = new MetricCounter("Terminal Services", "Active Sessions");
                    ActiveContentBarSettings lhsBarSettings = new ActiveContentBarSettings(
                        activeSessionsCounter,
                        DefaultSingleBarColor, 
                        MetricScale.Default, 
                        LocalisedString.Load("$ActiveSessionsLegendName"),
                        LocalisedString.Load("$ActiveSessionsLegendToolTip"),
                        60, MetricValueFormat.FormatType.Integer);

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
                return new Guid("{7A1427FC-D239-4536-9F78-5DD5B51D4819}");
            }
        }    
    }
}
