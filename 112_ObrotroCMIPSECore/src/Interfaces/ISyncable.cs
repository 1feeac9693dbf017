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
        // The same values under the names that the other pieces of the extension use.
        FromControl = Data,
        FromForm = Data,
        WriteToModel = Data,
        SyncToSource = Data,
        SourceToDataSource = Data,
        OnValidate = Data,
        // The admin properties write their pages to the model with it before saving; View first would put the
        // model's old values back on the pages.
        Both = Data,
        SyncFromSource = View,
        DataObjectToControl = View,
        ControlAndSource = ViewAndData,
        Strict = ViewAndData,
    }

    public enum SyncAction
    {
        Validate,
        Commit,
        ValidateThenCommit,
        // Syncing when a page is shown: neither validates nor commits.
        Activate,
    }

}
