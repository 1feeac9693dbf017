namespace Obrotro.CpsSdk.Base {
    using Common;
    using Connections;

    /// <summary>
    /// Task filtering delegate used to determine whether to include a task.
    /// </summary>
    /// <param name="cats">the set of task categories</param>
    /// <returns>true if a suitable task, false otherwise</returns>
    internal delegate bool AdminTaskFilter( StringCollection cats );
}
