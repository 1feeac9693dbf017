using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.Xml.Serialization;

using SMACOMPIA;

namespace Obrotro.CpsSdk.Monitoring
{
    /// <summary>
    /// Wrapper for Threshold structure
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public struct ThresholdWrapper
    {
        /// <summary>
        /// The limit of the threshold
        /// </summary>
        [XmlAttribute("Limit")]
        public double limit;
        /// <summary>
        /// The timespan as a DateTime
        /// </summary>
        [XmlAttribute("Time")]
        public DateTime timeDateTime;

        /// <summary>
        /// The timespan for the threshold
        /// </summary>
        [XmlIgnore]
        public TimeSpan time
        {
            get
            {
                // The delay is stored as a DateTime so XmlSerializer can write it as an attribute.
                // Its ticks are the TimeSpan's ticks, so 90 seconds is kept as 1:30 past midnight
                // on DateTime.MinValue.
                return new TimeSpan(timeDateTime.Ticks);
            }
        }

        /// <summary>
        /// Constructs a new ThresholdWrapper.
        /// </summary>
        public ThresholdWrapper(double limit, TimeSpan time)
        {
            this.limit = limit;
            // A negative TimeSpan makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            this.timeDateTime = new DateTime(time.Ticks);
        }

        /// <summary>
        /// Constructs a new ThresholdWrapper from a Threshold struct
        /// </summary>
        public ThresholdWrapper(SMACOMPIA.Threshold threshold)
        {
            this.limit = threshold.limit;
            // The delay is read as a tick count. Values beyond DateTime.MaxValue ticks make the
            // constructor throw.
            this.timeDateTime = new DateTime((long)threshold.delay);
        }

        /// <summary>
        /// Converts from the wrapper to the Threshold structure
        /// </summary>
        public SMACOMPIA.Threshold ConstructThresholdStruct()
        {
            SMACOMPIA.Threshold thresh;

            // Converts back through the same tick count, so a value read from a Threshold comes
            // back unchanged.
            thresh.delay = (ulong)this.time.Ticks;
            thresh.limit = this.limit;

            return thresh;
        }
    }
}
