// Stand-in for the hypervisor's management API (XenAPI): the hosts of the in-memory pool.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    [Serializable]
    public class Host : XenObject
    {
        public string name_label = string.Empty;
        public string name_description = string.Empty;
        public long API_version_major = 1;
        public long API_version_minor = 3;
        public string API_version_vendor = "XenSource";
        public bool enabled = true;
        public string sched_policy = "credit";
        public string hostname = string.Empty;
        public string address = string.Empty;
        public List<XenRef<VM>> resident_VMs = new List<XenRef<VM>>();

        public static Host get_record(Session session, string host)
        {
            Host record = session.Check().Get<Host>(host);
            record.resident_VMs = session.Pool.All<VM>(delegate(VM v) { return v.resident_on != null && v.resident_on.opaque_ref == host; });
            return record;
        }
        public static XenRef<Host> get_by_uuid(Session session, string uuid) { return session.Check().ByUuid<Host>(uuid); }
        public static string get_address(Session session, string host) { return get_record(session, host).address; }
        public static List<XenRef<Host>> get_all(Session session) { return session.Check().All<Host>(null); }

        public static List<XenRef<Host>> get_by_name_label(Session session, string label)
        {
            return session.Check().All<Host>(delegate(Host h) { return h.name_label == label; });
        }

        public static void disable(Session session, string host) { get_record(session, host).enabled = false; }

        /// <summary>Only a disabled host with no running guests may shut down; it then leaves the pool.</summary>
        public static void shutdown(Session session, string host)
        {
            Host record = get_record(session, host);
            if (record.enabled)
            {
                throw new Failure("HOST_NOT_DISABLED", host);
            }
            foreach (XenRef<VM> vm in record.resident_VMs)
            {
                if (!session.Pool.Get<VM>(vm).is_control_domain)
                {
                    throw new Failure("HOST_IN_USE", host, vm);
                }
            }
            // In XenAPI a host that has shut down keeps its record in the pool until it is
            // destroyed, while this stub removes the host and its control domains from the pool at
            // once.
            foreach (XenRef<VM> vm in record.resident_VMs)
            {
                session.Pool.Remove(vm);
            }
            session.Pool.Remove(host);
        }
    }
}
