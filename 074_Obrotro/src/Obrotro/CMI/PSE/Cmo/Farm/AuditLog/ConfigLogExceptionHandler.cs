/*
 * Turns COM errors raised by configuration logging into localized messages. ProcessException shows
 * the result in an error dialog, and ConvertAndRethrowException throws it as a PseException. Both
 * go through ConvertException, which maps nine known error codes to resource keys and, when a last
 * error message is supplied, builds an extra detail line from it. Errors it cannot map fall back
 * to a default description or are rethrown wrapped in TargetInvocationException.
 */
using System;
using System.Runtime.InteropServices;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Resources;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog
{
    public static class ConfigLogExceptionHandler
    {
        /// <summary>
        /// Written as negative int literals cast unchecked to uint so they match the ErrorCode cast
        /// to uint in ConvertException.
        /// </summary>
        private const uint E_MFCOM_LOG_WRITE_TO_IMADB_FAILED = unchecked((uint)-2113929140);
        private const uint E_MFCOM_CLDB_WRITE_FAILED = unchecked((uint)-2113929139);
        private const uint E_MFCOM_CLDB_FARM_NAME_MISMATCH = unchecked((uint)-2113929138);
        private const uint E_MFCOM_CLDB_FARM_NOT_CONFIGURED = unchecked((uint)-2113929137);
        private const uint E_MFCOM_CLDB_DATABASE_NOT_SUPPORTED = unchecked((uint)-2113929136);
        private const uint E_MFCOM_CLDB_CONNECTIONPARAM_INVALID = unchecked((uint)-2113929135);
        private const uint E_MFCOM_CLDB_IMPERSONATE_FAILED = unchecked((uint)-2113929134);
        private const uint E_MFCOM_CLDB_OPENCONNECTION_FAILED = unchecked((uint)-2113929133);

        private const uint E_MFCOM_NO_AUDIT_LICENSE = unchecked((uint)-2147220884);

        public static void ProcessException(string titleOrId, string defaultDescriptionOrId, CMIExtension ext, System.Exception e, string lastErrorMsg)
        {
            // The title is always a lookup of titleOrId in the CmoFarm resources.
            string title = Services.ResString.Get(PSESubsystem.CmoFarm, titleOrId);

            string msg;
                string detail;
                if (ConvertException(lastErrorMsg, e, out msg, out detail))
                {
                    // A mapped error without detail gets a plain error box. With detail, the
                    // detail is wrapped with the original exception in a PseException and shown in
                    // the exception dialog.
                    if (string.IsNullOrEmpty(detail))
                    {
                        Services.Message.ShowError(ext, msg, title);
                    }
                    else
                    {
                        Services.Exception.DisplayExceptionError(ext, new PseException(detail, e), msg, title);
                    }
                }
                else
                {
                    // Unmapped errors use defaultDescriptionOrId as the message and show the
                    // original exception.
                    msg = Services.ResString.Get(PSESubsystem.CmoFarm, defaultDescriptionOrId);
                    Services.Exception.DisplayExceptionError(ext, e, msg, title);
                }
        }

        public static void ConvertAndRethrowException(System.Exception e, string lastErrorMsg)
        {
            string msg;
            string detail;
            if (ConvertException(lastErrorMsg, e, out msg, out detail))
            {
                // The description and detail are joined with no separator; when lastErrorMsg was
                // empty the detail is empty and the message is the description alone.
                throw new PseException(msg + detail, e);
            }
            else
            {
                // Unmapped errors keep the original exception as the inner exception.
                throw new System.Reflection.TargetInvocationException(e);
            }
        }

        /// <summary>
        ///  try to convert COM exception to be more informative and understandable
        /// </summary>
        /// <param name="lastErrorMsg"></param>
        /// <param name="e"></param>
        /// <param name="outDescription"></param>
        /// <param name="outDetails"></param>
        /// <returns> true if can do conversion</returns>
        private static bool ConvertException(string lastErrorMsg, System.Exception e, out string outDescription, out string outDetails)
        {
            // A non-COM exception gives null here and the method returns false.
            COMException comException = e as COMException;
            string descriptionId = string.Empty;

            // The outputs are empty on every false return.
            outDescription = string.Empty;
            outDetails = string.Empty;
            if (comException != null)
            {
                switch ((uint)comException.ErrorCode)
                {
                    case E_MFCOM_NO_AUDIT_LICENSE: 
                        descriptionId = "$ConfigLog_FarmNotLicensedYet";
                        break;
                    case E_MFCOM_LOG_WRITE_TO_IMADB_FAILED: 
                        descriptionId = "$ConfigLog_WriteToIMADBFailed"; 
                        break;
                    case E_MFCOM_CLDB_WRITE_FAILED: 
                        descriptionId = "$ConfigLog_WriteFailed"; 
                        break;
                    case E_MFCOM_CLDB_FARM_NAME_MISMATCH: 
                        descriptionId = "$ConfigLog_AlreadyInUse"; 
                        break;
                    case E_MFCOM_CLDB_FARM_NOT_CONFIGURED: 
                        descriptionId = "$ConfigLog_FarmNotConfigured"; 
                        break;
                    case E_MFCOM_CLDB_DATABASE_NOT_SUPPORTED: 
                        descriptionId = "$ConfigLog_DatabaseNotSupported"; 
                        break;
                    case E_MFCOM_CLDB_CONNECTIONPARAM_INVALID: 
                        descriptionId = "$ConfigLog_ConnectionParamsInvalid"; 
                        break;
                    case E_MFCOM_CLDB_IMPERSONATE_FAILED: 
                        descriptionId = "$ConfigLog_ImpersonateFailed"; 
                        break;
                    case E_MFCOM_CLDB_OPENCONNECTION_FAILED: 
                        descriptionId = "$ConfigLog_OpenConnectionFailed"; 
                        break;
                }

                // A COM error code not listed above leaves descriptionId empty, so the method
                // returns false.
                if (!string.IsNullOrEmpty(descriptionId))
                {
                    outDescription = Services.ResString.Get(PSESubsystem.CmoFarm, descriptionId);
                    // Detail comes only from a non-empty lastErrorMsg, which is formatted into
                    // "$ConfigLog_ExternalDatabaseError".
                    if(!string.IsNullOrEmpty(lastErrorMsg))
                    {
                        outDetails =Services.ResString.Get(PSESubsystem.CmoFarm, "$ConfigLog_ExternalDatabaseError", lastErrorMsg);
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
