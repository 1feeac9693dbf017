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
    }
}
