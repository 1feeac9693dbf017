// Stand-in for the COM interop library of the farm servers' alert service (SMA: raised alerts, alert events,
// alert/variable/knowledge-base configuration and its change events), which runs on the farm's servers and is
// not to be had here. The two classes keep the service's state in memory: the raised alerts, and every change
// queued as an event for the subscribed readers. The service reports itself running, as a farm server's does.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Obrotro.SMA
{
    public enum AlertEventType { AlertRaised, AlertCleared }
    public enum ConfigEventType { SmaEnableChange, AlertTypeChange, VariableChange, KbConnectionStringChange, KbObdaChange }
    public enum EnabledType { EnabledTypeNo, EnabledTypeYes }

    public struct AlertDetails
    {
        public int AlertId;
        public short Bias;
        public string[] ExtraInfo;
        public string KbId;
        public string OwningObject;
        public string ServerName;
        public short Severity;
        public string Source;
        public long TimeRaised;
        public string TypeId;
    }

    public struct AlertIdentifier { public int AlertId; public string ServerName; }

    public struct AlertEvent { public AlertEventType Type; public AlertDetails Alert; }
    public struct ConfigEvent { public ConfigEventType Type; public object Data; }
    public struct SmaEnableChange { public EnabledType Enabled; }
    public struct AlertTypeChange { public string TypeGuid; public EnabledType Enabled; }
    public struct VariableChange { public string Name; public string Value; }
    public struct KbConnectionStringChange { public string ConnectionString; }

    [Guid("6A1C7D0E-2B44-4C5A-9E51-0D6C2E9B7A11")]
    public interface ISma
    {
        void ResolveAlerts(AlertIdentifier[] alertIds);
    }

    [Guid("6A1C7D0E-2B44-4C5A-9E51-0D6C2E9B7A12")]
    public interface ISma2 : ISma
    {
        void ReleaseCappedAlerts(string serverName, int alertId);
    }

    [Guid("6A1C7D0E-2B44-4C5A-9E51-0D6C2E9B7A13")]
    public interface ISmaAlertEvents
    {
        void Subscribe();
        AlertEvent[] WaitForEvents(int timeout);
        void Unsubscribe();
    }

    [Guid("6A1C7D0E-2B44-4C5A-9E51-0D6C2E9B7A14")]
    public interface ISmaConfiguration
    {
        bool IsSmaEnabled();
        void WriteKbConnectionString(string connectionString);
        void WriteVariable(string name, string value);
        void SetAlertTypeEnabled(string typeGuid, bool enabled);
    }

    [Guid("6A1C7D0E-2B44-4C5A-9E51-0D6C2E9B7A15")]
    public interface ISmaConfigEvents
    {
        void Subscribe(int eventMask);
        ConfigEvent[] WaitForEvents(int timeout);
        void Unsubscribe();
    }

    /// <summary>Queue of events for one subscriber; WaitForEvents blocks until events come or the timeout passes.</summary>
    internal class EventQueue<T>
    {
        private readonly List<T> m_events = new List<T>();
        public bool Subscribed;

        public void Post(T e)
        {
            lock (this)
            {
                if (!Subscribed) return;
                m_events.Add(e);
                Monitor.PulseAll(this);
            }
        }

        public T[] Wait(int timeout)
        {
            lock (this)
            {
                if (m_events.Count == 0) Monitor.Wait(this, timeout);
                if (m_events.Count == 0) return null;
                T[] events = m_events.ToArray();
                m_events.Clear();
                return events;
            }
        }
    }

    /// <summary>The alert side of the service: raised alerts, resolving, releasing capped alerts, alert events.</summary>
    [Guid("6A1C7D0E-2B44-4C5A-9E51-0D6C2E9B7A21")]
    public class SmaExtensionClass : ISma2, ISmaAlertEvents
    {
        private readonly Dictionary<string, AlertDetails> m_raised = new Dictionary<string, AlertDetails>();
        private readonly EventQueue<AlertEvent> m_queue = new EventQueue<AlertEvent>();

        private void Clear(Predicate<AlertDetails> match)
        {
            List<AlertDetails> cleared = new List<AlertDetails>();
            lock (m_raised)
            {
                foreach (KeyValuePair<string, AlertDetails> entry in new List<KeyValuePair<string, AlertDetails>>(m_raised))
                    if (match(entry.Value)) { m_raised.Remove(entry.Key); cleared.Add(entry.Value); }
            }
            foreach (AlertDetails alert in cleared)
                m_queue.Post(new AlertEvent { Type = AlertEventType.AlertCleared, Alert = alert });
        }

        public void ResolveAlerts(AlertIdentifier[] alertIds)
        {
            Clear(a => Array.Exists(alertIds, id => id.AlertId == a.AlertId && id.ServerName == a.ServerName));
        }

        public void ReleaseCappedAlerts(string serverName, int alertId)
        {
            Clear(a => a.ServerName == serverName && a.AlertId == alertId);
        }

        /// <summary>A new subscription first receives every alert raised so far.</summary>
        public void Subscribe()
        {
            lock (m_queue) m_queue.Subscribed = true;
            lock (m_raised)
                foreach (AlertDetails alert in m_raised.Values)
                    m_queue.Post(new AlertEvent { Type = AlertEventType.AlertRaised, Alert = alert });
        }

        public AlertEvent[] WaitForEvents(int timeout) { return m_queue.Wait(timeout); }

        public void Unsubscribe() { lock (m_queue) m_queue.Subscribed = false; }
    }

    /// <summary>The configuration side of the service: enabled state, alert types, variables, knowledge base connection.</summary>
    [Guid("6A1C7D0E-2B44-4C5A-9E51-0D6C2E9B7A22")]
    public class SmaConfigurationClass : ISmaConfiguration, ISmaConfigEvents
    {
        private bool m_enabled = true;
        private readonly EventQueue<ConfigEvent> m_queue = new EventQueue<ConfigEvent>();
        /// <summary>
        /// The service is one for the farm, whichever object reaches it: every subscription hears every change, and a new one
        /// first hears the knowledge base's connection.
        /// </summary>
        private static readonly List<EventQueue<ConfigEvent>> s_subscriptions = new List<EventQueue<ConfigEvent>>();
        private static string s_kbConnectionString;

        private static void Post(ConfigEvent e)
        {
            lock (s_subscriptions)
                foreach (EventQueue<ConfigEvent> queue in s_subscriptions)
                    queue.Post(e);
        }

        private static ConfigEvent KbConnectionStringEvent(string connectionString)
        {
            return new ConfigEvent { Type = ConfigEventType.KbConnectionStringChange, Data = new KbConnectionStringChange { ConnectionString = connectionString } };
        }

        private static EnabledType ToEnabled(bool enabled) { return enabled ? EnabledType.EnabledTypeYes : EnabledType.EnabledTypeNo; }

        public bool IsSmaEnabled() { return m_enabled; }

        public void WriteKbConnectionString(string connectionString)
        {
            lock (s_subscriptions) s_kbConnectionString = connectionString;
            Post(KbConnectionStringEvent(connectionString));
        }

        public void WriteVariable(string name, string value)
        {
            Post(new ConfigEvent { Type = ConfigEventType.VariableChange, Data = new VariableChange { Name = name, Value = value } });
        }

        public void SetAlertTypeEnabled(string typeGuid, bool enabled)
        {
            Post(new ConfigEvent { Type = ConfigEventType.AlertTypeChange, Data = new AlertTypeChange { TypeGuid = typeGuid, Enabled = ToEnabled(enabled) } });
        }

        public void Subscribe(int eventMask)
        {
            lock (m_queue) m_queue.Subscribed = true;
            lock (s_subscriptions)
            {
                if (!s_subscriptions.Contains(m_queue)) s_subscriptions.Add(m_queue);
                if (s_kbConnectionString != null) m_queue.Post(KbConnectionStringEvent(s_kbConnectionString));
            }
        }

        public ConfigEvent[] WaitForEvents(int timeout) { return m_queue.Wait(timeout); }

        public void Unsubscribe()
        {
            lock (m_queue) m_queue.Subscribed = false;
            lock (s_subscriptions) s_subscriptions.Remove(m_queue);
        }
    }
}
