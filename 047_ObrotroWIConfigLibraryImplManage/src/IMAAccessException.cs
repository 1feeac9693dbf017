using System;
using Obrotro.WI.Management;
using System.Security.Permissions;
using Obrotro.WI.ConfigLibraryImpl.Management;

namespace Obrotro.WI.ConfigLibraryImpl.Management
{
    /// <summary>
    /// This exception is thrown when ConfigMgrLib is unable to access IMA data.
    /// IMA might have gone down, it might be busy etc.
    ///
    /// DOT.NET equivalent of Obrotro::WI::ConfigLibraryLocal::IMAAccessException
    /// </summary>
    public class IMAAccessException : ConfigurationManagerException
    {
        /// <summary>
        /// Created by HRESULT2Exception for low word InternalError (0x201), yet ErrorCode reports
        /// ConfigMgrError (0x20B), fixed by the base class.
        /// </summary>
        public IMAAccessException() : base( "IMAAccessException" )
        {
        }
        public IMAAccessException(string message) : base( message )
        {
        }
        public IMAAccessException(string message, System.Exception inner) : base( message, inner )
        {
        }
    }

}
