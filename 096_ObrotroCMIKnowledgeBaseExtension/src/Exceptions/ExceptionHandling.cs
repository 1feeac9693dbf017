using System;
using System.Security;
using Obrotro.WinFormsControls.Forms;
using System.Windows.Forms;

using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.Exceptions
{
	/// <summary>
	/// Summary description for ExceptionHandling.
	/// </summary>
	public class ExceptionHandling
	{
		public static DialogResult DisplayException(string messagePrefix, Exception ex)
		{
			// Uses a single OK button.
			return DisplayException(messagePrefix, ex, CtxButton.OK);
		}

		public static DialogResult DisplayException(string messagePrefix, Exception ex, CtxButton buttons)
		{
			string title = "";
			string details = "";

			// GetExceptionDetails assigns both outputs on every path, so the initial empty strings
			// are always replaced.
			GetExceptionDetails(ex, out title, out details);

			string caption = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");

            // Create the message box:
            // Message: <User supplied message prefix> + New Lines [2] + title
            // Help message: details from "GetExceptionDetails"
            string message = messagePrefix + "\r\n\r\n" + title;
            // The main text is the caller's prefix, a blank line, then the title. The longer
            // details go into the box's extra-information text.
            CtxMessageBox msgBox = new CtxMessageBox(message, caption, buttons, buttons, MessageBoxIcon.Error, details, false, null, null, false);

            return msgBox.ShowDialog();
		}

	
		/// <summary>
		/// Unwraps exactly one SmaException level, then maps known exception types to localised
		/// title and details pairs. Any other type, including a null inner exception, falls through
		/// to the unreachable-service text.
		/// </summary>
		public static void GetExceptionDetails(Exception ex, out string title, out string details)
		{
            Exception outerException = null;
            // Use experience manager shows sma exception and gets inner exception .
            // The Knowledge doesont know/use experience manager so bypass this step.
            if (ex is Obrotro.CMI.KnowledgeBaseExtension.Types.SmaException)
            {
                Obrotro.CMI.KnowledgeBaseExtension.Types.SmaException exception = (ex as Obrotro.CMI.KnowledgeBaseExtension.Types.SmaException);
                // If the SmaException has no inner exception, this is null, none of the type tests
                // match, and the final else supplies the text.
                outerException = exception.InnerException;
            }
            else
            {
                outerException = ex;
            }

            // Exception could be sma exception if it failed to load experience manager data!

            if (outerException is System.Runtime.InteropServices.COMException)
            {
                // ErrorCode is a signed int. For example, -2147221164 reinterpreted unchecked is
                // 0x80040154, which is why the comparisons below use uint rather than int.
                System.Runtime.InteropServices.COMException coe = (outerException as System.Runtime.InteropServices.COMException);

                // converting to uint so that it can be compared with the HRESULT values below
                uint errorCode = unchecked((uint)coe.ErrorCode);

                // 0x80040154 REGDB_E_CLASSNOTREG or 0x80010105 RPC_E_SERVERFAULT : application not registered properly
                if (errorCode == 0x80040154 || errorCode == 0x80010105)
                {
                    title = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$NOT_REGISTERED_Message");
                    details = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$NOT_REGISTERED_Details");
                }
                // 0x800706BA : RPC server unavailable 
                else if (errorCode == 0x800706BA)
                {
                    title = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$NO_RPC_Message");
                    details = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$NO_RPC_Details");

                }
                // 0x80070422 : the service is disabled
                else if (errorCode == 0x80070422)
                {
                    title = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$COM_IS_DISABLED_Message");
                    details = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$COM_IS_DISABLED_Details");
                }
                else
                {
                    title = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$UNKNOWN_COM_EXCEPTION_Message");
                    details = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$UNKNOWN_COM_EXCEPTION_Details");
                }

            }
            else if (outerException is UnauthorizedAccessException)
            {
                title = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$ACCESS_DENIED_Message");
                details = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$ACCESS_DENIED_Details");
            }
            else if (outerException is InvalidCastException)
            {
                title = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$INVALID_CAST_Message");
                details = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$INVALID_CAST_Details");
            }
             else if (outerException is Obrotro.CMI.KnowledgeBaseExtension.Types.InsufficientLicenseException)
            {
                // Could happen at various layers and hence the check is done at various layers to provide the message where there is not layer specific inner exception is not caught
                // Currently this is checked at 
                // 1) Knowledge.cs where Farm discovery is done 
                // 2) FarmTask.Activate where Data Fetch is done soon after the task activation. During this at least Farm is discovered hence we get the farm name.
                // In the case 1, the discovery task is raised and hence coming via the discovery search GetDiscoveryExceptionCaption is used to display the error message
                // In the case 2, standard task activation error is shown
                title = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$DiscoveryErrorTitle", ((Obrotro.CMI.KnowledgeBaseExtension.Types.InsufficientLicenseException)outerException).Farm);
                // The title above substitutes the exception's Farm value into
                // $DiscoveryErrorTitle. Only the details use the licence-specific string.
                details = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$InsufficientLicense");
            }
            else
            {
                // The fallback for every unmatched type, DBException included.
                title = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$SMA_UNREACHABLE_Message");
                details = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$SMA_UNREACHABLE_Details");
            }
		}

       
	}
}
