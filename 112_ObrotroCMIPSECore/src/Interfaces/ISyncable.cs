namespace Obrotro.CMI.PSE.Core.Interfaces
{
    /// <summary>
    /// Explicit values 0 to 2. ViewAndData is its own value, not a combination of flags.
    /// </summary>
    public enum Sync
    {
        Data        = 0,
        View        = 1,
        ViewAndData = 2,
    }

    public enum SyncAction
    {
        Validate,
        Commit,
        ValidateThenCommit,
    }

}
