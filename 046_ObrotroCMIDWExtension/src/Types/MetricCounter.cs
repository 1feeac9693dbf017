/*
 * Identifies a metric by object, counter and optional instance name. The setters require a
 * non-empty object and counter name and turn a null instance into an empty string. ToString,
 * hashing, equality and ordering then use the three strings without null checks.
 */
using System;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Types
{
    [Serializable()]
    public class MetricCounter : IComparable, ICloneable
    {
        private string m_Object;
        private string m_Counter;
        private string m_Instance;
        
        private MetricCounter()
        {
        }

        /// <summary>
        /// Runs through the setters, so an empty or null object or counter name throws
        /// ArgumentException.
        /// </summary>
        public MetricCounter(string objectName, string counterName, string instanceName)
        {
            Object = objectName;
            Counter = counterName;
            Instance = instanceName;
        }
        /// <summary>
        /// A counter without an instance; Instance becomes an empty string.
        /// </summary>
        public MetricCounter(string objectName, string counterName) : this(objectName, counterName, null)
        {
        }
      

        public string Object
        {
            get
            {
                return m_Object;
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    throw new ArgumentException();
                }
                m_Object = value;
            }
        }

        public string Counter
        {
            get
            {
                return m_Counter;
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    throw new ArgumentException();
                }
                m_Counter = value;
            }
        }

        public string Instance
        {
            get
            {
                return m_Instance;
            }
            set
            {
                // Instances can be an empty string
                if(value == null)
                {
                    m_Instance = "";
                }
                else
                {
                    m_Instance = value;
                }
            }
        }

        #region Overridden Method(s) to support comparison over methods
        
        public override string ToString()
        {
            // An empty instance selects the two-value localized template; otherwise all three
            // values are formatted.
            if (Instance.Length > 0)
            {
                return LocalisedString.Load("$MetricCounterThree", Object, Counter, Instance);
            }
            return LocalisedString.Load("$MetricCounterTwo", Object, Counter);
        }

        public override int GetHashCode()
        {
            // Built from the same three fields that Equals compares, so equal counters get equal
            // hash codes.
            string hash = string.Format("{0}:{1}:{2}", m_Object, m_Counter, m_Instance);

            return hash.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            MetricCounter rhs = obj as MetricCounter;
            if (rhs == null)
            {
                return false;
            }

            // Compares the three strings with ==, which is ordinal and case-sensitive; a null or
            // non-MetricCounter argument returns false.
            return Object == rhs.Object && 
                Counter == rhs.Counter && 
                Instance == rhs.Instance;
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Null sorts first; otherwise this orders by object, then counter, then instance, each
        /// with string.CompareTo. A non-MetricCounter argument throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            MetricCounter comparingObject = obj as MetricCounter;
            if (comparingObject != null)
            {
                int result;
                result = Object.CompareTo(comparingObject.Object);
                if (result != 0)
                {
                    return result;
                }

                result = Counter.CompareTo(comparingObject.Counter);
                if (result != 0)
                {
                    return result;
                }

                return Instance.CompareTo(comparingObject.Instance);
            }
            throw new ArgumentException();
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Passing the fields through the public constructor applies the setter checks again.
            return new MetricCounter(m_Object, m_Counter, m_Instance);
        }
        #endregion
    }
}
