/*
 * Represents the alarm state of one metric counter, translated from a raw state number, with a
 * localized name, a small status icon and a sort order. Sorting by enum number puts Red first and
 * Green last. CompareTo falls back to the counter to order alarms that share a state.
 */
using System;
using System.Drawing;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Types
{
    sealed class MetricAlarm : IComparable
    {
        // Changed colours as Yellow > RED for alarm sorting
        public enum AlarmState
        {
            // Think low values as "it's bad" and high values as "everything's ok"
            Green = (5),
            /// <summary>
            /// Ascending by number the order is Red, Yellow, NotMonitoring, Snoozed, NotConfigured,
            /// Green, which is the order CompareTo produces.
            /// </summary>
            Yellow = (1),
            Red = (0),
            NotConfigured = (4),
            NotMonitoring = (2),
            Snoozed = (3)
        }

        MetricCounter m_MetricCounter;
        /// <summary>
        /// Only a starting value; the constructor always overwrites it or throws.
        /// </summary>
        AlarmState m_AlarmState = AlarmState.NotConfigured;

        public MetricAlarm(UInt32 rmStateValue, MetricCounter metric)
        {
            // Raw values 0 to 5 map to Green, Yellow, Red, NotConfigured, NotMonitoring and
            // Snoozed in that order, which differs from the enum numbers: raw 2 becomes Red with
            // enum value 0. Any other value throws ArgumentException.
            switch (rmStateValue)
            {
                case 0:
                    m_AlarmState = AlarmState.Green;
                    break;
                case 1:
                    m_AlarmState = AlarmState.Yellow;
                    break;
                case 2:
                    m_AlarmState = AlarmState.Red;
                    break;
                case 3:
                    m_AlarmState = AlarmState.NotConfigured;
                    break;
                case 4:
                    m_AlarmState = AlarmState.NotMonitoring;
                    break;
                case 5:
                    m_AlarmState = AlarmState.Snoozed;
                    break;
                default:
                    throw new ArgumentException();

            }
            m_MetricCounter = metric;
        }

        public AlarmState State
        {
            get
            {
                return m_AlarmState;
            }
            // Setting the state afterwards changes the name, icon and sort position read later.
            set
            {
                m_AlarmState = value;
            }
        }


        public String LocalisedAlarmName
        {
            get
            {
                switch (m_AlarmState)
                {
                    case AlarmState.Green:
                        return LocalisedString.Load("$AlarmGreen");
                    case AlarmState.Yellow:
                        return LocalisedString.Load("$AlarmYellow");
                    case AlarmState.Red:
                        return LocalisedString.Load("$AlarmRed");
                    case AlarmState.NotConfigured:
                        return LocalisedString.Load("$AlarmNotConfigured");
                    case AlarmState.NotMonitoring:
                        return LocalisedString.Load("$AlarmNotMonitoring");
                    // Snoozed falls through to the default branch, as does any value cast into the
                    // enum that has no name.
                    default:
                        return LocalisedString.Load("$AlarmSnoozed");
                }
            }
        }

        public Image GetSmallImage(bool lowColorRes)
        {
            // Return corresponding Icon
            switch (m_AlarmState)
            {
                case AlarmState.Green:
                    return DWIconLibrary.GetSmallImage(DWIconLibrary.IconId.GREEN_STATE, lowColorRes);
                case AlarmState.Yellow:
                    return DWIconLibrary.GetSmallImage(DWIconLibrary.IconId.YELLOW_STATE, lowColorRes);
                case AlarmState.Red:
                    return DWIconLibrary.GetSmallImage(DWIconLibrary.IconId.RED_STATE, lowColorRes);
                case AlarmState.NotConfigured:
                    return DWIconLibrary.GetSmallImage(DWIconLibrary.IconId.NOTCONFUGURED_STATE, lowColorRes);
                case AlarmState.NotMonitoring:
                    return DWIconLibrary.GetSmallImage(DWIconLibrary.IconId.NOTMONITORING_STATE, lowColorRes);
                default:
                    return DWIconLibrary.GetSmallImage(DWIconLibrary.IconId.SNOOZED_STATE, lowColorRes);
            }
        }

        public override string ToString()
        {
            return LocalisedAlarmName;
        }

        #region IComparable Members

        /// <summary>
        /// Null sorts before every alarm. States are compared by enum number first, for example Red
        /// (0) before Yellow (1), and alarms with the same state are ordered by their counters. A
        /// non-MetricAlarm argument throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            MetricAlarm comparer = obj as MetricAlarm;
            if (comparer != null)
            {
                int result;
                result = ((int)State).CompareTo((int)(comparer.State));
                if (result != 0)
                {
                    return result;
                }

                return m_MetricCounter.CompareTo(comparer.m_MetricCounter);
            }

            throw new ArgumentException();
        }

        #endregion
    }
}
