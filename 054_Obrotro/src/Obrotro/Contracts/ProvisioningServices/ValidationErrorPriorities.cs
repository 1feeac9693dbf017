namespace Obrotro.Contracts.ProvisioningServices
{
    /// <summary>
    /// Error numbers that the provisioning server activities' validators give a ValidationError.
    /// High is the number every other validator of this library uses for a blocking error.
    /// </summary>
    public enum ValidationErrorPriorities
    {
        High = 101
    }
}
