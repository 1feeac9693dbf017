using System;
using System.Collections.Generic;
using System.Globalization;
using Obrotro.ObtaNo.Licensing.EventLogging;
using Obrotro.ObtaNo.Licensing.Exceptions;

namespace Obrotro.ObtaNo.Licensing
{
    /// <summary>
    /// Endpoint licensing: starts the policy engine against the configured license server and
    /// checks out one license per agent instance (by instance GUID).
    /// </summary>
    public sealed class EndpointLicenseManager
    {
        /// <summary>
        /// Status stored under Licensing/LPEStatus as its integer value.
        /// </summary>
        public enum LPEStatus
        {
            Stopped = 0,
            Started = 1,
            InitializingBlinkingRed = 2,
            InitializingSolidRed = 3
        }

        public static readonly EndpointLicenseManager Instance = new EndpointLicenseManager();

        private readonly object _lock = new object();
        private readonly LicensingCore _core = new LicensingCore();
        private readonly HashSet<string> _licensed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private string _licenseServerName = string.Empty;
        private string _licenseServerPort = string.Empty;
        private string _connectionString = string.Empty;

        private EndpointLicenseManager()
        {
        }

        public bool IsStarted { get { return _core.IsStarted; } }

        public string LicenseServerName { get { return _licenseServerName; } }

        public string LicenseServerPort { get { return _licenseServerPort; } }

        /// <summary>
        /// Starts the engine. Throws LicenseServerNotConfiguredException without a server name,
        /// LicensingPolicyEngineDllException when the engine can't be loaded, and
        /// LicensingEngineException when the engine refuses to start.
        /// </summary>
        public void Start(string licenseServerName, string licenseServerPort, string tempPath, string connectionString)
        {
            if (string.IsNullOrEmpty(licenseServerName))
                throw new LicenseServerNotConfiguredException();

            lock (_lock)
            {
                _licenseServerName = licenseServerName;
                _licenseServerPort = licenseServerPort;
                _connectionString = connectionString;
                _licensed.Clear();

                EngineStartupParameters parameters = new EngineStartupParameters();
                parameters.LicenseServerName = licenseServerName;
                parameters.LicenseServerPort = Convert.ToInt32(licenseServerPort, CultureInfo.InvariantCulture);
                parameters.FilePath = tempPath ?? string.Empty;

                EngineReturnCode rc;
                try
                {
                    rc = _core.Start(parameters);
                }
                catch (LicensingPolicyEngineDllException)
                {
                    WriteLog(Log.EventName.LpeLoadFailed, licenseServerName);
                    throw;
                }
                if (rc != EngineReturnCode.LPEAgentRetCodeSuccess)
                {
                    WriteLog(Log.EventName.LpeStartFailed, rc.ToString());
                    throw new LicensingEngineException(rc);
                }
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                if (!_core.IsStarted)
                    throw new LicensingNotStartedException();
                _licensed.Clear();
                _core.Stop();
            }
        }

        /// <summary>
        /// True when this manager holds a license for the instance.
        /// </summary>
        public bool IsLicensed(string instanceGuid)
        {
            lock (_lock)
            {
                return _core.IsStarted && _licensed.Contains(instanceGuid);
            }
        }

        /// <summary>
        /// Checks out a license for the instance, trying up to retryCount times while the engine
        /// asks for a retry. When the license server can't be reached, the engine's grace period
        /// decides. Returns false when no license was granted.
        /// </summary>
        public bool CheckoutLicense(string instanceGuid, int retryCount)
        {
            lock (_lock)
            {
                if (!_core.IsStarted)
                    throw new LicensingNotStartedException();
                if (_licensed.Contains(instanceGuid))
                    return true;

                EngineReturnCode rc = EngineReturnCode.LPEAgentRetCodeFailed;
                for (int attempt = 0; attempt < Math.Max(1, retryCount); attempt++)
                {
                    rc = _core.LpeCheckoutLicense(instanceGuid);
                    if (rc != EngineReturnCode.LPEAgentRetCodeLSRetryReq)
                        break;
                    System.Threading.Thread.Sleep(_core.Parameters.LSCommFailureRetryDelay);
                }

                bool granted = (rc == EngineReturnCode.LPEAgentRetCodeSuccess);
                if (!granted && rc == EngineReturnCode.LPEAgentRetCodeMiscLSFailure)
                {
                    WriteLog(Log.EventName.LSDown, _licenseServerName);
                    granted = new GracePeriodLogic().GraceLicenseGranted(_core, instanceGuid);
                }
                if (granted)
                    _licensed.Add(instanceGuid);
                else
                    WriteLog(Log.EventName.LpeGetLicFailed, rc.ToString());
                return granted;
            }
        }

        /// <summary>
        /// Gives the instance's license back to the license server.
        /// </summary>
        public void ReleaseLicense(string instanceGuid)
        {
            lock (_lock)
            {
                if (!_core.IsStarted)
                    throw new LicensingNotStartedException();
                EngineReturnCode rc = _core.LpeReleaseLicense(instanceGuid);
                _licensed.Remove(instanceGuid);
                if (rc != EngineReturnCode.LPEAgentRetCodeSuccess)
                {
                    WriteLog(Log.EventName.LpeReleaseLicFailed, rc.ToString());
                    throw new LicensingEngineException(rc);
                }
            }
        }

        /// <summary>
        /// The event log is a report only: failing to write it never changes a licensing result.
        /// </summary>
        private static void WriteLog(Log.EventName name, string param)
        {
            try
            {
                new Log().WriteToEventLog(name, param);
            }
            catch (Exception)
            {
            }
        }
    }
}
