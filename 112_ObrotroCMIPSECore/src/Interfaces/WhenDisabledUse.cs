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
    }
}
