// Stand-in for the hypervisor's management API (XenAPI): virtual machines of the in-memory pool,
// with the power-state rules of the real server (an operation not allowed in the VM's state
// fails with VM_BAD_POWER_STATE).
using System;
using System.Collections.Generic;

namespace XenAPI
{
    [Serializable]
    public class VM : XenObject
    {
        public vm_power_state power_state = vm_power_state.Halted;
        public string name_label = string.Empty;
        public string name_description = string.Empty;
        public long user_version = 1;
        public bool is_a_template;
        public bool is_a_snapshot;
        public long memory_static_max = 268435456;
        public long memory_dynamic_max = 268435456;
        public long memory_dynamic_min = 268435456;
        public long memory_static_min = 134217728;
        public long VCPUs_max = 1;
        public long VCPUs_at_startup = 1;
        public on_normal_exit actions_after_shutdown = on_normal_exit.destroy;
        public on_normal_exit actions_after_reboot = on_normal_exit.restart;
        public on_crash_behaviour actions_after_crash = on_crash_behaviour.restart;
        public string PV_bootloader = string.Empty;
        public string PV_kernel = string.Empty;
        public string PV_ramdisk = string.Empty;
        public string PV_args = string.Empty;
        public string PV_bootloader_args = string.Empty;
        public string PV_legacy_args = string.Empty;
        public string HVM_boot_policy = string.Empty;
        public string PCI_bus = string.Empty;
        public long domid = -1;
        public string domarch = string.Empty;
        public bool is_control_domain;
        public string recommendations = string.Empty;
        public XenRef<Host> resident_on;
        public XenRef<VM_guest_metrics> guest_metrics;
        public List<XenRef<VBD>> VBDs = new List<XenRef<VBD>>();
        public List<vm_operations> allowed_operations = new List<vm_operations>();
        public Dictionary<string, string> other_config = new Dictionary<string, string>();
        public Dictionary<string, string> xenstore_data = new Dictionary<string, string>();

        private static VM Rec(Session session, string vm)
        {
            VM record = session.Check().Get<VM>(vm);
            record.allowed_operations = Allowed(record);
            return record;
        }

        private static List<vm_operations> Allowed(VM vm)
        {
            List<vm_operations> ops = new List<vm_operations>();
            if (vm.is_control_domain)
            {
                return ops;
            }
            if (vm.is_a_template)
            {
                ops.Add(vm_operations.clone);
                ops.Add(vm_operations.copy);
                ops.Add(vm_operations.provision);
                ops.Add(vm_operations.export);
                ops.Add(vm_operations.destroy);
                return ops;
            }
            switch (vm.power_state)
            {
                case vm_power_state.Halted:
                    ops.AddRange(new vm_operations[] { vm_operations.start, vm_operations.start_on, vm_operations.clone, vm_operations.copy,
                        vm_operations.snapshot, vm_operations.provision, vm_operations.export, vm_operations.destroy });
                    break;
                case vm_power_state.Running:
                    ops.AddRange(new vm_operations[] { vm_operations.clean_shutdown, vm_operations.hard_shutdown, vm_operations.clean_reboot,
                        vm_operations.hard_reboot, vm_operations.suspend, vm_operations.pause, vm_operations.pool_migrate, vm_operations.snapshot });
                    break;
                case vm_power_state.Suspended:
                    ops.AddRange(new vm_operations[] { vm_operations.resume, vm_operations.resume_on, vm_operations.hard_shutdown, vm_operations.snapshot });
                    break;
                case vm_power_state.Paused:
                    ops.AddRange(new vm_operations[] { vm_operations.unpause, vm_operations.hard_shutdown, vm_operations.hard_reboot });
                    break;
            }
            return ops;
        }

        private static VM Require(Session session, string vm, vm_operations op)
        {
            VM record = Rec(session, vm);
            if (!record.allowed_operations.Contains(op))
            {
                throw new Failure(record.is_a_template || record.is_control_domain ? "OPERATION_NOT_ALLOWED" : "VM_BAD_POWER_STATE",
                    vm, op.ToString(), record.power_state.ToString());
            }
            return record;
        }

