namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// Default is 0, so an unset value reads as neither Clean nor Dirty.
    /// </summary>
    public enum DirtyableState
    {
        Default,
        Clean,
        Dirty,
        // The same values under the names that the other pieces of the extension use.
        NotDirty = Clean,
        Loaded = Clean,
        SameAsRegistry = Clean,
        CleanAndSynctoServer = Clean,
        Modified = Dirty,
        ValueExplicitlyChanged = Dirty,
    }
}
