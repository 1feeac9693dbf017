namespace Obrotro.CMI.PSE.Core.Interfaces
{
    /// <summary>
    /// CurrentValue is 0, so it is the default.
    /// </summary>
    public enum WhenDisabledUse
    {
        CurrentValue,
        CheckedValue,
        UncheckedValue,
        // The same value under the names that other pieces of the extension use: the value
        // is left as it is while the control is disabled.
        DefaultValue = CurrentValue,
        DataObjectValue = CurrentValue,
    }
}
