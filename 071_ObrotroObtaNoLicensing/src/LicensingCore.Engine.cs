/*
 * Wraps the native engine calls in one object that remembers whether Start succeeded. Stop,
 * checkout, release, grace period and version first check that flag and answer NotInitialized, or
 * an empty version, without touching native code when the core is stopped. Every native call goes
 * through Call, which turns DLL loading and binding failures into
 * LicensingPolicyEngineDllException. Start has to succeed first; Stop clears the flag, so later
 * calls answer NotInitialized again.
 */
using System;
using System.Text;
using Obrotro.ObtaNo.Licensing.Exceptions;
using LPE = Obrotro.ObtaNo.Licensing.LPENative;

namespace Obrotro.ObtaNo.Licensing
{
    /// <summary>
    /// Managed face of the license policy engine. A missing or unloadable engine DLL is reported as
    /// LicensingPolicyEngineDllException and leaves the core stopped, so nothing is licensed.
    /// </summary>
    class LicensingCore
    {
        private bool _isStarted;
        private EngineStartupParameters _parameters;

        public bool IsStarted { get { return _isStarted; } }

        public EngineStartupParameters Parameters { get { return _parameters; } }

        /// <summary>
        /// Starts the engine against the parameters' license server.
        /// </summary>
        public EngineReturnCode Start(EngineStartupParameters parameters)
        {
            // Stored even when the start fails, so Parameters shows what was last tried.
            _parameters = parameters;
            // Copied into a local because a property cannot be passed by ref; whatever the engine
            // writes through the ref stays in this copy and does not reach parameters.
            LPE.OobgInputData oobg = parameters.OobgInput;
            EngineReturnCode rc = Call(() => LPE.NativeMethods.LpeStart(parameters.PolicyEngineName,
                parameters.LicenseObjectName, parameters.LicenseServerName, parameters.LicenseServerPort,
                parameters.ProductName, parameters.FeatureName, parameters.BurninDate, parameters.FilePath, ref oobg));
            // Any other code leaves the core stopped; an exception from Call skips this line and
            // leaves the flag as it was.
            _isStarted = (rc == EngineReturnCode.LPEAgentRetCodeSuccess);
            return rc;
        }

        public EngineReturnCode Stop()
        {
            if (!_isStarted)
                return EngineReturnCode.LPEAgentRetCodeNotInitialized;
            // Cleared before the native stop, so the core counts as stopped even if that call
            // throws.
            _isStarted = false;
            return Call(() => LPE.NativeMethods.LpeStop());
        }

        public EngineReturnCode LpeCheckoutLicense(string userName)
        {
            if (!_isStarted)
                return EngineReturnCode.LPEAgentRetCodeNotInitialized;
            // The license profile is looked up for the user before the checkout.
            string profile = LicenseHelpers.GetLicenseProfile(userName);
            return Call(() => LPE.NativeMethods.LpeCheckoutLicense(userName, profile));
        }

        public EngineReturnCode LpeReleaseLicense(string userName)
        {
            if (!_isStarted)
                return EngineReturnCode.LPEAgentRetCodeNotInitialized;
            return Call(() => LPE.NativeMethods.LpeReleaseLicense(userName));
        }

        /// <summary>
        /// Positive: grace time remains (timeLeft in hours); zero or a negative engine code: none.
        /// </summary>
        public int GetGracePeriodInfo(out int timeLeft)
        {
            timeLeft = 0;
            if (!_isStarted)
                return (int)EngineReturnCode.LPEAgentRetCodeNotInitialized;
            // A lambda cannot capture an out parameter, so the engine writes into this local,
            // which is then copied to timeLeft.
            int left = 0;
            int rc = (int)Call(() => LPE.NativeMethods.LpeGetGracePeriodInfo(out left));
            timeLeft = left;
            return rc;
        }

        public string GetLicenseServerVersion()
        {
            if (!_isStarted)
                return string.Empty;
            // A buffer of 64 characters; its capacity is passed along so the engine knows how much
            // it may write.
            StringBuilder version = new StringBuilder(64);
            EngineReturnCode rc = Call(() => LPE.NativeMethods.LpeGetLicenseServerVersion(version, version.Capacity));
            // A failing code gives an empty string, the same as a stopped core.
            return (rc == EngineReturnCode.LPEAgentRetCodeSuccess) ? version.ToString() : string.Empty;
        }

        /// <summary>
        /// Maps the three exceptions that mean the engine DLL could not be found, lacks an entry
        /// point or has the wrong image format to one licensing exception; return codes and every
        /// other exception pass through unchanged.
        /// </summary>
        private static EngineReturnCode Call(Func<int> engineCall)
        {
            try
            {
                return (EngineReturnCode)engineCall();
            }
            catch (DllNotFoundException)
            {
                throw new LicensingPolicyEngineDllException();
            }
            catch (EntryPointNotFoundException)
            {
                throw new LicensingPolicyEngineDllException();
            }
            catch (BadImageFormatException)
            {
                throw new LicensingPolicyEngineDllException();
            }
        }
    }
}
