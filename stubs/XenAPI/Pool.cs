// Stand-in for the hypervisor's management API (XenAPI): the in-memory pool that every Session
// of one server address talks to. It holds the pool's hosts, VMs, storage and tasks, so that the
// activities' calls act on real state; nothing here reaches a network. Its guest VMs and templates
// are those its user writes in the pool's file (see PoolFile).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace XenAPI
{
    internal class Pool
    {
        private static readonly Dictionary<string, Pool> pools = new Dictionary<string, Pool>(StringComparer.OrdinalIgnoreCase);

        internal readonly Dictionary<string, object> Objects = new Dictionary<string, object>();
        internal readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();
        internal readonly string MasterRef;

        private Pool(string address)
        {
            Host master = new Host();
            master.name_label = address;
            master.hostname = address;
            master.address = address;
            MasterRef = Add(master);

            // Every host runs its control domain, as on a real server.
            VM dom0 = new VM();
            dom0.name_label = "Control domain on host: " + address;
            dom0.is_control_domain = true;
            dom0.power_state = vm_power_state.Running;
            dom0.resident_on = new XenRef<Host>(MasterRef);
            Add(dom0);

            XmlElement file = PoolFile(address);
            if (file != null)
            {
                foreach (XmlElement element in file.GetElementsByTagName("VM"))
                {
                    VM vm = new VM();
                    vm.name_label = element.GetAttribute("name_label");
                    vm.is_a_template = element.HasAttribute("is_a_template") && XmlConvert.ToBoolean(element.GetAttribute("is_a_template"));
                    Add(vm);
                }
            }
        }

        /// <summary>
        /// The pool's file, as its user writes it: &lt;server address&gt;.xml in the folder that the XENSERVER_POOLS
        /// environment value names (~/.local/share/XenServerPools when it is unset); null without one. Each
        /// &lt;VM name_label=".."/&gt; is a halted guest, &lt;VM name_label=".." is_a_template="true"/&gt; a template.
        /// </summary>
        private static XmlElement PoolFile(string address)
        {
            string folder = Environment.GetEnvironmentVariable("XENSERVER_POOLS");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "XenServerPools");
            }
            string path = Path.Combine(folder, address + ".xml");
            if (!File.Exists(path))
            {
                return null;
            }
            XmlDocument document = new XmlDocument();
            document.Load(path);
            return document.DocumentElement;
        }

        internal static Pool For(string address)
        {
            lock (pools)
            {
                Pool pool;
                if (!pools.TryGetValue(address, out pool))
                {
                    pool = new Pool(address);
                    pools[address] = pool;
                }
                return pool;
            }
        }

        internal string Add(XenObject obj)
        {
            lock (Objects)
            {
                string opaqueRef = "OpaqueRef:" + Guid.NewGuid().ToString();
                if (string.IsNullOrEmpty(obj.uuid))
                {
                    obj.uuid = Guid.NewGuid().ToString();
                }
                Objects[opaqueRef] = obj;
                return opaqueRef;
            }
        }

        internal T Get<T>(string opaqueRef) where T : XenObject
        {
            object obj;
            lock (Objects)
            {
                if (opaqueRef == null || !Objects.TryGetValue(opaqueRef, out obj) || !(obj is T))
                {
                    throw new Failure("HANDLE_INVALID", typeof(T).Name, opaqueRef);
                }
            }
            return (T)obj;
        }

        internal void Remove(string opaqueRef)
        {
            lock (Objects)
            {
                Objects.Remove(opaqueRef);
            }
        }

        internal List<XenRef<T>> All<T>(Predicate<T> match) where T : XenObject
        {
            List<XenRef<T>> refs = new List<XenRef<T>>();
            lock (Objects)
            {
                foreach (KeyValuePair<string, object> pair in Objects)
                {
                    T obj = pair.Value as T;
                    if (obj != null && (match == null || match(obj)))
                    {
                        refs.Add(new XenRef<T>(pair.Key));
                    }
                }
            }
            return refs;
        }

        internal XenRef<T> ByUuid<T>(string uuid) where T : XenObject
        {
            List<XenRef<T>> refs = All<T>(delegate(T obj) { return obj.uuid == uuid; });
            if (refs.Count == 0)
            {
                throw new Failure("UUID_INVALID", typeof(T).Name, uuid);
            }
            return refs[0];
        }
    }

    /// <summary>Base of the pool's records: each has a uuid.</summary>
    [Serializable]
    public abstract class XenObject
    {
        public string uuid;

        internal XenObject Copy()
        {
            return (XenObject)MemberwiseClone();
        }
    }
}
