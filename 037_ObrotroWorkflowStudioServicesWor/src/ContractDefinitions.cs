using System;
using System.ServiceModel;

namespace Obrotro.WorkflowStudio.Services.WorkflowContracts
{
    #region Type Definitions

    /// <summary>
    /// Unknown = 0 is what an unset field holds. The rest number on from 1 in declaration order
    /// (Stopped = 1 … Paused = 7), so reordering changes their values.
    /// </summary>
    [Serializable]
    public enum RuntimeStatus
    {

        Unknown = 0,
        Stopped,
        StartPending,
        StopPending,
        Running,
        ContinuePending,
        PausePending,
        Paused,
    }

    /// <summary>
    /// User and Group can be combined: User | Group = 0x3.
    /// </summary>
    [Flags]
    public enum AccountType
    {
        Unknown = 0x0,
        User = 0x1,
        Group = 0x2,
    }

    [Serializable]
    [Flags]
    public enum RuntimeFlags
    {
        None = 0x0,

        //
        // The runtime is listening on the default "empty" channel.
        //
        ListenOnDefaultChannel = 0x1,

        //
        // If set, the runtime is using the AD store to check user roles.
        //
        UsingADRoles = 0x2,

        //
        // Set by Get-WorkflowRuntime on a local runtime: the default runtime, a Windows service
        // of this computer, and one on a computer that also runs the AD role service.
        //
        IsDefault = 0x4,
        Service = 0x8,
        IsDefaultADRole = 0x10,

        //
        // Special flag indicating that a certain feature was not specified
        // when setting the runtime configuration info.
        //
        NotSpecified = 0x1000,
    }

    #endregion // Type Definitions
}
