using System;

namespace Obrotro.ObtaNo.Licensing.Exceptions
{
    /// <summary>
    /// License Initialization Exception.
    /// This exception is thrown when an exported method of the "Licensing Component" is called before the "Licensing Component" 
    /// has been started. The "Start" method should be called after the "Initialize" method has been used to set parameters.
    /// </summary>
    [Serializable]
    public class LicensingNotStartedException : ApplicationException
    {
        /// <summary>
        /// Default constructor of LicensingNotStartedException. Uses a default message.
        /// </summary>
        internal LicensingNotStartedException() 
            : base("The core Engine of the Licensing Component hass not been started. The call is not valid before licensing engine is started.")
        {
        }
    }
}
