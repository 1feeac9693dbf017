using System;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigLibraryImpl.Management;

namespace Obrotro.WI.ConfigLibraryImpl.Management
{
    /// <summary>
    /// DOT.NET equivalent of Obrotro::WI::ConfigLibraryLocal::ConfigurationManagerException
    ///  This is the base type for all exceptions that are thrown by the classes in the Obrotro::WI::ConfigLibraryManager.
    ///  Configuration of sites may fail due to
    ///  a) unavailability of IMA service,
    ///  b) the configuration entity does not exist any more.
    /// </summary>
    public class ConfigurationManagerException : ConfigurationObjectException
    {
        /// <summary>
        /// Every constructor fixes the code to ConfigMgrError, so subclasses report 0x20B too; the
        /// exception type, not ErrorCode, tells them apart.
        /// </summary>
        public ConfigurationManagerException() : base( "ConfigurationManagerException", HRESULTErrorCode.ConfigMgrError )
        {
        }
        public ConfigurationManagerException(string message) : base( message, HRESULTErrorCode.ConfigMgrError )
        {
        }
        public ConfigurationManagerException(string message, System.Exception inner) : base( message, inner, HRESULTErrorCode.ConfigMgrError )
        {
        }
    }

}
