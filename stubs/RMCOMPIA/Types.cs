// Stand-in for the resource manager's RM COM interop library (monitor subsystem, analysis, alerts
// handler), which commands farm servers and is not to be had here. The samples that servers
// report (RmFarm.Record) are kept in memory and served to subscriptions and track graphs.
using System;
using System.Collections.Generic;

namespace RMCOMPIA
{
    public struct ACMetricValue { public double value; public int imaresult; }
    public struct GraphDataPoint { public long x; public double y; }

    public static class RmFarm
    {
        /// <summary>HRESULT_FROM_WIN32(ERROR_NOT_FOUND): no sample for that metric.</summary>
        public const int NotFound = unchecked((int)0x80070490);
        internal static readonly object Lock = new object();
        /// <summary>Samples per host, keyed "object\counter\instance", oldest first.</summary>
        internal static readonly Dictionary<uint, Dictionary<string, List<GraphDataPoint>>> Samples = new Dictionary<uint, Dictionary<string, List<GraphDataPoint>>>();
        internal static readonly Dictionary<ulong, KeyValuePair<uint, string[]>> Subscriptions = new Dictionary<ulong, KeyValuePair<uint, string[]>>();
        internal static readonly Dictionary<uint, string> Graphs = new Dictionary<uint, string>();
        public static readonly List<string> SmsGateways = new List<string>();
        public static ulong PrimaryFmsServerUid, BackupFmsServerUid;
        internal static ulong NextId;

        internal static string Key(string obj, string counter, string instance) { return obj + "\\" + counter + "\\" + (instance ?? ""); }

        /// <summary>Records a sample a server reports for one of its performance counters.</summary>
        public static void Record(uint hostId, string obj, string counter, string instance, double value)
        {
            lock (Lock)
            {
                Dictionary<string, List<GraphDataPoint>> host;
                if (!Samples.TryGetValue(hostId, out host)) Samples[hostId] = host = new Dictionary<string, List<GraphDataPoint>>();
                List<GraphDataPoint> points;
                string key = Key(obj, counter, instance);
                if (!host.TryGetValue(key, out points)) host[key] = points = new List<GraphDataPoint>();
                points.Add(new GraphDataPoint { x = DateTime.UtcNow.Ticks, y = value });
            }
        }

        internal static List<GraphDataPoint> Points(uint hostId, string key)
        {
            Dictionary<string, List<GraphDataPoint>> host;
            List<GraphDataPoint> points;
            if (Samples.TryGetValue(hostId, out host) && host.TryGetValue(key, out points)) return points;
            return null;
        }

        internal static List<string[]> Keys(uint hostId)
        {
            List<string[]> list = new List<string[]>();
            Dictionary<string, List<GraphDataPoint>> host;
            if (Samples.TryGetValue(hostId, out host))
                foreach (string key in host.Keys) list.Add(key.Split('\\'));
            return list;
        }

        internal static string[] Distinct(IEnumerable<string> values)
        {
            List<string> list = new List<string>();
            foreach (string v in values) if (!list.Contains(v)) list.Add(v);
            return list.ToArray();
        }
    }

    public interface IRMAnalysisComSal1Interop
    {
        void GetTrackGraphData_v2(uint hostId, string obj, string counter, string instance, out double red, out double yellow, out GraphDataPoint[] values);
    }
    public interface IMonitorSubsystemSAL7Interop
    {
        void EnumerateFMSServers(out ulong primary, out ulong backup);
        void ACMetricsRequestSubscribe(ulong[] serverUids, string[] objects, string[] counters, string[] instances, uint refreshMinutes,
            ref ulong[] invalidUids, ref ulong subscriptionId, ref uint hostId);
        void ACMetricsRequestUnsubscribe(uint hostId, ulong subscriptionId);
        void ACMetricsGetMetricValues(uint hostId, ulong subscriptionId, ref ACMetricValue[] values);
        void StartServerTrackGraph_v2(uint hostId, string obj, string counter, string instance, ref uint graphId);
        void StopServerTrackGraph_v2(uint hostId, uint graphId);
        void EnumeratePerfmonObjects(uint hostId, out string[] objects);
        void EnumeratePerfmonCounters(uint hostId, string obj, out string[] counters);
        void EnumeratePerfmonInstances(uint hostId, string obj, out bool hasInstances, out string[] instances);
    }
    public interface IAlertsHandlerSAL2Interop
    {
        void EnumSMSGateways(out string[] names);
    }

