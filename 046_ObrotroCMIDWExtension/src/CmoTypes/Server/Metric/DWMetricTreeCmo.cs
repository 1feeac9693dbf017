/*
 * Defines one row of a server's metric view, wrapping a MetricCounterState and the server it
 * belongs to, and the type descriptor for such rows. Four detail columns expose alarm status,
 * object, counter and instance, with Status sorted ascending by default. The row is transient, and
 * its name, status and icon all come from the metric. CmoType is a singleton whose only task is
 * MetricGraph, and its serialization resolves back to that singleton through a helper.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Tasks.Server;
using Obrotro.CMI.DWExtension.Localisation; 

namespace Obrotro.CMI.DWExtension.CmoTypes.Server.Metric 
{	
    /// <summary>
    /// No access modifier, so the class is internal to this assembly, while its CmoType is public.
    /// </summary>
    [Serializable]
    class Cmo : CmoBase, ISerializable
    {
        private CmoTypes.Server.Cmo m_Server;
        private MetricCounterState m_Metric;

        /// <summary>
        /// Stores both references as given; each getter below reads the metric, so a null metric
        /// makes them throw.
        /// </summary>
        public Cmo(MetricCounterState metric, CmoTypes.Server.Cmo server) : base(CmoType.Instance)
        {
            m_Metric = metric;
            m_Server = server;
        }

        [CmiDetailColumnAttribute(1 /* Display order*/, 75 /* width */, "StatusColumnName" /* Name res */, DefaultColumnSortOrder.Ascending)]
        public object Status
        {
            get
            {
                // Exposed as object so the column shows the alarm value itself; the icon getters
                // use the same value.
                return m_Metric.MetricAlarm;
            }
        }
        [CmiDetailColumnAttribute(2 /* Display order*/, 150 /* width */, "ObjectColumnName" /* Name res */)]
        public string ObjectName
        {
            get
            {
                return m_Metric.Object;
            }
        }
        [CmiDetailColumnAttribute(3 /* Display order*/, 150 /* width */, "CounterColumnName" /* Name res */)]
        public string CounterName
        {
            get
            {
                return m_Metric.Counter;
            }
        }
        [CmiDetailColumnAttribute(4 /* Display order*/, 150 /* width */, "InstanceColumnName" /* Name res */)]
        public string InstanceName
        {
            get
            {
                return m_Metric.Instance;
            }
        }
        public override string LocalisedDescription
        {
            get
            {
                return LocalisedString.Load("$MetricCmoDescription");
            }
        }
        public override string GlobalObjectIdentifier
        {
            get
            {
                return "";
            }
        }
        public override bool IsTransient
        {
            get
            {
                // Returns true for every row built from a metric.
                return true;
            }
        }
        public override string Name
        {
            get
            {
                // The row's name is whatever MetricCounterState.ToString produces.
                return m_Metric.ToString();
            }
        }
        public override Image LargeIcon
        {
            get
            {
                // Large views reuse the small alarm image.
                return SmallIcon;
            }
        }
        public override Image LargeIcon16Colors
        {
            get
            {
                return SmallIcon;
            }
        }
        public override Image SmallIcon
        {
            get
            {
                // The image follows the metric's current alarm state; false gives the normal image
                // and true the 16-colour one.
                return m_Metric.MetricAlarm.GetSmallImage(false);
            }
        }
        public override Image SmallIcon16Colors
        {
            get
            {
                return m_Metric.MetricAlarm.GetSmallImage(true);
            }
        }

        /// <summary>
        /// Let callers such as the graph task reach the wrapped metric and its server.
        /// </summary>
        public MetricCounterState Metric
        {
            get
            {
                return m_Metric; 
            }
        }
        public CmoTypes.Server.Cmo Server
        {
            get
            {
                return m_Server; 
            }
        }
        #region ISerializable Members

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // nothing to do
        }
        #endregion
    }

    /// <summary>
    /// Metric counter cmo type
    /// </summary>
    [Serializable]
    public class CmoType : ICboType, ISerializable
    {
        private static CmoType c_instance;

        private CollectionOfICmiTask m_allTasks;

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            #region IObjectReference Members

            public Object GetRealObject(StreamingContext ctx)
            {
                // Returns the singleton in place of the deserialized helper, so the type keeps a
                // single instance.
                return CmoType.Instance;
            }
            #endregion
        }

        static CmoType()
        {
            c_instance = new CmoType();
        }
        private CmoType()
        {
            m_allTasks = new CollectionOfICmiTask();
            // MetricGraph is the only task for metric rows, shared through the singleton.
            m_allTasks.Add(MetricGraph.Instance);
        }
        public static CmoType Instance { get { return c_instance; } }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // Only the helper type is written, sending deserialization through GetRealObject.
            info.SetType(typeof(SerialisationHelper)); 
        }

        #region ICboType Members
        public string Name { get { return "DWLBC";} }
        /// <summary>
        /// Loaded from resources on each read rather than cached.
        /// </summary>
        public string LocalisedName { get { return LocalisedString.Load("$MetricCmoTypeName"); } }
        public bool IsCollection { get { return false; } }
        public CollectionOfICmiTask Tasks{ get {return m_allTasks; } }
        public Type Type{ get {return typeof(Cmo); } }
        #endregion
    }
}
