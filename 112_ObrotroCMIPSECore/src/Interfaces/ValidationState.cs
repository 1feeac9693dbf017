namespace Obrotro.CMI.PSE.Core.Interfaces
{
    /// <summary>
    /// NotValidated is 0, so it is the default before any check.
    /// </summary>
    public enum ValidationState
    {
        NotValidated,
        Invalid,     
        Valid,        
        // The same value under the name that other pieces of the extension use.
        Failed = Invalid,
        // A page that is skipped counts as passing.
        BypassMode = Valid,
    }
}
