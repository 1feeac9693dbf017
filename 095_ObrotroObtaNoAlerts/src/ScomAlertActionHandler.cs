/*
 * Runs a SCOM alert by launching a separate connector program under the configured account.
 * LaunchScomConnector first checks that the Operations Manager assemblies are installed, then
 * loads the server and account from the alert's action configuration. It builds a quoted command
 * line from the alert fields and starts the program under that account. Results are reported
 * through AddDBMessage using the message ids below: real actions log only failures, while tests
 * also log success.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using Obrotro.ObtaNo.Alerts.Internal;
using Obrotro.ObtaNo.Configuration;

namespace Obrotro.ObtaNo.Alerts {
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Scom")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    [ProgId("Obrotro.ObtaNo.Alerts.ScomAlertActionHandler")]
    public class ScomAlertActionHandler : AlertActionHandlerBase {
        /// <summary>
        /// Ids of message texts passed to AddDBMessage; the numbers must match what that method
        /// expects.
        /// </summary>
        private enum DbMessageTextId {
            TestErrorNoLaunch = 6,
            TestError = 7,
            TestSuccess = 8,
            ActionErrorNoLaunch = 9,
            ActionError = 10,
            ScomAgentNotInstalled = 11
        }

        /// <summary>
        /// Relative to the common files install path, which is used both for the executable path
        /// and as the working directory.
        /// </summary>
        private const string ScomConnectorExeName = @"Server\Components\SCOMConnector.exe";
        /// <summary>
        /// Passed as the timeout argument of LaunchProcessAsUser.
        /// </summary>
        private const int ScomConnectorProcessTimeout = 60000;

        /// <summary>
        /// Escapes a value for use inside double quotes under the Windows argument rules.
        /// Backslashes before a quote are doubled plus one, other backslashes stay as they are, and
        /// trailing ones are doubled so the closing quote survives. For a\"b the result is a\\\"b,
        /// and for C:\dir\ it is C:\dir\\. Null or empty input gives an empty string.
        /// </summary>
        private static string EscapeArgument(string value) {
            if (string.IsNullOrEmpty(value)) {
                return string.Empty;
            }
            StringBuilder escaped = new StringBuilder();
            int backslashes = 0;
            foreach (char c in value) {
                if (c == '\\') {
                    backslashes++;
                    continue;
                }
                if (c == '"') {
                    escaped.Append('\\', backslashes * 2 + 1);
                } else {
                    escaped.Append('\\', backslashes);
                }
                backslashes = 0;
                escaped.Append(c);
            }
            // Backslashes still pending at the end sit right before the closing quote the caller
            // adds, so they are doubled.
            escaped.Append('\\', backslashes * 2);
            return escaped.ToString();
        }

        /// <summary>
        /// Every value is wrapped in quotes, and the text fields pass through EscapeArgument first;
        /// /context is added only when the context text is non-empty.
        /// </summary>
        private static string BuildCommandLine(string rootManagementServer, IAlertContext context) {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("\"{0}\"", Path.Combine(EsConfigurationManager.AppSettings.CommonFilesInstallPath, ScomConnectorExeName));
            builder.AppendFormat(" /rms \"{0}\"", EscapeArgument(rootManagementServer));
            builder.AppendFormat(" /device \"{0}\"", EscapeArgument(context.DeviceName));
            builder.AppendFormat(" /type \"{0}\"", EscapeArgument(context.AlertTypeDescription));
            builder.AppendFormat(" /text \"{0}\"", EscapeArgument(context.AlertText));
            builder.AppendFormat(" /id \"{0}\"", context.AlertServerId);
            // The "s" format gives a sortable yyyy-MM-ddTHH:mm:ss timestamp that does not depend
            // on culture.
            builder.AppendFormat(" /time \"{0}\"", context.AlertAgentTimeLocal.ToString("s", CultureInfo.InvariantCulture));
            builder.AppendFormat(" /source \"{0}\"", EscapeArgument(context.AlertSource));
            builder.AppendFormat(" /url \"{0}\"", EscapeArgument(AlertUtility.AlertConsoleUrl));
            builder.AppendFormat(" /user \"{0}\"", EscapeArgument(context.FullUserName));
            builder.AppendFormat(" /company \"{0}\"", EscapeArgument(context.CompanyName));
            builder.AppendFormat(" /dept \"{0}\"", EscapeArgument(context.DepartmentName));
            if(!string.IsNullOrEmpty(context.Context)) {
                builder.AppendFormat(" /context \"{0}\"", EscapeArgument(context.Context));
            }
            return builder.ToString();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void LaunchScomConnector(IAlertContext context, bool isTest) {
            // Without the assemblies, only ScomAgentNotInstalled is logged, with no action name.
            if (ScomAlertAction.AreOpsMgrAssembliesInstalled()) {
                ScomAlertAction parameters = new ScomAlertAction();
                // Loading throws NotSupportedException or KeyNotFoundException on bad
                // configuration; this call is outside the try, so such errors reach the caller.
                parameters.LoadFromProperties(context.ActionConfiguration);
                string cmdLine = BuildCommandLine(parameters.RootManagementServer, context);
                try {
                    int exitCode = ProcessHelper.LaunchProcessAsUser(parameters.UserName, parameters.Password, parameters.Domain, cmdLine,
                        EsConfigurationManager.AppSettings.CommonFilesInstallPath, ScomConnectorProcessTimeout, true);
                    // Exit code 0 means success: only a test logs it, and a real action stays
                    // silent.
                    if (exitCode == 0) {
                        if (isTest) {
                            AddDBMessage(context.CompanyId, MessageTypeInfo, (int)DbMessageTextId.TestSuccess, context.ActionName);
                        }
                    } else {
                        DbMessageTextId messageId = isTest ? DbMessageTextId.TestError : DbMessageTextId.ActionError;
                        AddDBMessage(context.CompanyId, MessageTypeError, (int)messageId, context.ActionName);
                    }
                } catch (Exception ex) {
                    // Any launch failure is logged with its message; a Win32Exception also
                    // supplies its ErrorCode, and any other exception gives 0.
                    Win32Exception win32Exception = ex as Win32Exception;
                    int errorCode = null == win32Exception ? 0 : win32Exception.ErrorCode;
                    DbMessageTextId messageId = isTest ? DbMessageTextId.TestErrorNoLaunch : DbMessageTextId.ActionErrorNoLaunch;
                    AddDBMessage(context.CompanyId, MessageTypeError, (int)messageId, context.ActionName, errorCode, ex.Message);
                }
            } else {
                AddDBMessage(context.CompanyId, MessageTypeError, (int)DbMessageTextId.ScomAgentNotInstalled);
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override void Execute(IAlertContext context) {
            LaunchScomConnector(context, false);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override void ExecuteTest(IAlertActionTestContext context) {
            // The test context comes from the base class and gets this machine's name as the
            // device. It then runs the same path with isTest set, so success is also reported.
            AlertContext testContext = GetTestAlertContext(context);
            testContext.DeviceName = Environment.MachineName;
            LaunchScomConnector(testContext, true);
        }
    }
}
