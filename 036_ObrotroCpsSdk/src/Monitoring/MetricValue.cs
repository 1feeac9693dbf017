/*
 * One metric sample: a timestamp held as UTC, a double value, a read result code set only through
 * the internal constructor, and an internally settable graph ID, both defaulting to 0.
 */
namespace Obrotro.CpsSdk.Monitoring
{
    using System;

    public class MetricValue
    {
        private DateTime m_UtcTime = DateTime.MinValue;
        private Double m_Value;
        private Int32 m_serverSpecificGraphID;

        private int m_readResult;

        public MetricValue(DateTime utcTime, Double value)
        {
            m_UtcTime = utcTime;
            m_Value = value;
        }

        internal MetricValue(DateTime utcTime, Double value, int result)
        {
            m_UtcTime = utcTime;
            m_Value = value;
            m_readResult = result;
        }

        internal void SetUtcOffset(TimeSpan UtcOffset)
        {
            // Subtracts rather than sets, so every call shifts again: 10:00 with an offset of two
            // hours becomes 08:00.
            m_UtcTime -= UtcOffset;
        }

        public DateTime UtcTime
        {
            get { return m_UtcTime; }
        }

        public DateTime LocalTime
        {
            // Converted on each read from the stored UTC time.
            get { return m_UtcTime.ToLocalTime(); }
        }

        public Double Value
        {
            get { return m_Value; }
        }

        public int ReadResult
        {
            get { return m_readResult; }
        }

        internal Int32 ServerSpecificGraphID
        {
            get { return m_serverSpecificGraphID; }
            set { m_serverSpecificGraphID = value; }
        }
    }
}
