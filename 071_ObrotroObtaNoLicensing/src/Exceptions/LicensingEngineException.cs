using System;

namespace Obrotro.ObtaNo.Licensing.Exceptions
{
    /// <summary>
    /// Licensing Engine Exception.
    /// This exception is thrown when a call is made to an interface of the LPE that returns a 
    /// non success return code. If this exception is thrown the acquisition/releasing of 
    /// a license has failed.
    /// </summary>
    [Serializable]
    public class LicensingEngineException : ApplicationException
    {
        /// <summary>
        /// The return value from the Policy Engine that caused this exception to be constructed and thrown.
        /// </summary>
        private EngineReturnCode        _lpeReturnCode;

        /// <summary>
        /// Constructor that creates the new instance of this exception and sets its return code value.
        /// </summary>
        /// <param name="returnCode">The value of the return code returned by the Licensing Engine interface.</param>
        internal LicensingEngineException(EngineReturnCode returnCode)
            :base("The call to the Licensing Engine returned a failure return code: " + returnCode.ToString())
        { 
                // Kept so callers can read the engine code from ReturnCode instead of parsing the
                // message, which embeds the code's name.
                _lpeReturnCode = returnCode; 
        }

        /// <summary>
        /// Gets the LPEReturnCode value.
        /// </summary>
        public EngineReturnCode ReturnCode { get { return _lpeReturnCode; } }
    }
}
