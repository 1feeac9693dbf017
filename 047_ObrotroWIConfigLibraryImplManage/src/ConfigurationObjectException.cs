using System;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigLibraryImpl.Management;
using System.Security.Permissions;
using System.Runtime.InteropServices;
namespace Obrotro.WI.ConfigLibraryImpl.Management
{
    public class ConfigurationObjectException : System.ApplicationException
    {
        public ConfigurationObjectException(int errorCode)
            : base( "ConfigurationObjectException" )
        {
            // Every construction writes a trace line, even for an exception that is never thrown.
            Tracer.trace.TraceErr( "*** ConfigurationObjectException ***" );
            this.HResult = ExceptionHelper.MakeHRESULT( ExceptionHelper.SEVERITY_ERROR, ExceptionHelper.FACILITY_ITF, errorCode );
        }

        public ConfigurationObjectException(string message, int errorCode)
            : base( message )
        {
            Tracer.trace.TraceErr( string.Format( "*** ConfigurationObjectException: {0} ***", message ) );
            this.HResult = ExceptionHelper.MakeHRESULT( ExceptionHelper.SEVERITY_ERROR, ExceptionHelper.FACILITY_ITF, errorCode );
        }

        public ConfigurationObjectException(string message, System.Exception inner, int errorCode)
            : base( message, inner )
        {
            Tracer.trace.TraceErr( string.Format( "*** ConfigurationObjectException: {0} ***", message ) );
            this.HResult = ExceptionHelper.MakeHRESULT( ExceptionHelper.SEVERITY_ERROR, ExceptionHelper.FACILITY_ITF, errorCode );
        }

        /// <summary>
        /// Returns the errorCode passed in, provided it fitted in 16 bits.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                return ExceptionHelper.HresultErrorCode( this.HResult );
            }
        }
    }

    /* WI Service may throw an exception (implemented using SE_EXCEPTION(WIHR::hrCtxErrorCode() or E_FAIL)) like this 
       try{
          //Some code 
       }catch(Some_Exception e)
       {
          SE_EXCEPTION( E_BLA_ERROR, "Some message" )
       }

       As a result of SE_EXCEPTION, all we can see in the stack trace is [System.Runtime.InteropServices.COMException (0x80040000) Some_Message].
       This is not informative if we need to distinquish all such exceptions in the framework.
       So, we define all such error codes to make COMException findings more meaningful.
       The definations in the HRESULTErrorCode are for COM calls and not for DOT .NET calls.
    */
    public class HRESULTErrorCode
    {
        /// <summary>
        /// All values stay below 0x10000 so they fit the code field of MakeHRESULT.
        /// </summary>
        public const int InternalError = 0x201;
        public const int FailedToInitialiseSiteMgr = 0x204;
        public const int AccessDenied = 0x205;
        public const int NoConfigurationAvailable = 0x206;
        public const int IncompatibleSite = 0x207;
        public const int InvalidRegistrationInfo = 0x208;
        public const int ObjectModelError = 0x209;
        public const int FailedToInitialiseConfigMgr = 0x20A;
        public const int ConfigMgrError = 0x20B;
        public const int DuplicateName = 0x20C;
        public const int ObjectDeleted = 0x20D;
        public HRESULTErrorCode()
        {
        }
    }

    public class ExceptionHelper
    {
        internal const int SEVERITY_SUCCESS = 0;
        internal const int SEVERITY_ERROR = 1;
        internal const int FACILITY_ITF = 4;

        /* Wrap unmanaged exception in these managed exceptions types */
        public static Exception HRESULT2Exception(COMException comException)
        {
            Exception exceptionToCatch = new ConfigurationManagerException( comException.Message );
            // Only the low word is matched, so severity and facility are ignored. 0x202 gives
            // StaleDataException, InternalError gives IMAAccessException, and anything else keeps
            // the ConfigurationManagerException created first.
            switch(ExceptionHelper.HresultErrorCode( comException.ErrorCode ))
            {
                case 0x202:
                    exceptionToCatch = new StaleDataException( comException.Message );
                    break;
                case HRESULTErrorCode.InternalError:
                    exceptionToCatch = new IMAAccessException( comException.Message );
                    break;
                default:
                    break;
            }

            return exceptionToCatch;
        }


        /* Internal helper Methods */
        internal static int HresultErrorCode(int hRes)
        {
            // Keeps the low 16 bits: 0x80040206 gives 0x206.
            return (hRes & 0xFFFF);
        }

        /// <summary>
        /// Severity goes into bit 31 and facility into bits 16 and up, so code must fit in 16 bits
        /// or it spills into the facility. Example: MakeHRESULT(1, 4, 0x206) is 0x80040206.
        /// </summary>
        internal static int MakeHRESULT(int sev, int fac, int code)
        {
            return ((sev << 31) | (fac << 16) | code);
        }
    }
}
