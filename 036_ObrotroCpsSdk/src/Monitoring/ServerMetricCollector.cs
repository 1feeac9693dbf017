using System;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using System.Security;
using System.Security.Principal;
using SMACOMPIA;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Connections;

using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Monitoring
{
    /// <summary>
    /// A collection of ServerMetricCollectorUpdate, inherits from Collection
    /// </summary>
    [ComVisible(false)]
    public class ServerMetricCollectorUpdateCollection
        : Collection<ServerMetricCollectorUpdate>
    {
        /// <summary>
        /// Constructs a new ServerMetricCollectorUpdateCollection
        /// </summary>
        internal ServerMetricCollectorUpdateCollection() { }
    }

    /// <summary>
    /// A collection of MetricId, inherits from ValueCollection
    /// </summary>
    [ComVisible(false)]
    public class MetricIdCollection : ValueCollection<MetricId>
    {
        /// <summary>
        /// Constructs a new MetricIdCollection
        /// </summary>
        public MetricIdCollection() : base() { }

        /// <summary>
        /// Constructs a metric id object, adds it to the collection, and returns it.
        /// </summary>
        /// <returns>created MetricId object</returns>
        public virtual MetricId AddNew(string obj, string counter, string instance)
        {
            // The id is added before it is returned, so the caller gets back the instance already
            // held in the collection.
            MetricId newObject = new MetricId(obj, counter, instance);
            Add(newObject);
            return newObject;
        }

        /// <summary>
        /// Returns an array of object names, in the same order as the other properties.
        /// </summary>
        internal string[] Objects
        {
            get
            {
                // Objects, Counters and Instances all walk the same collection in the same order,
                // so index i in each array belongs to the same MetricId. An empty collection gives
                // three zero-length arrays.
                string[] objNames = new string[Count];

                int index = 0;
                // foreach gives no position, so the index is counted by hand.
                foreach (MetricId id in this)
                {
                    objNames[index] = id.Object;
                    ++index;
                }

                return objNames;
            }
        }

        /// <summary>
        /// Returns an array of counter names, in the same order as the other properties.
        /// </summary>
        internal string[] Counters
        {
            get
            {
                // Built fresh on each read, so changing the returned array does not change the
                // collection.
                string[] counters = new string[Count];

                int index = 0;
                foreach (MetricId id in this)
                {
                    counters[index] = id.Counter;
                    ++index;
                }

                return counters;
            }
        }

        /// <summary>
        /// Returns an array of instance names, in the same order as the other properties.
        /// </summary>
        internal string[] Instances
        {
            get
            {
                // Same order as Objects and Counters, so the three arrays stay parallel.
                string[] instances = new string[Count];

                int index = 0;
                foreach (MetricId id in this)
                {
                    instances[index] = id.Instance;
                    ++index;
                }

                return instances;
            }
        }
    }

    /// <summary>
    /// A collection of MetricValue, inherits from Collection
    /// </summary>
    [ComVisible(false)]
    public class MetricValueCollection : Collection<MetricValue>
    {
        /// <summary>
        /// Constructs a new MetricValueCollection
        /// </summary>
        public MetricValueCollection()
            : base() { }
    }
}
