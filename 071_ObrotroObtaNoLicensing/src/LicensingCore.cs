/*
 * Defines the return codes the licensing engine reports and a holder for the settings used to
 * start it. LicensingEngineException carries an EngineReturnCode and puts its name into the
 * exception message. EngineStartupParameters fills in fixed defaults in its constructor. A caller
 * can then override the license server name and port, the burn-in date and the file path through
 * setters, while every other value stays read-only.
 */
using System;
using System.Security.Cryptography;
using LPE = Obrotro.ObtaNo.Licensing.LPENative;


namespace Obrotro.ObtaNo.Licensing
{
    /// <summary>
    /// Enum reflecting the return codes from the Policy Engine.
    /// </summary>
    public enum EngineReturnCode
    {
        /// <summary>
        /// Only zero means success; every other code is negative.
        /// </summary>
        LPEAgentRetCodeSuccess          = 0,
        LPEAgentRetCodeFailed           = -1,
        LPEAgentRetCodeLicDenied        = -2,

        LPEAgentRetCodeLoadLibFailed    = -100,

        LPEAgentRetCodeLSRetryReq       = -507,
        LPEAgentRetCodeMiscLSFailure    = -508,

        LPEAgentRetCodeNotInitialized   = -999
    };

    /// <summary>
    /// Contains information for starting the licensing engine.
    /// </summary>
    class EngineStartupParameters
    {
        #region DATA

        string                          _policyEngineName;
        string                          _licenseObjectName;
        string                          _licenseServerHostName;
        int                             _licenseServerPortNumber;
        string                          _applicationDisplayName;
        string                          _thisApplicationName;
        string                          _productName;
        string                          _productFeatureName;
        string                          _burninDate;
        string                          _fileLocationPath;
        LPE.OobgInputData               _oobgInput;
        int                             _LSCommFailureRetryDelay;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Every field gets a fixed value here except the port, which stays at the int default of 0
        /// until LicenseServerPort is assigned.
        /// </summary>
        public EngineStartupParameters()
        {
            this._policyEngineName = "MSG_LPE";
            // Copies the policy engine name, so both start as "MSG_LPE".
            this._thisApplicationName = this._policyEngineName ;
            this._licenseObjectName = "MSG_Licensing";
            // Empty until a caller assigns LicenseServerName.
            this._licenseServerHostName = string.Empty;
            this._productFeatureName = "ENT";

            this._fileLocationPath = string.Empty;
            // The input data's fields are assigned in place, and its component list repeats the
            // feature name "ENT".
            this._oobgInput._oobgCcuConnLimit = 2;
            this._oobgInput._oobgCompList = "ENT";

            this._applicationDisplayName = "CESEP";

            this._burninDate = "2009.0918";
            // Copied from the display name, which has no setter, so ProductName returns "CESEP".
            this._productName = this._applicationDisplayName;

            this._LSCommFailureRetryDelay = 250;
        }

        #endregion

        #region EXPORTED_METHODS_AND_PROPERTIES
        public string PolicyEngineName { get { return this._policyEngineName; } }
        public string LicenseObjectName { get { return this._licenseObjectName; } }
        public string LicenseServerName
        {
            get { return this._licenseServerHostName; }
            set { this._licenseServerHostName = value; }
        }
        public int LicenseServerPort
        {
            get { return this._licenseServerPortNumber; }
            set { this._licenseServerPortNumber = value; }
        }
        public string ProductName { get { return this._productName; } }
        public string FeatureName { get { return this._productFeatureName; } }
        /// <summary>
        /// Defaults to the dotted value set in the constructor and can be replaced by a caller.
        /// </summary>
        public string BurninDate
        {
            get { return this._burninDate; }
            set { this._burninDate = value; }
        }

        public string FilePath
        {
            get { return this._fileLocationPath; }
            set { this._fileLocationPath = value; }
        }

        public LPE.OobgInputData OobgInput { get { return this._oobgInput; } }

        /// <summary>
        /// Fixed at 250 by the constructor, with no setter to change it.
        /// </summary>
        public int LSCommFailureRetryDelay { get { return this._LSCommFailureRetryDelay; } }

        #endregion
    }
}
