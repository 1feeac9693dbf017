namespace Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers
{
    /// <summary>
    /// To set the set the filter selection mode.
    /// </summary>
    public enum FilterSelectMode
    {
        /// <summary>
        /// UserSelectable comes first, so default(FilterSelectMode) leaves the choice to the user.
        /// </summary>
        UserSelectable,
        ForceOn,
        ForceOff,
        // The edition a published application needs: its servers are filtered by it, always.
        RequiresEnterprise = ForceOn,
        RequiresPlatinum = ForceOn
    }
}
