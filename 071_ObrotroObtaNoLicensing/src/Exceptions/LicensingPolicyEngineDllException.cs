using System;

namespace Obrotro.ObtaNo.Licensing.Exceptions
{
    /// <summary>
    /// DLL that implements the Licensing Engine is not found. Or did not pass the authenticity check.
    /// </summary>
    [Serializable]
    public class LicensingPolicyEngineDllException : ApplicationException
    {
        /// <summary>
        /// Default constructor of LicensingPolicyEngineDllException. Uses a default message.
        /// </summary>
        internal LicensingPolicyEngineDllException() 
            : base("LicPolEng.dll validation failed.")
        {
        }
    }
}
