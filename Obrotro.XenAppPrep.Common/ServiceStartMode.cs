namespace Obrotro.XenAppPrep.Common
{
    /// <summary>
    /// Start types as the service control manager numbers them.
    /// </summary>
    public enum ServiceStartMode
    {
        Automatic = 2,
        Manual = 3
    }
}
