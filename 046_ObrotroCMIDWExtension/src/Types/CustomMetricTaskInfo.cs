/*
 * Describes a custom metric task by name and one or two metric counters with their display names.
 * NoNameCompareTo checks whether two tasks watch the same counters regardless of name and slot
 * order. Equals compares the name and the counters slot by slot. Clone builds new counter objects,
 * so the copy's counters are separate from the original's.
 */
using System;


namespace Obrotro.CMI.DWExtension.Types
{
    [Serializable()]
    public class CustomMetricTaskInfo : ICloneable
    {
        private string taskName;
        private MetricCounter leftHandCounter;
        private MetricCounter rightHandCounter;
        private string leftMetricDisplayName;
        private string rightMetricDisplayName;

        /// <summary>
        /// A null right counter marks a task with a single metric; the other methods treat that
        /// case separately.
        /// </summary>
        public CustomMetricTaskInfo(string name, MetricCounter leftCounter, MetricCounter rightCounter,
            string leftDisplayName, string rightDisplayName)
        {
            taskName = name;
            leftHandCounter = leftCounter;
            rightHandCounter = rightCounter;
            leftMetricDisplayName = leftDisplayName;
            rightMetricDisplayName = rightDisplayName;
         }

        public string TaskName
        {
            get { return taskName; }
        }

        public MetricCounter LeftHandCounter
        {
            get { return leftHandCounter; }
        }

        public MetricCounter RightHandCounter
        {
            get { return rightHandCounter; }
        }

        public string LeftDisplayName
        {
            get { return leftMetricDisplayName; }
        }

        public string RightDisplayName
        {
            get { return rightMetricDisplayName; }
        }

        /// <summary>
        /// Comparison between this CustomMetricTaskInfo instance and the passed instance but excluding the 
        /// taskName property.
        /// </summary>
        /// <remarks>This is useful for determining if any other custom task exists with the same MetricCounters</remarks>
        public int NoNameCompareTo(CustomMetricTaskInfo instance)
        {
            // Returns only 0 or 1, so it answers same or different and cannot be used to order
            // tasks.
            if (instance == null)
            {
                return 1;
            }

            // If exactly one of the two tasks has a right counter, they cannot match, whatever
            // their left counters are.
            if (this.rightHandCounter == null && instance.rightHandCounter != null
                || this.rightHandCounter != null && instance.rightHandCounter == null)
            {
                return 1;
            }

            // If this instance has no right hand counter set
            if (this.rightHandCounter == null)
            {
                // Single-counter tasks match when their left counters are equal under
                // MetricCounter.Equals, which compares object, counter and instance.
                if (this.leftHandCounter.Equals(instance.leftHandCounter))
                {
                    return 0;
                }
                return 1;
            }
            else  // RightCounter != null
            {
                // check cross order -> same counters, different order
                if (this.leftHandCounter.Equals(instance.leftHandCounter)
                    || this.leftHandCounter.Equals(instance.rightHandCounter))
                {
                    // Both counters must be found in the other task in either slot: a task with
                    // counters A and B matches one with B and A.
                    if (this.rightHandCounter.Equals(instance.leftHandCounter)
                        || this.rightHandCounter.Equals(instance.rightHandCounter))
                    {
                        return 0;
                    }
                }
            }

            // Different counters
            return 1;
        }

        #region Overridden Method(s) to support comparison over methods

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CustomMetricTaskInfo rhs = null;
            if (obj == null || (rhs = obj as CustomMetricTaskInfo) == null)
            {
                return false;
            }

            // The task name takes part here, unlike in NoNameCompareTo; display names are not
            // compared at all.
            if (rhs.taskName != taskName)
            {
                return false;
            }

            // counter comparison
            if (leftHandCounter != null && rhs.leftHandCounter != null)
            {
                // Counters are compared slot by slot, so swapped left and right counters make the
                // objects unequal here.
                if (!leftHandCounter.Equals(rhs.leftHandCounter))
                {
                    return false;
                }
            }
            else  // one counter is null
            {
                // both counters are null -> equal
                if (leftHandCounter == null && rhs.leftHandCounter == null)
                {
                    // ok, we assume we have equal objects
                }
                else // one counter is null the other not
                {
                    return false;
                }
            }


            // counter comparison
            if (rightHandCounter != null && rhs.rightHandCounter != null)
            {
                if (!rightHandCounter.Equals(rhs.rightHandCounter))
                {
                    return false;
                }
            }
            else  // one counter is null
            {
                // both counters are null -> equal
                if (rightHandCounter == null && rhs.rightHandCounter == null)
                {
                    // ok, we assume we have equal objects
                }
                else // one counter is null the other not
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// The right counter and right display name may be null and stay null in the copy; the left
        /// counter and left display name are used without a check, so both must be set.
        /// </summary>
        public object Clone()
        {
            return new CustomMetricTaskInfo(taskName, (MetricCounter)leftHandCounter.Clone(),
                rightHandCounter == null ? null : (MetricCounter)rightHandCounter.Clone(),
                (string)leftMetricDisplayName.Clone(),
                rightMetricDisplayName == null ? null : (string)rightMetricDisplayName.Clone());
        }

        #endregion
    }
}
