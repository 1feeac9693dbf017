// Stand-in for the hypervisor's management API (XenAPI): storage repositories, virtual disks and
// the block devices that attach them to VMs, in the in-memory pool.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    [Serializable]
    public class SR : XenObject
    {
        public string name_label = string.Empty;
        public string name_description = string.Empty;
        public long virtual_allocation;
        public long physical_utilisation;
        public long physical_size;
        public string type = string.Empty;
        public string content_type = string.Empty;
        public bool shared;
        public Dictionary<string, string> device_config = new Dictionary<string, string>();

        public static SR get_record(Session session, string sr) { return session.Check().Get<SR>(sr); }

        public static XenRef<SR> create(Session session, string host, Dictionary<string, string> device_config, long physical_size,
            string name_label, string name_description, string type, string content_type, bool shared)
        {
            Pool pool = session.Check();
            pool.Get<Host>(host);
            // Only an empty type fails; the real server also fails with SR_UNKNOWN_DRIVER for a
            // type it has no driver for, and its driver checks device_config, which is only copied
            // here.
            if (string.IsNullOrEmpty(type))
            {
                throw new Failure("SR_UNKNOWN_DRIVER", type);
            }
            SR sr = new SR();
            sr.name_label = name_label;
            sr.name_description = name_description;
            sr.physical_size = physical_size;
            sr.type = type;
            sr.content_type = content_type;
            sr.shared = shared;
            sr.device_config = device_config == null ? new Dictionary<string, string>() : new Dictionary<string, string>(device_config);
            return new XenRef<SR>(pool.Add(sr));
        }
    }

    [Serializable]
    public class VDI : XenObject
    {
        public string name_label = string.Empty;

        public static VDI get_record(Session session, string vdi) { return session.Check().Get<VDI>(vdi); }

        public static void destroy(Session session, string vdi)
        {
            Pool pool = session.Check();
            pool.Get<VDI>(vdi);
            // The record goes even while a VBD attaches it; the real server refuses to destroy a
            // disk in use by a running VM.
            pool.Remove(vdi);
        }
    }

    [Serializable]
    public class VBD : XenObject
    {
        public string device = "xvda";
        public bool empty;
        public string userdevice = "0";
        public vbd_type type = vbd_type.Disk;
        public XenRef<VM> VM;
        public XenRef<VDI> VDI;

        public static VBD get_record(Session session, string vbd) { return session.Check().Get<VBD>(vbd); }
    }

    [Serializable]
    public class VM_guest_metrics : XenObject
    {
        public Dictionary<string, string> networks = new Dictionary<string, string>();
        public Dictionary<string, string> PV_drivers_version = new Dictionary<string, string>();

        public static VM_guest_metrics get_record(Session session, string metrics) { return session.Check().Get<VM_guest_metrics>(metrics); }

        public static Dictionary<string, string> get_PV_drivers_version(Session session, string metrics)
        {
            return new Dictionary<string, string>(get_record(session, metrics).PV_drivers_version);
        }
    }

    [Serializable]
    public class Task : XenObject
    {
        public string name_label = string.Empty;
        public string name_description = string.Empty;
        public task_status_type status = task_status_type.pending;

        public static XenRef<Task> create(Session session, string label, string description)
        {
            Task task = new Task();
            task.name_label = label;
            task.name_description = description;
            return new XenRef<Task>(session.Check().Add(task));
        }

        public static task_status_type get_status(Session session, string task) { return session.Check().Get<Task>(task).status; }
    }
}
