namespace Obrotro.WI.Configuration.Resource.Software
{
    /// <summary>
    /// Error codes the configuration library reports; INTERNAL_ERROR is the code (0x201) of an
    /// internal fault, as the management layer's HRESULTErrorCode.InternalError.
    /// </summary>
    public enum Errors
    {
        INTERNAL_ERROR = 0x201
    }
}
