namespace Dazzle.AppMonitor.Helper
{
    using System;

    /// <summary>
    /// The streaming client's component manager (CCM). A program it starts inside its isolation
    /// environment carries the environment variable DAZZLE_CCM_ISOLATED; every process that one
    /// starts inherits it.
    /// </summary>
    internal static class CCM
    {
        private const string IsolationVariable = "DAZZLE_CCM_ISOLATED";

        internal static bool LaunchedIsolated
        {
            get { return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(IsolationVariable)); }
        }

        /// <summary>
        /// Leaves the component manager's session: processes started from here on (a relaunch,
        /// launched applications) run outside the isolation.
        /// </summary>
        internal static void Exit()
        {
            Environment.SetEnvironmentVariable(IsolationVariable, null);
        }
    }

    /// <summary>
    /// The program must not run inside the isolation environment (a virtual app): there it would
    /// see the sandbox's registry and files, not the user's.
    /// </summary>
    internal static class Sandbox
    {
        /// <summary>
        /// True when this process was started isolated; the session is left first, so the
        /// relaunched process runs outside it.
        /// </summary>
        internal static bool RequireRelaunch()
        {
            if (!CCM.LaunchedIsolated)
            {
                return false;
            }

            CCM.Exit();
            return true;
        }
    }
}
