using System;

namespace Obrotro.ObtaNo.Licensing.Exceptions
{
    /// <summary>
    /// License Configuration Exception.
    /// This exception is thrown if the Licensing Component cannot be started, 
    /// because the license server has not been configured in the configuration file.
    /// </summary>
    [Serializable]
    public class LicenseServerNotConfiguredException : ApplicationException
    {
        /// <summary>
        /// License Configuration Exception default constructor.
        /// </summary>
        public LicenseServerNotConfiguredException()
            : base("License Server not configured. Licensing Component will not start.")
        {
        }

        /// <summary>
        /// Constructor that allows the specification of a different reason for the exception.
        /// </summary>
        /// <param name="reason">Reason of the exception.</param>
        public LicenseServerNotConfiguredException(string reason)
            : base(reason)
        {
        }
    }
}
