namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    /// <summary>
    /// AA types that are selectable by user
    /// </summary>
    public enum AATypeFilter
    {
        /// <summary>
        /// Only ActiveDirectory is pinned. The later members are numbered 1 to 3 by position.
        /// </summary>
        ActiveDirectory = 0,
        NDS,
        Builtin,
        LocalServers,
    }
}
