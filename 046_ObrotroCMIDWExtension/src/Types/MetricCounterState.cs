/*
 * Extends a metric counter with its current alarm and a sequence number; the alarm is built from
 * the raw state and holds this counter, which it uses to order alarms that share a state.
 */
using System;

namespace Obrotro.CMI.DWExtension.Types
{
    class MetricCounterState : MetricCounter
    {
        MetricAlarm m_MetricAlarm;
        ulong m_SequenceNumber;

        public MetricCounterState(string objectName, string counterName, string instanceName, uint rmAlarmState, ulong sequenceNumber)
            : base(objectName, counterName, instanceName)
        {
            // A raw state outside 0 to 5 makes MetricAlarm throw ArgumentException, so no instance
            // is created.
            m_MetricAlarm = new MetricAlarm(rmAlarmState, this);
            m_SequenceNumber = sequenceNumber;
        }


        public MetricAlarm MetricAlarm
        {
            get
            {
                return m_MetricAlarm;
            }
        }

        public ulong SequenceNumber
        {
            get
            {
                return m_SequenceNumber;
            }
        }

        public override String ToString()
        {
            return Localisation.LocalisedString.Load("$MetricCounterState", MetricName, MetricAlarm.LocalisedAlarmName);
        }

        public string MetricName
        {
            get
            {
                // Uses the MetricCounter formatting, because ToString here is overridden to add
                // the alarm name.
                return base.ToString();
            }
        }

        /// <summary>
        /// Equal when object, counter and instance match; the alarm state and sequence number are
        /// ignored.
        /// </summary>
        public bool CounterEquals(MetricCounter rhs)
        {
            return this.CompareTo(rhs) == 0;
        }
    }
}