        private static void Run(Session session, VM record, string host)
        {
            Pool pool = session.Pool;
            Host target = pool.Get<Host>(host ?? pool.MasterRef);
            if (!target.enabled)
            {
                throw new Failure("HOST_DISABLED", host);
            }
            record.power_state = vm_power_state.Running;
            record.resident_on = new XenRef<Host>(host ?? pool.MasterRef);
            // domid is the count of running VMs, this one included, so it can repeat after others
            // halt; on the real server the hypervisor assigns a fresh domain id.
            record.domid = pool.All<VM>(delegate(VM v) { return v.power_state == vm_power_state.Running; }).Count;
            // Guest metrics appear on first start with an invented link-local address; on the real
            // server they come only from the agent inside the guest.
            if (record.guest_metrics == null)
            {
                VM_guest_metrics metrics = new VM_guest_metrics();
                metrics.networks["0/ip"] = "169.254.0." + (record.domid + 1);
                record.guest_metrics = new XenRef<VM_guest_metrics>(pool.Add(metrics));
            }
        }

        private static void Halt(VM record)
        {
            record.power_state = vm_power_state.Halted;
            record.resident_on = null;
            record.domid = -1;
        }

        public static VM get_record(Session session, string vm) { return Rec(session, vm); }
        public static XenRef<VM> get_by_uuid(Session session, string uuid) { return session.Check().ByUuid<VM>(uuid); }
        public static List<XenRef<VM>> get_all(Session session) { return session.Check().All<VM>(null); }

        public static List<XenRef<VM>> get_by_name_label(Session session, string label)
        {
            return session.Check().All<VM>(delegate(VM v) { return v.name_label == label; });
        }

        public static List<vm_operations> get_allowed_operations(Session session, string vm) { return Rec(session, vm).allowed_operations; }
        public static List<XenRef<VBD>> get_VBDs(Session session, string vm) { return new List<XenRef<VBD>>(Rec(session, vm).VBDs); }
        public static Dictionary<string, string> get_other_config(Session session, string vm) { return new Dictionary<string, string>(Rec(session, vm).other_config); }
        public static bool get_is_a_template(Session session, string vm) { return Rec(session, vm).is_a_template; }
        public static void set_name_label(Session session, string vm, string label) { Rec(session, vm).name_label = label; }
        public static void set_name_description(Session session, string vm, string description) { Rec(session, vm).name_description = description; }
        public static void set_xenstore_data(Session session, string vm, Dictionary<string, string> data) { Rec(session, vm).xenstore_data = new Dictionary<string, string>(data); }

        public static void set_is_a_template(Session session, string vm, bool value)
        {
            VM record = Rec(session, vm);
            if (value && record.power_state != vm_power_state.Halted)
            {
                throw new Failure("VM_BAD_POWER_STATE", vm, vm_power_state.Halted.ToString(), record.power_state.ToString());
            }
            record.is_a_template = value;
        }

        public static List<XenRef<Host>> get_possible_hosts(Session session, string vm)
        {
            Rec(session, vm);
            // Every enabled host is listed; the real server also weighs each host's free memory
            // and the storage it can reach.
            return session.Pool.All<Host>(delegate(Host h) { return h.enabled; });
        }

        public static void start(Session session, string vm, bool start_paused, bool force)
        {
            // start_paused and force are ignored, so the VM always ends Running, whereas the real
            // server leaves it Paused when start_paused is true.
            Run(session, Require(session, vm, vm_operations.start), null);
        }

        public static void start_on(Session session, string vm, string host, bool start_paused, bool force)
        {
            Run(session, Require(session, vm, vm_operations.start_on), host);
        }

        public static void clean_shutdown(Session session, string vm) { Halt(Require(session, vm, vm_operations.clean_shutdown)); }
        public static void hard_shutdown(Session session, string vm) { Halt(Require(session, vm, vm_operations.hard_shutdown)); }
        /// <summary>
        /// Both reboots only check the power state and change nothing in the record, while the real
        /// server restarts the domain under a new domid.
        /// </summary>
        public static void clean_reboot(Session session, string vm) { Require(session, vm, vm_operations.clean_reboot); }
        public static void hard_reboot(Session session, string vm) { Require(session, vm, vm_operations.hard_reboot); }

        public static void suspend(Session session, string vm)
        {
            VM record = Require(session, vm, vm_operations.suspend);
            record.power_state = vm_power_state.Suspended;
            record.domid = -1;
        }

