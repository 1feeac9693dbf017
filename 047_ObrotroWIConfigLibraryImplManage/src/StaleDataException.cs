using System;
using Obrotro.WI.Management;
using System.Security.Permissions;
using Obrotro.WI.ConfigLibraryImpl.Management;
namespace Obrotro.WI.ConfigLibraryImpl.Management
{
    /// <summary>
    /// Exception thrown when accessing configuration that no longer exists.
    /// DOT.NET equivalent of Obrotro::WI::ConfigLibraryLocal::StaleDataException
    /// </summary>
    public class StaleDataException : ConfigurationManagerException
    {
        /// <summary>
        /// HRESULT2Exception creates this for a COM error whose low word is 0x202; its own
        /// ErrorCode is still ConfigMgrError.
        /// </summary>
        public StaleDataException() : base( "StaleDataException" )
        {
        }
        public StaleDataException(string message) : base( message )
        {
        }
        public StaleDataException(string message, System.Exception inner) : base( message, inner )
        {
        }
    }
}
