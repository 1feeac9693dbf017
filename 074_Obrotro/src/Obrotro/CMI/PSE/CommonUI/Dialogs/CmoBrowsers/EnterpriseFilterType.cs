namespace Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers
{
    /// <summary>
    /// Enterprise application filter type
    /// </summary>
    public enum EnterpriseFilterType
    {
        /// <summary>
        /// There are no explicit values. None is 0, so the default is no filter.
        /// </summary>
        None,
        SupportsIM,
        Enterprise,
        // The same filter under the names that other pieces of the extension use.
        EnterpriseOnly = Enterprise,
        EnterpriseOrIsa = Enterprise
    }
}