        public static void resume(Session session, string vm, bool start_paused, bool force)
        {
            Run(session, Require(session, vm, vm_operations.resume), record_host(session, vm));
        }

        public static void resume_on(Session session, string vm, string host, bool start_paused, bool force)
        {
            Run(session, Require(session, vm, vm_operations.resume_on), host);
        }

        private static string record_host(Session session, string vm)
        {
            VM record = Rec(session, vm);
            return record.resident_on == null ? null : record.resident_on.opaque_ref;
        }

        public static void pool_migrate(Session session, string vm, string host, Dictionary<string, string> options)
        {
            VM record = Require(session, vm, vm_operations.pool_migrate);
            if (!session.Pool.Get<Host>(host).enabled)
            {
                throw new Failure("HOST_DISABLED", host);
            }
            // Only resident_on changes and options are ignored; the real call moves the running
            // domain to the other host.
            record.resident_on = new XenRef<Host>(host);
        }

        public static void destroy(Session session, string vm)
        {
            Require(session, vm, vm_operations.destroy);
            // Only the VM record goes; the real destroy also removes the VM's VBDs (leaving its
            // VDIs), which stay in this pool.
            session.Pool.Remove(vm);
        }

        private static XenRef<VM> Copy(Session session, VM source, string name, bool snapshot)
        {
            VM copy = (VM)source.Copy();
            copy.uuid = null;
            copy.name_label = name;
            copy.power_state = vm_power_state.Halted;
            copy.resident_on = null;
            copy.guest_metrics = null;
            copy.domid = -1;
            copy.is_a_snapshot = snapshot;
            copy.is_a_template = source.is_a_template || snapshot;
            copy.other_config = new Dictionary<string, string>(source.other_config);
            copy.xenstore_data = new Dictionary<string, string>(source.xenstore_data);
            copy.VBDs = new List<XenRef<VBD>>();
            string copyRef = session.Pool.Add(copy);
            foreach (XenRef<VBD> vbdRef in source.VBDs)
            {
                VBD vbd = (VBD)session.Pool.Get<VBD>(vbdRef).Copy();
                vbd.uuid = null;
                vbd.VM = new XenRef<VM>(copyRef);
                if (vbd.VDI != null)
                {
                    VDI vdi = (VDI)session.Pool.Get<VDI>(vbd.VDI).Copy();
                    vdi.uuid = null;
                    vbd.VDI = new XenRef<VDI>(session.Pool.Add(vdi));
                }
                copy.VBDs.Add(new XenRef<VBD>(session.Pool.Add(vbd)));
            }
            return new XenRef<VM>(copyRef);
        }

        public static XenRef<VM> clone(Session session, string vm, string new_name)
        {
            return Copy(session, Require(session, vm, vm_operations.clone), new_name, false);
        }

        public static XenRef<VM> snapshot(Session session, string vm, string new_name)
        {
            return Copy(session, Require(session, vm, vm_operations.snapshot), new_name, true);
        }

        public static XenRef<VM> snapshot_with_quiesce(Session session, string vm, string new_name)
        {
            VM record = Require(session, vm, vm_operations.snapshot);
            // Any VM with guest metrics passes; the real server also needs quiesce support inside
            // the guest.
            if (record.guest_metrics == null)
            {
                throw new Failure("VM_SNAPSHOT_WITH_QUIESCE_NOT_SUPPORTED", vm);
            }
            return Copy(session, record, new_name, true);
        }

        /// <summary>Creates the VM's disk: one VBD with a new VDI, unless it has disks already; the VM is then no template.</summary>
        public static void provision(Session session, string vm)
        {
            VM record = Require(session, vm, vm_operations.provision);
            record.is_a_template = false;
            // When the VM has no disks, one VBD with a VDI of no size is made; the real server
            // builds the disks that the template's other_config lists.
            if (record.VBDs.Count == 0)
            {
                VDI vdi = new VDI();
                vdi.name_label = record.name_label + " 0";
                VBD vbd = new VBD();
                vbd.VM = new XenRef<VM>(vm);
                vbd.VDI = new XenRef<VDI>(session.Pool.Add(vdi));
                record.VBDs.Add(new XenRef<VBD>(session.Pool.Add(vbd)));
            }
        }
    }
}
