using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;

using Obrotro.ObtaNo.Alerts.Internal;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Utility;

using Obrotro.ObtaNo.Alerts.Properties;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// Implementation of alert action that launches the specified process.
    /// </summary>
    [ProgId("Obrotro.ObtaNo.Alerts.LaunchProcessAlertActionHandler")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class LaunchProcessAlertActionHandler : AlertActionHandlerBase
    {
        /// <summary>
        /// Enumerates the localized messages that may be produced by this handler.
        /// </summary>
        private enum DbMessageTextId : int
        {
            /// <summary>
            /// These numbers identify stored message texts, starting at 1 and numbered in order.
            /// Inserting or reordering members changes which text gets logged.
            /// </summary>
            TestError = 1,
            ActionError,
            TestProcessTimedOut,
            ProcessTimedOut,
            TestSuccess
        }

        /// <summary>
        /// Builds a string used as the lpCommandLine parameter to CreateProcess.
        /// </summary>
        /// <param name="processPath">Path to the process to execute.</param>
        /// <param name="arguments">Command line.</param>
        /// <param name="context">Alert context.</param>
        /// <returns>lpCommandLine parameter to CreateProcess.</returns>
        private static string BuildCommandLine(string processPath, string arguments, IAlertContext context)
        {
            StringBuilder sb = new StringBuilder();

            // Add double quotes around the process path if they aren't there
            // already
            string trimmedPath = processPath.Trim();
            // The path is trimmed first so that surrounding spaces do not hide existing quotes.
            // Each end gets a quote only if it lacks one, e.g. C:\Program Files\a.exe becomes
            // "C:\Program Files\a.exe". A null path throws at Trim.
            if (!trimmedPath.StartsWith("\"", StringComparison.Ordinal))
            {
                sb.Append("\"");
            }
            sb.Append(trimmedPath);
            if (!trimmedPath.EndsWith("\"", StringComparison.Ordinal))
            {
                sb.Append("\"");
            }

            // Null or empty arguments leave just the quoted path, with no trailing space.
            if (!string.IsNullOrEmpty(arguments))
            {
                string args = ReplaceArguments(arguments, context);
                sb.AppendFormat(" {0}", args);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Launches the specified process.
        /// </summary>
        /// <param name="context">Alert context containing configuration and launch
        /// habits, among other things.</param>
        /// <param name="isTest">True for test alerts.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We log the exception")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        private static void LaunchProcess(IAlertContext context, bool isTest)
        {
            LaunchProcessAlertAction action = new LaunchProcessAlertAction();
            action.LoadFromProperties(context.ActionConfiguration);

            // This is built outside the try, so a failure here propagates to the caller and is not
            // recorded as a message.
            string cmdLine = BuildCommandLine(action.ProcessPath, action.CommandLine, context);
            try
            {
                // Termination on timeout is always requested. The exit code is not examined, so
                // any process that ends in time counts as success.
                Obrotro.ObtaNo.Alerts.Internal.ProcessHelper.LaunchProcessAsUser(action.UserName, action.Password,
                    action.Domain, cmdLine, action.WorkingDirectory, action.Timeout, true);

                // Only tests record a success message. A real alert that succeeds records nothing.
                if (isTest)
                {
                    // Add success message
                    AddDBMessage(context.CompanyId, MessageTypeInfo, (int)DbMessageTextId.TestSuccess,
                        context.ActionName, action.ProcessPath);
                }
            }
            catch (TimeoutException)
            {
                // This catch must stay ahead of the general one, which would otherwise record
                // timeouts as ordinary errors.
                int messageTextId = isTest ? (int)DbMessageTextId.TestProcessTimedOut : (int)DbMessageTextId.ProcessTimedOut;

                // Add timeout message
                AddDBMessage(context.CompanyId, MessageTypeError, messageTextId, context.ActionName,
                    action.ProcessPath);
            }
            catch (Exception e)
            {
                Win32Exception win32Ex = e as Win32Exception;
                // Exceptions other than Win32Exception record 0 as the code.
                int errorCode = (win32Ex != null ? win32Ex.ErrorCode : 0);

                // Add error message
                int messageTextId = isTest ? (int)DbMessageTextId.TestError : (int)DbMessageTextId.ActionError;
                AddDBMessage(context.CompanyId, MessageTypeError, messageTextId,
                    context.ActionName, action.ProcessPath, errorCode, e.Message);
            }
        }

        /// <summary>
        /// Replaces all tags defined for use in the alert action's command line
        /// with their actual value.
        /// </summary>
        /// <param name="arguments">Action actual argument value.</param>
        /// <param name="context">Alert context.</param>
        /// <returns>Arguments string.</returns>
        /// <remarks>
        /// To prevent command-line argument injection, all tags are surrounded by 
        /// quotes to enforce that their contents are treated as a single argument.
        /// </remarks>
        private static string ReplaceArguments(string arguments, IAlertContext context)
        {
            // The actual replacement values need to be properly formatted.
            // In addition, the values must be safely quoted to prevent abuse.
            arguments = SafeReplaceArgument(arguments, "%ALERT_AGENT_TIME%",
                context.AlertAgentTimeLocal.ToString("s", CultureInfo.InvariantCulture));
            // Tags match case-sensitively. Each call works on the result of the previous one, and
            // a tag not listed here is left in the text unchanged.
            arguments = SafeReplaceArgument(arguments, "%ALERT_CONTEXT_TEXT%", context.Context);
            arguments = SafeReplaceArgument(arguments, "%ALERT_COUNT%",
                context.AlertCount.ToString(CultureInfo.InvariantCulture));
            arguments = SafeReplaceArgument(arguments, "%ALERT_ID%",
                context.AlertServerId.ToString(CultureInfo.InvariantCulture));
            arguments = SafeReplaceArgument(arguments, "%ALERT_SERVER_TIME%",
                context.AlertServerTime.ToString("s", CultureInfo.InvariantCulture));
            arguments = SafeReplaceArgument(arguments, "%ALERT_SOURCE%", context.AlertSource);
            arguments = SafeReplaceArgument(arguments, "%ALERT_TEXT%", context.AlertText);
            arguments = SafeReplaceArgument(arguments, "%ALERT_TYPE%", context.AlertTypeName);
            arguments = SafeReplaceArgument(arguments, "%ALERT_TYPE_TEXT%", context.AlertTypeDescription);
            arguments = SafeReplaceArgument(arguments, "%ALERT_URL%", AlertUtility.AlertConsoleUrl);
            arguments = SafeReplaceArgument(arguments, "%COMPANY_NAME%", context.CompanyName);
            arguments = SafeReplaceArgument(arguments, "%DEPT_NAME%", context.DepartmentName);
            arguments = SafeReplaceArgument(arguments, "%DEVICE_IP%", context.DeviceIPAddress);
            arguments = SafeReplaceArgument(arguments, "%DEVICE_NAME%", context.DeviceName);
            arguments = SafeReplaceArgument(arguments, "%DOMAIN_NAME%", context.Domain);
            // The server name comes from application settings, not from the alert context.
            arguments = SafeReplaceArgument(arguments, "%SERVER_NAME%", EsConfigurationManager.AppSettings["ZTECH_WEB_ADDR"]);
            arguments = SafeReplaceArgument(arguments, "%USER_NAME%", context.UserName);

            return arguments.Replace('\0', '%');
        }

        /// <summary>
        /// Replaces an argument in the original string.
        /// </summary>
        /// <param name="original">The original string.</param>
        /// <param name="argument">The argument to replace.</param>
        /// <param name="replacement">The value to replace it with.</param>
        /// <returns>The replaced string.</returns>
        private static string SafeReplaceArgument(string original, string argument, string replacement)
        {
            // The replacement value must be safely quoted to prevent the replacement
            // from changing the number of arguments
            string safeReplacement = replacement ?? string.Empty;
            // Quotes are removed so the value cannot close the surrounding quotes early, e.g. a"b
            // becomes "ab".
            safeReplacement = safeReplacement.Replace("\"", string.Empty);
            // Percent signs are held as '\0' until all tags are replaced, so a value is never
            // read as a tag. ReplaceArguments restores them.
            safeReplacement = safeReplacement.Replace('%', '\0');
            // Trailing backslashes are doubled so the closing quote added next is not read as
            // escaped. For example, C:\dir\ becomes "C:\dir\\", which parses as C:\dir\.
            // Backslashes elsewhere are left as they are.
            safeReplacement = Regex.Replace(safeReplacement, @"(\\+)$", "$1$1");
            // Every occurrence of the tag is replaced, and each one becomes a single quoted
            // argument. A null value yields a pair of quotes with nothing between them.
            return original.Replace(argument, "\"" + safeReplacement + "\"");
        }

        #region IAlertActionHandler Members

        /// <see cref="IAlertActionHandler.Execute"/>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override void Execute(IAlertContext context)
        {
            LaunchProcess(context, false);
        }

        /// <see cref="IAlertActionHandler.ExecuteTest"/>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override void ExecuteTest(IAlertActionTestContext context)
        {
            // A test runs on a built context and then takes the same launch path with isTest set,
            // which selects the test message ids.
            AlertContext testContext = GetTestAlertContext(context);
            LaunchProcess(testContext, true);
        }

        #endregion
    }
}