    public class CRMAnalysisComSal1InteropClass : IRMAnalysisComSal1Interop
    {
        /// <summary>The recorded samples of the metric; no thresholds are set on a bare metric.</summary>
        public void GetTrackGraphData_v2(uint hostId, string obj, string counter, string instance, out double red, out double yellow, out GraphDataPoint[] values)
        {
            lock (RmFarm.Lock)
            {
                List<GraphDataPoint> points = RmFarm.Points(hostId, RmFarm.Key(obj, counter, instance));
                values = points == null ? new GraphDataPoint[0] : points.ToArray();
                red = 0; yellow = 0;
            }
        }
    }

    public class CMonitorSubsystemSAL7InteropClass : IMonitorSubsystemSAL7Interop
    {
        public void EnumerateFMSServers(out ulong primary, out ulong backup) { primary = RmFarm.PrimaryFmsServerUid; backup = RmFarm.BackupFmsServerUid; }

        /// <summary>
        /// Subscribes to the metrics on the servers; the values come back per server, per metric,
        /// in request order.
        /// </summary>
        public void ACMetricsRequestSubscribe(ulong[] serverUids, string[] objects, string[] counters, string[] instances, uint refreshMinutes,
            ref ulong[] invalidUids, ref ulong subscriptionId, ref uint hostId)
        {
            lock (RmFarm.Lock)
            {
                List<string> keys = new List<string>();
                foreach (ulong uid in serverUids)
                    for (int m = 0; m < objects.Length; m++)
                        keys.Add((uint)(uid >> 32) + "|" + RmFarm.Key(objects[m], counters[m], instances[m]));
                subscriptionId = ++RmFarm.NextId;
                hostId = serverUids.Length > 0 ? (uint)(serverUids[0] >> 32) : 0;
                RmFarm.Subscriptions[subscriptionId] = new KeyValuePair<uint, string[]>(hostId, keys.ToArray());
                invalidUids = new ulong[0];
            }
        }

        public void ACMetricsRequestUnsubscribe(uint hostId, ulong subscriptionId) { lock (RmFarm.Lock) RmFarm.Subscriptions.Remove(subscriptionId); }

        public void ACMetricsGetMetricValues(uint hostId, ulong subscriptionId, ref ACMetricValue[] values)
        {
            lock (RmFarm.Lock)
            {
                KeyValuePair<uint, string[]> sub;
                if (!RmFarm.Subscriptions.TryGetValue(subscriptionId, out sub))
                    throw new System.Runtime.InteropServices.COMException("No such subscription", RmFarm.NotFound);
                values = new ACMetricValue[sub.Value.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    string[] parts = sub.Value[i].Split(new char[] { '|' }, 2);
                    List<GraphDataPoint> points = RmFarm.Points(uint.Parse(parts[0]), parts[1]);
                    values[i] = points == null || points.Count == 0
                        ? new ACMetricValue { imaresult = RmFarm.NotFound }
                        : new ACMetricValue { value = points[points.Count - 1].y };
                }
            }
        }

        public void StartServerTrackGraph_v2(uint hostId, string obj, string counter, string instance, ref uint graphId)
        {
            lock (RmFarm.Lock)
            {
                graphId = (uint)++RmFarm.NextId;
                RmFarm.Graphs[graphId] = RmFarm.Key(obj, counter, instance);
            }
        }

        public void StopServerTrackGraph_v2(uint hostId, uint graphId) { lock (RmFarm.Lock) RmFarm.Graphs.Remove(graphId); }

        public void EnumeratePerfmonObjects(uint hostId, out string[] objects)
        {
            lock (RmFarm.Lock) objects = RmFarm.Distinct(RmFarm.Keys(hostId).ConvertAll(k => k[0]));
        }

        public void EnumeratePerfmonCounters(uint hostId, string obj, out string[] counters)
        {
            lock (RmFarm.Lock) counters = RmFarm.Distinct(RmFarm.Keys(hostId).FindAll(k => k[0] == obj).ConvertAll(k => k[1]));
        }

        public void EnumeratePerfmonInstances(uint hostId, string obj, out bool hasInstances, out string[] instances)
        {
            lock (RmFarm.Lock)
            {
                instances = RmFarm.Distinct(RmFarm.Keys(hostId).FindAll(k => k[0] == obj && k[2].Length > 0).ConvertAll(k => k[2]));
                hasInstances = instances.Length > 0;
            }
        }
    }

    public class CAlertsHandlerSAL2InteropClass : IAlertsHandlerSAL2Interop
    {
        public void EnumSMSGateways(out string[] names) { lock (RmFarm.Lock) names = RmFarm.SmsGateways.ToArray(); }
    }
}
