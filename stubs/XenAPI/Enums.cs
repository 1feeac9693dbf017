// Stand-in for the hypervisor's management API (XenAPI): the enumerations the activities use.
namespace XenAPI
{
    public enum vm_power_state { Halted, Paused, Running, Suspended, unknown }
    public enum on_normal_exit { destroy, restart, unknown }
    public enum on_crash_behaviour { destroy, coredump_and_destroy, restart, coredump_and_restart, preserve, rename_restart, unknown }
    /// <summary>
    /// XenAPI lists many more VM operations than these.
    /// </summary>
    public enum vm_operations { snapshot, clone, copy, provision, start, start_on, pause, unpause, clean_shutdown, clean_reboot, hard_shutdown, hard_reboot, suspend, resume, resume_on, pool_migrate, destroy, export, unknown }
    public enum vbd_type { CD, Disk, unknown }
    public enum task_status_type { pending, success, failure, cancelling, cancelled, unknown }
}
