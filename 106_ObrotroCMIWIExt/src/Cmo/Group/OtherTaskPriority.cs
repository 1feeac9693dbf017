using Obrotro.CMI.WIExt.Cmo.AppAccess;

namespace Obrotro.CMI.WIExt.Cmo.Group
{
    /// <summary>
    /// The group other configuration task priorities. Win 32 CUI task ids:
    /// 5005
    /// 5165
    /// 5185
    /// 5205
    /// </summary>
    public enum OtherTaskPriority
    {
        /// <summary>
        /// Values equal the task ids listed above. 5005 and 5205 also appear in the site priority
        /// enums.
        /// </summary>
        ApplyChangesURL = 5005, // Apply Changes URL
        Ungroup = 5165, // Ungroup
        RemoveSite = 5185, // Remove Site (engine Reg DB entry)
        AddSites = 5205 // Add Site(s)
    }
}
