/*
 * Holds a read-only copy of selected fields of a XenAPI VM record so workflow activities can pass
 * VM data along as output. GetVM builds one for each matching record it fetches from the host and
 * collects them into its output list. Every property has a private setter, so the values are fixed
 * once the copying constructor returns, and nothing here reads back from the host afterwards.
 */
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    public class CTXVM
    {
        /// <summary>
        /// Leaves every property at its default: strings null, numbers zero, flags false and enums
        /// at their zero value.
        /// </summary>
        public CTXVM() { }
        /// <summary>
        /// Copies each listed field from the record as given, with no conversion or validation, so
        /// later changes on the host are not reflected in this object.
        /// </summary>
        public CTXVM(Session session, VM aVM)
        {
            uuid = aVM.uuid;
            power_state = aVM.power_state;
            name_label = aVM.name_label;
            name_description = aVM.name_description;
            user_version = aVM.user_version;
            is_a_template = aVM.is_a_template;
            memory_static_max = aVM.memory_static_max;
            memory_dynamic_max = aVM.memory_dynamic_max;
            memory_dynamic_min = aVM.memory_dynamic_min;
            memory_static_min = aVM.memory_static_min;
            VCPUs_max = aVM.VCPUs_max;
            VCPUs_at_startup = aVM.VCPUs_at_startup;
            actions_after_shutdown = aVM.actions_after_shutdown;
            actions_after_reboot = aVM.actions_after_reboot;
            actions_after_crash = aVM.actions_after_crash;
            PV_bootloader = aVM.PV_bootloader;
            PV_kernel = aVM.PV_kernel;
            PV_ramdisk = aVM.PV_ramdisk;
            PV_args = aVM.PV_args;
            PV_bootloader_args = aVM.PV_bootloader_args;
            PV_legacy_args = aVM.PV_legacy_args;
            HVM_boot_policy = aVM.HVM_boot_policy;
            PCI_bus = aVM.PCI_bus;
            domid = aVM.domid;
            domarch = aVM.domarch;
            is_control_domain = aVM.is_control_domain;
            recommendations = aVM.recommendations;
        }

        public string uuid { get; private set; }
        public vm_power_state power_state { get; private set; }
        public string name_label { get; private set; }
        public string name_description { get; private set; }
        public long user_version { get; private set; }
        public bool is_a_template { get; private set; }
        /// <summary>
        /// Memory sizes are kept exactly as the record reports them; no conversion is applied here.
        /// </summary>
        public long memory_static_max { get; private set; }
        public long memory_dynamic_max { get; private set; }
        public long memory_dynamic_min { get; private set; }
        public long memory_static_min { get; private set; }
        public long VCPUs_max { get; private set; }
        public long VCPUs_at_startup { get; private set; }
        /// <summary>
        /// Shutdown and reboot share the on_normal_exit enum, while crash uses on_crash_behaviour,
        /// matching the types of the record's fields.
        /// </summary>
        public XenAPI.on_normal_exit actions_after_shutdown { get; private set; }
        public XenAPI.on_normal_exit actions_after_reboot { get; private set; }
        public XenAPI.on_crash_behaviour actions_after_crash { get; private set; }
        public string PV_bootloader { get; private set; }
        public string PV_kernel { get; private set; }
        public string PV_ramdisk { get; private set; }
        public string PV_args { get; private set; }
        public string PV_bootloader_args { get; private set; }
        public string PV_legacy_args { get; private set; }
        public string HVM_boot_policy { get; private set; }
        public string PCI_bus { get; private set; }
        public long domid { get; private set; }
        public string domarch { get; private set; }
        public bool is_control_domain { get; private set; }
        public string recommendations { get; private set; }


    }
}
