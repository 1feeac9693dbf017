namespace Obrotro.CpsSdk.Base {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface indicating that an object has access to a set of admin task permissions
    /// (or lack thereof).
    /// </summary>
    [ComVisible( false )]
    public interface ITaskPermissions {
        /// <summary>
        /// Gets the set of task permissions.
        /// </summary>
        ValueCollection<Common.AdminTask> TaskPermissions { get; }
    }
}
