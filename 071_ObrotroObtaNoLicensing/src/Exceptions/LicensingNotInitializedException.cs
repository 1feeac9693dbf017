using System;

namespace Obrotro.ObtaNo.Licensing.Exceptions
{
    /// <summary>
    /// License Initialization Exception.
    /// This exception is thrown when an exported method of the "Licensing Component" is called before the "Licensing Component" 
    /// has been initialized. The initialization methods are "Initialize" and "Start". 
    /// The component should not be used until the Initialize method has been called sucessfully.
    /// </summary>
    [Serializable]
    public class LicensingNotInitializedException : ApplicationException
    {
        /// <summary>
        /// Default constructor of LicensingNotInitializedException. Uses a default message.
        /// </summary>
        internal LicensingNotInitializedException() 
            : base("Licensing Component is not yet initialized. The call is not valid before licensing is initialized.")
        {
        }

        /// <summary>
        /// General purpose constructor of LicensingNotInitializedException. Contains reason why this exception was thrown.
        /// </summary>
        /// <param name="details">A well-formatted message explaining why the exception was thrown.</param>
        internal LicensingNotInitializedException(String details) 
            : base(details)
        {
        }
    }
}
