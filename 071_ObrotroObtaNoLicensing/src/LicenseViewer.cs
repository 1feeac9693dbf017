/*
 * Reads the configured license server from the registry once, probes it at construction and keeps
 * the outcome: the state, plus the server version on success or the engine's return code or error
 * message on failure. Each probe starts a fresh LicensingCore and stops it again, so no engine
 * session stays open. TestLicenseServerConnection runs the same probe against any server without
 * touching the kept details, and DiagInfo turns them into text.
 */
using System;
using System.Globalization;
using System.Text;
using Microsoft.Win32;
using Obrotro.ObtaNo.Licensing.Exceptions;

namespace Obrotro.ObtaNo.Licensing
{
    /// <summary>
    /// Read-only view of the license server the installation is configured for (LS_NAME and
    /// LS_PORT under the application's registry key): whether the policy engine can reach it, and
    /// its version.
    /// </summary>
    public class LicenseViewer
    {
        public enum LSState
        {
            /// <summary>No license server name is configured.</summary>
            NotConfigured,
            /// <summary>The policy engine started against the server.</summary>
            Up,
            /// <summary>The policy engine could not start against the server.</summary>
            Down,
            /// <summary>The policy engine itself could not be loaded.</summary>
            EngineUnavailable
        }

        private const string k_LS_NAME = "LS_NAME";
        private const string k_LS_PORT = "LS_PORT";
        /// <summary>
        /// Used when the registry holds no port, and when a port given to a probe does not parse as
        /// an integer.
        /// </summary>
        private const string k_LS_DEFAULT_PORT = "27000";

        private readonly string _licenseServerName;
        private readonly string _licenseServerPort;
        private LSState _state;
        /// <summary>
        /// Both stay empty until a probe that keeps its details fills them; DiagInfo prints the
        /// error line only when there is one.
        /// </summary>
        private string _version = string.Empty;
        private string _lastError = string.Empty;

        /// <param name="regPath">The application's key below HKEY_LOCAL_MACHINE.</param>
        public LicenseViewer(string regPath)
        {
            // OpenSubKey opens the key read-only and returns null for a missing key, which leaves
            // both name and port empty.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(regPath))
            {
                // Convert.ToString turns whatever type the stored value has into text; a missing
                // value gives the empty default.
                _licenseServerName = (key == null) ? string.Empty : Convert.ToString(key.GetValue(k_LS_NAME, string.Empty));
                _licenseServerPort = (key == null) ? string.Empty : Convert.ToString(key.GetValue(k_LS_PORT, string.Empty));
            }
            if (string.IsNullOrEmpty(_licenseServerPort))
                _licenseServerPort = k_LS_DEFAULT_PORT;
            // An empty name gives NotConfigured without loading the engine.
            _state = Probe(_licenseServerName, _licenseServerPort, true);
        }

        public string LicenseServerName { get { return _licenseServerName; } }

        public string LicenseServerPort { get { return _licenseServerPort; } }

        public LSState LicenseServerState { get { return _state; } }

        public string LicenseServerVersion { get { return _version; } }

        /// <summary>
        /// Tries the given server without changing this viewer's own state.
        /// </summary>
        public LSState TestLicenseServerConnection(string licenseServerName, string licenseServerPort)
        {
            return Probe(licenseServerName, licenseServerPort, false);
        }

        public string DiagInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "License server: {0}:{1}", _licenseServerName, _licenseServerPort).AppendLine();
            sb.AppendFormat(CultureInfo.InvariantCulture, "State: {0}", _state).AppendLine();
            sb.AppendFormat(CultureInfo.InvariantCulture, "Version: {0}", _version).AppendLine();
            if (_lastError.Length > 0)
                sb.AppendFormat(CultureInfo.InvariantCulture, "Last error: {0}", _lastError).AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// Runs one start/stop cycle and answers Up only when Start succeeds; keepDetails decides
        /// whether the version and the error are written into this viewer.
        /// </summary>
        private LSState Probe(string name, string port, bool keepDetails)
        {
            if (string.IsNullOrEmpty(name))
                return LSState.NotConfigured;

            int portNumber;
            // E.g. a port of "abc" falls back to the default, while "1234" is used as given.
            if (!int.TryParse(port, NumberStyles.Integer, CultureInfo.InvariantCulture, out portNumber))
                portNumber = int.Parse(k_LS_DEFAULT_PORT, CultureInfo.InvariantCulture);

            EngineStartupParameters parameters = new EngineStartupParameters();
            parameters.LicenseServerName = name;
            parameters.LicenseServerPort = portNumber;
            LicensingCore core = new LicensingCore();
            try
            {
                EngineReturnCode rc = core.Start(parameters);
                if (rc != EngineReturnCode.LPEAgentRetCodeSuccess)
                {
                    // Start did not succeed, so the core never counted as started and needs no
                    // Stop.
                    if (keepDetails)
                        _lastError = rc.ToString();
                    return LSState.Down;
                }
                // Read while the core is still started, because GetLicenseServerVersion answers
                // empty once it is stopped.
                if (keepDetails)
                    _version = core.GetLicenseServerVersion();
                // The return code of Stop is ignored; the probe already counts as Up.
                core.Stop();
                return LSState.Up;
            }
            catch (LicensingPolicyEngineDllException e)
            {
                // Only an unusable engine DLL is caught here; any other exception reaches the
                // caller.
                if (keepDetails)
                    _lastError = e.Message;
                return LSState.EngineUnavailable;
            }
        }
    }
}
