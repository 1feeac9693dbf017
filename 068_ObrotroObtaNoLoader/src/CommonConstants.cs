/*
 * Defines integer constants for agent configuration, request flags and settings re-reads. Most are
 * single-bit values that can be combined with bitwise OR, while SAgentCfgConfigType and
 * SDCConfigFlags hold sequential codes. Only SDCReqFlags and ZQReReadSettings carry [Flags], which
 * changes how combined values print and parse.
 */
namespace Obrotro.ObtaNo.Loader
{
    using System;

    public enum SAgentCfgAutoRegFlags
    {
        AutoReg               = 0x00000001,
        AutoRegMoveDrop       = 0x00000002,
        UseFirewallValidation = 0x00000004,
        PIDFollowsInst        = 0x00000008,
        InstFollowsPID        = 0x00000010,
        AllowDeptHierarchy    = 0x00000020,
    }

    public enum SAgentCfgConfigType
    {
        AgentConfig_Alerts     = 1,
        AgentConfig_Workers    = 2,
        AgentConfig_Client     = 3,
        AgentConfig_ProPing    = 4
    };

    /// <summary>
    /// Bits 0 through 7 form a low group, and CheckForDebugLogging (0x10000) and NewInstance
    /// (0x80000) sit higher, so a request with AutoSync and NewInstance is 0x80001.
    /// </summary>
    [Flags]
    public enum SDCReqFlags
    {
        AutoSync               = 0x00000001,
        Login                  = 0x00000002,
        Error                  = 0x00000004,
        Help                   = 0x00000008,
        Submit                 = 0x00000010,
        Init                   = 0x00000020,
        ConfigOnly             = 0x00000040,
        UploadOnly             = 0x00000080,
        CheckForDebugLogging   = 0x00010000,
        NewInstance            = 0x00080000,
    };

    public enum SDCConfigFlags
    {
        NoArgs        = 0x00000000,
        Date          = 0x00000001,
        ID            = 0x00000002,
        /// <summary>
        /// BCPDate is 3, the same value as Date | ID, so it can only be told apart by equality; a
        /// bit test for Date would also match it.
        /// </summary>
        BCPDate       = 0x00000003,
        LimitDate     = 0x00000004,
    }

    public enum SAgentCfgClientFlags
    {
        ClientComplete        = 0x00000001,
        ClientDBTrans         = 0x00000002,
    }

    [Flags]
    public enum ZQReReadSettings
    {
        ReReadInitial          = 0x00000000,
        ReReadDataFiles        = 0x00000001,
        ReReadRegistrySettings = 0x00000002,
        ReReadWorkers          = 0x00000004,
        ReReadAlertCfg         = 0x00000008,
        ReReadDBConfig         = 0x00000010,
        ReReadNetAccess        = 0x00000020,

        /// <summary>
        /// ReReadInitial is zero and adds nothing here, so ReReadAll is 0x3F (63), and
        /// Enum.HasFlag(ReReadInitial) is true for any value.
        /// </summary>
        ReReadAll              = ReReadInitial | ReReadDataFiles | ReReadRegistrySettings 
                                 | ReReadWorkers | ReReadAlertCfg | ReReadDBConfig
                                 | ReReadNetAccess,
    }
}
