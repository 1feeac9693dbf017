/*
 * Holds a serializable, read-only copy of a XenAPI VM record so workflow activities can pass a VM
 * from one step to the next as a plain value. The two-argument constructor copies each field from
 * the record at the moment it is called, so later changes on the server are not seen until a new
 * instance is built. Every property has a private setter, and in the code shown only that
 * constructor assigns them. Activities such as the snapshot and virtualization-state activities
 * read back only the uuid to find the live VM again.
 */
using System;
using XenAPI;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// Runtime serialization stores the auto-property backing fields, so the private setters do not
    /// block restoring an instance from serialized state.
    /// </summary>
    [Serializable]
    public class CTXVM
    {
        /// <summary>
        /// Leaves every property at its default: null strings, zero for the Int64 values, false for
        /// the flags and the zero value of each enum. An instance built this way has a null uuid.
        /// </summary>
        public CTXVM()
        {

        }

        /// <summary>
        /// Takes a field-by-field snapshot of the record. Nothing is validated or normalised, so
        /// null or out-of-range values in the record are kept exactly as they are.
        /// </summary>
        public CTXVM(Session session, VM aVM)
        {
            // The uuid is the key that other activities pass to VM.get_by_uuid to find the live VM
            // again. A null or stale uuid only fails later, at that server call.
            this.uuid = aVM.uuid;
            this.power_state = aVM.power_state;
            this.name_label = aVM.name_label;
            this.name_description = aVM.name_description;
            this.user_version = aVM.user_version;
            this.is_a_template = aVM.is_a_template;
            this.is_a_snapshot = aVM.is_a_snapshot;
            // The four memory bounds are copied without any check on their order. Code reading
            // them should not assume static_min <= dynamic_min <= dynamic_max <= static_max holds.
            this.memory_static_max = aVM.memory_static_max;
            this.memory_dynamic_max = aVM.memory_dynamic_max;
            this.memory_dynamic_min = aVM.memory_dynamic_min;
            this.memory_static_min = aVM.memory_static_min;
            this.VCPUs_max = aVM.VCPUs_max;
            this.VCPUs_at_startup = aVM.VCPUs_at_startup;
            this.actions_after_shutdown = aVM.actions_after_shutdown;
            this.actions_after_reboot = aVM.actions_after_reboot;
            this.actions_after_crash = aVM.actions_after_crash;
            this.PV_bootloader = aVM.PV_bootloader;
            this.PV_kernel = aVM.PV_kernel;
            this.PV_ramdisk = aVM.PV_ramdisk;
            this.PV_args = aVM.PV_args;
            this.PV_bootloader_args = aVM.PV_bootloader_args;
            this.PV_legacy_args = aVM.PV_legacy_args;
            this.HVM_boot_policy = aVM.HVM_boot_policy;
            this.PCI_bus = aVM.PCI_bus;
            // Copied as a value, so it can differ from the live domain id once the VM is restarted
            // after this copy was made.
            this.domid = aVM.domid;
            this.domarch = aVM.domarch;
            this.is_control_domain = aVM.is_control_domain;
            this.recommendations = aVM.recommendations;
        }

        #region Properties

        #region uuid
        /// <summary>
        /// Each LocDescription names a resource key that is resolved against this type to give the
        /// property's localized description.
        /// </summary>
        [LocDescription("PropDesc_UUID", typeof(CTXVM))]
        public string uuid { get; private set; }
        #endregion

        #region power_state
        [LocDescription("PropDesc_PowerState", typeof(CTXVM))]
        public vm_power_state power_state { get; private set; }
        #endregion

        #region name_label
        [LocDescription("PropDesc_Name_Label", typeof(CTXVM))]
        public string name_label { get; private set; }
        #endregion

        #region name_description
        [LocDescription("PropDesc_Name_Description", typeof(CTXVM))]
        public string name_description { get; private set; }
        #endregion

        #region user_version
        [LocDescription("PropDesc_User_Version", typeof(CTXVM))]
        public Int64 user_version { get; private set; }
        #endregion

        #region is_a_template
        [LocDescription("PropDesc_Is_A_Template", typeof(CTXVM))]
        public bool is_a_template { get; private set; }
        #endregion

        #region is_a_snapshot
        [LocDescription("PropDesc_Is_A_Snapshot", typeof(CTXVM))]
        public bool is_a_snapshot { get; private set; }
        #endregion

        #region memory_static_max
        [LocDescription("PropDesc_Memory_Static_Max", typeof(CTXVM))]
        public Int64 memory_static_max { get; private set; }
        #endregion

        #region memory_dynamic_max
        [LocDescription("PropDesc_Memory_Dynamic_Max", typeof(CTXVM))]
        public Int64 memory_dynamic_max { get; private set; }
        #endregion

        #region memory_dynamic_min
        [LocDescription("PropDesc_Memory_Dynamic_Min", typeof(CTXVM))]
        public Int64 memory_dynamic_min { get; private set; }
        #endregion

        #region memory_static_min
        [LocDescription("PropDesc_Memory_Static_Min", typeof(CTXVM))]
        public Int64 memory_static_min { get; private set; }
        #endregion

        #region VCPUs_max
        [LocDescription("PropDesc_VCPU_Max", typeof(CTXVM))]
        public Int64 VCPUs_max { get; private set; }
        #endregion

        #region VCPUs_at_startup
        [LocDescription("PropDesc_VCPU_At_Startup", typeof(CTXVM))]
        public Int64 VCPUs_at_startup { get; private set; }
        #endregion

        #region actions_after_shutdown
        [LocDescription("PropDesc_Action_After_Shutdown", typeof(CTXVM))]
        public on_normal_exit actions_after_shutdown { get; private set; }
        #endregion

        #region actions_after_reboot
        [LocDescription("PropDesc_Action_After_Reboot", typeof(CTXVM))]
        public on_normal_exit actions_after_reboot { get; private set; }
        #endregion

        #region actions_after_crash
        [LocDescription("PropDesc_Action_After_Crash", typeof(CTXVM))]
        public on_crash_behaviour actions_after_crash { get; private set; }
        #endregion

        #region PV_bootloader
        [LocDescription("PropDesc_BootLoader", typeof(CTXVM))]
        public string PV_bootloader { get; private set; }
        #endregion

        #region PV_kernel
        [LocDescription("PropDesc_PV_Kernel", typeof(CTXVM))]
        public string PV_kernel { get; private set; }
        #endregion

        #region PV_ramdisk
        [LocDescription("PropDesc_PV_RamDisk", typeof(CTXVM))]
        public string PV_ramdisk { get; private set; }
        #endregion

        #region PV_args
        [LocDescription("PropDesc_PV_Args", typeof(CTXVM))]
        public string PV_args { get; private set; }
        #endregion

        #region PV_bootloader_args
        [LocDescription("PropDesc_PV_BootLoaderArgs", typeof(CTXVM))]
        public string PV_bootloader_args { get; private set; }
        #endregion

        #region PV_legacy_args
        [LocDescription("PropDesc_PV_LegacyArgs", typeof(CTXVM))]
        public string PV_legacy_args { get; private set; }
        #endregion

        #region HVM_boot_policy
        [LocDescription("PropDesc_HVM_BootPolicy", typeof(CTXVM))]
        public string HVM_boot_policy { get; private set; }
        #endregion

        #region PCI_bus
        [LocDescription("PropDesc_PCI_Bus", typeof(CTXVM))]
        public string PCI_bus { get; private set; }
        #endregion

        #region domid
        [LocDescription("PropDesc_DomID", typeof(CTXVM))]
        public Int64 domid { get; private set; }
        #endregion

        #region domarch

        /// <summary>
        /// Unlike the other properties, this one carries no LocDescription attribute.
        /// </summary>
        public string domarch { get; private set; }

        #endregion

        #region is_control_domain

        [LocDescription("PropDesc_Is_Control_Domain", typeof(CTXVM))]
        public bool is_control_domain { get; private set; }

        #endregion

        #region recommendations
        [LocDescription("PropDesc_Recommendation", typeof(CTXVM))]
        public string recommendations { get; private set; }
        #endregion
        #endregion
    }
}
