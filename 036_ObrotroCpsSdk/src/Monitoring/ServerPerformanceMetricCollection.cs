using System;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Base;

// com direct implementation
using SMACOMPIA;

using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.Monitoring
{
    /// <summary>
    /// A growable list of metrics, unlike the fixed-size day and hour collections.
    /// </summary>
    [Serializable]
    [ComVisible( false )]
    public class ServerPerformanceMetricCollection : PropertyObjectCollection<ServerPerformanceMetric>
    {
        private ServerPerformanceMetricCollection() { }

        internal static ServerPerformanceMetricCollection Create() {
            ServerPerformanceMetricCollection col = new ServerPerformanceMetricCollection();

            // Not fixed-size, so metrics can be added and removed.
            col.SetFixedSize( false );

            return col;
        }

        internal ServerPerformanceMetric AddNew() {
            return base.InternalAddNew();
        }

        /// <summary>
        /// Rebuilds the list from new metrics rather than sharing the source objects. A null source
        /// throws before the current items are cleared.
        /// </summary>
        protected override void InternalCopyFrom( PropertyObjectCollection<ServerPerformanceMetric> sourceCollection ) {
            if( sourceCollection == null )
                throw new ArgumentNullException();

            ClearItems();

            ServerPerformanceMetric metric;
            foreach( ServerPerformanceMetric src in sourceCollection ) {
                // Identity is passed through the constructor because those properties have no
                // setters. Each metric is inserted before CopyFrom copies its other state.
                metric = new ServerPerformanceMetric( src.Object, src.Counter, src.Instance, src.AllInstances );
                InsertItem( Count, metric );
                metric.CopyFrom( src );
            }
        }

        /// <summary>
        /// Add a new ServerPerformanceMetric object to the collection based on its object, counter, and instance properties.
        /// </summary>
        /// <param name="obj">The object to add.</param>
        /// <param name="counter">The counter to add.</param>
        /// <param name="instance">The instance to add.</param>
        /// <param name="allInstances">Whether or not this metric composes all instances.</param>
        public ServerPerformanceMetric AddNew( string obj, string counter, string instance, bool allInstances )
        {
            // No duplicate check is made, so the same object, counter and instance can be added
            // more than once.
            ServerPerformanceMetric newMetric = new ServerPerformanceMetric( obj, counter, instance, allInstances );
            Add( newMetric );
            return newMetric;
        }

        /// <summary>
        /// Empties the metric collection.
        /// </summary>
        public void Clear() {
            ClearItems();
        }

		/// <summary>
		/// Remove ServerPerformanceMetric from collection by ServerPerformanceMetric
		/// </summary>
		/// <param name="metric">The new ServerPerformanceMetric to remove</param>
		/// <returns>true iff removed.</returns>
        public bool Remove( ServerPerformanceMetric metric ) {
            return InternalRemove( metric );
        }

        /// <summary>
        /// Remove ServerPerformanceMetric from collection by index.
        /// </summary>
        /// <param name="index">The index of item to remove.</param>
        public virtual void RemoveAt( int index ) {
            RemoveItem( index );
        }
    }
}
