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
    }
}
