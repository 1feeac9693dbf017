using System;

using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Common
{
    /// <summary>
    /// None is 1, not 0. Zero is Unknown, which is also what an unset field holds.
    /// </summary>
    public enum CpuManagementLevel
    {
        // Constants -------------------------------------------------------------

        /// <summary>Unknown Cpu Management Algorithm</summary>
        Unknown = 0,

        /// <summary>Don't use Cpu management algorithm</summary>
        None = 1,

        /// <summary>Fair Share with MALoo CPU Management algorithm</summary>
        FairShareMalooCPU = 2,

        /// <summary>Use Resource Shares with Users option in Access Management Console as CPU management algorithm</summary>
        ResourceSharesBased = 3,

        // The same values under the names that other versions of the farm extension use.
        NotSet = Unknown,
        NoCpuMgmt = None,
        Fair = FairShareMalooCPU,
        FairShare = FairShareMalooCPU,
        UserPreferential = ResourceSharesBased,

        // Names that other versions of the farm extension switch on beside one of the names above,
        // so each keeps its own value.
        Arbitrary = 4
    };
}
