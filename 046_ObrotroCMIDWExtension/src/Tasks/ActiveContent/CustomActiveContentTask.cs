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
    namespace Custom
    {
        /// <summary>
        /// Implements an activate content task that lets you configure
        /// with 1 server counter (LHS pane) and an (optional) 2nd server
        /// counter (RHS pane)
        /// </summary>
        [Serializable]
        public class CustomActiveContentTask : BaseTask, ICustomActiveContentTask
        {
            /// <summary>
            /// Subtracted in TaskPriority. NewCustomTask passes the number of custom tasks that
            /// existed before this one was added.
            /// </summary>
            private int            priorityOffset;

            private CustomMetricTaskInfo m_metricTaskInfo;
            /// <summary>
            /// Static, so it is loaded once and shared by every custom task, which puts them all
            /// under one menu header. Static fields are not part of the serialized state.
            /// </summary>
            private static readonly string menuLocationLocalisedName =
                LocalisedString.Load("$CustomActiveContentMenuLocation");
            private ActiveContentSettings m_ActiveContentSettings;

            /// <summary>
            /// Constructor
            /// </summary>
            public CustomActiveContentTask(CustomMetricTaskInfo taskInfo, int priority)
            {                
                m_metricTaskInfo = taskInfo;
                priorityOffset = priority;

                // taskInfo must not be null. Its TaskName becomes the menu name directly, without
                // a resource key.
                SetLocalisedMenuName(taskInfo.TaskName);
                SetLocaslisedMenuDescription(string.Empty);
            }

            /// <summary>
            /// Gets/sets the details of the custom task
            /// </summary>
            public CustomMetricTaskInfo CustomTaskInfo
            {
                get
                {
                    return m_metricTaskInfo;
                }
            
                set
                {
                    m_metricTaskInfo = value;

                    // Keeps the menu name in step with the new info. value must not be null.
                    SetLocalisedMenuName(value.TaskName);
                }
            }

            /// <summary>
            /// Priority of the task on the action menu.
            /// The higher the number, the more likely the task will appear at the
            /// top of the action menu.
            /// </summary>
            public override int  TaskPriority
            {
                get
                {
                    // Worked example: offset 0 gives 5500 - 0 - 3 = 5497 and offset 2 gives 5495.
                    // Later-created tasks therefore sort lower, and all of them stay below
                    // CustomMetrics.
                    return TopLevelTaskPriority.CustomMetrics - priorityOffset - 3;
                }
            }

            /// <summary>
            /// Active content settings into which the tasks will be interrogated.
            /// </summary>
            public override object ActiveContentSettings
            {
                get
                {
                    // Rebuilt from the current task info on every read, so a change made through
                    // CustomTaskInfo shows on the next read. LeftHandCounter must not be null,
                    // because its ToString text is used as the tooltip.
                    ActiveContentBarSettings lhsBarSettings = 
                        new ActiveContentBarSettings(
                            m_metricTaskInfo.LeftHandCounter, 
                            DefaultLhsBarColor, 
                            MetricScale.Default, 
                            m_metricTaskInfo.LeftDisplayName, 
                            m_metricTaskInfo.LeftHandCounter.ToString(), 
                            60, MetricValueFormat.FormatType.Numeric);

                    // A missing right-hand counter means a single-bar chart. The left bar then
                    // takes the single-bar colour, as the fixed single-counter tasks do.
                    if (m_metricTaskInfo.RightHandCounter == null)
                    {
                        lhsBarSettings.BarColor = DefaultSingleBarColor;
                        m_ActiveContentSettings = new ActiveContentSettings(lhsBarSettings);
                    }
                    else
                    {
                        ActiveContentBarSettings rhsBarSettings = 
                            new ActiveContentBarSettings(
                                m_metricTaskInfo.RightHandCounter, 
                                DefaultRhsBarColor, 
                                MetricScale.Default, 
                                m_metricTaskInfo.RightDisplayName, 
                                m_metricTaskInfo.RightHandCounter.ToString(),
                                60, MetricValueFormat.FormatType.Numeric);

                        m_ActiveContentSettings = new ActiveContentSettings(lhsBarSettings, rhsBarSettings);
                    }

                    return Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(m_ActiveContentSettings);
                }
            
                set
                {
                    m_ActiveContentSettings = Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(value);
                }
            }
            
            /// <summary>
            /// Gets the localized name of the menu location for the task.
            /// This is the name of a category ("location") of tasks for the inner information window within this DWPlugin.
            /// This name will be rendered at the header for this category, under which the task that this interface belongs to
            /// will render itself.
            /// In previous sdks, this was the first "token" in the task name itself.
            /// </summary>
            public override string MenuLocationLocalisedName
            {
                get
                {
                    return menuLocationLocalisedName;
                }
            }
        }
    }
}
