using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;
using System.Threading;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Helper methods for process management.
    /// </summary>
    internal static class ProcessHelper
    {
        /// <summary>
        /// Security for the specified process's window station.
        /// </summary>
        /// <param name="identity">Security identity to be added.</param>
        private static void ApplyWindowStationSecurity(string identity, bool add)
        {
            // This edits the live security of the window station the whole service process uses,
            // so every process on that station sees the change.
            using (WindowStation winSta = WindowStation.GetProcessWindowStation())
            {

                // Grant access to the specified user
                WindowStationSecurity originalSecurity = winSta.GetAccessControl();
                WindowStationAccessRule rule = new WindowStationAccessRule(identity,
                      WindowStationRights.FullControl,
                      AccessControlType.Allow);
                if (add)
                {
                    originalSecurity.AddAccessRule(rule);
                }
                else
                {
                    originalSecurity.RemoveAccessRule(rule);
                }
                // Nothing reaches the window station until this call. AddAccessRule and
                // RemoveAccessRule only change the in-memory descriptor.
                winSta.SetAccessControl(originalSecurity);
            }
        }

        /// <summary>
        /// Security for this thread's desktop.
        /// </summary>
        /// <param name="identity">Security identity to be added.</param>
        private static void ApplyDesktopSecurity(string identity, bool add)
        {
            // Same steps as the window station version, applied to the desktop of the calling
            // thread.
            using (Desktop threadDesk = Desktop.GetThreadDesktop())
            {
                // Grant access to the specified user
                DesktopSecurity originalSecurity = threadDesk.GetAccessControl();
                DesktopAccessRule rule = new DesktopAccessRule(identity,
                      DesktopRights.FullControl,
                      AccessControlType.Allow);
                if (add)
                {
                    originalSecurity.AddAccessRule(rule);
                }
                else
                {
                    originalSecurity.RemoveAccessRule(rule);
                }
                threadDesk.SetAccessControl(originalSecurity);
            }
        }

        /// <summary>
        /// Logs on as the specified user and impersonates that user.
        /// </summary>
        /// <param name="userName">User's login name.</param>
        /// <param name="password">User's logon password.</param>
        /// <param name="domain">Domain name.</param>
        /// <returns>Saved WindowsImpersonationContext.</returns>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        private static WindowsImpersonationContext ImpersonateUser(string userName, string password, string domain)
        {
            IntPtr userHandle = IntPtr.Zero;
            IntPtr dupeUserHandle = IntPtr.Zero;

            try
            {
                // Fails on a bad name, domain or password. The last error is read right away,
                // before any other call can overwrite it.
                bool success = NativeMethods.LogonUser(userName, domain, password, NativeMethods.LOGON32_LOGON_INTERACTIVE, NativeMethods.LOGON32_PROVIDER_DEFAULT, ref userHandle);
                int error;
                if (!success)
                {
                    error = Marshal.GetLastWin32Error();
                    throw new Win32Exception(error);
                }

                success = NativeMethods.DuplicateToken(userHandle, SecurityImpersonationLevel.Impersonation,
                    ref dupeUserHandle);
                if (!success)
                {
                    error = Marshal.GetLastWin32Error();
                    throw new Win32Exception(error);
                }
                WindowsImpersonationContext context;
                // The identity is disposed right after Impersonate. The caller owns the returned
                // context and must Undo it to end the impersonation.
                using (WindowsIdentity identity = new WindowsIdentity(dupeUserHandle))
                {
                    context = identity.Impersonate();
                }

                return context;
            }
            finally
            {
                // Both raw handles are closed on every path, including after a successful
                // impersonation, and only if they were set.
                if (userHandle != IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(userHandle);
                }
                if (dupeUserHandle != IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(dupeUserHandle);
                }
            }
        }

        /// <summary>
        /// Executes the specified command line.
        /// </summary>
        /// <param name="commandLine">Command line to execute.</param>
        /// <param name="workingDirectory">Working directory for the process.</param>
        /// <param name="timeoutMs">Timeout delay in milliseconds.</param>
        /// <param name="terminateOnTimeout">True to terminate the process if it times out.</param>
        /// <returns>The process's exit code.</returns>
        private static int LaunchProcess(string commandLine, string workingDirectory, int timeoutMs, bool terminateOnTimeout)
        {
            uint exitCode = 0;
            IntPtr userTokenHandle = IntPtr.Zero;
            // This is the impersonation token set up by ImpersonateUser, so this must run on the
            // same thread while it is impersonating.
            IntPtr impTokenHandle = WindowsIdentity.GetCurrent().Token;
            SECURITY_ATTRIBUTES Sa = new SECURITY_ATTRIBUTES();

            // CreateProcessAsUserW needs a primary token, so the impersonation token is duplicated
            // as one.
            bool success = NativeMethods.DuplicateTokenEx(impTokenHandle,
                0xB,
                Sa,
                SecurityImpersonationLevel.Impersonation,
                TokenType.Primary,
                ref userTokenHandle);

            if (success)
            {
                STARTUPINFO startInfo = new STARTUPINFO();
                // A null desktop makes the child inherit the caller's window station and desktop.
                // That is why access to both is granted to the user before launch.
                startInfo.lpDesktop = null;
                PROCESS_INFORMATION pInfo = new PROCESS_INFORMATION();
                try
                {
                    // With a null application name, the module is the first token of commandLine.
                    // This is why BuildCommandLine quotes the path.
                    success = NativeMethods.CreateProcessAsUserW(userTokenHandle,
                            null, commandLine,
                            Sa,
                            Sa,
                            false,
                            NativeMethods.CREATE_NO_WINDOW,
                            IntPtr.Zero,
                            workingDirectory,
                            startInfo,
                            pInfo);

                    if (success)
                    {
                        try
                        {
                            // Negative timeouts become 0, and 0 skips the wait entirely, so the
                            // call returns at once with exit code 0 while the process keeps
                            // running. Example: -500 gives 0, and 30000 waits up to 30 s.
                            uint wait_timeout_ms = (uint)((timeoutMs < 0) ? 0 : timeoutMs);

                            // Do not wait for immediate return.
                            if (wait_timeout_ms > 0)
                            {
                                uint status = NativeMethods.WaitForSingleObject(pInfo.hProcess, wait_timeout_ms);

                                // Any status other than WAIT_TIMEOUT is taken as the process
                                // having ended.
                                if (NativeMethods.WAIT_TIMEOUT == status)
                                {
                                    if (terminateOnTimeout)
                                    {
                                        NativeMethods.TerminateProcess(pInfo.hProcess, 0);
                                        // Both timeout branches throw TimeoutException, which the
                                        // handler reports as a timeout rather than a general
                                        // error.
                                        throw new TimeoutException("The process timed out and was terminated");
                                    }
                                    else
                                    {
                                        throw new TimeoutException("The process timed out");
                                    }
                                }
                                else
                                {
                                    NativeMethods.GetExitCodeProcess(pInfo.hProcess, out exitCode);
                                }
                            }
                        }
                        finally
                        {
                            // Also runs when the timeout exception propagates. Closing these
                            // handles does not stop the process.
                            NativeMethods.CloseHandle(pInfo.hThread);
                            NativeMethods.CloseHandle(pInfo.hProcess);
                        }
                    }
                }
                finally
                {
                    NativeMethods.CloseHandle(userTokenHandle);
                }
            }

            // success is false here when either the token duplication or the process creation
            // failed.
            if (!success)
            {
                throw new Win32Exception();
            }

            // Exit codes above int.MaxValue turn negative, e.g. 0x80000000 gives -2147483648.
            return (int)exitCode;
        }

        /// <summary>
        /// Launches the process as the specified user.
        /// </summary>
        /// <param name="userName">UserName for authentication.</param>
        /// <param name="password">Password for authentication.</param>
        /// <param name="domainName">Domain name for authentication.</param>
        /// <param name="commandLine">Command line to execute.</param>
        /// <param name="workingDirectory">Working directory for the process.</param>
        /// <param name="timeoutMs">Process timeout delay in milliseconds.</param>
        /// <param name="terminateOnTimeout">True to terminate the process if it times out.</param>
        /// <returns>The process exit code.</returns>
        /// <remarks>After the process finishes or encounters an error, the new user is logged out and the old identity is restored.</remarks>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static int LaunchProcessAsUser(string userName, string password, string domainName, string commandLine, string workingDirectory, int timeoutMs, bool terminateOnTimeout)
        {
            int exitCode = 0;
            WindowsImpersonationContext impContext = null;
            // Account name for the ACL rules, e.g. domain "CORP" and user "svc" give "CORP\svc".
            string identity = String.Format(CultureInfo.InvariantCulture, "{0}\\{1}", domainName, userName);

            try
            {

                // Apply desktop security for the specified user
                ApplyWindowStationSecurity(identity, true);
                // Access is granted before logon so that the process created later under this
                // account can open the shared window station and desktop.
                ApplyDesktopSecurity(identity, true);

                // Try logging in with the specified credentials.
                impContext = ImpersonateUser(userName, password, domainName);

                // At this point, we are impersonating the specified user.
                if (impContext != null)
                {
                    exitCode = LaunchProcess(commandLine, workingDirectory, timeoutMs, terminateOnTimeout);
                }
            }
            finally
            {
                // Return to our original identity
                if (impContext != null)
                {
                    // Undo comes before Dispose and runs even when the launch throws, so the
                    // thread always returns to its original identity.
                    impContext.Undo();
                    impContext.Dispose();
                }
                impContext = null;

                // Remove the access granted above for the specified user once the process has
                // ended; with no wait it is still starting and needs that access.
                if (timeoutMs > 0)
                {
                    ApplyDesktopSecurity(identity, false);
                    ApplyWindowStationSecurity(identity, false);
                }
            }

            return exitCode;
        }
    }
}
